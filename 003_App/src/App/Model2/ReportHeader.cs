/*
 * Joins a name with two Transform3D objects, Primary and Secondary. Because Transform3D is a
 * class, each property holds a reference, so both may point at one instance and a change made
 * through either shows in both.
 */
namespace App.Model2
{
    public class ReportHeader : App.Core.EntityBase, x1fdc9f931fe6afce.IRecord, App.Core.IValued
    {
        private string _name;
        public override string Name
        {
            get => _name;
            set => _name = value;
        }
        private Transform3D _primary;
        public virtual Transform3D Primary
        {
            get => _primary;
            set => _primary = value;
        }
        private Transform3D _secondary;
        public virtual Transform3D Secondary
        {
            get => _secondary;
            set => _secondary = value;
        }
    }
}

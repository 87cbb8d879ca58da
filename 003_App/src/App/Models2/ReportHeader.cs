/*
 * Gives a report a name and a subtitle, both of which start null. Name overrides the EntityBase
 * member, so its value is stored in _name here.
 */
namespace App.Models2
{
    public class ReportHeader : App.Core.EntityBase, hO, App.Core.IValued
    {
        private string _name;
        private string _subtitle;

        public override string Name
        {
            get => _name;
            set => _name = value;
        }

        public string Subtitle
        {
            get => _subtitle;
            set => _subtitle = value;
        }
    }
}

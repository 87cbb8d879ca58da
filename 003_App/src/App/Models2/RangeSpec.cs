/*
 * Pairs two FieldDescriptor references, Left and Right, which both start null and are set
 * independently. As a ChangeItem, it can be held in ReportDefinition's Rows or Columns lists.
 */
namespace App.Models2
{
    public class RangeSpec : App.Core.EntityBase, ChangeItem, hO, App.Core.IValued
    {
        private FieldDescriptor _left;
        private FieldDescriptor _right;

        public FieldDescriptor Left
        {
            get => _left;
            set => _left = value;
        }

        public FieldDescriptor Right
        {
            get => _right;
            set => _right = value;
        }
    }
}

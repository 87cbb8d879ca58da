/*
 * Holds one FieldDescriptor, Border, stored by reference with no checks. As a ChangeItem, it fits
 * ReportDefinition's lists.
 */
namespace App.Models2
{
    public class BorderSpec : App.Core.EntityBase, ChangeItem, hO, App.Core.IValued
    {
        private FieldDescriptor _border;

        public FieldDescriptor Border
        {
            get => _border;
            set => _border = value;
        }
    }
}

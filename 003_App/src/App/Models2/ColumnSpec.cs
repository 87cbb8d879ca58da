/*
 * Pairs a column width with a format FieldDescriptor. As a ChangeItem, it can be held in
 * ReportDefinition's Columns list.
 */
namespace App.Models2
{
    public class ColumnSpec : App.Core.EntityBase, ChangeItem, hO, App.Core.IValued
    {
        /// <summary>
        /// Width starts at 0, and the setter accepts any int, negatives included.
        /// </summary>
        private int _width;
        private FieldDescriptor _format;

        public int Width
        {
            get => _width;
            set => _width = value;
        }

        public FieldDescriptor Format
        {
            get => _format;
            set => _format = value;
        }
    }
}

/*
 * Pairs a row height with a style FieldDescriptor. As a ChangeItem, it can be held in
 * ReportDefinition's Rows list.
 */
namespace App.Models2
{
    public class RowSpec : App.Core.EntityBase, ChangeItem, hO, App.Core.IValued
    {
        /// <summary>
        /// Height starts at 0, and the setter accepts any int, negatives included.
        /// </summary>
        private int _height;
        private FieldDescriptor _style;

        public int Height
        {
            get => _height;
            set => _height = value;
        }

        public FieldDescriptor Style
        {
            get => _style;
            set => _style = value;
        }
    }
}

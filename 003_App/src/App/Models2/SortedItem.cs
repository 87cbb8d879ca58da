/*
 * Adds an integer sort position, SortOrder, to AttributeInfo. It is stored in the size field and
 * starts at 0.
 */
namespace App.Models2
{
    public class SortedItem : App.Core.AttributeInfo, App.Core.IValued
    {

        private int size;

        public virtual int SortOrder
        {
            get => size;
            set => size = value;
        }
    }
}

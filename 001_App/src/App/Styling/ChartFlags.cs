/*
 * Stores a set of independent on/off display states for a chart element, with a description kept
 * alongside them.
 */
using App.Contracts3;

namespace App.Styling {
    public class ChartFlags : EntityBase, Presentation.IDescribed, IRecord {
        private string description;
        /// <summary>
        /// Description is kept in a private field and starts as null.
        /// </summary>
        public override string Description { get => description; set => description = value; }

        /// <summary>
        /// Each flag is a separate settable property that starts as false, and no code here ties
        /// one flag to another, so a flag such as IsExpanded can be true at the same time as
        /// IsCollapsed.
        /// </summary>
        public virtual bool IsVisible { get; set; } = false;
        public virtual bool IsEnabled { get; set; } = false;
        public virtual bool IsLocked { get; set; } = false;
        public virtual bool IsSelected { get; set; } = false;
        public virtual bool IsHovered { get; set; } = false;
        public virtual bool IsFocused { get; set; } = false;
        public virtual bool IsReadOnly { get; set; } = false;
        public virtual bool IsExpanded { get; set; } = false;
        public virtual bool IsCollapsed { get; set; } = false;
        public virtual bool IsDirty { get; set; } = false;
        public virtual bool IsPinned { get; set; } = false;
        public virtual bool IsFrozen { get; set; } = false;
    }
}

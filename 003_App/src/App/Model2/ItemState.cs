/*
 * Keeps a named item's twelve boolean flags, from IsEnabled to IsArchived, each a plain
 * field-backed property that starts false. No property reads or changes another, so the type holds
 * whatever combination callers set.
 */
namespace App.Model2
{
    public class ItemState : App.Core.EntityBase, x1fdc9f931fe6afce.IRecord, App.Core.IValued
    {
        private string _name;
        public override string Name
        {
            get => _name;
            set => _name = value;
        }
        private bool _isEnabled;
        public virtual bool IsEnabled
        {
            get => _isEnabled;
            set => _isEnabled = value;
        }
        /// <summary>
        /// IsVisible and IsHidden are separate fields. Setting IsVisible to true leaves IsHidden as
        /// it was, so both can be true at once, and callers that need them opposite must set both.
        /// </summary>
        private bool _isVisible;
        public virtual bool IsVisible
        {
            get => _isVisible;
            set => _isVisible = value;
        }
        private bool _isLocked;
        public virtual bool IsLocked
        {
            get => _isLocked;
            set => _isLocked = value;
        }
        private bool _isSelected;
        public virtual bool IsSelected
        {
            get => _isSelected;
            set => _isSelected = value;
        }
        private bool _isReadOnly;
        public virtual bool IsReadOnly
        {
            get => _isReadOnly;
            set => _isReadOnly = value;
        }
        private bool _isHidden;
        public virtual bool IsHidden
        {
            get => _isHidden;
            set => _isHidden = value;
        }
        /// <summary>
        /// IsDirty and IsValid are not updated when other properties change; they hold only what
        /// was last assigned.
        /// </summary>
        private bool _isDirty;
        public virtual bool IsDirty
        {
            get => _isDirty;
            set => _isDirty = value;
        }
        private bool _isValid;
        public virtual bool IsValid
        {
            get => _isValid;
            set => _isValid = value;
        }
        /// <summary>
        /// IsExpanded and IsCollapsed follow the same rule: a new instance has both false, and only
        /// the caller keeps them in step.
        /// </summary>
        private bool _isExpanded;
        public virtual bool IsExpanded
        {
            get => _isExpanded;
            set => _isExpanded = value;
        }
        private bool _isCollapsed;
        public virtual bool IsCollapsed
        {
            get => _isCollapsed;
            set => _isCollapsed = value;
        }
        private bool _isPinned;
        public virtual bool IsPinned
        {
            get => _isPinned;
            set => _isPinned = value;
        }
        private bool _isArchived;
        public virtual bool IsArchived
        {
            get => _isArchived;
            set => _isArchived = value;
        }
    }
}

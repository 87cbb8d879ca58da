using System.Collections.Generic;

namespace App.Queries
{
    /// <summary>
    /// Model for an item with a label.
    /// </summary>
    public class TitledItem : ElementInfo
    {
        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        public virtual string Label { get; set; }
    }

    /// <summary>
    /// Items2 starts as an empty list, separate from the Entries inherited from the group.
    /// </summary>
    public class ItemCollection : ItemGroup<PropertyBag> { public virtual List<ConfigItem> Items2 { get; set; } public ItemCollection() => Items2 = new List<ConfigItem>(); }

    public class ConfigItem
    {
        public virtual string ItemName
        {
            get => itemName;
            set => itemName = value;
        }

        public virtual bool IsVisible
        {
            get => isVisible;
            set => isVisible = value;
        }

        public virtual bool IsRequired
        {
            get => isRequired;
            set => isRequired = value;
        }

        public virtual bool IsLocked
        {
            get => isLocked;
            set => isLocked = value;
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string itemName = App.Strings.StringTable.GetEmptyText();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isVisible = true;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isRequired = true;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isLocked = false;
    }

    public class PropertyBag : ElementInfo
    {
        /// <summary>
        /// Gets or sets the values by name.
        /// </summary>
        public virtual Dictionary<string, object> Values { get; set; }

        /// <summary>
        /// Starts empty so values can be added without a null check.
        /// </summary>
        public PropertyBag() => Values = new Dictionary<string, object>();
    }

    public class ItemGroup<A> : IQueryResults<A>, global::Catalog.ISection<A> where A : ElementInfo
    {
        // The results' members stand here under other names; part 001's dispatcher reads the group as a result section.
        IEnumerable<A> IQueryResults<A>.Items => Entries;
        string IQueryResults<A>.Description { get => GroupName; set => GroupName = value; }
        IEnumerable<A> global::Catalog.ISection<A>.Items => Entries;
        string global::Catalog.ISection<A>.Heading { get => GroupName; set => GroupName = value; }

        /// <summary>
        /// Gets the entries.
        /// </summary>
        public virtual IEnumerable<A> Entries { get; set; }

        /// <summary>
        /// Gets or sets the group name.
        /// </summary>
        public virtual string GroupName { get; set; }

        /// <summary>
        /// Entries starts as an empty list and the name as the string table's empty text.
        /// </summary>
        public ItemGroup() { Entries = new List<A>(); GroupName = App.Strings.StringTable.GetEmptyText(); }
    }
}

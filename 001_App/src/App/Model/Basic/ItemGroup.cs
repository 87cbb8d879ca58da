#pragma warning disable CS1591

namespace App.Model.Basic
{
    /// <summary>
    /// Count is stored separately. Nothing in this class ties it to Items.Count, so whoever changes
    /// Items must also keep Count in step.
    /// </summary>
    public class ItemGroup
        : App.Contracts3.EntityBase
    {
        /// <summary>
        /// The list starts empty, not null. The setter accepts any list, including null, and stores
        /// the reference without copying it.
        /// </summary>
        public virtual System.Collections.Generic.List<IScalable> Items { get => _items; set => _items = value; }

        public virtual int Count { get => _count; set => _count = value; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<IScalable> _items = new System.Collections.Generic.List<IScalable>();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _count = 0;
    }
}

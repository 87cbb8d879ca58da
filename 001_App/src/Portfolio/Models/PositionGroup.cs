/*
 * Groups an owning polyline, member polylines and line items under an index, all fixed at
 * construction; only Description can change afterwards.
 */
namespace Portfolio.Models {
    public class PositionGroup: App.Contracts3.EntityBase, App.Contracts3.IDescribed, App.Contracts3.IRecord {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly Geometry.Polyline owner = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly System.Collections.ObjectModel.ReadOnlyCollection<Geometry.Polyline> members = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly System.Collections.ObjectModel.ReadOnlyCollection<LineItem> items = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly int index = -1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string description = Resources.StringTable.Text010();

        public virtual Geometry.Polyline Owner {
            get => owner;
        }
        public virtual System.Collections.ObjectModel.ReadOnlyCollection<Geometry.Polyline> Members {
            get => members;
        }
        public virtual System.Collections.ObjectModel.ReadOnlyCollection<LineItem> Items {
            get => items;
        }
        public virtual int Index {
            get => index;
        }
        public override string Description {
            get => description;
            set => description = value;
        }

        /// <summary>
        /// A null members or items argument is replaced by an empty read-only collection, so
        /// Members and Items are non-null for every instance built here. Owner and index are stored
        /// as passed, which means new PositionGroup() has a null Owner, two empty collections and
        /// Index -1.
        /// </summary>
        public PositionGroup(Geometry.Polyline owner = null, System.Collections.ObjectModel.ReadOnlyCollection<Geometry.Polyline> members = null, System.Collections.ObjectModel.ReadOnlyCollection<LineItem> items = null, int index = -1) {
            this.owner = owner;
            this.members = members ?? new System.Collections.ObjectModel.ReadOnlyCollection<Geometry.Polyline>(new System.Collections.Generic.List<Geometry.Polyline>());
            this.items = items ?? new System.Collections.ObjectModel.ReadOnlyCollection<LineItem>(new System.Collections.Generic.List<LineItem>());
            this.index = index;
        }
    }
}

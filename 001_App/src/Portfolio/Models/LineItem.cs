/*
 * Holds a settable position vector and an integer rank for a line item, plus an explicit cast that
 * builds an item from a vector alone.
 */
namespace Portfolio.Models {
    public partial class LineItem: App.Contracts3.EntityBase, Records4.IComponent, Records4.IDescribable, App.Contracts3.IRecord, Model.Nodes.ICursored, App.Contracts3.IEntity, Storage.IStorable {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Geometry.Vector3D origin = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int rank = -1;

        public virtual Geometry.Vector3D Origin2 {
            get => origin;
            set => origin = value;
        }
        public virtual int Rank {
            get => rank;
            set => rank = value;
        }

        /// <summary>
        /// The cast creates a new item with only Origin2 set, so its Rank is -1.
        /// </summary>
        public static explicit operator LineItem(Geometry.Vector3D origin) {
            return new LineItem() { Origin2 = origin };
        }
    }
}

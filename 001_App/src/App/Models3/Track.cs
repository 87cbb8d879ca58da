/*
 * Models a track as a curve, an edge reference and a length; the length carries the TitleEntry
 * attribute. Details starts null and Length starts at 0, while the curve field has no initializer.
 */
namespace App.Models3
{
    public partial class Track : App.Contracts3.EntityBase, IModelItem, App.Contracts3.IEntity, App.Contracts3.IRecord, IFilled, Records4.IEditable, global::Model.Nodes.ITargeted, Storage.IStorable, Records4.IPersistable, Records4.IDescribable
    {
        /// <summary>
        /// Origin20 reads and writes the field _origin. Because the property and field names
        /// differ, a search for one will not find the other.
        /// </summary>
        public virtual global::Geometry.Curve2 Origin20 { get => _origin; set => _origin = value; }
        public virtual Pricing.IEdgeReference Details { get => _details; set => _details = value; }
        #region Implementations for field: Origin20

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::Geometry.Curve2 _origin;

        #endregion
        #region Implementations for field: Details

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Pricing.IEdgeReference _details = null;

        #endregion
        [App.Settings2.TitleEntry]
        public virtual double Length { get => _length; set => _length = value; }
        #region Implementations for field: Length

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _length = 0;

        #endregion
    }
}

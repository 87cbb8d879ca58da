/*
 * Describes a sensor by an anchor curve, a radius, an angle, a Vector3 and an analysis shape, each
 * held in its own field behind a virtual property. Radius and Angle start at 0 and Shape starts
 * null. Anchor and Kind have no initializer, so they hold their type's default until set. The
 * setters store input unchecked, so a negative radius or any angle is kept as given.
 */
namespace App.Models3
{
    public partial class Sensor : App.Contracts3.EntityBase, global::Model.Nodes.ITargeted, App.Contracts3.IEntity, App.Contracts3.IRecord, Storage.IStorable, Records4.IPersistable, Records4.IDescribable, Records4.IEditable
    {
        public virtual global::Geometry.Curve2 Anchor { get => _anchor; set => _anchor = value; }
        #region Implementations for field: Anchor

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::Geometry.Curve2 _anchor;

        #endregion
        public virtual double Radius { get => _radius; set => _radius = value; }
        public virtual double Angle { get => _angle; set => _angle = value; }
        public virtual global::Geometry.Vector3 Kind { get => _kind; set => _kind = value; }
        /// <summary>
        /// Shape is typed as the interface Annotations3.IAnalysisBase, so any implementing object
        /// can be assigned; it starts null.
        /// </summary>
        public virtual Annotations3.IAnalysisBase Shape { get => _shape; set => _shape = value; }
        #region Implementations for field: Radius

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _radius = 0;

        #endregion
        #region Implementations for field: Angle

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _angle = 0;

        #endregion
        #region Implementations for field: Kind

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::Geometry.Vector3 _kind;

        #endregion
        #region Implementations for field: Shape

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Annotations3.IAnalysisBase _shape = null;

        #endregion
    }
}

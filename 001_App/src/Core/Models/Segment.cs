/*
 * Segment has the same shape as Anchor: two 3D points, a weight and a frame, but its frame is a
 * CurveBand rather than a CurveEdge. Start and End also serve as ILinkedPair's Primary and
 * Secondary. Nothing is validated, and a new instance starts with null points, a null frame and a
 * weight of 0.
 */
namespace Core.Models
{
    public class Segment : App.Contracts3.EntityBase, ILinkedPair, App.Contracts3.IEntity, App.Contracts3.IRecord, Records4.Contact, Records4.IDescribable, Records4.IEditable
    {
        // ILinkedPair's two ends (read by Extensions.ModelExtensions) are this record's Start and End.
        Geometry.Vector3D ILinkedPair.Primary { get => Start; set => Start = value; }
        Geometry.Vector3D ILinkedPair.Secondary { get => End; set => End = value; }
        public virtual Geometry.Vector3D Start { get => Start__BackingField; set => Start__BackingField = value; }
        public virtual Geometry.Vector3D End { get => End__BackingField; set => End__BackingField = value; }
        public virtual double Weight { get => Weight__BackingField; set => Weight__BackingField = value; }
        /// <summary>
        /// The frame type is the one point where Segment differs from Anchor, which takes a
        /// CurveEdge.
        /// </summary>
        public virtual Geometry.Spline.CurveBand Frame { get => Frame__BackingField; set => Frame__BackingField = value; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Geometry.Vector3D Start__BackingField = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Geometry.Vector3D End__BackingField = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double Weight__BackingField = 0;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Geometry.Spline.CurveBand Frame__BackingField = null;
    }
}

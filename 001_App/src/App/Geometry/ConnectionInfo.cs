/*
 * Pairs two LineSegment values, named source and target, with a Vector3D label. Unlike the option
 * classes beside it, its properties are not virtual and it implements no interface.
 */
using Geometry;

namespace App.Geometry
{

    public class ConnectionInfo
    {
        public LineSegment SourceNode { get => this.sourceNode; set => this.sourceNode = value; }
        public LineSegment TargetNode { get => this.targetNode; set => this.targetNode = value; }
        public Vector3D EdgeLabel { get => this.edgeLabel; set => this.edgeLabel = value; }

        /// <summary>
        /// All three fields start null, so readers must handle an unset endpoint or label.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private LineSegment sourceNode = null;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private LineSegment targetNode = null;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private Vector3D edgeLabel = null;
        }
}

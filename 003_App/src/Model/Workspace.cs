/*
 * Stores a workspace's layout data: element-wrapper tracks, an origin vector, head, pivot and
 * cursor references, a tail polyline, and lists of segments and polylines. Properties are plain
 * accessors over their fields. Lists begin empty, and single references begin null except Origin.
 */
using System.Collections.Generic;
using System.Diagnostics;
namespace Model
{
    public class Workspace : App.Core.EntityBase
    {
        #region 属性设置

        public virtual List<Model.ElementWrapper> Tracks { get => tracks; set => tracks = value; }

        public virtual Geometry.Model.Vector Origin { get => origin; set => origin = value; }

        public virtual Geometry.Model.BoundingBox Head { get => head; set => head = value; }

        public virtual Geometry.Model.Polyline Tail { get => tail; set => tail = value; }

        /// <summary>
        /// Tags6 and Labels both hold segments, and Bridges and Spans both hold polylines. They are
        /// distinct lists, and nothing here moves items between them.
        /// </summary>
        public virtual List<Geometry.Model.Segment> Tags6 { get => tags6; set => tags6 = value; }

        public virtual List<Geometry.Model.Polyline> Bridges { get => bridges; set => bridges = value; }

        public virtual List<Geometry.Model.Polyline> Spans { get => spans; set => spans = value; }

        public virtual Geometry.Model.BoundingBox Pivot { get => pivot; set => pivot = value; }

        public virtual List<Geometry.Model.Segment> Labels { get => labels; set => labels = value; }

        public virtual Geometry.Model.Point2 Cursor { get => cursor; set => cursor = value; }

        #endregion

        #region 字段设置

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Model.ElementWrapper> tracks = new List<Model.ElementWrapper>();


        /// <summary>
        /// Unlike the other single references here, Origin is built with a new Vector, so it is not
        /// null on a fresh workspace. Its starting value is whatever the Vector constructor sets.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geometry.Model.Vector origin = new Geometry.Model.Vector();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geometry.Model.BoundingBox head = null;


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geometry.Model.Polyline tail = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Geometry.Model.Segment> tags6 = new List<Geometry.Model.Segment>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Geometry.Model.Polyline> bridges = new List<Geometry.Model.Polyline>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Geometry.Model.Polyline> spans = new List<Geometry.Model.Polyline>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geometry.Model.BoundingBox pivot = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Geometry.Model.Segment> labels = new List<Geometry.Model.Segment>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geometry.Model.Point2 cursor = null;
        #endregion
    }

}

/*
 * Holds a graph node's state as stored values: nine boolean flags, single geometry and index
 * references, lists of segments, boxes and polylines, and a polyline-keyed dictionary. Every
 * property only reads or writes its own backing field, with no validation, change notification or
 * link between members. Keeping Edges, InputEdges, OutputEdges and EdgeIndex consistent with each
 * other is therefore left to callers. Members are virtual, so derived types can override any
 * accessor.
 */
using System.Collections.Generic;
using System.Diagnostics;
namespace Model
{
    /// <summary>
    /// Derives from EntityBase, so identity, and any equality used when nodes sit in Statistics'
    /// hash sets, comes from that base or from object.
    /// </summary>
    public class GraphNode : App.Core.EntityBase
    {
        #region 属性设置
        /// <summary>
        /// Each flag starts false and is independent. Setting IsHidden does not clear IsVisible,
        /// and no property rules out combinations such as locked and selected.
        /// </summary>
        public virtual bool IsVisible { get => isVisible; set => isVisible = value; }
        public virtual bool IsLocked { get => isLocked; set => isLocked = value; }
        public virtual bool IsSelected { get => isSelected; set => isSelected = value; }
        public virtual bool IsHidden { get => isHidden; set => isHidden = value; }
        public virtual bool IsPinned { get => isPinned; set => isPinned = value; }
        public virtual bool IsDirty { get => isDirty; set => isDirty = value; }
        public virtual bool IsFrozen { get => isFrozen; set => isFrozen = value; }
        public virtual bool IsExpanded { get => isExpanded; set => isExpanded = value; }
        public virtual bool IsMarked { get => isMarked; set => isMarked = value; }
        /// <summary>
        /// Position, Material, Source and Target start null, so readers must check them before
        /// dereferencing until something assigns them.
        /// </summary>
        public virtual Geometry.Model.Vector Position { get => position; set => position = value; }
        public virtual Indexing.Node Material { get => material; set => material = value; }
        public virtual Geometry.Model.BoundingBox Source { get => source; set => source = value; }
        public virtual Geometry.Model.Point2 Target { get => target; set => target = value; }
        /// <summary>
        /// The setter stores the given list reference itself. The node and the caller then share
        /// one list, and later edits on either side show on both. Assigning null replaces the empty
        /// default.
        /// </summary>
        public virtual List<Geometry.Model.Segment> Components2 { get => components2; set => components2 = value; }
        public virtual List<Geometry.Model.BoundingBox> Ports { get => ports; set => ports = value; }
        public virtual List<Geometry.Model.Polyline> Edges { get => edges; set => edges = value; }
        /// <summary>
        /// Inputs and outputs live in lists separate from Ports and Edges. Nothing adds an input
        /// port to Ports or checks that the lists agree.
        /// </summary>
        public virtual List<Geometry.Model.BoundingBox> InputPorts { get => inputPorts; set => inputPorts = value; }
        public virtual List<Geometry.Model.Polyline> InputEdges { get => inputEdges; set => inputEdges = value; }
        public virtual List<Geometry.Model.BoundingBox> OutputPorts { get => outputPorts; set => outputPorts = value; }
        public virtual List<Geometry.Model.Polyline> OutputEdges { get => outputEdges; set => outputEdges = value; }
        public virtual List<Geometry.Model.BoundingBox> Anchors { get => anchors; set => anchors = value; }
        public virtual List<Geometry.Model.Polyline> Links { get => links; set => links = value; }
        public virtual List<Geometry.Model.BoundingBox> Sinks { get => sinks; set => sinks = value; }
        /// <summary>
        /// Lookups go through Polyline's Equals and GetHashCode. If a key is changed after
        /// insertion in a way that alters its hash, ContainsKey and TryGetValue can no longer find
        /// it. Each value list must be created by the caller before adding to it.
        /// </summary>
        public virtual Dictionary<Geometry.Model.Polyline, List<Geometry.Model.Polyline>> EdgeIndex { get => edgeIndex; set => edgeIndex = value; }
        #endregion
        #region 字段设置
        /// <summary>
        /// Hiding every backing field from the debugger's variable windows means each value appears
        /// once, through its public property, while a node is inspected.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isVisible = false;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isLocked = false;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isSelected = false;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isHidden = false;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isPinned = false;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isDirty = false;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isFrozen = false;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isExpanded = false;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isMarked = false;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geometry.Model.Vector position = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Indexing.Node material = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geometry.Model.BoundingBox source = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geometry.Model.Point2 target = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Geometry.Model.Segment> components2 = new List<Geometry.Model.Segment>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Geometry.Model.BoundingBox> ports = new List<Geometry.Model.BoundingBox>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Geometry.Model.Polyline> edges = new List<Geometry.Model.Polyline>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Geometry.Model.BoundingBox> inputPorts = new List<Geometry.Model.BoundingBox>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Geometry.Model.Polyline> inputEdges = new List<Geometry.Model.Polyline>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Geometry.Model.BoundingBox> outputPorts = new List<Geometry.Model.BoundingBox>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Geometry.Model.Polyline> outputEdges = new List<Geometry.Model.Polyline>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Geometry.Model.BoundingBox> anchors = new List<Geometry.Model.BoundingBox>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Geometry.Model.Polyline> links = new List<Geometry.Model.Polyline>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Geometry.Model.BoundingBox> sinks = new List<Geometry.Model.BoundingBox>();
        /// <summary>
        /// Starts empty and is not filled from Edges here, so it holds only what callers insert.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Dictionary<Geometry.Model.Polyline, List<Geometry.Model.Polyline>> edgeIndex = new Dictionary<Geometry.Model.Polyline, List<Geometry.Model.Polyline>>();
        #endregion
    }
}

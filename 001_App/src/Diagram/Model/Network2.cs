/*
 * Defines a diagram network entity as a set of plain state holders: on/off flags, a few geometry
 * references, and lists that sort node boxes and edge polylines into current, pending, removed,
 * selected and highlighted sets, plus a dictionary that groups edges under a key edge. Every
 * property only reads or writes its backing field, so no rule ties these sets together and any
 * bookkeeping between them is left to callers. The subclasses inherit all of this state, and
 * Connection alone adds its own members: two endpoint curves and a weight.
 */
namespace Diagram.Model
{
    /// <summary>
    /// Adds no members, so an instance behaves exactly like Network2 except where code tests its
    /// runtime type.
    /// </summary>
    public class ExtendedNetwork : Network2
    {
    }

    public partial class Network2 : global::App.Contracts3.EntityBase
    {
        /// <summary>
        /// Lookups in this map rely on the Polyline key's equality and hash code, so if a key's
        /// hash changes after insertion its entry can no longer be found. It starts empty rather
        /// than null, so EdgeGroups can be read without a null check unless a caller assigns null.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::System.Collections.Generic.Dictionary<global::Geometry.Polyline, global::System.Collections.Generic.List<global::Geometry.Polyline>> edgeGroups = new global::System.Collections.Generic.Dictionary<global::Geometry.Polyline, global::System.Collections.Generic.List<global::Geometry.Polyline>>();

        /// <summary>
        /// The flags are independent booleans that all start false; the setters do no validation
        /// and raise no change notification, so IsDirty, for example, is never set by any other
        /// setter here.
        /// </summary>
        public virtual bool IsEnabled
        {
            get => isEnabled;
            set => isEnabled = value;
        }

        public virtual bool IsVisible
        {
            get => isVisible;
            set => isVisible = value;
        }

        public virtual bool IsLocked
        {
            get => isLocked;
            set => isLocked = value;
        }

        /// <summary>
        /// IsHidden and IsVisible are stored separately, so both can be true, or both false, at the
        /// same time; nothing keeps them opposite.
        /// </summary>
        public virtual bool IsHidden
        {
            get => isHidden;
            set => isHidden = value;
        }

        public virtual bool IsSelected
        {
            get => isSelected;
            set => isSelected = value;
        }

        public virtual bool IsExpanded
        {
            get => isExpanded;
            set => isExpanded = value;
        }

        public virtual bool IsReadOnly
        {
            get => isReadOnly;
            set => isReadOnly = value;
        }

        public virtual bool IsDirty
        {
            get => isDirty;
            set => isDirty = value;
        }

        public virtual bool IsActive
        {
            get => isActive;
            set => isActive = value;
        }

        /// <summary>
        /// Starts null, as do Geometry, Source and Terminal, so readers must handle null until a
        /// caller assigns a value.
        /// </summary>
        public virtual global::Geometry.Vector3 Parent
        {
            get => parent;
            set => parent = value;
        }

        public virtual global::Analytics.IntervalVector Geometry
        {
            get => geometry;
            set => geometry = value;
        }

        public virtual global::Geometry.BoundingBox Source
        {
            get => source;
            set => source = value;
        }

        // The tag placer tests a head point against the owner's box as Bounds (Source, as the
        // routing code tests points against Primary.Source).
        public virtual global::Geometry.BoundingBox Bounds
        {
            // The getter and setter go through the virtual Source property rather than the field,
            // so a subclass that overrides Source also changes what Bounds returns and stores.
            get => Source;
            set => Source = value;
        }

        public virtual global::Geometry.Vector3D Terminal
        {
            get => terminal;
            set => terminal = value;
        }

        /// <summary>
        /// The collection getters return the live list, not a copy, so a caller that adds to it
        /// changes this entity directly; the setters replace the reference, leaving anyone who kept
        /// the old list with a detached instance.
        /// </summary>
        public virtual global::System.Collections.Generic.List<global::Geometry.LineSegment> Labels4
        {
            get => labels;
            set => labels = value;
        }

        public virtual global::System.Collections.Generic.List<global::Geometry.BoundingBox> Nodes
        {
            get => nodes;
            set => nodes = value;
        }

        public virtual global::System.Collections.Generic.List<global::Geometry.Polyline> Edges
        {
            get => edges;
            set => edges = value;
        }

        /// <summary>
        /// The pending, removed, selected and highlighted lists are separate from Nodes and Edges,
        /// so moving an item between them, for example from PendingNodes into Nodes, is up to
        /// callers, and nothing stops the same box from appearing in several lists or twice in one.
        /// </summary>
        public virtual global::System.Collections.Generic.List<global::Geometry.BoundingBox> PendingNodes
        {
            get => pendingNodes;
            set => pendingNodes = value;
        }

        public virtual global::System.Collections.Generic.List<global::Geometry.Polyline> PendingEdges
        {
            get => pendingEdges;
            set => pendingEdges = value;
        }

        public virtual global::System.Collections.Generic.List<global::Geometry.BoundingBox> RemovedNodes
        {
            get => removedNodes;
            set => removedNodes = value;
        }

        public virtual global::System.Collections.Generic.List<global::Geometry.Polyline> RemovedEdges
        {
            get => removedEdges;
            set => removedEdges = value;
        }

        public virtual global::System.Collections.Generic.List<global::Geometry.BoundingBox> SelectedNodes
        {
            get => selectedNodes;
            set => selectedNodes = value;
        }

        public virtual global::System.Collections.Generic.List<global::Geometry.Polyline> SelectedEdges
        {
            get => selectedEdges;
            set => selectedEdges = value;
        }

        /// <summary>
        /// Only nodes have a highlighted list; this class has no matching list for edges.
        /// </summary>
        public virtual global::System.Collections.Generic.List<global::Geometry.BoundingBox> HighlightedNodes
        {
            get => highlightedNodes;
            set => highlightedNodes = value;
        }

        /// <summary>
        /// Assigning a new dictionary replaces the whole grouping at once; a null assignment is
        /// accepted and makes later reads return null.
        /// </summary>
        public virtual global::System.Collections.Generic.Dictionary<global::Geometry.Polyline, global::System.Collections.Generic.List<global::Geometry.Polyline>> EdgeGroups
        {
            get => edgeGroups;
            set => edgeGroups = value;
        }

        /// <summary>
        /// Each backing field is hidden from the debugger's variable windows, so the debugger shows
        /// each value once, through its property.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isEnabled = false;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isVisible = false;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isLocked = false;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isHidden = false;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isSelected = false;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isExpanded = false;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isReadOnly = false;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isDirty = false;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isActive = false;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::Geometry.Vector3 parent = null;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::Analytics.IntervalVector geometry = null;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::Geometry.BoundingBox source = null;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::Geometry.Vector3D terminal = null;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::System.Collections.Generic.List<global::Geometry.LineSegment> labels = new global::System.Collections.Generic.List<global::Geometry.LineSegment>();

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::System.Collections.Generic.List<global::Geometry.BoundingBox> nodes = new global::System.Collections.Generic.List<global::Geometry.BoundingBox>();

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::System.Collections.Generic.List<global::Geometry.Polyline> edges = new global::System.Collections.Generic.List<global::Geometry.Polyline>();

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::System.Collections.Generic.List<global::Geometry.BoundingBox> pendingNodes = new global::System.Collections.Generic.List<global::Geometry.BoundingBox>();

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::System.Collections.Generic.List<global::Geometry.Polyline> pendingEdges = new global::System.Collections.Generic.List<global::Geometry.Polyline>();

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::System.Collections.Generic.List<global::Geometry.BoundingBox> removedNodes = new global::System.Collections.Generic.List<global::Geometry.BoundingBox>();

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::System.Collections.Generic.List<global::Geometry.Polyline> removedEdges = new global::System.Collections.Generic.List<global::Geometry.Polyline>();

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::System.Collections.Generic.List<global::Geometry.BoundingBox> selectedNodes = new global::System.Collections.Generic.List<global::Geometry.BoundingBox>();

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::System.Collections.Generic.List<global::Geometry.Polyline> selectedEdges = new global::System.Collections.Generic.List<global::Geometry.Polyline>();

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::System.Collections.Generic.List<global::Geometry.BoundingBox> highlightedNodes = new global::System.Collections.Generic.List<global::Geometry.BoundingBox>();
    }

    /// <summary>
    /// Adds two endpoint curves and a numeric weight on top of every Network2 member; Start and End
    /// start null and Weight starts at zero, and nothing checks the sign or range of the weight.
    /// </summary>
    public class Connection : Network2
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::Geometry.Curve2 start = null;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::Geometry.Curve2 end = null;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private double weight = 0d;

        public virtual global::Geometry.Curve2 Start
        {
            get => start;
            set => start = value;
        }

        public virtual global::Geometry.Curve2 End
        {
            get => end;
            set => end = value;
        }

        public virtual double Weight
        {
            get => weight;
            set => weight = value;
        }
    }

    /// <summary>
    /// Sits two levels below Network2 through Segment3, and neither class adds members, so its
    /// state is exactly that of Network2.
    /// </summary>
    public class RoutedSegment : Segment3
    {
    }

    public class Segment3 : Network2
    {
    }
}

using System.Collections.Generic;
using Geometry;

namespace Diagram.Model
{
    /// <summary>
    /// Frame members under the names the routing code reads them by. The collision test of
    /// Routing/GeometryExtensionsCost.cs (Crosses of two nodes) reads Cursor, Root, Focus, Edge and
    /// Connector; TryMergeOverlap, IsMirroredPair and IsBlockedBy of GeometryExtensions.3.cs run the
    /// same tests, branch for branch and with the same tolerances, on Bounds, Outline, Strip,
    /// StartSegment and EndSegment; ToCell sets Cursor to the bounds of Root.
    /// </summary>
    public partial class Frame2
    {
        public virtual BoundingBox Bounds { get => Cursor; set => Cursor = value; }
        public virtual Polyline Outline { get => Root; set => Root = value; }
        public virtual BoundingBox Strip { get => Focus; set => Focus = value; }
        public virtual LineSegment StartSegment { get => Edge; set => Edge = value; }
        public virtual LineSegment EndSegment { get => Connector; set => Connector = value; }
        // OverlapsRegion/SharesEdge (GeometryExtensions.4) run the same test as IsBlockedBy with the
        // node's Extent point in the other's Box: the bounds of its outline, and its two segments.
        public virtual BoundingBox Box { get => Cursor; set => Cursor = value; }
        public virtual LineSegment Segment { get => Edge; set => Edge = value; }
        public virtual LineSegment AltSegment { get => Connector; set => Connector = value; }
        // The route builders read a leg's outline as Path (its only polyline).
        public virtual Polyline Path { get => Root; set => Root = value; }
        // The tag placer (App/RebarGeometry/TagPlacer) reads the node's head, leader end and elbow
        // by these names; ViewTagExtensions reads the same points as Start (the head it measures the
        // tag's offset from), End (leader end) and Extent (leader elbow).
        public virtual Vector3D HeadPosition { get => Start; set => Start = value; }
        public virtual Vector3D LeaderEnd { get => End; set => End = value; }
        public virtual Vector3D LeaderElbow { get => Extent; set => Extent = value; }
    }

    /// <summary>
    /// The routing code reads the drawing's projection kind (SharedKindI) as Settings.ProjectionKind
    /// of the document; the document holds one table, whose Alignment is its only SharedKindI.
    /// </summary>
    public partial class Document2
    {
        public virtual Table Settings { get => Root; set => Root = value; }
        // The route builders read the same table as Table, and its Alignment through Layout.
        public virtual Table Table { get => Root; set => Root = value; }
        public virtual Table Layout { get => Root; set => Root = value; }
    }

    public partial class Table
    {
        public virtual SharedKindI ProjectionKind { get => Alignment; set => Alignment = value; }
        public virtual SharedKindI Projection { get => Alignment; set => Alignment = value; }
    }

    /// <summary>
    /// Routing figures of a node: the owners and nodes it collides with are the only sets of those
    /// element types (Items, Components); the collision cost and the merge count are held by no
    /// member (Weight and Density are not read by the routing code).
    /// </summary>
    public partial class Metrics3
    {
        public virtual HashSet<ISharedSettings> RelatedOwners { get => Items; set => Items = value; }
        public virtual HashSet<ElementNode> RelatedNodes { get => Components; set => Components = value; }
        public virtual double Cost { get; set; }
        public virtual double Extension { get; set; }
    }
}

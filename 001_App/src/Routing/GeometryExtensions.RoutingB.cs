using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Configuration2;
using Diagram.Model;
using Geometry;
using Curve2 = Diagram.Model.Curve2;

namespace Routing
{
    /// <summary>
    /// Members of GeometryExtensions that the routing code calls under names no file held, joined to
    /// the members that do the work (issue 5 job 3): a range setting by kind is Lookup (cell, curve,
    /// path segment) or FindByKind (block); a reading by kind is Lookup.
    /// </summary>
    public static partial class GeometryExtensions
    {
        /// <summary>A reading's kind is the asked kind (SharedKindP is no flag set).</summary>
        public static bool Matches(this SharedKindP kind, SharedKindP other) => kind == other;

        /// <summary>ForEachPairInParallel: every pair of an item of the first list with an item of the second, in order.</summary>
        public static IEnumerable<Network2[]> EnumeratePairs(List<Network2> first, List<Network2> second)
        {
            foreach (Network2 a in first)
                foreach (Network2 b in second)
                    yield return new[] { a, b };
        }
    
        /// <summary>
        /// IsFullyCovered(ElementNode, Table): a rule covers the node's outline (Anchor), or the
        /// start or end segment, when their points lie inside the rule's ring within Tolerance. The
        /// point-wise tests (IsNotAnchor, IsNotStartPoint, IsNotEndPoint) take the corners and the
        /// segment ends; the others the sampled polylines.
        /// </summary>
        private sealed class DominanceContext
        {
            public ElementNode Model;
            public Polyline Anchor;
            public double Tolerance;

            public bool IsNotEqualToAnchor(Polyline rule) => !IsInsideRingDefault(rule, Anchor.Corners, true, Tolerance);

            public bool IsNotAnchor(Polyline rule) => !IsInsideRingDefault(rule, Anchor.Corners, true, Tolerance);

            public bool IsNotStartPoint(Polyline rule) => !IsInsideRingDefault(rule, Model.Style.Edge.Points, true, Tolerance);

            public bool IsNotEndPoint(Polyline rule) => !IsInsideRingDefault(rule, Model.Style.Connector.Points, true, Tolerance);
        }

        /// <summary>IsFullyCovered(ElementNode, Table): the sampled start segment (Anchor) lies inside a rule.</summary>
        private sealed class ConnectionContext
        {
            public DominanceContext Holder;
            public Polyline Anchor;

            public bool IsNotAnchorMatch(Polyline rule) => !IsInsideRingDefault(rule, Anchor.Corners, true, Holder.Tolerance);
        }

        /// <summary>IsFullyCovered(ElementNode, Table): the sampled end segment (Anchor) lies inside a rule.</summary>
        private sealed class ArcContext
        {
            public DominanceContext Holder;
            public Polyline Anchor;

            public bool IsNotAnchorMatchAlt(Polyline rule) => !IsInsideRingDefault(rule, Anchor.Corners, true, Holder.Tolerance);
        }

        /// <summary>
        /// HasMatchingFace(ISharedSettings): a selected edge of the primary network is the note
        /// (Anchor) itself (IsSameShapeDefault), a label lies inside it (both ends).
        /// </summary>
        private sealed class AnchorEquality
        {
            public Polyline Anchor;

            public bool IsSameAsAnchor(Polyline edge) => IsSameShapeDefault(edge, Anchor);

            public bool IsOnAnchorRegion(LineSegment label) => IsInsideRingDefault(Anchor, label.Points, true, 1e-06);
        }

        /// <summary>
        /// UpdateWireLength keeps the uncovered periods of a wire "allowed by the rules": a period
        /// lies inside one of the table's rule rings (both ends; guess, as IsFullyCovered's rules).
        /// </summary>
        public static bool IsWithin(this LineSegment segment, Table rules) => rules.Rules != null && rules.Rules.Any(rule => IsInsideRingDefault(rule, segment.Points, true, 1e-06));

        /// <summary>IsReachable(PathSegment): each marker point is reachable for the segment (the point overload, as ModelThresholdCheck).</summary>
        private sealed class CurveCollector
        {
            public PathSegment Model;
            public double Threshold;

            public bool IsWithinThreshold(Vector3D point) => IsReachable(point, Model, Threshold);
        }

        /// <summary>
        /// IsExpandable(Network2): the network's state (Context) and whether an edge point lies at a
        /// corner of one of its entries (HasNearbyPoint) or on one of them (HasNearbyEdge), within
        /// 1e-06 (guess: the names tell the two apart, no call shows the tolerance).
        /// </summary>
        private sealed class ExpansionContext
        {
            public BagContainer Context;

            public bool HasNearbyPoint(Vector3D point) => Context.Entries.Any(entry => entry.Corners.Any(corner => GeometryExtensions3.Distance(corner, point) <= 1e-06));

            public bool HasNearbyEdge(Vector3D point) => Context.Entries.Any(entry => GeometryExtensions3.Length(point, entry) <= 1e-06);
        }
    }

    /// <summary>
    /// The kind of a path segment as IsReachable(PathSegment) names it: PathSegment.Kind is a
    /// SharedKindF, whose Default is Kind0, the kind GetSpatialKind gives what is no room, space
    /// or area (guess).
    /// </summary>
    internal static class PathSegmentKind
    {
        public const SharedKindF Default = SharedKindF.Kind0;
    }
}

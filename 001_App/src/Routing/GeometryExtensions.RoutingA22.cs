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
    /// Closures and lambda-cache entries of the route finders (GeometryExtensions.5/.6/.8/.9) held by
    /// no file, written from their calls (issue 5 job 3, round 22; guesses marked in the README).
    /// </summary>
    public static partial class GeometryExtensions
    {
        private sealed partial class DelegateCache
        {
            /// <summary>FindRoutes: a curve's range setting gives its reading (as GenerateSegments(Cell) reads them).</summary>
            internal Reading GetDkf(RangeSettings range) => range.Context;

            /// <summary>FilterAndLinkRoutes: a straight reading (Kind1, the range GenerateStraightCandidates reads; guess).</summary>
            internal bool IsPX(Reading reading) => reading.Kind == SharedKindP.Kind1;

            /// <summary>FilterAndLinkRoutes, FindRoutes: a stepped/turn reading (Kind2, the range GenerateFallbackSections and CreateRouteAtStep read; guess).</summary>
            internal bool IsPx(Reading reading) => reading.Kind == SharedKindP.Kind2;

            /// <summary>FindRoutes: a range setting other than the direct one (Kind1) lets the stepped search run (guess).</summary>
            internal bool IsNotPX(RangeSettings range) => range.Direction != SharedKindP.Kind1;

            /// <summary>FindRoutes: routes are ordered by their weight plus their distance from the curve's middle (Opacity + Thickness, as BuildCandidate sets them; guess).</summary>
            internal double SumDCFDCf(Layer route) => route.Opacity + route.Thickness;

            /// <summary>CreateRouteCandidates: a cell with a box and an anchor can be measured and routed (guess).</summary>
            internal bool IsNotZero(Cell cell) => cell.Label != null && cell.Anchor != null;

            /// <summary>Route: a placed tag gives the cell it belongs to (its owner).</summary>
            internal ISharedSettings GetDLBThird(ElementNode node) => node.Owner;

            /// <summary>Route(bounds, …): a column tag that, after layout, lies on a placed node (guess).</summary>
            internal bool IsNotEmptyMh(ElementNode node) => Crosses(node, SharedState.Instance.Nodes, false);

            /// <summary>Route(bounds, …): a column candidate is grouped by the number of tags it places.</summary>
            internal int CountDLDqy(Cell2 candidate) => candidate.Children.Count;

            /// <summary>Route(bounds, …): the group key, the number of tags placed.</summary>
            internal int GetKeyQy(IGrouping<int, Cell2> group) => group.Key;
        }

        /// <summary>
        /// SplitRouteGroups: a cut node is kept when it has more children than the target's
        /// Opacity (strictly), as 005's twin SplitGroups keeps a fragment with more entries than
        /// MinimumWeight.
        /// </summary>
        public static bool HasLongPart(this List<ElementNode> children, LineOptions options) => children.Count > options.Opacity;

        /// <summary>
        /// FindRoutes: the placement kind and curve being routed. A reading of another kind than
        /// the placement's (ToCategory); a found route is kept when its distance from the curve's
        /// middle (Thickness) lies within the placement's range setting (IsInRange) or below its
        /// upper bound (IsBelowThreshold); an unset (NaN) bound keeps it (guesses).
        /// </summary>
        private sealed class CandidateState
        {
            public SharedKindL Key;
            public Curve2 Range;

            public bool IsOtherKey(Reading reading) => reading.Kind != ToCategory(Key);

            public bool IsInRange(Layer route)
            {
                RangeSettings setting = Lookup(Range, Key);
                if (setting == null) return true;
                return !(route.Thickness < setting.MinValue) && !(route.Thickness > setting.MaxValue);
            }

            public bool IsBelowThreshold(Layer route)
            {
                RangeSettings setting = Lookup(Range, Key);
                if (setting == null) return true;
                return !(route.Thickness > setting.MaxValue);
            }
        }

        /// <summary>
        /// ComputeAllRoutes: a chunk of the document's segments is filtered and linked with the
        /// flag given to the call (FilterAndLinkRoutes fills the route cache).
        /// </summary>
        private sealed class FlagBatch
        {
            public bool Flag;

            public void ApplyFlag(List<Segment2> segments) => FilterAndLinkRoutes(segments, Flag);
        }

        /// <summary>
        /// Route: the cells placed by the first candidate; each candidate of the set is given
        /// them as its contents (guess).
        /// </summary>
        private sealed class CandidateSet
        {
            public List<ISharedSettings> Values;

            public void AssignValues(Cell2 candidate) => candidate.Contents = Values;
        }

        /// <summary>
        /// Route(bounds, …): the table the column is laid out on; a cell's leader goes to its anchor
        /// in the table plane (for the cells ordered by angle and for those ordered on the side of
        /// a 90-degree column; guess).
        /// </summary>
        private sealed class ConnectionMapper
        {
            public Table Source;

            public Vector3D SelectPrimary(Cell cell) => GeometryExtensions2.ProjectPointOntoPlane(cell.Anchor, Source.Left);
        }

        /// <summary>Route(bounds, …): the distance from the column start to an anchor along the table's Footer.</summary>
        private sealed class DistanceCheck
        {
            public ConnectionMapper Mapper;
            public Vector3D Point;

            public double MeasureDistance(Vector3D anchor) => System.Math.Abs(DotWithDirection(Point, anchor, Mapper.Source.Footer));
        }

        /// <summary>FindRoutes: the period of the curve that holds the projected point (within 1e-06).</summary>
        private sealed class PointProximity
        {
            public Vector3D Reference;

            public bool IsCloseTo(LineSegment period) => IsPointOnSegment(Reference, period, 1e-06);
        }
    }
}

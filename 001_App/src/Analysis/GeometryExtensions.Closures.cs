// The lambda holders (captured values and predicates) that GeometryExtensions' members create.
using System;
using App.Models4;
using Geometry;
using G3 = App.Geometry.GeometryExtensions3;

namespace Analysis
{
    public static partial class GeometryExtensions
    {
        private const double PointTolerance = 1e-06;

        /// <summary>The tolerance shared by the ContactFilters of one HasRedundantContacts call.</summary>
        internal sealed class Scope
        {
            public double Weight;
        }

        /// <summary>A segment matches the target when both ends coincide, in either direction, within the scope's tolerance.</summary>
        internal sealed class ContactFilter
        {
            public Scope scope;
            public LineSegment target;

            public bool Matches(LineSegment segment) =>
                segment != null && target != null
                && ((G3.Distance(segment.First, target.First) <= scope.Weight && G3.Distance(segment.Second, target.Second) <= scope.Weight)
                    || (G3.Distance(segment.First, target.Second) <= scope.Weight && G3.Distance(segment.Second, target.First) <= scope.Weight));
        }

        /// <summary>An order matches when it has the target's UniqueId.</summary>
        internal sealed class AtomMatcher
        {
            public Order target;
            public Func<Order, bool> predicate;

            public bool SameId(Order order) => order != null && order.UniqueId == target.UniqueId;
        }

        /// <summary>A point matches when it lies on the target point.</summary>
        internal sealed class PlaneMatcher
        {
            public Vector3D target;

            public bool SamePoint(Vector3D point) => point != (Vector3D)null && G3.Distance(point, target) <= PointTolerance;
        }

        /// <summary>The distance limit shared by the DistanceThresholdFilters of one AllMatchWithin call.</summary>
        internal sealed class EpsilonHolder
        {
            public double Limit;
        }

        /// <summary>A point matches when it lies within the limit of the anchor.</summary>
        internal sealed class DistanceThresholdFilter
        {
            public EpsilonHolder Bounds;
            public Vector3D Anchor;

            public bool WithinLimit(Vector3D point) => point != (Vector3D)null && G3.Distance(point, Anchor) <= Bounds.Limit;
        }

        /// <summary>A document matches when it has the name.</summary>
        internal sealed class NameFilter
        {
            public string Name;

            public bool NameMatches(Document2 document) => document != null && document.Name == Name;
        }

        /// <summary>A setting matches when its amount lies within the radius of the centre height.</summary>
        internal sealed class CenteredRangeFilter
        {
            public double Radius;
            public double Center;

            public bool WithinRadius(App.Configuration.ValuedSetting setting) => setting != null && Math.Abs(setting.Amount - Center) <= Radius;
        }

        /// <summary>A group matches when an outline of its orders has a point at the setting's amount height.</summary>
        internal sealed class CenterMatcher
        {
            public App.Configuration.ValuedSetting Point;

            public bool ContainsPoint(System.Collections.Generic.List<Order> group) =>
                group != null && group.Exists(order => order?.ToProfileCurveLoops()?.Corners.Exists(corner => Math.Abs(corner.Z - Point.Amount) < PointTolerance) == true);
        }

        /// <summary>
        /// SplitByAxis' filter: an order matches when the reference point lies in its outline
        /// (IntersectsPlane, with the boundary rule and tolerance given); the rest are the orders
        /// whose Description is not among the matched ones.
        /// </summary>
        internal sealed class RangeFilter
        {
            public Vector3D Reference;
            public bool IncludeBoundary;
            public double Tolerance;
            public System.Collections.Generic.IEnumerable<string> ExcludedIds;

            public bool MatchesReachable(Order order) => IntersectsPlane(order, Reference, IncludeBoundary, Tolerance);

            public bool NotInExcluded(Order order) => order != null && !System.Linq.Enumerable.Contains(ExcludedIds, order.Description);
        }

        /// <summary>
        /// FilterByLabel's filter: a record matches when its label is the title (of the four texts
        /// a TextFields holds, Name, Label, Code and Tag, the one FilterByLabel names).
        /// </summary>
        internal sealed class LabelFilter
        {
            public string TitleName;

            public bool HasTitle(Elements2.Container container) => container is App.Profiles.TextFields fields && fields.Label == TitleName;
        }

        /// <summary>
        /// GetInlierArcs' holder of the two largest readings of an outline's points (DelegateCache
        /// ReadZ, ReadNegativeZ): a point matches when its reading is exactly that value, as the points
        /// tested are the outline's own.
        /// </summary>
        internal sealed class ArcBuilder
        {
            public double FirstValue;
            public double SecondValue;

            public bool EqualsFirstValue(Vector3D point) => point != (Vector3D)null && DelegateCache.Instance.ReadZ(point) == FirstValue;

            public bool EqualsSecondValue(Vector3D point) => point != (Vector3D)null && DelegateCache.Instance.ReadNegativeZ(point) == SecondValue;
        }
    }

    /// <summary>
    /// Two orders are connected when a corner of one lies on the other's outline
    /// (GeometryExtensions.SelectRelatedAtoms, which GroupConnectedNodes uses to group the orders
    /// that touch).
    /// </summary>
    internal static class Relations
    {
        public static bool AreConnected(Order first, Order second)
        {
            Polyline a = GeometryExtensions.ToProfileCurveLoops(first);
            Polyline b = GeometryExtensions.ToProfileCurveLoops(second);
            if (a == null || b == null) return false;
            foreach (Vector3D corner in a.Corners) if (G3.Length(corner, b) <= Tolerance) return true;
            foreach (Vector3D corner in b.Corners) if (G3.Length(corner, a) <= Tolerance) return true;
            return false;
        }

        private const double Tolerance = 1e-06;
    }
}

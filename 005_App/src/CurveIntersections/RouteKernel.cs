// The shared run state (Runtime2), the cost and state kernel (RouteKernel) and the placement kernel
// (LoopHelper) of the route and tag-placement search (RoutePlanner.cs), with the members the search
// calls. What they compute follows part 001's twin of this engine where it has one (Routing:
// PropagateCost = the relaxation, ComputeCost/ToMetrics = the costs and bars, ToSnapshot = the
// snapshot): a placement's collision measure counts the other elements' placements whose boxes it
// overlaps.
using System;
using System.Collections.Generic;
using System.Linq;
using Analytics2;
using Contracts;
using CurveGeometry;
using Geometry;
using Materials;
using Tolerance = Materials.Tolerance;

namespace CurveIntersections
{
    /// <summary>The network and the search run the planner works on, set when a run starts.</summary>
    public class Runtime2
    {
        public static Runtime2 Instance { get; } = new Runtime2();

        public SolverConfig Network { get; set; } = new SolverConfig();

        public SearchContext Search { get; set; } = new SearchContext();
    }

    /// <summary>Collision measures and element sets of a list of placements, to put back after a rejected move.</summary>
    public class FragmentSnapshot
    {
        public double[] Values { get; set; }

        public HashSet<IMaterialProperties>[] Sets { get; set; }
    }

    public static class RouteKernel
    {
        /// <summary>
        /// Relaxation: the placement's collisions against the others. A placement of no element
        /// sums its sub-placements; placements of the same element never collide; a group among
        /// the others is entered.
        /// </summary>
        public static void PropagateCost(Fragment item, List<Fragment> others, CurveKind mode, bool reset)
        {
            if (reset)
            {
                item.State.Collisions = 0;
                item.State.CollidingPlacements = new HashSet<Fragment>();
                item.State.CollidingElements = new HashSet<IMaterialProperties>();
            }
            if (item.Owner == null)
            {
                item.Parts.ForEach(child => PropagateCost(child, others, mode, true));
                item.State.Collisions += item.Parts.Sum(child => child.State.Collisions);
                item.State.CollidingElements = new HashSet<IMaterialProperties>(item.Parts.SelectMany(child => child.State.CollidingElements));
                return;
            }
            foreach (var other in others)
            {
                if (ReferenceEquals(other, item)) continue;
                if (other.Owner == null)
                {
                    PropagateCost(item, other.Parts, mode, false);
                    continue;
                }
                if (ReferenceEquals(other.Owner, item.Owner)) continue;
                if (item.Shape?.BoundingBox == null || other.Shape?.BoundingBox == null) continue;
                if (!GeometryExtensions.Intersects(item.Shape.BoundingBox, other.Shape.BoundingBox, 1e-06)) continue;
                item.State.Collisions += 1;
                item.State.CollidingPlacements.Add(other);
                item.State.CollidingElements.Add(other.Owner);
            }
        }

        /// <summary>The bars of a placement: its primary cost (computed when -1 is given), the other two costs and its load.</summary>
        public static ReplacementBars ToMetrics(Fragment item, double primary)
        {
            return new ReplacementBars
            {
                Dbx = primary == -1.0 ? ComputeCost(item, Tolerance.pT) : primary,
                DbY = ComputeCost(item, Tolerance.pU),
                Dbz = ComputeCost(item, Tolerance.pt),
                Dby = item.State.Collisions,
                DbZ = item.State.DbN,
            };
        }

        public static FragmentSnapshot ToSnapshot(List<Fragment> items)
        {
            return new FragmentSnapshot
            {
                Values = items.Select(item => item.State.Collisions).ToArray(),
                Sets = items.Select(item => new HashSet<IMaterialProperties>(item.State.CollidingElements)).ToArray(),
            };
        }

        /// <summary>
        /// The cost of one placement: pT and pU add its five measures, pt the first two (collisions
        /// and leader length); a placement of no element adds its sub-placements' costs.
        /// </summary>
        public static double ComputeCost(Fragment item, Tolerance kind)
        {
            var state = item.State;
            double cost = kind == Tolerance.pt ? state.Collisions + state.LeaderLength : state.Collisions + state.LeaderLength + state.Dbl + state.DbL + state.DbN;
            if (item.Owner == null) cost += item.Parts.Sum(child => ComputeCost(child, kind));
            return cost;
        }

        /// <summary>The cost of a solution: the collisions of its placements.</summary>
        public static double ComputeCost(List<Fragment> items) => items.Sum(item => item.State.Collisions);

        /// <summary>The secondary measure of a placement: its leader length.</summary>
        public static double LeaderLength(Fragment item) => item.Shape?.Leader == null ? 0.0 : GeometryExtensions.VectorLength(item.Shape.Leader);

        /// <summary>The distance the tag type of the point set's display mode keeps from its element (0 when the set lists none).</summary>
        public static double TagClearance(ValueSet tagTypes, PointSet points)
        {
            return tagTypes?.Items.Where(pair => pair.Kind == points.Kind).Select(pair => pair.Value).DefaultIfEmpty(0.0).Max() ?? 0.0;
        }

        /// <summary>The box of the ranges (X, Y, Z); a missing range is 0.</summary>
        public static BoundingVolume RangeBox(RangeSeries series)
        {
            double Low(int i) => series.Ranges != null && series.Ranges.Length > i ? series.Ranges[i].Low : 0.0;
            double High(int i) => series.Ranges != null && series.Ranges.Length > i ? series.Ranges[i].High : 0.0;
            return new BoundingVolume { Min = new Point2 { X = Low(0), Y = Low(1), Z = Low(2) }, Max = new Point2 { X = High(0), Y = High(1), Z = High(2) } };
        }
    }

    public static partial class LoopHelper
    {
        /// <summary>
        /// Places a placement among others: its collisions are computed again, and so are those
        /// of the placements it now collides with and of those that collided with it or with a
        /// placement no longer in the list (the one it replaced); this changes them in place.
        /// </summary>
        public static void PlaceAmong(List<Fragment> all, Fragment item, CurveKind mode)
        {
            var members = new HashSet<Fragment>(all);
            var touched = all.Where(other => other.State.CollidingPlacements.Any(related => ReferenceEquals(related, item) || !members.Contains(related))).ToList();
            RouteKernel.PropagateCost(item, all, mode, true);
            foreach (var other in touched.Concat(item.State.CollidingPlacements).Distinct().ToList())
            {
                if (!ReferenceEquals(other, item)) RouteKernel.PropagateCost(other, all, mode, true);
            }
        }

        /// <summary>Puts the collision measures and element sets of a snapshot back.</summary>
        public static void RestoreSnapshot(List<Fragment> items, FragmentSnapshot snapshot)
        {
            for (int i = 0; i < items.Count && i < snapshot.Values.Length; i++)
            {
                items[i].State.Collisions = snapshot.Values[i];
                items[i].State.CollidingElements = new HashSet<IMaterialProperties>(snapshot.Sets[i]);
            }
        }

        /// <summary>
        /// Moves a placement by an offset: its box and outline, and its leader (which runs from the
        /// element to the placement) lengthens by it. Nothing moves without a leader (span -1);
        /// with others given, its collisions are computed again.
        /// </summary>
        public static void MovePlacement(Fragment item, double span, Vector3 offset, List<Fragment> others, bool moveShape)
        {
            if (span < 0 || item.Shape?.Leader == null) return;
            item.Shape.Leader = item.Shape.Leader + offset;
            if (moveShape)
            {
                if (item.Shape.BoundingBox != null) item.Shape.BoundingBox = new BoundingVolume { Min = item.Shape.BoundingBox.Min + offset, Max = item.Shape.BoundingBox.Max + offset };
                if (item.Shape.Outline != null) item.Shape.Outline = new Barrier { Points = item.Shape.Outline.Points.Select(point => point + offset).ToList() };
            }
            if (others != null) RouteKernel.PropagateCost(item, others, Runtime2.Instance.Search.SearchOptions.Mode, true);
        }

        /// <summary>Brings a moved placement's measures up to date: its leader length; with others given, its collisions too.</summary>
        public static void RefreshMeasures(Fragment item, SolverConfig network, SearchContext context, List<Fragment> others, List<Fragment> fixedItems)
        {
            item.State.LeaderLength = RouteKernel.LeaderLength(item);
            if (others == null) return;
            var all = fixedItems == null ? others : others.Concat(fixedItems).ToList();
            RouteKernel.PropagateCost(item, all, context.SearchOptions.Mode, true);
        }
    }
}

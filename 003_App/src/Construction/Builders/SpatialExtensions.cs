/*
 * Builds records, weighted holding sets, areas, text keys, boundary regions and overlap and
 * separation checks for a network model through static extension methods. A Network holds Links,
 * which are Segments, plus Junctions and an Extent; a Segment holds Nodes, which are Waypoints,
 * and its own Extent. ToPortfolio, BuildWeightedSet and ComputeArea each walk this tree, call the
 * same-named method on the children and hand the pieces to Aggregator. Several entry points cast
 * to dynamic so the overload is chosen by runtime type, with catch-all overloads that log and
 * return null, false or a default key. Most failures are logged through Logger and reported as
 * null, 0 or false instead of being thrown.
 */
using Aggregation;
using App.Portfolio;
using Chains;
using Charting.Filters;
using Charting.Panels;
using Contouring.Sampling;
using Contouring.Text;
using Diagnostics2;
using Geometry;
using Geometry.Model;
using GeometryExtensions;
using Networks;
using Parameters;
using Routing;
using System;
using System.Collections.Generic;
using System.Linq;
using RecordContracts;
using Segment = Networks.Segment;
using Shape = RecordContracts.Shape;

namespace Construction.Builders
{
    public static class SpatialExtensions
    {
        /// <summary>
        /// Pairs each coordinate with the shape at the same index and formats every pair as the
        /// shape key and coordinate key wrapped in the StringTable pair markers. The sorted entries
        /// are joined with the Text495 separator. Both lists must have equal counts; otherwise a
        /// warning is logged and null is returned, and two empty lists give an empty string.
        /// </summary>
        public static string JoinSortedPairs(this List<Coordinate> d, List<Shape> e)
        {
            string f = StringTable.Text495();
            List<string> g = new List<string>();
            if (d.Count != e.Count)
            {
                Logger.LogWarning(StringTable.PairCountMismatch());
                return null;
            }
            for (int h = 0; h < d.Count; h++)
            {
                Coordinate i = d[h];
                Shape j = e[h];
                // Keys come from GetKey, which picks a ResolveKey overload by runtime type; a null
                // element yields a null key, and concatenation treats it as empty text.
                string k = StringTable.PairLeft() + GetKey(j) + StringTable.PairRight() + GetKey(i);
                g.Add(k);
            }
            // Sorting with the default string comparer makes the result independent of input
            // order, so the same pairs listed in another order give the same string.
            g.Sort();
            return string.Join(f, g);
        }

        /// <summary>
        /// Returns the X component that ComputeDisplacement gives for the bounding box of
        /// GetUnionShape's rectangle; GetHeight is the Y counterpart. A null collection logs an
        /// error, and a null box returns 0 silently.
        /// </summary>
        public static double MeasureExtent(this PathCollection d)
        {
            if (d == null)
            {
                Logger.LogError(StringTable.MeasureExtentNull());
                return 0;
            }
            var n = GeometryExtensions3.BoundingBox(GetUnionShape(d));
            if (n == null)
                return 0;
            return GeometryExtensions3.ComputeDisplacement(n).X;
        }

        /// <summary>
        /// Collects every coordinate of every shape through NodeAccess.GetCoordinates with its flag
        /// set. It then keeps each coordinate for which RingEstimates.FilterSameRingMembers, run
        /// against the whole collected list, returns exactly one element; any other count drops it.
        /// The filter runs once per coordinate over the full list, so the work grows with the
        /// square of the coordinate count when the filter scans that list. A null input gives null
        /// and an empty input an empty list.
        /// </summary>
        public static List<Coordinate> SelectUniqueEdges(this IEnumerable<Shape> d)
        {
            if (d == null)
                return null;

            List<Coordinate> e = new List<Coordinate>();
            foreach (var r in d)
                e.AddRange(NodeAccess.GetCoordinates(r, true));

            List<Coordinate> f = new List<Coordinate>();
            foreach (var i in e)
                if (RingEstimates.FilterSameRingMembers((Coordinate)i, e).Count == 1)
                    f.Add((Coordinate)i);

            return f;

        }

        /// <summary>
        /// Returns the vertical label when the curve's tangent is steep, and otherwise compares the
        /// curve's midpoint height with the segment. With the default f of 0.7854 radians,
        /// Math.Sin(f) is about 0.7071, so a DynamicTangent Z of 0.8 or -0.8 is vertical while 0.5
        /// is not. A null waypoint, segment or position gives null.
        /// </summary>
        public static string ClassifyAlignment(this Waypoint d, Segment e, double f = 0.7854)
        {
            if (d == null || e == null || d.Position == null)
                return null;
            Curve3 g = d.Position;
            if (Math.Abs(g.DynamicTangent().Z) > Math.Sin(f))
                return StringTable.AlignmentVertical();
            // PointAt(0.5) is compared against the mean Z of the segment's node points; the
            // comparison is strict, so a midpoint exactly at the mean is labelled below.
            if (g.PointAt(0.5).Z > GeometryExtensions3.Mean(NodeAccess.GetNodePoints(e)).Z)
                return StringTable.AlignmentAbove();
            return StringTable.AlignmentBelow();
        }

        /// <summary>
        /// Builds a region from the segment's merged node path and one inner path offset from it.
        /// The outer path must close within 1e-6, and each node contributes one offset, the negated
        /// GetOriginY of its Path, in node order. The outer path and the path returned by
        /// CurveExtensions.ResolvePath become the outer curve and the single inner curve passed to
        /// CurveFactory.CreateRegion. Any failed check logs and returns null.
        /// </summary>
        public static Geometry.Model.Shape BuildBoundaryPolygon(this Segment d)
        {
            if (d == null)
            {
                Logger.LogError(StringTable.BoundaryNull());
                return null;
            }
            Path2 e = ToSegmentPath(d);
            List<double> f = new List<double>();
            if (!e.IsClosed(1e-6))
            {
                Logger.LogWarning(StringTable.BoundarySegmentPrefix() + d.Id.ToString() + StringTable.PathNotClosed());
                return null;
            }
            foreach (var i in d.Nodes)
            {
                double j = i.Path.GetOriginY();
                // A node whose GetOriginY is 0.3 contributes -0.3; a result of 0 trips the
                // zero-offset check below.
                f.Add(j * -1);
            }
            // A zero offset from any node stops the build, since the inner path would lie on the
            // outer one and give no region.
            if (f.Any(v => v == 0))
            {
                Logger.LogWarning(StringTable.SegmentPrefix() + d.Id.ToString() + StringTable.ZeroOffset());
                return null;
            }
            // ResolvePath gets the closed outer path, the per-node offsets and the same 1e-6
            // tolerance used for the closure test.
            Path2 k = CurveExtensions.ResolvePath(e, f, null, false, 1e-6);
            return CurveFactory.CreateRegion((Curve3)e, new List<Curve3>() { (Curve3)k }, 1e-6);
        }

        /// <summary>
        /// Builds one combined record for the network from several parts, in this order: a record
        /// for each link that yields one, then one per junction, then a position built from the
        /// Extent and NodeAccess.Area of the network. All of them are passed to
        /// Aggregator.CombineRecords. Junctions and Extent are required, while a null Links
        /// collection is treated as empty.
        /// </summary>
        public static Portfolio3 ToPortfolio(this Network d)
        {
            if (d == null)
            {
                Logger.LogError(StringTable.NetworkNull());
                return null;
            }
            if (d.Junctions == null)
            {
                Logger.LogError(StringTable.JunctionsNull());
                return null;
            }

            if (d.Extent == null)
            {
                Logger.LogError(StringTable.NetworkExtentNull());
                return null;
            }


            double e = 0;
            List<Portfolio3> f = new List<Portfolio3>();
            foreach (var r in d.Links ?? Enumerable.Empty<Segment>())
            {
                Portfolio3 i = r.ToPortfolio();
                // A link whose record is null is left out; junction results below are added as
                // returned.
                if (i != null)
                {
                    f.Add(i);
                    e += NodeAccess.Area(r);
                }
            }
            foreach (var r in d.Junctions)
                f.Add(r.ToPortfolio());

            f.Add(FlowCalculations.ToPosition(d.Extent, NodeAccess.Area(d)));

            return Aggregator.CombineRecords(f);
        }

        /// <summary>
        /// Combines one record per node with a position built from the Extent, sized by the first
        /// value that RingEstimates.ComputeExcessAndShare gives for the segment. Nodes must be
        /// non-null.
        /// </summary>
        public static Portfolio3 ToPortfolio(this Segment d)
        {
            if (d == null)
            {
                Logger.LogError(StringTable.SegmentNull());
                return null;
            }
            if (d.Nodes == null)
            {
                Logger.LogError(StringTable.NodesNull());
                return null;
            }


            // The is test fails for a null Extent too, so a missing Extent is reported with the
            // same not-an-entry-list message.
            if (!(d.Extent is EntryList))
            {
                Logger.LogError(StringTable.ExtentNotEntryList());
                return null;
            }
            List<Portfolio3> e = new List<Portfolio3>();
            foreach (var r in d.Nodes)
            {
                e.Add(r.ToPortfolio());

            }

            e.Add(d.Extent.ToPosition(RingEstimates.ComputeExcessAndShare(d).First));

            return Aggregator.CombineRecords(e);
        }


        /// <summary>
        /// Turns the waypoint's weighted set, weighted by its ComputeArea, into a record. A missing
        /// Position is an error returning null. A missing Path only warns and builds a record from
        /// an empty holding set with weight 0 instead of stopping.
        /// </summary>
        public static Portfolio3 ToPortfolio(this Waypoint d)
        {
            if (d == null)
            {
                Logger.LogError(StringTable.WaypointNull());
                return null;
            }
            if (d.Position == null)
            {
                Logger.LogError(StringTable.PositionNull());
                return null;
            }

            if (d.Path == null)
            {
                Logger.LogWarning(StringTable.PathMissing());
                return WeightedConversions.ToPortfolio(
                    WeightedConversions.Weighted(new HoldingSet(new List<Holding>(), new List<double>()), 0)
                    );
            }

            return WeightedConversions.ToPortfolio(WeightedConversions.Weighted(d.BuildWeightedSet(), d.ComputeArea()));
        }

        /// <summary>
        /// dynamic 扩展也可以捕获
        /// </summary>
        public static Portfolio3 LeafToTreeNode(this Leaf d)
        {
            // The dynamic argument defers overload choice to run time, so a Network, Segment or
            // Waypoint reaches its own ToPortfolio and any other runtime type reaches the private
            // object overload.
            return ToPortfolio((dynamic)d);
        }

        /// <summary>
        /// Catch-all for runtime types with no specific ToPortfolio: logs the type name between two
        /// StringTable fragments and returns null.
        /// </summary>
        private static Portfolio3 ToPortfolio(this object d)
        {
            var pContent = StringTable.UnsupportedTypePrefix() + d.GetType().Name + StringTable.Text815();
            Logger.LogError(pContent);
            return null;
        }

        /// <summary>
        /// Merges the waypoints' positions into chains with tolerance 1e-06 and builds a region,
        /// with no inner curves, from only the first chain MergeChains returns; further chains are
        /// dropped. A null group or null Waypoints passes a null curve to CreateRegion, and null
        /// waypoints contribute null positions to the merge list.
        /// </summary>
        public static Group ToSegmentPath(this PlanGroup d)
        {
            Path2 e = d?.Waypoints == null
                ? null
                : GeometryExtensions2.MergeChains(d.Waypoints.Select(r => r?.Position).ToList(), 1e-06)
                    .FirstOrDefault();
            return CurveFactory.CreateRegion((Curve3)e, null, 1e-06);
        }

        /// <summary>
        /// 3d
        /// </summary>
        public static Path2 ToSegmentPath(this Segment d)
        {
            return new Path2()
            {
                Curves = d?.Nodes == null
                                        ? null
                                        : GeometryExtensions2.MergeChains(d.Nodes.Select(r => r?.Position).ToList(), 1e-06)
                                        .Cast<Curve3>().ToList()
            };
        }

        /// <summary>
        /// Reports overlap only when GeometryExtensions3.IsConvex accepts the four endpoints with
        /// tolerance 1e-6. Past that gate the segments overlap when their endpoints match pairwise
        /// within f in either orientation. They also overlap when a point of one lies inside the
        /// other's axis-aligned box grown by f on every axis while staying more than f from both of
        /// the other's endpoints. Example: a point (2,0,0) of d against e from (1,0,0) to (3,0,0)
        /// lies in e's box and is 1 from each end, so the result is true.
        /// </summary>
        public static bool Overlaps(this Geometry.Model.Segment d, Geometry.Model.Segment e, double f = 1e-06)
        {
            if (d == null || e == null)
            {
                Logger.LogError(StringTable.SegmentOverlapNull());
                return false;
            }

            if (GeometryExtensions3.IsConvex(new List<Point2>() { d.Start, d.End, e.Start, e.End }, 1e-6))
            {
                var d1 = d.Start;
                var d2 = d.End;

                var e3 = e.Start;
                var e4 = e.End;

                // Matching endpoints in either order mean the segments coincide. Without this,
                // identical segments whose tested points are only endpoints would be rejected
                // below, since each such point lies within f of an endpoint.
                if ((d1.Distance(e3) <= f && d2.Distance(e4) <= f) ||
                    (d1.Distance(e4) <= f && d2.Distance(e3) <= f))
                    return true;


                // Points within f of e's ends are excluded, so segments that only meet end to end,
                // such as (0,0,0)-(1,0,0) and (1,0,0)-(2,0,0), are not reported when the tested
                // points are their endpoints.
                foreach (var p1 in d.GetPoints())
                {
                    if (p1.X <= Math.Max(e3.X, e4.X) + f && p1.X >= Math.Min(e3.X, e4.X) - f &&
                        p1.Y <= Math.Max(e3.Y, e4.Y) + f && p1.Y >= Math.Min(e3.Y, e4.Y) - f &&
                        p1.Z <= Math.Max(e3.Z, e4.Z) + f && p1.Z >= Math.Min(e3.Z, e4.Z) - f &&
                        (p1.Distance(e3) > f && p1.Distance(e4) > f)
                        )
                        return true;
                }


                // The mirrored pass catches a shorter e lying inside d, such as e from 1 to 2
                // inside d from 0 to 4 on the X axis, whose points d's own pass cannot see.
                foreach (var p2 in e.GetPoints())
                {
                    if (p2.X <= Math.Max(d1.X, d2.X) + f && p2.X >= Math.Min(d1.X, d2.X) - f &&
                        p2.Y <= Math.Max(d1.Y, d2.Y) + f && p2.Y >= Math.Min(d1.Y, d2.Y) - f &&
                        p2.Z <= Math.Max(d1.Z, d2.Z) + f && p2.Z >= Math.Min(d1.Z, d2.Z) - f &&
                        (p2.Distance(d1) > f && p2.Distance(d2) > f)
                        )
                        return true;
                }

            }

            return false;
        }

        /// <summary>
        /// Segment形式的配置所在直线是否有公共部分
        /// </summary>
        public static bool TouchesOppositeSide(this Geometry.Model.Segment d, Geometry.Model.Segment e, double f = 1e-06)
        {
            if (d == null || e == null)
            {
                Logger.LogError(StringTable.TouchNull());
                return false;
            }
            bool touches = false;
            var varA0 = d.SegmentDirection(1e-6);
            var varDistry = GeometryExtensions2.Closest(d, e, 1e-6);
            // The gap test uses the fixed 1e-06 while the endpoint tests below use f, so a larger
            // f widens only what counts as a contact at an end of d.
            if (varDistry.First.Distance(varDistry.Second) < 1e-06)
                if (GeometryExtensions3.IsConvex(new List<Point2>() { d.Start, d.End, e.Start, e.End }, 1e-06))
                {
                    var eps1 = new Vector() { X = f, Y = f, Z = f };
                    if (varDistry.First.Distance(d.Start) < f) // d.S点是交点
                    {
                        var diffP = CurveExtensions2.Translate(varDistry.First, CurveExtensions2.TransformBy(CurveExtensions2.ToVector(varA0), Point2.Origin, eps1));
                        if (diffP.Distance(e.Start) < varDistry.First.Distance(e.Start) || diffP.Distance(e.End) < varDistry.First.Distance(e.End))
                            touches = true;
                    }
                    else if (varDistry.First.Distance(d.End) < f) // d.E点是交点
                    {
                        var diffP = CurveExtensions2.Translate(varDistry.First, CurveExtensions2.TransformBy(CurveExtensions2.ToVector(CurveExtensions2.Reverse(varA0)), Point2.Origin, eps1));
                        if (diffP.Distance(e.Start) < varDistry.First.Distance(e.Start) || diffP.Distance(e.End) < varDistry.First.Distance(e.End))
                            touches = true;
                    }
                    else
                    {
                        touches = true;
                    }
                }
            return touches;
        }

        /// <summary>
        /// Segment形式与Polyline形式的配置是否有公共部分
        /// </summary>
        public static bool Overlaps(this Geometry.Model.Segment d, Polyline e, double f = 1e-06)
        {
            if (d == null || e == null)
            {
                Logger.LogError(StringTable.SegmentPolylineNull());
                return false;
            }
            foreach (var r in e.GetSegments())
                if (d.Overlaps(r, f))
                    return true;

            return false;
        }

        /// <summary>
        ///  Polyline形式与Segment形式的配置是否有公共部分
        /// </summary>
        public static bool Overlaps(this Polyline d, Geometry.Model.Segment e, double f = 1e-06)
        {
            if (d == null || e == null)
            {
                Logger.LogError(StringTable.PolylineSegmentNull());
                return false;
            }
            foreach (var r in d.GetSegments())
                if (r.Overlaps(e, f))
                    return true;

            return false;
        }

        /// <summary>
        /// Polyline形式与Polyline形式的配置是否有公共部分
        /// </summary>
        public static bool Overlaps(this Polyline d, Polyline e, double f = 1e-06)
        {
            if (d == null || e == null)
            {
                Logger.LogError(StringTable.PolylinePolylineNull());
                return false;
            }
            foreach (var r in e.GetSegments())
                if (d.Overlaps(r, f))
                    return true;

            return false;
        }

        /// <summary>
        /// 垂直或斜角直立管之间是否有重叠
        /// </summary>
        public static bool AreEquivalent(this Curve3 d, Curve3 e, double f = 1e-6)
        {
            if (d == null || e == null)
            {
                Logger.LogError(StringTable.CurveEquivalenceNull());
                return false;
            }
            return new Polyline() { Points = GeometryExtensions3.SamplePoints(d) }.Overlaps(new Polyline() { Points = GeometryExtensions3.SamplePoints(e) }, 1e-6);
        }

        /// <summary>
        /// 给水三通和给水弯是否有重叠
        /// </summary>
        public static bool AreEquivalent(this Coordinate d, Coordinate e, double f = 1e-6)
        {
            if (d == null || e == null)
            {
                Logger.LogError(StringTable.CoordinateOverlapNull());
                return false;
            }
            return Overlaps((dynamic)d, (dynamic)e);
        }


        /// <summary>
        /// dynamic 垂直或斜角直立管之间是否有重叠
        /// </summary>
        static bool Overlaps(this Curve3 d, Curve3 e, double f = 1e-6)
        {
            if (d == null || e == null)
            {
                Logger.LogError(StringTable.CurveOverlapNull());
                return false;
            }
            Logger.LogWarning(StringTable.OverlapUnsupportedPrefix() + d.GetType().Name + StringTable.Text655() + e.GetType().Name + StringTable.GetString96());
            return false;
        }

        /// <summary>
        /// dynamic 给水三通和给水弯是否有重叠
        /// </summary>
        static bool Overlaps(this Coordinate d, Coordinate e, double f = 1e-6)
        {
            if (d == null || e == null)
            {
                Logger.LogError(StringTable.CoordinateOverlapNull());
                return false;
            }
            Logger.LogWarning(StringTable.OverlapUnsupportedPrefix() + d.GetType().Name + StringTable.Text655() + e.GetType().Name + StringTable.GetString96());
            return false;
        }

        /// <summary>
        /// Two owners overlap when both have an Outline and AreEquivalent finds the outlines
        /// overlapping; a missing outline on either side gives false without logging.
        /// </summary>
        static bool Overlaps(this ICollectionOwner d, ICollectionOwner e, double f = 1e-06)
        {
            if (d == null || e == null)
                return false;
            Curve3 diameter = d.Outline;
            Curve3 diameterE = e.Outline;
            if (diameter != null && diameterE != null)
                return diameter.AreEquivalent(diameterE);

            return false;
        }

        /// <summary>
        /// Compares the owner's Outline directly with the curve; a null outline gives false.
        /// </summary>
        static bool Overlaps(this ICollectionOwner d, Curve3 e, double f = 1e-06)
        {
            if (d == null || e == null)
                return false;
            Curve3 diameter = d.Outline;

            if (diameter != null && e != null)
                return diameter.AreEquivalent(e);

            return false;
        }

        /// <summary>
        /// Mirror of the overload above, with the curve first.
        /// </summary>
        static bool Overlaps(this Curve3 d, ICollectionOwner e, double f = 1e-06)
        {
            if (d == null || e == null)
                return false;
            Curve3 diameterE = e.Outline;
            if (d != null && diameterE != null)
                return d.AreEquivalent(diameterE);

            return false;
        }

        /// <summary>
        /// Builds one weighted set for the group from each segment and then each waypoint,
        /// weighting each child's set by that child's ComputeArea. Example: segments with areas 3
        /// and 2 and one waypoint with area 1 give weights 3, 2 and 1 in that order, matched by
        /// position to the collected sets in Aggregator.CombineWeighted. A null group or an empty
        /// Segments list is an error returning null.
        /// </summary>
        public static HoldingSet BuildWeightedSet(this PlanGroup d)
        {
            if (d == null)
            {
                Logger.LogError(StringTable.PlanGroupNull());
                return null;
            }
            if (d.Segments == null || d.Segments.Count == 0)
            {
                Logger.LogError(StringTable.PlanGroupSegmentsEmpty());
                return null;
            }

            List<HoldingSet> e = new List<HoldingSet>();
            List<double> f = new List<double>();
            foreach (var r in d.Segments)
            {
                HoldingSet i = r.BuildWeightedSet();
                if (i != null)
                {
                    e.Add(i);
                    f.Add(r.ComputeArea());
                }
            }

            // A null set from a segment or waypoint is skipped together with its weight, so both
            // lists stay aligned.
            foreach (var r in d.Waypoints)
            {
                HoldingSet i = r.BuildWeightedSet();
                if (i != null)
                {
                    e.Add(i);
                    f.Add(r.ComputeArea());
                }
            }
            var eSel = e.Where(x => x != null)
                        .ToList();

            return Aggregator.CombineWeighted(eSel, f);
        }

        /// <summary>
        /// Combines the Extent's own set with the sets of junctions and links. Each child is
        /// weighted by its ComputeArea, and the Extent by what remains of the network's
        /// ComputeArea. The Extent must exist with ToWeight of at least 1e-06. Its Points member,
        /// read by name through Cloner.GetMemberValue and cast to a list of WeightedPoint, must not
        /// hold an entry with a null Point.
        /// </summary>
        public static HoldingSet BuildWeightedSet(this Network d)
        {
            if (d == null)
            {
                Logger.LogError(StringTable.NetworkWeightNull());
                return null;
            }
            else if (d.Extent == null)
            {
                Logger.LogError(StringTable.NetworkPrefix() + d.Id.ToString() + StringTable.NetworkExtentMissing());
                return null;
            }
            else if (d.Extent.ToWeight() < 1e-06)
            {
                Logger.LogError(StringTable.NetworkPrefix() + d.Id.ToString() + StringTable.NetworkWeightZero());
                return null;
            }

            // The cast throws InvalidCastException if the member holds a value of another type; a
            // null value skips the point check.
            List<WeightedPoint> f = (List<WeightedPoint>)Cloner.GetMemberValue(d.Extent, StringTable.PointsPropertyName());
            if (f != null)
            {
                WeightedPoint g = f.Where(r => r.Point == null).FirstOrDefault();
                if (g != null)
                {
                    Logger.LogError(StringTable.NetworkPrefix() + d.Id.ToString() + StringTable.NetworkPointMissing());
                    return null;
                }
            }
            List<HoldingSet> e = new List<HoldingSet>();
            List<double> h = new List<double>();
            HoldingSet i = d.Extent.ToPlanDynamic();

            // The first weight starts as the full ComputeArea of the network, links and junctions
            // included, and each child that yields a set has its area moved out of it. Example:
            // ComputeArea 10 with a junction of area 2 and a link of area 3 gives weights 5, 2 and
            // 3, which still sum to 10.
            e.Add(i);
            h.Add(d.ComputeArea());
            if (d.Junctions != null)
            {
                foreach (var r in d.Junctions)
                {
                    // Junctions without a Path are skipped, so whatever area they have stays in
                    // the first weight; links have no such check.
                    if (r.Path != null)
                    {
                        HoldingSet j = r.BuildWeightedSet();
                        if (j != null)
                        {
                            e.Add(j);
                            var k = r.ComputeArea();
                            h.Add(k);
                            h[0] = h[0] - k;
                        }
                    }
                }
            }
            if (d.Links != null && d.Links.Count != 0)
            {
                foreach (var r in d.Links)
                {
                    HoldingSet j = r.BuildWeightedSet();
                    if (j != null)
                    {
                        e.Add(j);
                        var k = r.ComputeArea();
                        h.Add(k);
                        h[0] = h[0] - k;
                    }
                }
            }

            return Aggregator.CombineWeighted(e, h);
        }

        /// <summary>
        /// Builds a weighted set from the segment's Extent and its nodes. An Extent that is missing
        /// or weighs under 1e-06 is tolerated only when some node has a Path with items. In that
        /// case a warning is logged and the set is built from the nodes alone.
        /// </summary>
        public static HoldingSet BuildWeightedSet(this Segment d)
        {
            if (d == null)
            {
                Logger.LogError(StringTable.SegmentWeightNull());
                return null;
            }
            else if (d.Extent == null || d.Extent.ToWeight() < 1e-06)
            {
                if (d.Nodes == null || !d.Nodes.Any(r => r.Path != null) || !d.Nodes.Any(r => r.Path != null && r.Path.Items.Count() != 0))
                {
                    Logger.LogWarning(StringTable.SegmentPrefix() + d.Id.ToString() + StringTable.SegmentNoPaths());
                    return null;
                }
                else
                    Logger.LogWarning(StringTable.SegmentPrefix() + d.Id.ToString() + StringTable.SegmentWeightZero());
            }
            // As in the Network overload, the Points member is read by name and cast, and any
            // entry with a null Point makes the result null.
            var listA = Cloner.GetMemberValue(d.Extent, StringTable.PointsPropertyName());

            List<WeightedPoint> f = (List<WeightedPoint>)listA;
            if (f != null)
            {
                WeightedPoint g = f.Where(r => r.Point == null).FirstOrDefault();
                if (g != null)
                {
                    Logger.LogError(StringTable.SegmentPrefix() + d.Id.ToString() + StringTable.SegmentPointMissing());
                    return null;
                }
            }

            List<HoldingSet> e = new List<HoldingSet>();
            List<double> h = new List<double>();

            double p = 0;
            // The Extent's entry is added only when it weighs at least 1e-06, its Points member is
            // a list, the plan is non-null and the weight is non-zero. With nodes present, the
            // weight is the first ComputeExcessAndShare value times the Extent weight, for example
            // 4 × 0.5 = 2. With no nodes it is NodeAccess.Area of the segment times the Extent
            // weight.
            if (d.Extent != null && d.Extent.ToWeight() >= 1e-06 && f != null)
            {
                if (d.Nodes != null && d.Nodes.Count != 0)
                    p = RingEstimates.ComputeExcessAndShare(d).First * d.Extent.ToWeight();
                else
                    p = NodeAccess.Area(d) * d.Extent.ToWeight();
                HoldingSet q = d.Extent.ToPlanDynamic();

                if (q != null && p != 0)
                {
                    e.Add(q);
                    h.Add(p);
                }
            }

            // A node joins only with a Path, a non-null set and a non-zero ComputeArea, which is
            // also its weight. If neither the Extent nor any node qualifies, an error is logged
            // and null returned.
            foreach (var r in d.Nodes ?? Enumerable.Empty<Waypoint>())
            {
                if (r.Path != null)
                {
                    HoldingSet j = r.BuildWeightedSet();
                    double m = r.ComputeArea();
                    if (j != null && m != 0)
                    {
                        e.Add(j);
                        h.Add(r.ComputeArea());
                    }
                }
            }
            if (e.Count == 0)
            {
                Logger.LogError(StringTable.SegmentNothingWeighted());
                return null;
            }

            var eSel = e.Where(x => x != null)
                        .ToList();

            return Aggregator.CombineWeighted(eSel, h);
        }


        /// <summary>
        /// Gives one single-holding set per path item, holding the item's Anchor with share 1 and
        /// weighted by NominalFlow times ParallelCount. Example: flows 2 and 3 with ParallelCount 2
        /// give weights 4 and 6, whose sum 10 matches ComputeArea for the same waypoint. A missing
        /// or empty path warns and returns an empty set, while any item without an Anchor is an
        /// error returning null.
        /// </summary>
        public static HoldingSet BuildWeightedSet(this Waypoint d)
        {
            if (d == null)
            {
                Logger.LogError(StringTable.WaypointWeightNull());
                return null;
            }
            List<HoldingSet> f = new List<HoldingSet>();
            List<double> ysch = new List<double>();

            if (d.Path == null || d.Path.Items.Count() == 0)
            {
                Logger.LogWarning(StringTable.WaypointPrefix() + d.Id.ToString() + StringTable.WaypointNoItems());
                return new HoldingSet(new List<Holding>(), new List<double>());
            }

            if (d.Path.Items.Any(r => r.Anchor == null))
            {
                Logger.LogError(StringTable.WaypointPrefix() + d.Id.ToString() + StringTable.WaypointAnchorMissing());
                return null;
            }

            foreach (var r in d.Path.Items)
            {
                var z = r.NominalFlow() * d.ParallelCount();
                ysch.Add(z);
                var p1 = new List<Holding>();
                p1.Add(r.Anchor);
                var s = new List<double>() { 1 };
                var eNew = new HoldingSet(p1, s);
                f.Add(eNew);
            }

            var fSel = f.Where(x => x != null)
                        .ToList();

            return Aggregator.CombineWeighted(fSel, ysch);
        }



        /// <summary>
        /// Resolves a text key through the ResolveKey overloads below, chosen by the runtime type
        /// of the shape. A null shape returns null rather than the default key string.
        /// </summary>
        public static string GetKey(this Shape d)
        {
            if (d == null)
                return null;
            return ResolveKey((dynamic)d);
        }

        /// <summary>
        /// Same dispatch for coordinates; a runtime type with no more specific overload falls to
        /// the Coordinate catch-all and gets the default key.
        /// </summary>
        public static string GetKey(this Coordinate d)
        {
            if (d == null)
                return null;
            return ResolveKey((dynamic)d);
        }

        /// <summary>
        /// The key is the Path's Name; a null waypoint or Path gives the GetString1 default.
        /// </summary>
        public static string ResolveKey(this Waypoint d)
        {
            if (d == null || d.Path == null)
                return StringTable.GetString1();
            return d.Path.Name;
        }

        /// <summary>
        /// Owners are keyed by Code; null gives the default.
        /// </summary>
        public static string ResolveKey(this ICollectionOwner d)
        {
            if (d == null)
                return StringTable.GetString1();
            return d.Code;
        }

        /// <summary>
        /// Networks are keyed by their Extent's Code, with the default for a missing Extent.
        /// </summary>
        public static string ResolveKey(this Network d)
        {
            if (d == null || d.Extent == null)
                return StringTable.GetString1();
            return d.Extent.Code;
        }

        /// <summary>
        /// Same rule as the Network overload.
        /// </summary>
        public static string ResolveKey(this Segment d)
        {
            if (d == null || d.Extent == null)
                return StringTable.GetString1();
            return d.Extent.Code;
        }

        /// <summary>
        /// Catch-all for shapes whose runtime type matches no more specific ResolveKey. All three
        /// members are read by name through Cloner before any is checked, and each value found is
        /// turned into text with ToString.
        /// </summary>
        static string ResolveKey(this Shape d)
        {
            // Keys are tried in a fixed order: primary, secondary and then tertiary. A missing or
            // null member gives a null key, so the next key is tried.
            string y = Cloner.GetMemberValue(d, StringTable.PrimaryKeyName())?.ToString();
            string d2 = Cloner.GetMemberValue(d, StringTable.SecondaryKeyName())?.ToString();
            string y2 = Cloner.GetMemberValue(d, StringTable.TertiaryKeyName())?.ToString();

            if (y != null)
                return y;
            if (d2 != null)
                return d2;
            if (y2 != null)
                return y2;
            return StringTable.GetString1();
        }

        /// <summary>
        /// Coordinates with no more specific overload always get the default key.
        /// </summary>
        static string ResolveKey(this Coordinate d)
        {
            return StringTable.GetString1();
        }

        /// <summary>
        /// 一系列立管太靠近
        /// </summary>
        /// <param name="l">涉及的立管，两根或者两根以上</param>
        public static bool AllSeparated(this List<Segment> l)
        {
            for (int i = 0; i < l.Count; i++)
            {
                List<Segment> lNew = l.ToList();
                lNew.RemoveAt(i);
                if (!l[i].AllSeparated(lNew))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Flattens the nodes of every other segment, then tests each own node against each of
        /// them. A pair whose outlines overlap passes only if the two waypoints report the same
        /// Ceiling, and the first failing pair returns false.
        /// </summary>
        public static bool AllSeparated(this Segment d, List<Segment> e)
        {
            var l1 = new List<Waypoint>();
            foreach (var r in e)
                l1.AddRange(r.Nodes);

            foreach (var r in d.Nodes)
            {
                foreach (var r2 in l1)
                {
                    // The casts bind at compile time to the ICollectionOwner overload, so each
                    // node must implement ICollectionOwner or the cast throws
                    // InvalidCastException.
                    if (Overlaps((ICollectionOwner)r, (ICollectionOwner)r2) && !r.AllSeparated(r2))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 一组横管太靠近
        /// </summary>
        public static bool AllSeparated(this Waypoint d, List<Waypoint> e)
        {
            if (d == null)
            {
                Logger.LogError(StringTable.AllSeparatedNull());
                return false;
            }

            foreach (var r in e)
            {
                if (!d.AllSeparated(r))
                {
                    return false;
                }

            }
            return true;

        }

        /// <summary>
        /// 某一横管太靠近其他横管
        /// </summary>
        /// <param name="d">某一横管</param>
        /// <param name="e">其他任意横管</param>
        public static bool AllSeparated(this Waypoint d, Waypoint e)
        {
            if (d == null || e == null)
            {
                Logger.LogError(StringTable.SeparationNull());
                return false;
            }
            var d1 = Cloner.GetAttributes(d.Path, typeof(Maximum));
            var d2 = Cloner.GetAttributes(e.Path, typeof(Maximum));
            if (d1.Count == 0)
            {
                Logger.LogError(string.Format(StringTable.MaximumMissingFormat(), d.Id));
                return false;
            }
            if (d2.Count == 0)
            {
                Logger.LogError(string.Format(StringTable.MaximumMissingFormat(), e.Id));
                return false;
            }
            if (d1.Count > 1)
            {
                Logger.LogError(string.Format(StringTable.MaximumDuplicateFormat(), d.Id));
                return false;
            }
            if (d2.Count > 1)
            {
                Logger.LogError(string.Format(StringTable.MaximumDuplicateFormat(), e.Id));
                return false;
            }
            var varT = d1[0] as Maximum;
            var varTheOther = d2[0] as Maximum;
            return varT.Ceiling == varTheOther.Ceiling;
        }

        /// <summary>
        /// Collects the curves of every item's Style, merges them into chains with tolerance 1e-6
        /// and unions the chains' bounding boxes. It returns that box's outline in the XY plane as
        /// a closed five-point polyline. Items without a Style are skipped; no items or no curves
        /// warn and return an empty Polyline rather than null.
        /// </summary>
        public static Polyline GetUnionShape(this PathCollection d)
        {
            if (d == null)
            {
                Logger.LogError(StringTable.UnionShapeNull());
                return null;
            }

            var r02 = new List<BoundingBox>();
            var l = new List<Curve3>();
            if (d.Items.Count == 0)
            {
                Logger.LogWarning(StringTable.UnionShapeNoItems());
                return new Polyline();
            }

            foreach (var r in d.Items)
            {
                if (r.Style != null)
                {
                    var l1 = new List<Curve3>(r.Style.Curves);
                    l.AddRange(l1);
                }
            }
            if (l.Count == 0)
            {
                Logger.LogWarning(StringTable.UnionShapeNoCurves());
                return new Polyline();
            }
            foreach (var r in GeometryExtensions2.MergeChains(l, 1e-6))
                r02.Add(r.BoundingBox());
            BoundingBox bC = GeometryExtensions3.BoundingBox(r02);

            var g = bC.Min.Y;
            var A = bC.Max.Y;
            var a = bC.Min.X;
            var a2 = bC.Max.X;
            // The outline starts and ends at the max X, min Y corner and runs clockwise in Y-up
            // axes. For a box from X 0 to 4 and Y 1 to 3 the points are (4,1), (0,1), (0,3),
            // (4,3), (4,1). Z is not set on any point.
            return CurveFactory.CreatePolyline(new List<Point2>()
            {
                new Point2() { X = a2, Y = g},
                new Point2() { X = a, Y = g},
                new Point2() { X = a, Y = A},
                new Point2() { X = a2, Y = A},
                new Point2() { X = a2, Y = g},
            }); ;

        }

        /// <summary>
        /// Sums ComputeArea over the segments and, when present, the waypoints; a null Segments
        /// list logs an error and returns 0 even if waypoints exist.
        /// </summary>
        public static double ComputeArea(this PlanGroup d)
        {
            if (d == null || d.Segments == null)
            {
                Logger.LogError(StringTable.PlanGroupAreaNull());
                return 0;
            }
            double e = 0;
            foreach (var r in d.Segments)
                e += r.ComputeArea();
            if (d.Waypoints != null)
            {
                foreach (var r in d.Waypoints)
                {
                    e += r.ComputeArea();
                }
            }


            return e;

        }


        /// <summary>
        /// The Extent contributes NodeAccess.Area of the network times its ToWeight, or 0 without
        /// an Extent. Example: Area 4, weight 0.5, links totalling 3 and junctions totalling 1 give
        /// 2 + 3 + 1 = 6.
        /// </summary>
        public static double ComputeArea(this Network d)
        {
            if (d == null)
            {
                Logger.LogError(StringTable.NetworkAreaNull());
                return 0;
            }
            double y = 0;
            if (d.Extent != null)
                y = d.Extent.ToWeight();

            // Links and Junctions are summed only when present, like Extent above; a null
            // collection adds nothing.
            return NodeAccess.Area(d) * y +
                (d.Links?.Sum(r => r.ComputeArea()) ?? 0) +
                (d.Junctions?.Sum(r => r.ComputeArea()) ?? 0);
        }

        /// <summary>
        /// Adds the nodes' areas to an Extent share. When the node areas sum above 0, the share is
        /// the first ComputeExcessAndShare value times the Extent weight; otherwise it is
        /// NodeAccess.Area times that weight. Example: nodes of area 2 and 1, First 4 and weight
        /// 0.5 give 2 + 3 = 5. A missing Extent leaves only the node sum.
        /// </summary>
        public static double ComputeArea(this Segment d)
        {
            if (d == null)
            {
                Logger.LogError(StringTable.SegmentAreaNull());
                return 0;
            }
            double y = 0;
            double u = 0;
            if (d.Nodes != null && d.Nodes.Count != 0)
            {
                foreach (var r in d.Nodes)
                    u += r.ComputeArea();
            }

            if (d.Extent != null)
            {
                if (u > 0)
                    y = RingEstimates.ComputeExcessAndShare(d).First * d.Extent.ToWeight();
                else
                    y = NodeAccess.Area(d) * d.Extent.ToWeight();
            }
            return y + u;
        }

        /// <summary>
        /// Multiplies the ParallelCount by the sum of the items' NominalFlow values; a null Path
        /// gives 0. Example: ParallelCount 2 with flows 1.5 and 2.5 gives 8.
        /// </summary>
        public static double ComputeArea(this Waypoint d)
        {
            if (d == null)
            {
                Logger.LogError(StringTable.WaypointAreaNull());
                return 0;
            }
            double y = 0;
            if (d.Path != null)
            {
                double u = 0;
                double a = d.ParallelCount();               // 并联管段个数
                foreach (var r in d.Path.Items)
                {
                    double m = r.NominalFlow();           // 名义流量
                    u += m;
                }
                y = a * u;
            }
            return y;
        }

        /// <summary>
        /// Y counterpart of MeasureExtent over the same union rectangle, with the same null
        /// handling.
        /// </summary>
        public static double GetHeight(this PathCollection d)
        {
            if (d == null)
            {
                Logger.LogError(StringTable.HeightNull());
                return 0;
            }
            var d2 = GeometryExtensions3.BoundingBox(GetUnionShape(d));
            if (d2 == null)
                return 0;
            return GeometryExtensions3.ComputeDisplacement(d2).Y;
        }

        /// <summary>
        /// Returns the minimum Y of the union rectangle's bounding box; unlike GetHeight, a null
        /// collection returns 0 without logging.
        /// </summary>
        public static double GetOriginY(this PathCollection d)
        {
            if (d == null)
                return 0;
            var d2 = GeometryExtensions3.BoundingBox(GetUnionShape(d));
            if (d2 == null)
                return 0;
            return d2.Min.Y;
        }

    }
}

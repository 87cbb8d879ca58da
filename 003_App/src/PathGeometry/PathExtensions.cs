/*
 * Extension methods that answer geometric questions about curves, coordinates and shapes:
 * projection, distance, crossings, containment and bounding-box tests. Most questions have one
 * overload per static item type, plus a Dynamic wrapper that casts to dynamic so the runtime type
 * of an IGeometryItem picks the overload. Shape methods usually check NodeAccess.IsValid first. On
 * an invalid shape they report through PathExtensions2 and return null, an empty list or false
 * instead of computing. Splitting a shape along a segment or line works the same way each time:
 * split the outer loop, split the inner loops, then union the pieces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Instruments;
using Chains;
using Contouring.Text;
using Diagnostics2;
using Geometry;
using Geometry.Items;
using Geometry.Model;
using Shape = Geometry.Items.Shape;
namespace PathGeometry {
    public static partial class PathExtensions {
        /// <summary>
        /// Sorts the surfaces by perimeter and returns a segment from the centroid of the smallest
        /// to the centroid of the second smallest. h is the centroid tolerance, while the perimeter
        /// tolerance is fixed at 1e-06. Null is returned, with an error logged, when there are
        /// fewer than two surfaces, when either of those two is null, or when either centroid is
        /// null.
        /// </summary>
        public static Segment FindNearestSegment(this FeatureCollection g, double h = 1e-06) {
            var i = g.Surfaces.OrderBy(x => GeometryExtensions3.Perimeter(x, 1e-06)).ToList();
            if (i.Count < 2) {
                Logger.LogError(StringTable.StringAt975());
                return null;
            }
            if (i != null) {
                var j = i[0];
                var k = i[1];
                if (j == null || k == null) {
                    Logger.LogError(StringTable.StringAt976());
                    return null;
                }
                var l = GeometryExtensions3.Centroid((Group)j, h);
                var m = GeometryExtensions3.Centroid((Group)k, h);
                if (l == null || m == null) {
                    Logger.LogError(StringTable.StringAt977());
                    return null;
                }
                return new Segment {
                    Start = l,
                    End = m
                };
            }
            Logger.LogError(StringTable.StringAt978());
            return null;
        }

        /// <summary>
        /// Scans linearly and keeps the candidate with the strictly smallest DistanceDynamic, so on
        /// a tie the first candidate wins. An empty sequence returns null, and a candidate whose
        /// distance is NaN is never chosen because NaN never compares less.
        /// </summary>
        public static IGeometryItem FindNearestShape(this IGeometryItem g, IEnumerable<IGeometryItem> h) {
            var i = double.MaxValue;
            IGeometryItem j = null;
            foreach (var l in h) {
                var m = DistanceDynamic(g, l);
                if (m < i) {
                    j = l;
                    i = m;
                }
            }
            return j;
        }

        /// <summary>
        /// A Curve2's geometry is itself a Point2, so its projection is that point, and h is not
        /// used.
        /// </summary>
        public static Point2 Project(this Curve2 g, Point2 h) => NodeAccess.GetGeometry(g);
        /// <summary>
        /// Projects h onto the coordinate's geometry. The Shape overload below reuses this on loop
        /// boundaries.
        /// </summary>
        public static Point2 Project(this Coordinate g, Point2 h) => GeometryExtensions3.ProjectPoint(NodeAccess.GetGeometry(g), h);

        /// <summary>
        /// First projects h onto the shape's axis from ChainClustering.ToAxis. If that point falls
        /// inside an inner loop, it moves onto that loop's boundary instead. If it falls outside
        /// the outer loop, it moves onto the outer boundary. Otherwise the axis projection is
        /// returned unchanged. The first inner loop that contains the point decides the result.
        /// </summary>
        public static Point2 Project(this Shape g, Point2 h) {
            if (!NodeAccess.IsValid(g, false, 1e-06)) {
                PathExtensions2.ReportInvalidShape();
                return null;
            }
            var i = ChainClustering.ToAxis(g, false, 1e-06);
            var j = new List<Point2>
                    {
                        CurveExtensions2.ProjectPointOntoLine(h, i)
                    };
            foreach (Path2 m in NodeAccess.GetInnerLoops(g))
            if (GeometryExtensions3.Contains(m, j, true, 1e-06)) return Project((Coordinate)m, j[0]);
            var k = NodeAccess.GetOuterLoop(g);
            if (!GeometryExtensions3.Contains(k, j, true, 1e-06)) return Project((Coordinate)k, j[0]);
            return j[0];
        }

        /// <summary>
        /// The runtime type of g selects the Curve2, Coordinate or Shape overload. A type with no
        /// matching overload fails at run time.
        /// </summary>
        public static Point2 ProjectDynamic(this IGeometryItem g, Point2 h) => Project((dynamic)g, h);
        public static double Distance(this Curve2 g, Curve2 h) => GeometryExtensions3.Distance(NodeAccess.GetGeometry(g), NodeAccess.GetGeometry(h));

        /// <summary>
        /// Measures from the curve's point to its projection onto the shape, so the result includes
        /// the offset from the shape's axis.
        /// </summary>
        public static double Distance(this Curve2 g, Shape h) {
            var i = NodeAccess.GetGeometry(g);
            return GeometryExtensions3.Distance(i, Project(h, i));
        }

        public static double Distance(this Curve2 g, Coordinate h) {
            var i = NodeAccess.GetGeometry(g);
            return GeometryExtensions3.Distance(i, Project(h, i));
        }

        /// <summary>
        /// Each mixed-type pair has one real implementation, and these overloads swap the arguments
        /// to reach it.
        /// </summary>
        public static double Distance(this Coordinate g, Curve2 h) => Distance(h, g);
        public static double Distance(this Coordinate g, Coordinate h) => GeometryExtensions3.Distance(NodeAccess.GetGeometry(g), NodeAccess.GetGeometry(h), 1e-06);
        public static double Distance(this Shape g, Curve2 h) => Distance(h, g);
        public static double Distance(this Shape g, Coordinate h) => Distance(h, g);
        public static double DistanceDynamic(this IGeometryItem g, IGeometryItem h) => Distance((dynamic)g, (dynamic)h);
        public static Vector GetDirection(this Coordinate g) => GeometryExtensions3.DynamicTangent(NodeAccess.GetGeometry(g));
        /// <summary>
        /// Returns the last point of the geometry.
        /// </summary>
        public static Point2 GetOrigin(this Coordinate g) => GeometryExtensions3.GetLastPoint(NodeAccess.GetGeometry(g));

        /// <summary>
        /// Tests each unordered pair of legs once (k &lt; l), so n instruments give n(n-1)/2 calls,
        /// for example 4 give 6. Fewer than two instruments give an empty list.
        /// </summary>
        public static List<Point2> PairwiseIntersections(this List<NamedInstrument> g, double h = 1e-06) {
            var i = g.Select(x => x.Leg).ToList();
            var j = new List<Point2>();
            for (var k = 0; k < i.Count - 1; k++) {
                for (var l = k + 1; l < i.Count; l++) j.AddRange(GeometryExtensions3.IntersectSegments(i[k], i[l], h));
            }
            return j;
        }

        /// <summary>
        /// The line passes through Start, and its direction is the segment direction turned 90
        /// degrees counterclockwise, (-y, x). For example, Start (0,0) and End (2,0) normalize to
        /// (1,0), which gives direction (0,1).
        /// </summary>
        public static Line2 ToLine(this Segment g) {
            var h = CurveExtensions2.Normalize(new Vector {
                X = g.End.X - g.Start.X,
                Y = g.End.Y - g.Start.Y,
                Z = 0.0
            });
            return new Line2 {
                Origin = g.Start,
                Direction = new Vector {
                    X = -h.Y,
                    Y = h.X,
                    Z = 0.0
                }
            };
        }

        /// <summary>
        /// Returns null when the leg is not a Segment.
        /// </summary>
        public static Line2 ToLine(this NamedInstrument g) {
            var h = g.Leg as Segment;
            if (h == null) return null;
            return ToLine(h);
        }

        /// <summary>
        /// i skips the final clipping of h against the pieces. j is the containment flag for the
        /// outer loop, and inner loops get !j. k is the tolerance, and l skips inner loops
        /// entirely. Pieces from the outer loop and the holes are merged with UnionCurves.
        /// </summary>
        public static List<Segment> CollectSegments(this Shape g, Segment h, bool i = false, bool j = false, double k = 1e-06, bool l = false) {
            if (!NodeAccess.IsValid(g, false, 1e-06)) {
                PathExtensions2.ReportInvalidShape();
                return null;
            }
            var m = SplitAlong(NodeAccess.GetOuterLoop(g), h, j, k);
            if (!l) {
                var n = new List<Segment>();
                // Inner loops are split with the opposite containment flag to the outer loop.
                foreach (Path2 p in NodeAccess.GetInnerLoops(g)) n.AddRange(SplitAlong(p, h, !j, k));
                m = GeometryExtensions2.UnionCurves(m, n, k);
            }
            if (!i) m = GeometryExtensions2.IntersectCurveWithAll(h, m, k);
            return m;
        }

        public static List<Point2> Crossings(this Coordinate g, Coordinate h, double i = 1e-06) => GeometryExtensions3.IntersectSegments(NodeAccess.GetGeometry(g), NodeAccess.GetGeometry(h), i);

        /// <summary>
        /// Every curve exploded from the coordinate's geometry must be a Segment. One non-segment
        /// curve reports and discards the whole result. The shape is traced with each segment, and
        /// the hit lists are concatenated.
        /// </summary>
        public static List<Point2> Crossings(this Coordinate g, Shape h, double i = 1e-06) {
            if (!NodeAccess.IsValid(h, false, 1e-06)) {
                PathExtensions2.ReportInvalidShape();
                return new List<Point2>();
            }
            var j = NodeAccess.GetGeometry(g);
            var k = new List<Segment>();
            foreach (Curve3 m in GeometryExtensions3.Explode(j)) {
                if (!(m is Segment)) {
                    PathExtensions2.ReportUnsupportedCurve();
                    return new List<Point2>();
                }
                k.Add(m as Segment);
            }
            return k.SelectMany(x => Trace(h, x, false, i)).ToList();
        }

        /// <summary>
        /// Accepts only a coordinate whose whole geometry is a single Segment. It then collects the
        /// shape's pieces along it, with clipping always enabled.
        /// </summary>
        public static List<Segment> Crossings(this Shape g, Coordinate h, bool i = false, double j = 1e-06, bool k = false) {
            if (!NodeAccess.IsValid(g, false, 1e-06)) {
                PathExtensions2.ReportInvalidShape();
                return new List<Segment>();
            }
            var l = NodeAccess.GetGeometry(h) as Segment;
            if (l == null) {
                PathExtensions2.ReportUnsupportedCurve();
                return new List<Segment>();
            }
            return CollectSegments(g, l, false, i, j, k);
        }

        /// <summary>
        /// Intersects the two shapes' axes to get a common segment m, and returns empty if there is
        /// none. The pieces of g along m are collected without clipping and merged. Each merged
        /// piece is then intersected with all of h's pieces. Empty piece lists on either side end
        /// the method early with an empty result.
        /// </summary>
        public static List<Segment> Crossings(this Shape g, Shape h, bool i = false, double j = 1e-06, bool k = false) {
            if (!NodeAccess.IsValid(g, false, 1e-06) || !NodeAccess.IsValid(h, false, 1e-06)) {
                PathExtensions2.ReportInvalidShape();
                return new List<Segment>();
            }
            var l = new List<Segment>();
            var m = GeometryExtensions3.IntersectLines(ChainClustering.ToAxis(g, false, 1e-06), ChainClustering.ToAxis(h, false, 1e-06), j);
            if (m == null) return l;
            var n = GeometryExtensions2.MergeSegments(CollectSegments(g, m, true, i, j, k), j, false);
            if (n.Count == 0) return l;
            var o = CollectSegments(h, m, true, i, j, k);
            if (o.Count == 0) return l;
            foreach (Segment q in n) l.AddRange(GeometryExtensions2.IntersectCurveWithAll(q, o, j));
            return l;
        }

        public static List<Point2> CrossingsDynamic(this Coordinate g, IGeometryItem h, double i = 1e-06) => Crossings(g, (dynamic)h, i);

        public static List<Segment> CrossingsDynamic(this Shape g, IGeometryItem h, bool i = false, double j = 1e-06, bool k = false) =>
            Crossings(g, (dynamic)h, i, j, k);

        /// <summary>
        /// Checks only closure: the outer loop must be closed and, unless h is true, every inner
        /// loop too.
        /// </summary>
        public static bool IsSimple(this Shape g, bool h = false, double i = 1e-06) {
            if (!GeometryExtensions3.IsClosed2(NodeAccess.GetOuterLoop(g), i)) return false;
            if (!h) {
                foreach (Path2 l in NodeAccess.GetInnerLoops(g)) if (!GeometryExtensions3.IsClosed2(l, i)) return false;
            }
            return true;
        }

        /// <summary>
        /// True only when both geometries are segments and GeometryExtensions3.AreParallel holds
        /// within i. A non-segment on either side gives false.
        /// </summary>
        public static bool SegmentsEqual(this Coordinate g, Coordinate h, double i = 1e-06) {
            var j = NodeAccess.GetGeometry(g) as Segment;
            var k = NodeAccess.GetGeometry(h) as Segment;
            if (j == null || k == null) return false;
            return GeometryExtensions3.AreParallel(j, k, i);
        }

        /// <summary>
        /// Pools the vertices of both shapes, using i as the vertex option, and tests the combined
        /// list with AreCollinearEndpoints.
        /// </summary>
        public static bool SharesBoundary(this Shape g, Shape h, bool i = false, double j = 1e-06) {
            if (!NodeAccess.IsValid(g, false, 1e-06) || !NodeAccess.IsValid(h, false, 1e-06)) {
                PathExtensions2.ReportInvalidShape();
                return false;
            }
            var k = NodeAccess.GetVertices(g, i);
            k.AddRange(NodeAccess.GetVertices(h, i));
            return GeometryExtensions3.AreCollinearEndpoints(k, j);
        }

        /// <summary>
        /// True when the item's bounding box lies inside h. A missing bounding box gives false. The
        /// three LiesOn overloads share one body and exist per static type so LiesOnDynamic can
        /// bind.
        /// </summary>
        public static bool LiesOn(this Curve2 g, BoundingBox h, double i = 1e-06) {
            var j = NodeAccess.GetBoundingBox(g);
            if (j == null) return false;
            return GeometryExtensions3.Contains(h, j, true, i);
        }

        public static bool LiesOn(this Coordinate g, BoundingBox h, double i = 1e-06) {
            var j = NodeAccess.GetBoundingBox(g);
            if (j == null) return false;
            return GeometryExtensions3.Contains(h, j, true, i);
        }

        public static bool LiesOn(this Shape g, BoundingBox h, double i = 1e-06) {
            var j = NodeAccess.GetBoundingBox(g);
            if (j == null) return false;
            return GeometryExtensions3.Contains(h, j, true, i);
        }

        public static bool LiesOnDynamic(this IGeometryItem g, BoundingBox h, double i = 1e-06) => LiesOn((dynamic)g, h, i);

        public static bool Crosses(this Curve2 g, BoundingBox h, double i = 1e-06) => GeometryExtensions3.Overlaps(NodeAccess.GetGeometry(g), h, i);

        public static bool Crosses(this Coordinate g, BoundingBox h, double i = 1e-06) => GeometryExtensions3.Overlaps(NodeAccess.GetGeometry(g), h, i);

        /// <summary>
        /// Any shape vertex inside the box is enough. Without an axis, the vertices are rebuilt as
        /// a Polyline and dispatched again. With an axis, the axis is clipped by the box, and the
        /// shape crosses when any of its curves meets that clipped part.
        /// </summary>
        public static bool Crosses(this Shape g, BoundingBox h, double i = 1e-06) {
            if (!NodeAccess.IsValid(g, false, 1e-06)) {
                PathExtensions2.ReportInvalidShape();
                return false;
            }
            if (NodeAccess.GetVertices(g, false).Any(x => GeometryExtensions3.Contains(h, x, true, i))) return true;
            var j = ChainClustering.ToAxis(g, false, 1e-06);
            if (j == null) return CrossesDynamic(new Polyline {
                Points = NodeAccess.GetVertices(g, false)
            }, h, 1e-06);
            var k = GeometryExtensions3.IntersectPolygon(h, j, i);
            if (k == null) return false;
            foreach (Curve3 p in NodeAccess.GetCurves(g, true)) if (GeometryExtensions3.IntersectSegments(p, k, 1e-06).Count > 0) return true;
            return false;
        }

        public static bool CrossesDynamic(this IGeometryItem g, BoundingBox h, double i = 1e-06) => Crosses((dynamic)g, h, i);

        /// <summary>
        /// Compares squared distances with the squared tolerance, so no square roots are taken. For
        /// example, i = 1e-06 gives a threshold of 1e-12. An empty list gives true.
        /// </summary>
        public static bool AllWithin(this List<Point2> g, Curve2 h, double i = 1e-06) {
            var j = NodeAccess.GetGeometry(h);
            var k = i * i;
            foreach (Point2 n in g) if (GeometryExtensions3.SquaredDistance(n, j) > k) return false;
            return true;
        }

        public static bool AllWithin(this Point2 g, Curve2 h, double i = 1e-06) => new List<Point2> {
            g
        }.AllWithin(h, i);

        /// <summary>
        /// Unlike the Curve2 form, this compares plain distances from DistanceDynamic. An empty
        /// list gives true.
        /// </summary>
        public static bool AllWithin(this List<Point2> g, Coordinate h, double i = 1e-06) {
            var j = NodeAccess.GetGeometry(h);
            foreach (Point2 m in g) if (m.DistanceDynamic(j) > i) return false;
            return true;
        }

        public static bool AllWithin(this Point2 g, Coordinate h, double i = 1e-06) => new List<Point2> {
            g
        }.AllWithin(h, i);

        /// <summary>
        /// Each point must be within j of the shape's axis, and a missing axis gives false. The
        /// points must also be contained in the outer loop under flag i. Finally, no inner loop may
        /// report containing them under the opposite flag.
        /// </summary>
        public static bool AllWithin(this List<Point2> g, Shape h, bool i = false, double j = 1e-06) {
            if (!NodeAccess.IsValid(h, false, 1e-06)) {
                PathExtensions2.ReportInvalidShape();
                return false;
            }
            var k = ChainClustering.ToAxis(h, false, j);
            if (k == null) return false;
            foreach (Point2 p in g) if (GeometryExtensions3.Distance(p, k) > j) return false;
            if (!GeometryExtensions3.Contains(NodeAccess.GetOuterLoop(h), g, i, j)) return false;
            foreach (Path2 o in NodeAccess.GetInnerLoops(h)) if (GeometryExtensions3.Contains(o, g, !i, j)) return false;
            return true;
        }

        public static bool AllWithin(this Point2 g, Shape h, bool i = false, double j = 1e-06) => new List<Point2> {
            g
        }.AllWithin(h, i, j);

        public static bool AllWithinDynamic(this List<Point2> g, IGeometryItem h, bool i = false, double j = 1e-06) => AllWithin(g, (dynamic)h, i, j);

        public static bool AllWithinDynamic(this Point2 g, IGeometryItem h, bool i = false, double j = 1e-06) => AllWithin(g, (dynamic)h, i, j);

        /// <summary>
        /// These private overloads take an ignored bool so AllWithinDynamic's four-argument call
        /// can bind when the target is a Curve2 or Coordinate. They forward to the tolerance-only
        /// forms.
        /// </summary>
        static bool AllWithin(this List<Point2> g, Curve2 h, bool i = false, double j = 1e-06) => AllWithin(g, h, j);

        static bool AllWithin(this Point2 g, Curve2 h, bool i = false, double j = 1e-06) => AllWithin(g, h, j);

        static bool AllWithin(this List<Point2> g, Coordinate h, bool i = false, double j = 1e-06) => AllWithin(g, h, j);

        static bool AllWithin(this Point2 g, Coordinate h, bool i = false, double j = 1e-06) => AllWithin(g, h, j);

        /// <summary>
        /// Asks whether the outer loop is counterclockwise when judged against vector h.
        /// </summary>
        public static bool ClipBy(this Shape g, Vector h, double i = 1e-06) => GeometryExtensions3.IsCounterClockwisePath((Surface3)NodeAccess.GetOuterLoop(g), h, i);

        /// <summary>
        /// Returns 0 when either geometry is not a Segment, which is the same value
        /// GeometryExtensions3.SideOf may return.
        /// </summary>
        public static int SideOf(this Coordinate g, Coordinate h, double i = 1e-06) {
            var j = NodeAccess.GetGeometry(g) as Segment;
            var k = NodeAccess.GetGeometry(h) as Segment;
            if (j == null || k == null) return 0;
            return GeometryExtensions3.SideOf(j, k, i);
        }

        /// <summary>
        /// With h false, every sub-shape must pass too. The recursive call also passes false, so
        /// the check reaches every level. The shape is then rejected if any edge's geometry is a
        /// Polyline or Path2.
        /// </summary>
        public static bool IsConnected(this Shape g, bool h = true) {
            if (!h) if (NodeAccess.GetSubShapes(g).Any(x => !x.IsConnected(false))) return false;
            return !NodeAccess.GetEdges(g).Any(x => {
                var y = NodeAccess.GetGeometry(x);
                return y is Polyline || y is Path2;
            });
        }

        /// <summary>
        /// Works on a deep clone, so setting Flipped never touches the caller's segment. The |= can
        /// set a flip but never clears one the segment already has.
        /// </summary>
        public static List<Point2> Trace(this Coordinate g, Segment h, bool i = false, double j = 1e-06) {
            var k = Cloner.DeepClone<Segment>(h);
            k.Flipped |= i;
            return GeometryExtensions3.IntersectWithSegment(NodeAccess.GetGeometry(g), k, false, j);
        }

        /// <summary>
        /// When the shape has no axis, or the axis is nearly orthogonal to the segment (|dot| at
        /// most 1e-06), the outer loop is traced and each sub-shape is recursed into. Otherwise
        /// only the single axis hit is kept, and only if the shape inclusively contains it.
        /// </summary>
        public static List<Point2> Trace(this Shape g, Segment h, bool i = false, double j = 1e-06) {
            if (!NodeAccess.IsValid(g, false, 1e-06)) {
                PathExtensions2.ReportInvalidShape();
                return null;
            }
            var k = new List<Point2>();
            var l = Cloner.DeepClone<Segment>(h);
            l.Flipped |= i;
            var m = ChainClustering.ToAxis(g, false, 1e-06);
            var n = GeometryExtensions3.SegmentDirection(l, 1e-06);
            if (m == null || Math.Abs(GeometryExtensions3.Dot(m.Direction, n)) <= 1e-06) {
                k.AddRange(GeometryExtensions3.Trace(NodeAccess.GetOuterLoop(g), l, i, j));
                // Passes the original h, not the flipped clone, so each recursive call clones and
                // applies the flip again itself.
                foreach (Shape p in NodeAccess.GetSubShapes(g)) k.AddRange(p.Trace(h, i, j));
            } else {
                var q = GeometryExtensions3.IntersectSegment(l, m, i, j);
                if (q != null && q.AllWithin(g, true, j)) k.Add(q);
            }
            return k;
        }

        /// <summary>
        /// Intersection points are deduplicated within j and sorted along whichever coordinate
        /// varies. Each consecutive pair becomes a Segment only if its midpoint passes
        /// DispatchContains against g under flag i. For example, hits at x = 0, 2, 5 and 7 give
        /// midpoints at 1, 3.5 and 6, and only the contained ones survive. Fewer than two hits give
        /// an empty list.
        /// </summary>
        static List<Segment> SplitAlong(this Curve3 g, Segment h, bool i = false, double j = 1e-06) {
            var k = GeometryExtensions3.IntersectWithSegment(g, h, true, j);
            k = GeometryExtensions2.RemoveRedundantPoints(k, j);
            k = GeometryExtensions2.SortByVaryingCoordinate(k, j);
            var l = new List<Segment>();
            for (var m = 0; m < k.Count - 1; m++) if (GeometryExtensions3.DispatchContains(g, new List<Point2> {
                GeometryExtensions3.Mean(k.Skip(m).Take(2))
            }, i, j)) l.Add(new Segment {
                Start = k[m],
                End = k[m + 1]
            });
            return l;
        }

        /// <summary>
        /// Brute force over all point pairs: it takes the minimum squared distance and then a
        /// single square root. Cost is proportional to the product of the two point counts, and
        /// either list being empty gives NaN.
        /// </summary>
        public static double MinimumDistance(this IGeometryItem g, IGeometryItem h) {
            var i = NodeAccess.GetPoints(g);
            var j = NodeAccess.GetPoints(h);
            if (i.Count == 0 || j.Count == 0) return double.NaN;
            return Math.Sqrt(i.SelectMany(x => j.Select(y => GeometryExtensions3.SquaredDistance(y, x)))
                .Min());
        }

        public static List<Point2> IntersectLine(this Coordinate g, Line2 h, double i = 1e-06) => GeometryExtensions3.IntersectCurveDynamic(NodeAccess.GetGeometry(g), h, i);

        /// <summary>
        /// If the shape has an axis whose direction is on either side of the line's direction
        /// (SideOf is not 0), the result is empty. Otherwise the loops are split as in
        /// CollectSegments. Here inner loops use the same fixed containment flag, and j skips them.
        /// </summary>
        public static List<Segment> IntersectLine(this Shape g, Line2 h, double i = 1e-06, bool j = false) {
            if (!NodeAccess.IsValid(g, false, 1e-06)) {
                PathExtensions2.ReportInvalidShape();
                return null;
            }
            var m = ChainClustering.ToAxis(g, false, 1e-06);
            if (m != null && GeometryExtensions3.SideOf(m.Direction, h.Direction, 1e-06) != 0) return new List<Segment>();
            var k = SplitAlong(NodeAccess.GetOuterLoop(g), h, i);
            if (!j) {
                var l = new List<Segment>();
                foreach (Path2 n in NodeAccess.GetInnerLoops(g)) l.AddRange(SplitAlong(n, h, i));
                k = GeometryExtensions2.UnionCurves(k, l, i);
            }
            return k;
        }

        /// <summary>
        /// Same as the segment form, but it intersects with an unbounded line and always passes
        /// false as the containment flag.
        /// </summary>
        static List<Segment> SplitAlong(this Curve3 g, Line2 h, double i = 1e-06) {
            var j = GeometryExtensions3.IntersectCurveDynamic(g, h, i);
            j = GeometryExtensions2.RemoveRedundantPoints(j, i);
            j = GeometryExtensions2.SortByVaryingCoordinate(j, i);
            var k = new List<Segment>();
            for (var l = 0; l < j.Count - 1; l++) if (GeometryExtensions3.DispatchContains(g, new List<Point2> {
                GeometryExtensions3.Mean(j.Skip(l).Take(2))
            }, false, i)) k.Add(new Segment {
                Start = j[l],
                End = j[l + 1]
            });
            return k;
        }

        public static Vector GetVector(this Coordinate g) => GeometryExtensions3.DirectionVector(NodeAccess.GetGeometry(g));
        public static Point2 GetLocation(this Coordinate g) => GeometryExtensions3.Midpoint(NodeAccess.GetGeometry(g));

        /// <summary>
        /// With i true, keeps the items lying inside the box. With i false, keeps the items
        /// crossing it.
        /// </summary>
        public static List<IGeometryItem> FilterByLine(this IEnumerable<IGeometryItem> g, BoundingBox h, bool i, double j = 1e-06) {
            var k = new List<IGeometryItem>();
            foreach (IGeometryItem m in g) if (i ? m.LiesOnDynamic(h, j) : m.CrossesDynamic(h, j)) k.Add(m);
            return k;
        }

        /// <summary>
        /// Endpoints of all coordinates, with duplicates within h removed.
        /// </summary>
        public static List<Point2> GatherPoints(this List<Coordinate> g, double h = 1e-06) =>
            GeometryExtensions2.RemoveRedundantPoints(g.SelectMany(x => NodeAccess.GetEndpoints(x)).ToList(), h);
    }
}

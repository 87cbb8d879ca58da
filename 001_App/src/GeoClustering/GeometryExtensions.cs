/*
 * Extension methods run geometric queries over three shape kinds: IComponent values read through
 * AsPoint, Contact values read through AsSegment, and IPersistable values handled as an outer
 * contour plus sub-paths. These cover projection, distance, intersection, containment,
 * bounding-box tests and validity checks. Most queries have one overload per shape kind plus a
 * Dynamic or To wrapper that casts an argument to dynamic, so the runtime type picks the overload
 * and callers can pass IDescribable. Most region overloads first call IsClosedLoopOfRegion and,
 * when it fails, call PolygonClustering.ReportInvalidShape and return null, an empty list or
 * false. Region intersections are built from the private SplitByIntersections helpers, and their
 * segment lists are then combined with Difference and Intersection.
 */
namespace GeoClustering
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using Microsoft.CSharp.RuntimeBinder;
    using Diagnostics;
    using App.Geometry;
    using Geometry;
    using App.Configuration;
    using Geometry.Sections;
    using Records4;
    using Resources;
    
    
    /// <summary>
    /// Holds no state, so its methods can be called in any order. Tolerances default to 0.000001,
    /// but many inner checks pass a fixed 1e-06, so changing a tolerance argument does not reach
    /// those checks.
    /// </summary>
    public static class GeometryExtensions
    {
        
        /// <summary>
        /// Orders the knots by LoopArea, ascending, takes the first two and returns a segment
        /// joining their MeshCentroid results. For knots with areas 5, 2 and 9, First comes from
        /// the area-2 knot and Second from the area-5 knot. The sort always uses 1e-06, and h only
        /// reaches MeshCentroid.
        /// </summary>
        public static LineSegment ClosestPair(this SampledCurve g, double h = 0.000001)
        {
            // ToList materializes the sorted order once, so the count check and both index reads
            // see the same list.
            List<Element2> i = g.Knots.OrderBy(((Element2 j) => GeometryExtensions3.LoopArea(j, 0.000001))).ToList();
            // Fewer than two knots cannot form a pair, so the case is logged through
            // Logger.RecordError instead of thrown.
            if ((i.Count < 2))
            {
                Logger.RecordError(StringTable.CachedString1018());
                return null;
            }
            else if ((i != null))
            {
                Element2 l = i[0];
                Element2 m = i[1];
                // Null knots survive the sort, so each of the two picks is checked before use.
                if (((l == null) 
                            || (m == null)))
                {
                    Logger.RecordError(StringTable.CachedString1019());
                    return null;
                }
                // Each knot is cast through object to ConstraintGroup, so a knot of another
                // runtime type throws InvalidCastException here before the null checks below.
                Vector3D n = GeometryExtensions3.MeshCentroid(((ConstraintGroup)((object)(l))), h);
                Vector3D o = GeometryExtensions3.MeshCentroid(((ConstraintGroup)((object)(m))), h);
                if (((n == null) 
                            || (o == null)))
                {
                    Logger.RecordError(StringTable.CachedString1020());
                    return null;
                }
                return new LineSegment {
                        First = n,
                        Second = o};
            }
            else
            {
                Logger.RecordError(StringTable.CachedString1021());
                return null;
            }
        }
        
         /// Returns the nearest one from a list of GeomObjects to the <paramref name="g"/>.
        public static IDescribable NearestTo(this IDescribable g, IEnumerable<IDescribable> h)
        {
            // Linear scan starting from double.MaxValue. The strict less-than keeps the first of
            // equally near candidates: for distances 4, 2, 2 the second candidate wins. An empty
            // sequence returns null, and a NaN distance never compares less, so that candidate is
            // never chosen.
            double i = double.MaxValue;
            IDescribable j = null;
            foreach (IDescribable l in h)
            {
                // DistanceDynamic pairs the query's runtime type with each candidate's, so every
                // pair must match a DistanceBetween overload.
                double m = GeometryExtensions.DistanceDynamic(g, l);
                if ((m < i))
                {
                    j = l;
                    i = m;
                }
            }
            return j;
        }
        
        public static Vector3D Project(this IComponent g, Vector3D h)
        {
            return ShapeExtensions.AsPoint(g);
        }
        
        public static Vector3D Project(this Contact g, Vector3D h)
        {
            // The query point is passed to ClosestPointDynamic together with the curve that
            // AsSegment returns.
            return GeometryExtensions3.ClosestPointDynamic(ShapeExtensions.AsSegment(g), h);
        }
        
        public static Vector3D Project(this IPersistable g, Vector3D h)
        {
            // Guard shared by the region overloads: an unclosed region is reported and yields null
            // here.
            if (!ShapeExtensions.IsClosedLoopOfRegion(g, false, 1e-06))
            {
                PolygonClustering.ReportInvalidShape();
                return null;
            }
            // The query point is first moved onto the region's Pose. If it lands inside a
            // sub-path, the result is its projection onto that sub-path's curve. Otherwise it is
            // the planar point itself when it is inside the outer contour, or its projection onto
            // the contour when it is outside. Sub-paths are tried in GetSubPaths order, and the
            // first match wins.
            Pose i = ProfileExtensions.Summarize(g, false, 1e-06);
            // The point goes into a one-element list because IsWithinRegion takes a list, and
            // every later step reads it back as j[0].
            List<Vector3D> j = new List<Vector3D> {
                    GeometryExtensions2.ProjectPointOntoPlane(h, i)};
            foreach (CompositeCurve o in ShapeExtensions.GetSubPaths(g))
            {
                if (GeometryExtensions3.IsWithinRegion(o, j, true, 1e-06))
                {
                    return GeometryExtensions.Project(((Contact)(o)), j[0]);
                }
            }
            CompositeCurve k = ShapeExtensions.ToContourOfRegion(g);
            return (GeometryExtensions3.IsWithinRegion(k, j, true, 1e-06) ? j[0] : GeometryExtensions.Project(((Contact)(k)), j[0]));
        }
        
        public static Vector3D ProjectDynamic(this IDescribable g, Vector3D h)
        {
            // The dynamic cast defers overload choice to runtime, so IComponent, Contact and
            // IPersistable arguments reach their Project overloads. A runtime type that matches
            // none of them, or more than one equally well, throws RuntimeBinderException.
            return GeometryExtensions.Project(((dynamic)(g)), h);
        }
        
         // Returns the distance between two points.
        public static double DistanceBetween(this IComponent g, IComponent h)
        {
            return GeometryExtensions3.Distance(ShapeExtensions.AsPoint(g), ShapeExtensions.AsPoint(h));
        }
        
         // Returns the distance between a point and a curve.
        public static double DistanceBetween(this IComponent g, Contact h)
        {
            Vector3D i = ShapeExtensions.AsPoint(g);
            // The point-to-curve distance is the distance to the point Project(Contact) returns
            // for it.
            return GeometryExtensions3.Distance(i, GeometryExtensions.Project(h, i));
        }
        
         // Returns the distance between a point and an edge.
        public static double DistanceBetween(this IComponent g, IPersistable h)
        {
            Vector3D i = ShapeExtensions.AsPoint(g);
            // Region distance goes through Project(IPersistable), so a point inside the outer
            // contour and outside every sub-path measures only its distance to the region's plane.
            return GeometryExtensions3.Distance(i, GeometryExtensions.Project(h, i));
        }
        
         // Returns the distance between a curve and a point.
        public static double DistanceBetween(this Contact g, IComponent h)
        {
            // The arguments are swapped so the curve-point and point-curve cases share one
            // implementation and give the same value.
            return GeometryExtensions.DistanceBetween(h, g);
        }
        
         // Returns the distance between two curves.
        public static double DistanceBetween(this Contact g, Contact h)
        {
            // The curve-to-curve value comes from GeometryExtensions3.Length on both AsSegment
            // curves, with a fixed 1e-06 tolerance.
            return GeometryExtensions3.Length(ShapeExtensions.AsSegment(g), ShapeExtensions.AsSegment(h), 1e-06);
        }
        
         // Returns the distance between an edge and a point.
        public static double DistanceBetween(this IPersistable g, IComponent h)
        {
            return GeometryExtensions.DistanceBetween(h, g);
        }
        
        public static double DistanceDynamic(this IDescribable g, IDescribable h)
        {
            // Both arguments are dynamic, so the pair of runtime types picks the overload. Bound
            // pairs are point-point, point-curve, curve-point, curve-curve, point-region and
            // region-point; other pairs, such as two regions, throw RuntimeBinderException.
            return GeometryExtensions.DistanceBetween(((dynamic)(g)), ((dynamic)(h)));
        }
        
        /// <summary>
        /// This accessor and the three like it below each pass the AsSegment curve to a single
        /// GeometryExtensions3 call.
        /// </summary>
        public static Vector3 GetVector(this Contact g)
        {
            return GeometryExtensions3.TangentDynamic(ShapeExtensions.AsSegment(g));
        }
        
        public static Vector3D GetPosition(this Contact g)
        {
            return GeometryExtensions3.EndPoint(ShapeExtensions.AsSegment(g));
        }
        
        /// <summary>
        /// Visits each unordered pair of targets once, so n entries make n(n-1)/2 IntersectPaths
        /// calls: 3 entries give pairs (0,1), (0,2) and (1,2). Empty or one-element lists skip the
        /// loops. Points are appended as returned, so a point that several pairs share appears once
        /// per pair.
        /// </summary>
        public static List<Vector3D> CollectPairwise(this List<SettingEntry> g, double h = 0.000001)
        {
            List<Curve2> i = g.Select(((SettingEntry x) => x.Target)).ToList();
            List<Vector3D> j = new List<Vector3D>();
            for (int k = 0; (k < (i.Count - 1)); k++)
            {
                for (int l = (k + 1); (l < i.Count); l++)
                {
                    j.AddRange(GeometryExtensions3.IntersectPaths(i[k], i[l], h));
                }
            }
            return j;
        }
        
        /// <summary>
        /// Builds a Pose whose Location is First and whose Day is the XY direction rotated 90
        /// degrees counterclockwise, with Z differences ignored. For First (0,0) and Second (2,0),
        /// the direction normalizes to (1,0,0) and Day becomes (0,1,0).
        /// </summary>
        public static Pose ToLine(this LineSegment g)
        {
            Vector3 h = GeometryExtensions2.Normalize(new Vector3 {
                        X = (g.Second.X - g.First.X),
                        Y = (g.Second.Y - g.First.Y),
                        Z = 0});
            return new Pose {
                    Location = g.First,
                    Day = new Vector3 {
                            X = (-h.Y),
                            Y = h.X,
                            Z = 0}};
        }
        
        public static Pose ToLine(this SettingEntry g)
        {
            // The type pattern fails on a null Target as well as on a non-LineSegment one, so both
            // cases return null.
            return ((g.Target is LineSegment segment) ? segment.ToLine() : null);
        }
        
        /// <summary>
        /// Runs its steps in a fixed order. It splits h against the outer contour. Unless l is
        /// true, it splits h against every sub-path with j inverted and removes those pieces with
        /// Difference. Unless i is true, it then clips the result to h with Intersection.
        /// FindPaths(IPersistable, IPersistable) passes i as true to keep pieces beyond h's own
        /// extent.
        /// </summary>
        public static List<LineSegment> CollectSegments(this IPersistable g, LineSegment h, bool i = false, bool j = false, double k = 0.000001, bool l = false)
        {
            if (!ShapeExtensions.IsClosedLoopOfRegion(g, false, 1e-06))
            {
                PolygonClustering.ReportInvalidShape();
                return null;
            }
            List<LineSegment> m = GeometryExtensions.SplitByIntersections(((Curve2)(ShapeExtensions.ToContourOfRegion(g))), h, j, k);
            if ((l == false))
            {
                List<LineSegment> q = new List<LineSegment>();
                foreach (CompositeCurve s in ShapeExtensions.GetSubPaths(g))
                {
                    // The flag is inverted for sub-paths, so the contour and the sub-paths use
                    // opposite settings of the third SplitByIntersections argument.
                    q.AddRange(GeometryExtensions.SplitByIntersections(((Curve2)(s)), h, (j == false), k));
                }
                m = App.Geometry.GeometryExtensions.Difference(m, q, k);
            }
            if ((i == false))
            {
                // Intersection runs after Difference, so clipping works on the pieces that are
                // left once the sub-path pieces are removed.
                m = App.Geometry.GeometryExtensions.Intersection(h, m, k);
            }
            return m;
        }
        
        public static List<Vector3D> FindPaths(this Contact g, Contact h, double i = 0.000001)
        {
            return GeometryExtensions3.IntersectPaths(ShapeExtensions.AsSegment(g), ShapeExtensions.AsSegment(h), i);
        }
        
        /// <summary>
        /// The curve is expanded with ExpandInstrument, and every part must be a LineSegment. The
        /// first other part triggers ReportMissing and returns an empty list, discarding the parts
        /// gathered so far.
        /// </summary>
        public static List<Vector3D> FindPaths(this Contact g, IPersistable h, double i = 0.000001)
        {
            if (!ShapeExtensions.IsClosedLoopOfRegion(h, false, 1e-06))
            {
                PolygonClustering.ReportInvalidShape();
                return new List<Vector3D>();
            }
            List<LineSegment> j = new List<LineSegment>();
            foreach (Curve2 o in GeometryExtensions3.ExpandInstrument(ShapeExtensions.AsSegment(g)))
            {
                if (!(o is LineSegment))
                {
                    PolygonClustering.ReportMissing();
                    return new List<Vector3D>();
                }
                j.Add(o as LineSegment);
            }
            // Each segment is traced with IsClosed left as it is (false passed), and the points
            // from all segments are concatenated in order.
            return j.SelectMany(((LineSegment x) => GeometryExtensions.TraceFromSegment(h, x, false, i))).ToList();
        }
        
        public static List<LineSegment> FindPaths(this IPersistable g, Contact h, bool i = false, double j = 0.000001, bool k = false)
        {
            if (!ShapeExtensions.IsClosedLoopOfRegion(g, false, 1e-06))
            {
                PolygonClustering.ReportInvalidShape();
                return new List<LineSegment>();
            }
            // Only a curve whose AsSegment result is a LineSegment is handled; any other result is
            // reported through ReportMissing and returns an empty list.
            LineSegment l = ShapeExtensions.AsSegment(h) as LineSegment;
            if ((l == null))
            {
                PolygonClustering.ReportMissing();
                return new List<LineSegment>();
            }
            // Forwards with clipping enabled (false), so the pieces returned stay within the
            // segment.
            return GeometryExtensions.CollectSegments(g, l, false, i, j, k);
        }
        
        /// <summary>
        /// Intersects the two region Poses with IntersectLines and cuts that line by each region
        /// without clipping to it. It passes the first region's pieces through BuildRegions and
        /// returns each piece's overlap with the second region's pieces. Every early exit returns
        /// the same empty list l.
        /// </summary>
        public static List<LineSegment> FindPaths(this IPersistable g, IPersistable h, bool i = false, double j = 0.000001, bool k = false)
        {
            List<LineSegment> l;
            LineSegment m;
            List<LineSegment> n;
            List<LineSegment> o;
            if ((!ShapeExtensions.IsClosedLoopOfRegion(g, false, 1e-06) 
                        || !ShapeExtensions.IsClosedLoopOfRegion(h, false, 1e-06)))
            {
                PolygonClustering.ReportInvalidShape();
                return new List<LineSegment>();
            }
            l = new List<LineSegment>();
            // Both Poses come from Summarize with fixed 1e-06, while j is the tolerance for
            // intersecting them. A null line means no shared line was found.
            m = GeometryExtensions3.IntersectLines(ProfileExtensions.Summarize(g, false, 1e-06), ProfileExtensions.Summarize(h, false, 1e-06), j);
            if ((m == null))
            {
                return l;
            }
            // Only the first region's pieces go through BuildRegions; the second region's list is
            // used exactly as CollectSegments returns it.
            n = App.Geometry.GeometryExtensions.BuildRegions(GeometryExtensions.CollectSegments(g, m, true, i, j, k), j, false);
            if ((n.Count == 0))
            {
                return l;
            }
            o = GeometryExtensions.CollectSegments(h, m, true, i, j, k);
            if ((o.Count == 0))
            {
                return l;
            }
            // Results are appended piece by piece, so the output order follows the first region's
            // pieces in n.
            foreach (LineSegment v in n)
            {
                l.AddRange(App.Geometry.GeometryExtensions.Intersection(v, o, j));
            }
            return l;
        }
        
        public static List<Vector3D> FindPathsTo(
                    this Contact g,
                    IDescribable h,
                    double i = 0.000001)
        {
            // The runtime type of h picks FindPaths(Contact, Contact) or FindPaths(Contact,
            // IPersistable), and the dynamic result converts back to List<Vector3D> on return.
            return GeometryExtensions.FindPaths(g, ((dynamic)(h)), i);
        }
        
        public static List<LineSegment> FindPathsTo(
                    this IPersistable g,
                    IDescribable h,
                    bool i = false,
                    double j = 0.000001,
                    bool k = false)
        {
            // The runtime type of h picks the Contact or IPersistable overload; both return
            // List<LineSegment>, which the dynamic result converts to.
            return GeometryExtensions.FindPaths(g, ((dynamic)(h)), i, j, k);
        }
        
        /// <summary>
        /// Tests the outer contour with IsClosed2 and, unless h is true, every sub-path as well,
        /// stopping at the first failure. Unlike the other region methods, nothing is reported when
        /// a test fails.
        /// </summary>
        public static bool IsFullyValid(this IPersistable g, bool h = false, double i = 0.000001)
        {
            if ((false == GeometryExtensions3.IsClosed2(ShapeExtensions.ToContourOfRegion(g), i)))
            {
                return false;
            }
            if ((h == false))
            {
                foreach (CompositeCurve n in ShapeExtensions.GetSubPaths(g))
                {
                    if ((false == GeometryExtensions3.IsClosed2(n, i)))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        
        public static bool AreAligned(
                    this Contact g,
                    Contact h,
                    double i = 0.000001)
        {
            // If either curve's AsSegment result is not a LineSegment, the answer is false without
            // calling IsSameArc.
            LineSegment j = ShapeExtensions.AsSegment(g) as LineSegment;
            LineSegment k = ShapeExtensions.AsSegment(h) as LineSegment;
            if (((j == null) 
                        || (k == null)))
            {
                return false;
            }
            return GeometryExtensions3.IsSameArc(j, k, i);
        }
        
        public static bool AreConnected(
                    this IPersistable g,
                    IPersistable h,
                    bool i = false,
                    double j = 0.000001)
        {
            List<Vector3D> k;
            if ((!ShapeExtensions.IsClosedLoopOfRegion(g, false, 1e-06) 
                        || !ShapeExtensions.IsClosedLoopOfRegion(h, false, 1e-06)))
            {
                PolygonClustering.ReportInvalidShape();
                return false;
            }
            // Points from both regions, collected with the same i flag, are pooled and passed to
            // IsPlanar with tolerance j.
            k = ShapeExtensions.CollectPointsOfRegion(g, i);
            k.AddRange(ShapeExtensions.CollectPointsOfRegion(h, i));
            return GeometryExtensions3.IsPlanar(k, j);
        }
        
        public static bool TouchesLine(
                    this IComponent g,
                    BoundingBox h,
                    double i = 0.000001)
        {
            // A null bounding box makes the answer false; otherwise ContainsBox decides, with its
            // third argument set to true. The three TouchesLine overloads differ only in how that
            // box is obtained.
            BoundingBox j = ShapeExtensions.GetBoundingBoxOfPoint(g);
            if ((j == null))
            {
                return false;
            }
            return GeometryExtensions3.ContainsBox(h, j, true, i);
        }
        
        public static bool TouchesLine(
                    this Contact g,
                    BoundingBox h,
                    double i = 0.000001)
        {
            BoundingBox j = ShapeExtensions.GetBoundingBoxOfSegment(g);
            if ((j == null))
            {
                return false;
            }
            return GeometryExtensions3.ContainsBox(h, j, true, i);
        }
        
        public static bool TouchesLine(
                    this IPersistable g,
                    BoundingBox h,
                    double i = 0.000001)
        {
            BoundingBox j = ShapeExtensions.GetBoundingBoxOfRegion(g);
            if ((j == null))
            {
                return false;
            }
            return GeometryExtensions3.ContainsBox(h, j, true, i);
        }
        
        public static bool TouchesLineDynamic(
                    this IDescribable g,
                    BoundingBox h,
                    double i = 0.000001)
        {
            return GeometryExtensions.TouchesLine(((dynamic)(g)), h, i);
        }
        
        public static bool IntersectsLine(
                    this IComponent g,
                    BoundingBox h,
                    double i = 0.000001)
        {
            return GeometryExtensions3.Intersects(ShapeExtensions.AsPoint(g), h, i);
        }
        
        public static bool IntersectsLine(
                    this Contact g,
                    BoundingBox h,
                    double i = 0.000001)
        {
            return GeometryExtensions3.Intersects(ShapeExtensions.AsSegment(g), h, i);
        }
        
        /// <summary>
        /// Runs its tests from cheapest to costliest, and the first success returns true. It first
        /// checks whether any region point lies in the box. With a Pose, it then looks for a
        /// crossing between the region's segments and the Polyline from IntersectSegmentsWithLine.
        /// Last, it checks whether any corner of that polyline lies within the region.
        /// </summary>
        public static bool IntersectsLine(
                    this IPersistable g,
                    BoundingBox h,
                    double i = 0.000001)
        {
            Pose j;
            Polyline k;
            if (!ShapeExtensions.IsClosedLoopOfRegion(g, false, 1e-06))
            {
                PolygonClustering.ReportInvalidShape();
                return false;
            }
            if (ShapeExtensions.CollectPointsOfRegion(g, false).Any(((Vector3D x) => GeometryExtensions3.ContainsVertex(h, x, true, i))))
            {
                return true;
            }
            j = ProfileExtensions.Summarize(g, false, 1e-06);
            if ((j == null))
            {
                // Without a Pose, the region's points become a Polyline and the test is redone
                // through IntersectsLineDynamic, so the overload chosen depends on that Polyline's
                // runtime type.
                return new Polyline {
                            Corners = ShapeExtensions.CollectPointsOfRegion(g, false)}
                        .IntersectsLineDynamic(h, 1e-06);
            }
            // A null polyline means the box produced nothing to test against the region's
            // segments, so the answer is false.
            k = GeometryExtensions3.IntersectSegmentsWithLine(h, j, i);
            if ((k == null))
            {
                return false;
            }
            foreach (Curve2 s in ShapeExtensions.CollectSegments(g, true))
            {
                if ((GeometryExtensions3.IntersectPaths(s, k, 1e-06).Count > 0))
                {
                    return true;
                }
            }
            // Corners lying within the region count too, which covers a polyline that sits inside
            // the region without crossing any of its segments.
            if (k.Corners.Any(((Vector3D x) => GeometryExtensions.IsWithinDistance(x, g, true, i))))
            {
                return true;
            }
            return false;
        }
        
        public static bool IntersectsLineDynamic(
                    this IDescribable g,
                    BoundingBox h,
                    double i = 0.000001)
        {
            return GeometryExtensions.IntersectsLine(((dynamic)(g)), h, i);
        }
        
        /// <summary>
        /// Compares squared distances against i*i to skip a square root per point: with i = 0.001
        /// the limit becomes 1e-6. Every point must pass, so an empty list returns true.
        /// </summary>
        public static bool IsWithinDistance(
                    this List<Vector3D> g,
                    IComponent h,
                    double i = 0.000001)
        {
            Vector3D j = ShapeExtensions.AsPoint(h);
            double k = (i * i);
            foreach (Vector3D m in g)
            {
                if ((GeometryExtensions3.DistanceSquared(m, j) > k))
                {
                    return false;
                }
            }
            return true;
        }
        
        public static bool IsWithinDistance(
                    this Vector3D g,
                    IComponent h,
                    double i = 0.000001)
        {
            // Wraps the single point in a list so the point and list forms share one check.
            return new List<Vector3D> {
                        g}
                    .IsWithinDistance(h, i);
        }
        
        public static bool IsWithinDistance(
                    this List<Vector3D> g,
                    Contact h,
                    double i = 0.000001)
        {
            Curve2 j = ShapeExtensions.AsSegment(h);
            foreach (Vector3D l in g)
            {
                // Unlike the point overload, this compares unsquared distances from
                // DistanceDynamic directly against i.
                if ((GeometryExtensions.DistanceDynamic(l, j) > i))
                {
                    return false;
                }
            }
            return true;
        }
        
        public static bool IsWithinDistance(
                    this Vector3D g,
                    Contact h,
                    double i = 0.000001)
        {
            return new List<Vector3D> {
                        g}
                    .IsWithinDistance(h, i);
        }
        
        /// <summary>
        /// All three conditions must hold. Every point lies within j of the region's Pose, measured
        /// with DistanceToPlane. IsWithinRegion accepts the points for the outer contour. The
        /// sub-path test reports false for every sub-path. Any failure, or a region without a Pose,
        /// returns false at once.
        /// </summary>
        public static bool IsWithinDistance(
                    this List<Vector3D> g,
                    IPersistable h,
                    bool i = false,
                    double j = 0.000001)
        {
            Pose k;
            if (!ShapeExtensions.IsClosedLoopOfRegion(h, false, 1e-06))
            {
                PolygonClustering.ReportInvalidShape();
                return false;
            }
            // Unlike the closed-loop guard, Summarize here receives the caller's tolerance j.
            k = ProfileExtensions.Summarize(h, false, j);
            if ((k == null))
            {
                return false;
            }
            foreach (Vector3D p in g)
            {
                if ((GeometryExtensions3.DistanceToPlane(p, k) > j))
                {
                    return false;
                }
            }
            if ((false == GeometryExtensions3.IsWithinRegion(ShapeExtensions.ToContourOfRegion(h), g, i, j)))
            {
                return false;
            }
            foreach (CompositeCurve t in ShapeExtensions.GetSubPaths(h))
            {
                // The flag i is inverted for sub-paths, as CollectSegments does when it splits
                // against sub-paths.
                if (GeometryExtensions3.IsWithinRegion(t, g, (i == false), j))
                {
                    return false;
                }
            }
            return true;
        }
        
        public static bool IsWithinDistance(
                    this Vector3D g,
                    IPersistable h,
                    bool i = false,
                    double j = 0.000001)
        {
            return new List<Vector3D> {
                        g}
                    .IsWithinDistance(h, i, j);
        }
        
        /// <summary>
        /// These private four-argument overloads let IsWithinDistanceDynamic, which always passes a
        /// bool and a tolerance, bind to points and curves as well as regions.
        /// </summary>
        private static bool IsWithinDistance(
                    this List<Vector3D> g,
                    IComponent h,
                    bool i = false,
                    double j = 0.000001)
        {
            return GeometryExtensions.IsWithinDistance(g, h, j);
        }
        
        private static bool IsWithinDistance(
                    this Vector3D g,
                    IComponent h,
                    bool i = false,
                    double j = 0.000001)
        {
            return GeometryExtensions.IsWithinDistance(g, h, j);
        }
        
        private static bool IsWithinDistance(
                    this List<Vector3D> g,
                    Contact h,
                    bool i = false,
                    double j = 0.000001)
        {
            return GeometryExtensions.IsWithinDistance(g, h, j);
        }
        
        private static bool IsWithinDistance(
                    this Vector3D g,
                    Contact h,
                    bool i = false,
                    double j = 0.000001)
        {
            return GeometryExtensions.IsWithinDistance(g, h, j);
        }
        
        public static bool IsWithinDistanceDynamic(
                    this List<Vector3D> g,
                    IDescribable h,
                    bool i = false,
                    double j = 0.000001)
        {
            // The runtime type of h picks the public region overload or one of the private point
            // and curve overloads.
            return GeometryExtensions.IsWithinDistance(g, ((dynamic)(h)), i, j);
        }
        
        public static bool IsWithinDistanceDynamic(
                    this Vector3D g,
                    IDescribable h,
                    bool i = false,
                    double j = 0.000001)
        {
            return GeometryExtensions.IsWithinDistance(g, ((dynamic)(h)), i, j);
        }
        
        public static bool IsAlongDirection(
                    this IPersistable g,
                    Vector3 h,
                    double i = 0.000001)
        {
            // The contour is cast to Polygon, so a region whose contour has another runtime type
            // throws InvalidCastException.
            return GeometryExtensions3.IsCounterClockwiseOpen(((Polygon)(ShapeExtensions.ToContourOfRegion(g))), h, i);
        }
        
        public static int CompareSegments(
                    this Contact g,
                    Contact h,
                    double i = 0.000001)
        {
            LineSegment j = ShapeExtensions.AsSegment(g) as LineSegment;
            LineSegment k = ShapeExtensions.AsSegment(h) as LineSegment;
            if (((j == null) 
                        || (k == null)))
            {
                // If either AsSegment result is not a LineSegment, the method returns 0 without
                // calling CompareDirection.
                return 0;
            }
            return GeometryExtensions3.CompareDirection(j, k, i);
        }
        
        /// <summary>
        /// Recurses into GetSubRegions only when h is false, and each recursive call passes false
        /// again, so every nesting level is checked. With the default true, only this region's own
        /// leaves are inspected. A region passes when no leaf's AsSegment result is a Polyline or
        /// CompositeCurve.
        /// </summary>
        public static bool IsSimple(this IPersistable g, bool h = true)
        {
            if ((h == false)
                        && ShapeExtensions.GetSubRegions(g).Any(((IPersistable x) => (GeometryExtensions.IsSimple(x, false) == false))))
            {
                return false;
            }
            return !ShapeExtensions.GetLeafNodes(g).Any(((Contact x) =>
            {
                Curve2 s = ShapeExtensions.AsSegment(x);
                return ((s is Polyline) || (s is CompositeCurve));
            }));
        }

        public static System.Collections.Generic.List<Vector3D> TraceFromSegment(this Contact g, LineSegment h, bool i = false, double j = 0.000001)
        {
            // The deep clone keeps the caller's segment unchanged. Because of |=, i can only
            // switch IsClosed on and never clears an existing true.
            LineSegment k = Cloner.DeepClone<LineSegment>(h);
            k.IsClosed |= i;
            return GeometryExtensions3.IntersectFace(ShapeExtensions.AsSegment(g), k, false, j);
        }

        public static System.Collections.Generic.List<Vector3D> TraceFromSegment(this IPersistable g, LineSegment h, bool i = false, double j = 0.000001)
        {
            if (!ShapeExtensions.IsClosedLoopOfRegion(g, false, 1e-06))
            {
                PolygonClustering.ReportInvalidShape();
                return null;
            }
            else
            {
                System.Collections.Generic.List<Vector3D> k = new System.Collections.Generic.List<Vector3D>();
                LineSegment l = Cloner.DeepClone<LineSegment>(h);
                l.IsClosed |= i;
                Pose m = ProfileExtensions.Summarize(g, false, 1e-06);
                // With no Pose, or a segment direction whose dot product with Day is within 1e-06
                // of zero, the contour is intersected as a whole and sub-regions are traced
                // recursively. Otherwise the single point from IntersectSegmentWithLine is kept
                // only if it lies within the region.
                Vector3 n = GeometryExtensions3.UnitEdgeVector(l, 1e-06);
                if (m == null || System.Math.Abs(GeometryExtensions3.Dot(m.Day, n)) <= 1e-06)
                {
                    k.AddRange(GeometryExtensions3.IntersectMesh(ShapeExtensions.ToContourOfRegion(g), l, i, j));
                    foreach (IPersistable t in ShapeExtensions.GetSubRegions(g))
                    {
                        // The recursion receives the original h rather than the clone, so each
                        // level clones and flags it again.
                        k.AddRange(TraceFromSegment(t, h, i, j));
                    }
                }
                else
                {
                    Vector3D u = GeometryExtensions3.IntersectSegmentWithLine(l, m, i, j);
                    if (u != null && IsWithinDistance(u, g, true, j)) k.Add(u);
                }
                return k;
            }
        }

        /// <summary>
        /// Crossing points of h with the curve are merged within j, sorted along the dominant axis
        /// and paired in sequence. A pair becomes a piece only when its centroid passes
        /// InvokeIsWithinRegion. For sorted points A, B, C, D the candidates are AB, BC and CD; if
        /// only the centroids of AB and CD pass, the result is AB and CD. Fewer than two points
        /// give an empty list.
        /// </summary>
        private static System.Collections.Generic.List<LineSegment> SplitByIntersections(this Curve2 g, LineSegment h, bool i = false, double j = 0.000001)
        {
            System.Collections.Generic.List<Vector3D> k = GeometryExtensions3.IntersectFace(g, h, true, j);
            // Merging before sorting keeps near-duplicate points from turning into zero-length
            // pieces between neighbours.
            k = App.Geometry.GeometryExtensions.CollapseClusters(k, j);
            k = App.Geometry.GeometryExtensions.SortByDominantAxis(k, j);
            System.Collections.Generic.List<LineSegment> l = new System.Collections.Generic.List<LineSegment>();
            for (int m = 0; m < k.Count - 1; m++)
            {
                // Skip(m).Take(2) yields k[m] and k[m+1], so the tested point is the centroid of
                // the candidate piece.
                if (GeometryExtensions3.InvokeIsWithinRegion(g, new System.Collections.Generic.List<Vector3D> {
                        GeometryExtensions3.PointCentroid(System.Linq.Enumerable.Take<Vector3D>(System.Linq.Enumerable.Skip<Vector3D>(k, m), 2))
                }, i, j)) l.Add(new LineSegment { First = k[m], Second = k[m + 1] });
            }
            return l;
        }

        /// <summary>
        /// Brute force over every point pair: 3 points and 4 points give 12 squared distances. The
        /// square root is taken once, on the minimum, which gives the same answer because the
        /// square root is increasing.
        /// </summary>
        public static double MinDistanceBetween(this IDescribable g, IDescribable h)
        {
            System.Collections.Generic.List<Vector3D> j = ShapeExtensions.GatherPointsDynamic(g);
            System.Collections.Generic.List<Vector3D> k = ShapeExtensions.GatherPointsDynamic(h);
            // Without this check, Min on an empty sequence would throw, so a shape with no points
            // yields NaN instead.
            if (j.Count == 0 || k.Count == 0) return double.NaN;
            return System.Math.Sqrt(j.SelectMany((Vector3D p) => k.Select((Vector3D q) => GeometryExtensions3.DistanceSquared(q, p))).Min());
        }

        public static System.Collections.Generic.List<Vector3D> IntersectLine(this Contact g, Pose h, double i = 0.000001)
        {
            return GeometryExtensions3.SliceWithPlane(ShapeExtensions.AsSegment(g), h, i);
        }

        public static System.Collections.Generic.List<LineSegment> IntersectLine(this IPersistable g, Pose h, double i = 0.000001, bool j = false)
        {
            if (!ShapeExtensions.IsClosedLoopOfRegion(g, false, 1e-06)) {
                PolygonClustering.ReportInvalidShape();
                return null;
            }
            Pose m = ProfileExtensions.Summarize(g, false, 1e-06);
            // A region without a Pose skips this test. Otherwise, any nonzero CompareDirection
            // result between the two Day vectors returns an empty list.
            if (m != null && GeometryExtensions3.CompareDirection(m.Day, h.Day, 1e-06) != 0) return new System.Collections.Generic.List<LineSegment>();
            // Unlike CollectSegments, there is no clipping step, and the Pose form of
            // SplitByIntersections never inverts the flag for sub-paths.
            System.Collections.Generic.List<LineSegment> l = SplitByIntersections((Curve2)ShapeExtensions.ToContourOfRegion(g), h, i);
            if (!j) {
                System.Collections.Generic.List<LineSegment> q = new System.Collections.Generic.List<LineSegment>();
                foreach (CompositeCurve s in ShapeExtensions.GetSubPaths(g)) {
                    q.AddRange(SplitByIntersections((Curve2)s, h, i));
                }
                l = App.Geometry.GeometryExtensions.Difference(l, q, i);
            }
            return l;
        }

        /// <summary>
        /// Follows the same cut-and-pair scheme as the LineSegment overload, but the points come
        /// from SliceWithPlane and the centroid test always passes false.
        /// </summary>
        private static System.Collections.Generic.List<LineSegment> SplitByIntersections(this Curve2 g, Pose h, double i = 0.000001)
        {
            System.Collections.Generic.List<Vector3D> j = GeometryExtensions3.SliceWithPlane(g, h, i);
            j = App.Geometry.GeometryExtensions.CollapseClusters(j, i);
            j = App.Geometry.GeometryExtensions.SortByDominantAxis(j, i);
            System.Collections.Generic.List<LineSegment> k = new System.Collections.Generic.List<LineSegment>();
            for (int l = 0; (l < (j.Count - 1)); l++)
                {
                    if (GeometryExtensions3.InvokeIsWithinRegion(g, new System.Collections.Generic.List<Vector3D> {
                                GeometryExtensions3.PointCentroid(System.Linq.Enumerable.Take<Vector3D>(System.Linq.Enumerable.Skip<Vector3D>(j, l), 2))}, false, i)) k.Add(new LineSegment {First = j[l], Second = j[(l + 1)]});
                }
            return k;
        }

        public static Vector3 GetNormal(this Contact g)
        {
            return GeometryExtensions3.ToAmount(ShapeExtensions.AsSegment(g));
        }

        public static Vector3D GetCenter(this Contact g)
        {
            return GeometryExtensions3.GetValue(ShapeExtensions.AsSegment(g));
        }

        public static System.Collections.Generic.List<IDescribable> FilterByLine(this System.Collections.Generic.IEnumerable<IDescribable> g, BoundingBox h, bool i, double j = 0.000001)
        {
            System.Collections.Generic.List<IDescribable> k = new System.Collections.Generic.List<IDescribable>();
            foreach (IDescribable m in g)
            {
                // i chooses TouchesLine (true) or IntersectsLine (false) for each item, each
                // dispatched on the item's runtime type. Matching items keep their input order.
                if (i ? m.TouchesLineDynamic(h, j) : m.IntersectsLineDynamic(h, j)) k.Add(m);
            }
            return k;
        }

        public static System.Collections.Generic.List<Vector3D> CollectVertices(this System.Collections.Generic.List<Contact> g, double h = 0.000001)
        {
            // Points from every curve are flattened and then merged with CollapseClusters within
            // h, so vertices that adjoining curves share within h appear once.
            return App.Geometry.GeometryExtensions.CollapseClusters(g.SelectMany((Contact x) => ShapeExtensions.GatherPointsOfSegment(x)).ToList(), h);
        }
    }
}

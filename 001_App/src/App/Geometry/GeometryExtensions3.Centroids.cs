/*
 * Computes centroids of closed planar curves and regions, finds nearest points on curves and point
 * sets, and produces sample points for several curve types. CentroidDynamic and
 * ClosestPointDynamic dispatch on the runtime type of their argument to the matching overload, so
 * composite, polyline and constraint-group queries reduce to per-piece calls. The polygon centroid
 * combines a triangle fan over the boundary vertices with signed circular-segment corrections for
 * arcs, then divides by the polygon area. WeightedCentroid groups loose curves by connectivity and
 * sums area-weighted centroids. ClosestPoint on an ellipse moves the point into the ellipse's own
 * frame and solves it in ProjectOntoEllipse. Most failures are logged and return null.
 */
using System;
using Collections = System.Collections.Generic;
using Ling = System.Linq.Enumerable;

using Geometry;
using Analytics;
using Diagnostics;
using Resources;
using DataBuilders;
using App.Contracts3;
using Mechanics;

namespace App.Geometry
{
    public static partial class GeometryExtensions3
    {
        #region Centroid
        /// <summary>
        /// Validation runs in order (null, validity, closed loop, self-intersection), and the first
        /// check that fails logs its message and returns null. The triangle fan below relies on the
        /// loop being closed and simple.
        /// </summary>
        public static Vector3D Centroid(this Polygon polygon, double tolerance = 1e-06)
        {
            if (polygon == null)
            {
                Logger.Error(StringTable.CachedString879());
                return null;
            }
            if (!IsValidDynamic(polygon, tolerance))
            {
                Logger.Error(StringTable.CachedString880());
                return null;
            }
            if (!IsClosedLoop(polygon, tolerance))
            {
                Logger.Error(StringTable.CachedString881());
                return null;
            }

            if (IsSelfIntersectingDynamic(polygon, tolerance))
            {
                Logger.Error(StringTable.CachedString882());
                return null;
            }

            // The polygon is broken into its pieces; a lone circle needs no area integration,
            // because its centroid is its origin.
            Collections::List<Curve2> regions = Ling.ToList(ExpandInstrument((Curve2)polygon));
            if (regions.Count == 1 && regions[0] is Circle)           
                return ((Circle)regions[0]).Origin;
                       
            // Collects the start of the first piece and then the end of every piece, so a closed
            // loop of n pieces gives n+1 points with the last matching the first. A square of four
            // segments gives five points.
            Collections::List<Vector3D> boundaryPts = new Collections::List<Vector3D>();
            boundaryPts.Add(GetValue(regions[0]));
            foreach (Curve2 cr in regions)
            {

                if (cr is LineSegment)
                {
                    boundaryPts.Add(((LineSegment)cr).Second);
                }
                else if (cr is CircularArc)
                {
                    boundaryPts.Add(EndPoint(cr));
                }
                else
                {
                    // Only line segments and circular arcs are handled; any other piece type ends
                    // with null.
                    Logger.Error(StringTable.CachedString883() + cr.GetType().Name + StringTable.CachedString884());
                    return null;
                }
            }

            // These sums hold area-weighted centroid moments and are divided by the total area at
            // the end.
            double CtX = 0.0;
            double CtY = 0.0;
            double CtZ = 0.0;

            // The vector returned here serves as the reference normal that sets the sign of every
            // triangle and arc contribution. A null result ends the method.
            Vector3 normal = ComputeCentroid(polygon, tolerance);
            if (normal == null) return null;

            // Fans triangles (origin, i, i+1) out from the first vertex. Because the last point
            // repeats the first, i+1 stops at the last distinct vertex; for the square, i = 1 and
            // 2 give triangles (0,1,2) and (0,2,3).
            Vector3D origin = boundaryPts[0];
            for (int i = 1; i < boundaryPts.Count - 2; i++)
            {
                Vector3D vector1 = boundaryPts[i];
                Vector3D vector2 = boundaryPts[i + 1];
                // Area gives the triangle's size, and the cross product dotted with the normal
                // gives its winding. Triangles wound against the normal subtract their moment,
                // which lets concave outlines cancel correctly.
                double Coeff = Area(vector1 - origin, vector2 - origin, 1e-06);
                double dotValue = Dot(Cross(vector1 - origin, vector2 - origin), normal);
                if (dotValue > 0.0)
                {
                    // Each triangle adds its vertex-average centroid times its area. For example,
                    // (0,0,0), (2,0,0), (0,2,0) has centroid (2/3,2/3,0) and area 2, and adds
                    // (4/3,4/3,0).
                    CtX += (origin.X + vector1.X + vector2.X) / 3.0 * Coeff;
                    CtY += (origin.Y + vector1.Y + vector2.Y) / 3.0 * Coeff;
                    CtZ += (origin.Z + vector1.Z + vector2.Z) / 3.0 * Coeff;
                }
                else
                {
                    CtX -= (origin.X + vector1.X + vector2.X) / 3.0 * Coeff;
                    CtY -= (origin.Y + vector1.Y + vector2.Y) / 3.0 * Coeff;
                    CtZ -= (origin.Z + vector1.Z + vector2.Z) / 3.0 * Coeff;
                }
            }

            // The straight fan uses only arc endpoints, so each arc's circular segment, the area
            // between chord and arc, is added or removed here.
            foreach (Curve2 cv in regions)
            {
                if (cv is CircularArc)
                {
                    // Segment area is R²/2·(θ − sin θ), with the sweep θ in radians. For R = 1 and
                    // θ = π this is π/2, a half disc.
                    double sweep = ((CircularArc)cv).EndAngle - ((CircularArc)cv).StartAngle;
                    double segmentArea = Math.Pow(((CircularArc)cv).Radius, 2) / 2.0 * (sweep - Math.Sin(sweep));
                    Vector3D vector1 = GetValue(cv);
                    Vector3D vector2 = PointAt((CircularArc)cv, 0.5);
                    Vector3D vector3 = EndPoint(cv);
                    Vector3D arcCentroid = ArcCentroid((CircularArc)cv);

                    // The winding of start, mid and end point against the normal shows whether the
                    // arc bulges outward, adding area, or inward, removing it.
                    if (Dot(Cross(vector2 - vector1, vector3 - vector1), normal) > 0.0)
                    {
                        CtX += arcCentroid.X * segmentArea;
                        CtY += arcCentroid.Y * segmentArea;
                        CtZ += arcCentroid.Z * segmentArea;
                    }
                    else
                    {
                        CtX -= arcCentroid.X * segmentArea;
                        CtY -= arcCentroid.Y * segmentArea;
                        CtZ -= arcCentroid.Z * segmentArea;
                    }
                }
            }

            // The summed moments are divided by the whole polygon's area, which must include the
            // arc segments for the result to be a true centroid.
            double area = Area(polygon, 1e-06);

            double CtXx = CtX / area;
            double CtYx = CtY / area;
            double CtZx = CtZ / area;

            return new Vector3D()
            {
                X = CtXx,
                Y = CtYx,
                Z = CtZx
            };
        }
        #endregion Centroid

        #region Centroid
        /// <summary>
        /// Returns the centre directly; tolerance is not used.
        /// </summary>
        public static Vector3D Centroid(this Ellipse2 ellipse, double tolerance = 1e-06)
        {
            return ellipse.Center;
        }
        #endregion Centroid

        #region Centroid
        public static Vector3D Centroid(this Circle circle, double tolerance = 1e-06)
        {
            return circle.Origin;
        }
        #endregion Centroid

        #region Centroid
        /// <summary>
        /// The centroid of a segment is its parameter midpoint.
        /// </summary>
        public static Vector3D Centroid(this LineSegment segment, double tolerance = 1e-06)
        {
            return PointAt(segment, 0.5);
        }
        #endregion Centroid

        #region Centroid
        /// <summary>
        /// Takes only the centroid part of CentroidAndArea and discards the area.
        /// </summary>
        public static Vector3D Centroid(this ParametricCurve curve, double tolerance = 1e-06)
        {
            return CentroidAndArea(curve, tolerance).First;
        }
        #endregion Centroid

        #region CentroidDynamic
        /// <summary>
        /// The dynamic cast makes overload resolution happen at run time, so the most specific
        /// Centroid overload for the actual curve type is called.
        /// </summary>
        public static Vector3D CentroidDynamic(this Curve2 curve, double tolerance = 1e-06)
        {
            return Centroid((dynamic)curve, tolerance);
        }
        #endregion CentroidDynamic

        #region CentroidUnsupported
        /// <summary>
        /// Logs the unsupported type name and returns null.
        /// </summary>
        private static Vector3D CentroidUnsupported(this Curve2 curve, double tolerance = 1e-06)
        {

            Logger.Error(StringTable.CachedString885() + curve.GetType().Name + StringTable.Text166());
            return null;
        }
        #endregion CentroidUnsupported

        #region ArcCentroid
        /// <summary>
        /// Returns the centroid of the circular segment cut off by the chord. It lies on the line
        /// from the centre through the arc midpoint, at distance 4R·sin³(θ/2) / (3(θ − sin θ)). For
        /// a half disc (θ = π) that is 4R/(3π), about 0.424R.
        /// </summary>
        private static Vector3D ArcCentroid(this CircularArc arc)
        {
            Vector3D center = arc.Frame.Rotation;

            double sweep = arc.EndAngle - arc.StartAngle;
            Vector3D midpoint = PointAt(arc, 0.5);
            Vector3 offset = midpoint - center;
            double distance = 4.0 * arc.Radius * Math.Pow(Math.Sin(sweep / 2.0), 3) / (3.0 * (sweep - Math.Sin(sweep)));

            // The midpoint offset divided by the radius gives a unit direction from the centre
            // toward the arc.
            return center + (offset / arc.Radius) * distance;
        }
        #endregion ArcCentroid

        #region WeightedCentroid
        /// <summary>
        /// Returns the sum of centroid × area over all regions, not the centroid itself; dividing
        /// by totalArea gives it. Null or empty input returns the fresh accumulator with totalArea
        /// 0.
        /// </summary>
        private static Vector3D WeightedCentroid(this Collections::IEnumerable<Curve2> curves, out double totalArea, double tolerance)
        {
            AreaComparer comparer = new AreaComparer
            {
                Tolerance = tolerance
            };

            Vector3D centroid = new Vector3D();
            totalArea = 0.0;

            // A single curve is taken as a region as it is. Several curves are first grouped into
            // connected clusters, using the tolerance as the endpoint distance test.
            Collections::List<Curve2> centreRegions = curves == null ? new Collections::List<Curve2>() : Ling.ToList(curves);
            if (centreRegions.Count == 1)
            {
                Curve2 region = centreRegions[0];
                double regionArea = LoopArea(region, 1e-06);
                centroid += CentroidDynamic(region, 1e-06) * regionArea;
                totalArea += regionArea;
            }
            else if (centreRegions.Count > 1)
            {
                // Lone curves in a cluster count directly. Multi-curve clusters are joined into
                // regions by BuildRegions, and each built region is weighted by its own area. Area
                // and centroid calls use a fixed 1e-06, while clustering and building use the
                // tolerance argument.
                Collections::List<Collections::List<Curve2>> clusters = GraphAlgorithms.ClusterByConnectivity<Curve2>(centreRegions, DelegateCache.Instance.ToPointSet, comparer.IsSquaredDistanceWithin, DelegateCache.Instance.AlwaysMatch, 1);
                foreach (Collections::List<Curve2> cluster in clusters)
                {
                    if (cluster.Count == 1)
                    {
                        Curve2 single = Ling.First(cluster);
                        double singleArea = LoopArea(single, 1e-06);
                        centroid += CentroidDynamic(single, 1e-06) * singleArea;
                        totalArea += singleArea;
                    }
                    else
                    {
                        foreach (Curve2 built in GeometryExtensions.BuildRegions(cluster, tolerance))
                        {
                            double builtArea = LoopArea(built, 1e-06);
                            centroid += CentroidDynamic(built, 1e-06) * builtArea;
                            totalArea += builtArea;
                        }
                    }
                }
            }
            return centroid;
        }
        #endregion WeightedCentroid

        #region ClosestDistance
        /// <summary>
        /// For each point of otherPoints, finds its nearest neighbour in points and keeps the
        /// smallest squared distance. The cost is |points|·|otherPoints|.
        /// </summary>
        public static double ClosestDistance(this Collections::IEnumerable<Vector3D> points, Collections::IEnumerable<Vector3D> otherPoints, double tolerance = 1e-06)
        {
            double squaredTolerance = tolerance * tolerance;
            double minDist = double.PositiveInfinity;

            foreach (Vector3D point in otherPoints)
            {
                double dist = DistanceSquared(points.ClosestPoint(point), point);
                // Any pair within tolerance ends the scan early, because nothing closer matters.
                if (dist <= squaredTolerance) return Math.Sqrt(dist);
                minDist = dist < minDist ? dist : minDist;
            }

            // An empty otherPoints leaves minDist at infinity, so the result is positive infinity.
            return Math.Sqrt(minDist);
        }
        #endregion ClosestDistance

        #region ClosestPoint
        /// <summary>
        /// Linear scan on squared distances. The strict comparison keeps the first of equally near
        /// points, and an empty sequence returns null.
        /// </summary>
        public static Vector3D ClosestPoint(this Collections::IEnumerable<Vector3D> points, Vector3D target)
        {
            double minDist = double.PositiveInfinity;
            double dist = 0d;
            Vector3D closest = null;

            foreach (Vector3D point in points)
            {
                dist = DistanceSquared(point, target);
                if (dist < minDist)
                {
                    minDist = dist;
                    closest = point;
                }
            }

            return closest;
        }

        public static Vector3D ClosestPoint(this Vector3D point, Collections::IEnumerable<Vector3D> points)
        {
            return ClosestPoint(points, point);
        }

        public static Vector3D ClosestPoint(this Vector3 vector, Vector3D point)
        {
            return null;
        }

        public static Vector3D ClosestPoint(this Pose pose, Vector3D point)
        {
            return GeometryExtensions2.ProjectPointOntoPlane(point, pose);
        }

        /// <summary>
        /// A point at the arc centre is equally far from every arc point, so PresentValue(arc) is
        /// returned.
        /// </summary>
        public static Vector3D ClosestPoint(this CircularArc arc, Vector3D point, double tolerance = 1e-06)
        {
            if (DistanceSquared(point, CenterOfArc(arc, 1e-06)) <= tolerance * tolerance)
                return PresentValue(arc);

            Vector3D center = CenterOfArc(arc, 1e-06);
            Vector3D midpoint = PointAt(arc, 0.5);
            Pose rotatedAxes = GeometryExtensions.FitPlaneDynamic(arc, 1e-06);
            // Projecting onto the arc's fitted plane and scaling the radial direction to the
            // radius gives the nearest point on the full circle.
            Vector3D inArc = center + GeometryExtensions2.Normalize(GeometryExtensions2.ProjectPointOntoPlane(point, rotatedAxes) - center) * arc.Radius;

            // Chord distance from the arc midpoint grows with angular distance up to half a turn,
            // so a circle point no farther from the midpoint than an arc end lies within the
            // sweep. Otherwise the nearer of the two ends is returned.
            double distToArcAndMidpoint = DistanceSquared(midpoint, PresentValue(arc));
            return DistanceSquared(midpoint, inArc) <= distToArcAndMidpoint ? inArc : ClosestPoint(inArc, new Collections::List<Vector3D>() { PresentValue(arc), EndPoint(arc) });
        }

        public static Vector3D ClosestPoint(this Circle circle, Vector3D point, double tolerance = 1e-06)
        {
            // The point is projected onto the circle's plane, built from its origin and axis. A
            // projection that lands on the origin has no radial direction, so AnnuityValue(circle)
            // is returned.
            Pose rotatedAxes = new Pose() { Location = circle.Origin, Normal = circle.Axis };
            Vector3 offset = (GeometryExtensions2.ProjectPointOntoPlane(point, rotatedAxes) - circle.Origin);
            if (SquaredMagnitude(offset) <= tolerance * tolerance) return AnnuityValue(circle);

            return circle.Origin + GeometryExtensions2.Normalize(GeometryExtensions2.ProjectPointOntoPlane(point, rotatedAxes) - circle.Origin) * circle.Angle;
        }

        public static Vector3D ClosestPoint(this Ellipse2 ellipse, Vector3D point, double tolerance = 1e-06)
        {

            // Null ellipse or point is reported and yields null.
            if (ReportIfNull(ellipse, StringTable.Text010(), StringTable.CachedString886()) || ReportIfNull(point, StringTable.Text010(), StringTable.CachedString886()))
                return null;

            // Transform pt into the ellipse aligned coordinate system
            Frame2 transform = GeometryFactory.PlaneFromPoints(ellipse.Center, ellipse.MajorAxis, ellipse.MinorAxis);
            Matrix4x4 rotationMatrix = GeometryFactory.InverseFrameMatrix(transform);
            Vector3D ptTransformed = GeometryExtensions2.TransformBy(point, rotationMatrix);

            // Solve nearest point in transformed coordinate system
            Vector3D ptNearestTransformed = ProjectOntoEllipse(ellipse.MajorRadius, ellipse.MinorRadius, ptTransformed, tolerance);

            // The forward frame matrix maps the 2D solution from ellipse-local coordinates back to
            // world space.
            rotationMatrix = GeometryFactory.FrameToMatrix(transform);

            return GeometryExtensions2.TransformBy(ptNearestTransformed, rotationMatrix);
        }

        /// <summary>
        /// The product of the unit direction and the offset from First gives the signed distance
        /// along the segment. For (0,0,0)–(10,0,0) and point (12,3,0), dist is 12, which is clamped
        /// to 10 to give (10,0,0); unbounded gives (12,0,0).
        /// </summary>
        public static Vector3D ClosestPoint(this LineSegment segment, Vector3D point, bool unbounded = false)
        {
            Vector3 direction = UnitEdgeVector(segment, 1e-06);
            double dist = direction * (point - segment.First);

            if (!unbounded)
                dist = Math.Min(Math.Max(dist, 0.0), SegmentLength(segment));

            return segment.First + dist * direction;
        }

        /// <summary>
        /// Each flattened piece is measured through dynamic dispatch, and the nearest wins. An
        /// empty curve returns null.
        /// </summary>
        public static Vector3D ClosestPoint(this CompositeCurve curve, Vector3D point)
        {
            double minDist = double.PositiveInfinity;
            Vector3D closestPoint = null;

            foreach (Curve2 region in FlattenInstruments(curve))
            {
                Vector3D pt = ClosestPointDynamic(region, point);
                double dist = Distance(pt, point);
                if (dist < minDist)
                {
                    closestPoint = pt;
                    minDist = dist;
                }
            }
            return closestPoint;
        }

        /// <summary>
        /// Takes the minimum over bounded closest points on each segment; with no segments the
        /// result is null.
        /// </summary>
        public static Vector3D ClosestPoint(this Polyline polyline, Vector3D point)
        {
            double minDist = double.PositiveInfinity;
            double dist = 0d;
            Vector3D closest = null;

            foreach (LineSegment segment in ToPeriods(polyline))
            {
                Vector3D pt = ClosestPoint(segment, point, false);
                dist = DistanceSquared(pt, point);
                if (dist < minDist)
                {
                    closest = pt;
                    minDist = dist;
                }
            }

            return closest;
        }

        /// <summary>
        /// The point is first projected onto the group's fitted plane. If it falls inside a child
        /// region, the nearest point on that child is returned. Otherwise, if it lies inside the
        /// parent, the projection itself is the answer; if not, the nearest point on the parent.
        /// </summary>
        public static Vector3D ClosestPoint(this ConstraintGroup group, Vector3D point)
        {
            Pose rotatedAxes = GeometryExtensions.FitPlane(group, 1e-06);
            Collections::List<Vector3D> pt = new Collections::List<Vector3D>() { GeometryExtensions2.ProjectPointOntoPlane(point, rotatedAxes) };
            foreach (Curve2 region in group.Children)
            {
                if (InvokeIsWithinRegion(region, pt, true, 1e-06))
                    return ClosestPointDynamic(region, pt[0]);
            }
            Curve2 hole = group.Parent;
            return InvokeIsWithinRegion(hole, pt, true, 1e-06) ? pt[0] : ClosestPointDynamic(hole, pt[0]);
        }

        /// <summary>
        /// Dynamic dispatch selects the ClosestPoint overload for the component's runtime type.
        /// </summary>
        public static Vector3D ClosestPointDynamic(this Component component, Vector3D point)
        {
            return ClosestPoint((dynamic)component, point);
        }
        #endregion ClosestPoint

        #region ClosestPointUnsupported
        private static Vector3D ClosestPointUnsupported(this Component component, Vector3D point)
        {
            Logger.Error(StringTable.CachedString887() + component.GetType().Name + StringTable.Text166());
            return null;
        }
        #endregion ClosestPointUnsupported

        #region ProjectOntoEllipse
        /// <summary>
        /// Works in ellipse-local coordinates, with X along the major radius a and Y along the
        /// minor radius b. It solves in the first quadrant using absolute values and mirrors the
        /// result back by the signs of the input. The axis ratio selects one of three solvers.
        /// </summary>
        private static Vector3D ProjectOntoEllipse(double majorRadius, double minorRadius, Vector3D point, double tolerance)
        {
            double axabs = Math.Abs(point.X);
            double ayabs = Math.Abs(point.Y);

            double a = majorRadius;
            double b = minorRadius;

            double absmax = Math.Max(a, b);
            double absmin = Math.Min(a, b);

            double axis_ratio = absmax / absmin;

            // If a or b are zero, point can only be closest to a circular
            // arc at the end of the one of the axes
            if (absmin == 0 || axis_ratio > 1E20)
            {
                // With a zero or extremely small minor extent, the answer is the closest point on
                // the segment from (a,0) to (0,b). The warning fires only when b is nonzero, so a
                // zero minor radius is accepted silently.
                if (b != 0)
                {
                    Logger.Warning(StringTable.CachedString888());
                }
                Vector3D closest1 = ClosestPoint(new LineSegment()
                {
                    First = new Vector3D()
                    {
                        X = a
                    },
                    Second = new Vector3D()
                    {
                        Y = b
                    }
                },
                new Vector3D { X = axabs, Y = ayabs }, false);

                return new Vector3D()
                {
                    X = point.X > 0.0 ? closest1.X : -closest1.X,
                    Y = point.Y > 0.0 ? closest1.Y : -closest1.Y
                };
            }
            else if (axis_ratio < 3000.0)
            {
                // Use Newton's method with guess assuming a circle with radius
                // equal to the average of a and b
                double u = Math.Sqrt(0.5);
                // (u,v) stands for (cos t, sin t), starting at t = 45°. The tolerance argument is
                // replaced by a fixed 1e-15, and the loop runs at most 10 times.
                double v = u;
                tolerance = 1e-15;
                double d;

                int maxLoopCount = 10;
                int loopCount = 0;
                do
                {
                    double au = a * u;
                    double av1 = b * v;
                    // (bu,bv) is the centre of curvature of the ellipse at the current point, on
                    // the evolute. (xu,yv) runs from it to the ellipse point, so r_ell is the
                    // radius of curvature; (ex,ey) runs from it to the target.
                    double bu = (a * a - b * b) * (u * u * u) / a;
                    double bv = (b * b - a * a) * (v * v * v) / b;
                    double xu = au - bu;
                    double yv = av1 - bv;
                    double ex = axabs - bu;
                    double ey = ayabs - bv;

                    double r_ell = Math.Sqrt(yv * yv + xu * xu);
                    double r_p = Math.Sqrt(ey * ey + ex * ex);

                    // Steps from the centre of curvature toward the target by r_ell, which lands
                    // on the osculating circle. Dividing by a and b turns this back to cos/sin
                    // estimates, clamped to the first quadrant.
                    u = Math.Min(1.0, Math.Max(0.0, ((ex * r_ell / r_p) + bu) / a));
                    v = Math.Min(1.0, Math.Max(0.0, ((ey * r_ell / r_p) + bv) / b));

                    // Renormalizing keeps u² + v² = 1. When d is already 1 within 1e-15, the
                    // estimate has stopped moving and the loop ends.
                    d = Math.Sqrt(v * v + u * u);
                    u /= d;
                    v /= d;
                    loopCount++;
                } while (Math.Abs(1.0 - d) > tolerance && loopCount < maxLoopCount);

                if (point.X < 0.0)
                    u = -u;
                if (point.Y < 0.0)
                    v = -v;

                return new Vector3D()
                {
                    X = a * u,
                    Y = b * v
                };
            }
            else
            {
                // High axis_ratio detected, find point from major axis
                double angle;
                // A point outside the a×b box starts from its polar angle; a point inside starts
                // from 45°.
                if (axabs > a || ayabs > b)
                    angle = Math.Atan2(ayabs, axabs);
                else
                    angle = Math.PI / 4.0;

                double angle_delta = 0.0;
                // The angular tolerance is scaled by the axis ratio and floored at 1e-16. For
                // tolerance 1e-6, a = 3000 and b = 1, it becomes about 1.7e-10. Up to 40
                // iterations are allowed.
                tolerance = tolerance * absmin / (absmax * 2.0);
                tolerance = Math.Max(tolerance, 1E-16);
                int maxLoopCount = 40;

                int loopCount = 0;
                double ar, br;

                do
                {
                    double ca = Math.Cos(angle);
                    double sa = Math.Sin(angle);

                    ar = a * ca;
                    br = b * sa;

                    double ba = (a * a - b * b) * (ca * ca * ca) / a;
                    double bb = (b * b - a * a) * (sa * sa * sa) / b;

                    double xn = ar - ba;
                    double yn = br - bb;
                    double ex = axabs - ba;
                    double ey = ayabs - bb;

                    double r_ell = Math.Sqrt(yn * yn + xn * xn);
                    double r_p = Math.Sqrt(ey * ey + ex * ex);

                    // The asin of the normalized cross product is the angle at the centre of
                    // curvature between the ellipse point and the target. Multiplying by r_ell
                    // gives an arc-length correction along the osculating circle.
                    double epsilon = r_ell * Math.Asin((xn * ey - yn * ex) / (r_ell * r_p));

                    // The square root equals sqrt(a²sin²t + b²cos²t), the speed of the ellipse
                    // parameterization, so this converts arc length into a parameter step. The
                    // angle is then clamped to [0, π/2].
                    angle_delta = epsilon / Math.Sqrt(a * a + b * b - ar * ar - br * br);

                    angle += angle_delta;
                    angle = Math.Min(Math.PI / 2.0, Math.Max(0.0, angle));

                    loopCount++;
                }
                while (Math.Abs(angle_delta) > tolerance && loopCount < maxLoopCount);

                if (point.X < 0.0)
                    ar = -ar;
                if (point.Y < 0.0)
                    br = -br;

                return new Vector3D()
                {
                    X = ar,
                    Y = br
                };
            }
        }
        #endregion ProjectOntoEllipse

        #region NearestNeighbors
        /// <summary>
        /// Computes every distance and sorts the distances while Array.Sort reorders the indices in
        /// step, then keeps the first count. For distances 5, 1 and 3 with count 2, this gives
        /// indices [1,2] and distances [1,3]. A count larger than the list throws
        /// IndexOutOfRangeException, and the sort does not keep ties in input order.
        /// </summary>
        public static TripleHolder<Collections::List<int>, Collections::List<double>, Collections::List<Vector3D>> NearestNeighbors(this Collections::List<Vector3D> points, Vector3D target, int count)
        {
            Vector3D[] bvPoints = points.ToArray();

            int[] indices = new int[bvPoints.Length];
            double[] distances = new double[bvPoints.Length];

            for (int i = 0; i < bvPoints.Length; i++)
            {
                indices[i] = i;
                distances[i] = Distance(bvPoints[i], target);
            }

            Array.Sort(distances, indices);
            int[] nearestIndices = new int[count];
            double[] nearestDistances = new double[count];

            for (int i = 0; i < count; i++)
            {
                nearestIndices[i] = indices[i];
                nearestDistances[i] = distances[i];
            }

            Vector3D[] nearestPoints = new Vector3D[count];

            for (int bv = 0; bv < nearestIndices.Length; bv++)
            {
                nearestPoints[bv] = bvPoints[nearestIndices[bv]];
            }

            return new TripleHolder<Collections::List<int>, Collections::List<double>, Collections::List<Vector3D>>()
            {
                First = Ling.ToList(nearestIndices),
                Second = Ling.ToList(nearestDistances),
                Third = Ling.ToList(nearestPoints)
            };

        }
        #endregion NearestNeighbors

        #region
        public static Collections::List<Vector3D> SamplePoints(this CircularArc arc)
        {
            // Five points at parameters 0, ¼, ½, ¾ and 1.
            return Ling.ToList(new Vector3D[] { PresentValue(arc), PointAt(arc, 0.25), PointAt(arc, 0.5), PointAt(arc, 0.75), EndPoint(arc) });
        }
        #endregion

        #region
        public static Collections::List<Vector3D> SamplePoints(this Circle circle)
        {
            // The first point is repeated at the end, so the samples form a closed loop.
            return Ling.ToList(new Vector3D[] { AnnuityValue(circle), PointAt(circle, 0.25), PointAt(circle, 0.5), PointAt(circle, 0.75), AnnuityValue(circle) });
        }
        #endregion

        #region
        /// <summary>
        /// Samples the four axis extremes in the order +major, +minor, −major, −minor, then repeats
        /// +major to close the loop.
        /// </summary>
        public static Collections::List<Vector3D> SamplePoints(this Ellipse2 ellipse)
        {
            Vector3D pt0 = ellipse.Center + ellipse.MajorRadius * ellipse.MajorAxis;
            Vector3D pt1 = ellipse.Center + ellipse.MinorRadius * ellipse.MinorAxis;
            Vector3D pt2 = ellipse.Center - ellipse.MajorRadius * ellipse.MajorAxis;
            Vector3D pt3 = ellipse.Center - ellipse.MinorRadius * ellipse.MinorAxis;
            Vector3D pt4 = ellipse.Center + ellipse.MajorRadius * ellipse.MajorAxis;

            return Ling.ToList(new Vector3D[] { pt0, pt1, pt2, pt3, pt4 });
        }
        #endregion

        #region
        public static Collections::List<Vector3D> SamplePoints(this LineSegment segment)
        {
            return Ling.ToList(new Vector3D[] { segment.First, segment.Second });
        }
        #endregion

        #region
        public static Collections::List<Vector3D> SamplePoints(this ParametricCurve curve)
        {
            return curve.Points;
        }
        #endregion

        #region
        public static Collections::List<Vector3D> SamplePoints(this CompositeCurve curve)
        {
            // The selector receives each curve together with its index in curve.Curves.
            return Ling.ToList(Ling.SelectMany(curve.Curves, new Func<Curve2, int, Collections::IEnumerable<Vector3D>>(DelegateCache.Instance.GetSkippedVertices)));
        }
        #endregion

        #region
        public static Collections::List<Vector3D> SamplePoints(this Polyline polyline)
        {
            return polyline.Corners;
        }
        #endregion

        #region
        /// <summary>
        /// A null sequence is logged and gives an empty list. A non-empty one is copied and closed
        /// by appending its first vertex; an empty one stays empty.
        /// </summary>
        public static Collections::List<Vector3D> SamplePoints(this PointSequence sequence)
        {
            if (sequence == null)
            {
                Logger.Error(StringTable.CachedString889());
                return new Collections::List<Vector3D>();
            }

            Collections::List<Vector3D> pts = Ling.ToList(sequence.Vertices);
            if (pts.Count > 0)
                pts.Add(pts[0]);

            return pts;
        }
        #endregion
    }
}

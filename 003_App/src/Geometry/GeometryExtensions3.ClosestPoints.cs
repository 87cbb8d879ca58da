/*
 * Finds the point on a curve, shape, or point set nearest to a query point, and also gives
 * centroids, sample point lists, box corners, curvature values and the points two circles share.
 * Several public entry points cast their argument to dynamic so the runtime picks the overload
 * that matches the argument's actual type. A type with no specific overload lands in a private
 * base-type overload that logs the type name and returns null. Closest points on an arc go through
 * EllipseIntersection in a local frame. The curve and shape overloads there pick one of three
 * numeric methods by how stretched the ellipse is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Geometry.Model;
using Indexing;
using Defaults;
using static Contouring.Text.StringTable;
using Diagnostics2;
using Factories;
using App.Core;

namespace Geometry
{

    public static partial class GeometryExtensions3
    {
        /// <summary>
        /// Returns only the First member of what Centroid produces for the curve.
        /// </summary>
        public static Point2 ComputeCentroid(this NurbsCurve curve, double tolerance = 1E-06) => Centroid(curve, tolerance).First;

        /// <summary>
        /// The dynamic cast makes the runtime choose a ComputeCentroid overload by the curve's
        /// concrete type. Types without their own overload fall through to the Curve3 fallback, so
        /// callers can get null.
        /// </summary>
        public static Point2 Tangent(this Curve3 curve, double tolerance = 1E-06)
        {
            return ComputeCentroid((dynamic)curve, tolerance);
        }

        /// <summary>
        /// This is the fallback for the dynamic dispatch above. It logs the unsupported type's name
        /// and returns null rather than throwing.
        /// </summary>
        private static Point2 ComputeCentroid(this Curve3 curve, double tolerance = 1E-06)
        {
            Logger.LogError(Text834() + curve.GetType().Name + GetString96());
            return null;
        }

        /// <summary>
        /// Centroid of the region between the arc and its chord. It lies on the ray from the center
        /// through the arc's midpoint, at 4r·sin³(θ/2)/(3(θ−sinθ)). For a half circle (θ=π) that is
        /// 4r/(3π) ≈ 0.424r. For a full turn the sine term vanishes and the result is the center.
        /// The sweep must be nonzero, since at zero the ratio is 0/0.
        /// </summary>
        private static Point2 SegmentCentroid(this Circle circle)
        {
            Point2 center = circle.Frame.Origin;
            double sweep = circle.EndAngle - circle.StartAngle;
            Vector toMiddle = PointAt(circle, 0.5) - center;
            double distance = 4d * circle.Radius * Math.Pow(Math.Sin(sweep / 2d), 3d) / (3d * (sweep - Math.Sin(sweep)));
            return center + toMiddle / circle.Radius * distance;
        }

        /// <summary>
        /// Returns the length-weighted sum of curve centroids, not their mean; the caller divides
        /// by totalLength. Connected curves are clustered and merged first, so each merged piece
        /// counts once with its full length. The tolerance argument only drives clustering and
        /// merging. Lengths and centroids use a fixed 1E-06.
        /// </summary>
        private static Point2 WeightedCentroid(this IEnumerable<Curve3> curves, out double totalLength, double tolerance)
        {
            Point2 sum = new Point2();
            totalLength = 0d;
            // A null sequence is treated as empty, giving a zero sum and a zero totalLength.
            List<Curve3> list = curves == null ? new List<Curve3>() : curves.ToList();
            if (list.Count == 1)
            {
                Curve3 curve = list[0];
                double length = Perimeter(curve, 1E-06);
                sum += Tangent(curve, 1E-06) * length;
                totalLength += length;
            }
            else if (list.Count > 1)
            {
                // Groups the curves into clusters whose nodes touch within tolerance. Clusters of
                // one are weighted directly, and larger clusters are merged into joined curves
                // first.
                foreach (List<Curve3> cluster in ClusterExtensions.ClusterByDistance<Curve3>(list, CurveNode, (first, second) => NodesTouch(first, second, tolerance), CurvesConnect, 1))
                {
                    if (cluster.Count == 1)
                    {
                        Curve3 curve = cluster.First();
                        double length = Perimeter(curve, 1E-06);
                        sum += Tangent(curve, 1E-06) * length;
                        totalLength += length;
                    }
                    else
                    {
                        foreach (Curve3 merged in GeometryExtensions2.MergeSegments(cluster, tolerance))
                        {
                            double length = Perimeter(merged, 1E-06);
                            sum += Tangent(merged, 1E-06) * length;
                            totalLength += length;
                        }
                    }
                }
            }
            // Dividing this sum by totalLength gives the centroid. With no curves both are zero,
            // so that division needs guarding.
            return sum;
        }

        /// <summary>
        /// This is one-directional: it measures how far others strays from points, so swapping the
        /// arguments can change the result. Squared distances are compared, and only one square
        /// root is taken at the end. Example: points {(0,0),(10,0)} and others {(1,0),(4,0)} give
        /// nearest distances 1 and 4, so the result is 4.
        /// </summary>
        public static double HausdorffDistance(this IEnumerable<Point2> points, IEnumerable<Point2> others, double tolerance = 1E-06)
        {
            double toleranceSquared = tolerance * tolerance;
            double largest = 0d;
            foreach (Point2 other in others)
            {
                double squared = SquaredDistance(ClosestPoint(points, other), other);
                // A point of others that lies within tolerance of points adds nothing. Otherwise
                // the largest nearest-point distance is kept, the maximum of the minima.
                if (squared <= toleranceSquared) continue;
                largest = squared > largest ? squared : largest;
            }
            // If others is empty, this returns zero.
            return Math.Sqrt(largest);
        }

        /// <summary>
        /// Linear scan comparing squared distances. Because the comparison is strict, the first of
        /// several equally near points wins. An empty sequence returns null.
        /// </summary>
        public static Point2 ClosestPoint(this IEnumerable<Point2> points, Point2 target)
        {
            double smallest = double.PositiveInfinity;
            double squared = 0d;
            Point2 nearest = null;
            foreach (Point2 point in points)
            {
                squared = SquaredDistance(point, target);
                if (squared < smallest)
                {
                    smallest = squared;
                    nearest = point;
                }
            }
            return nearest;
        }

        /// <summary>
        /// Same search with the arguments swapped, so it can be called on the target point.
        /// </summary>
        public static Point2 ClosestPoint(this Point2 target, IEnumerable<Point2> points) => ClosestPoint(points, target);

        public static Point2 ClosestPoint(this Vector vector, Point2 point) => null;

        public static Point2 ClosestPoint(this Line2 line, Point2 point) => CurveExtensions2.ProjectPointOntoLine(point, line);

        /// <summary>
        /// A query point within tolerance of the center is equally far from the whole circle, so
        /// the start point is returned. Otherwise the point is projected onto the circle's axis
        /// line and pushed out to the radius along the direction from the center.
        /// </summary>
        public static Point2 ClosestPoint(this Circle circle, Point2 point, double tolerance = 1E-06)
        {
            if (SquaredDistance(point, CenterPoint(circle, 1E-06)) <= tolerance * tolerance) return StartPoint(circle);
            Point2 center = CenterPoint(circle, 1E-06);
            Point2 middle = PointAt(circle, 0.5);
            Line2 axis = GeometryExtensions2.ToAxis(circle, 1E-06);
            Point2 candidate = center + CurveExtensions2.Normalize(CurveExtensions2.ProjectPointOntoLine(point, axis) - center) * circle.Radius;
            // Squared chord length from the arc's midpoint to its start. Any point of the circle
            // no farther than this from the midpoint lies on the arc itself.
            double reach = SquaredDistance(middle, StartPoint(circle));
            // The candidate is off the arc, so the nearer of the two endpoints to the candidate is
            // returned. Example: on a half circle the reach is 2r². A candidate diametrically
            // opposite the midpoint is 4r² away, so an endpoint is chosen.
            if (!(SquaredDistance(middle, candidate) <= reach)) return ClosestPoint(candidate, new List<Point2> { StartPoint(circle), ComputeEndpoint(circle) });
            return candidate;
        }

        public static Point2 ClosestPoint(this Ray ray, Point2 point, double tolerance = 1E-06)
        {
            // Builds a line through Center along Normal. The result is placed at distance Length
            // from Center, so Length acts as the radius here.
            Line2 axis = new Line2 { Origin = ray.Center, Direction = ray.Normal };
            // When the projection falls on the center, no direction can be taken, so the start
            // point is returned.
            if (LengthSquared(CurveExtensions2.ProjectPointOntoLine(point, axis) - ray.Center) <= tolerance * tolerance) return StartPoint(ray);
            return ray.Center + CurveExtensions2.Normalize(CurveExtensions2.ProjectPointOntoLine(point, axis) - ray.Center) * ray.Length;
        }

        /// <summary>
        /// Null arguments are reported and give null. The point is moved into the arc's local
        /// frame, solved there, and moved back. StartAngle and EndAngle go in as the radii along
        /// the local X and Y axes, matching how ListPoints(Arc) uses them.
        /// </summary>
        public static Point2 ClosestPoint(this Arc arc, Point2 point, double tolerance = 1E-06)
        {
            if (ReportIfNull(arc, GetString1(), Text835()) || ReportIfNull(point, GetString1(), Text835())) return null;
            Frame frame = CurveFactory.CreateFrame(arc.Origin, arc.XAxis, arc.YAxis);
            Transform2 transform = CurveFactory.ToLocal(frame);
            Point2 local = CurveExtensions2.TransformPoint(point, transform);
            Point2 nearest = EllipseIntersection(arc.StartAngle, arc.EndAngle, local, tolerance);
            transform = CurveFactory.ToGlobal(frame);
            return CurveExtensions2.TransformPoint(nearest, transform);
        }

        /// <summary>
        /// along is the point's offset from Start measured along the segment direction, a signed
        /// distance when that direction has unit length. Bounded mode clamps it to [0, length].
        /// Example: Start (0,0), End (10,0), point (12,3) gives along 12, which clamps to (10,0);
        /// unbounded mode gives (12,0).
        /// </summary>
        public static Point2 ClosestPoint(this Segment segment, Point2 point, bool unbounded = false)
        {
            Vector direction = SegmentDirection(segment, 1E-06);
            double along = direction * (point - segment.Start);
            if (!unbounded) along = Math.Min(Math.Max(along, 0d), LengthOf(segment));
            return segment.Start + along * direction;
        }

        /// <summary>
        /// Tries each segment of the path through the dynamic ProjectPoint and keeps the nearest
        /// candidate. An empty path returns null.
        /// </summary>
        public static Point2 ClosestPoint(this Path2 path, Point2 point)
        {
            double smallest = double.PositiveInfinity;
            Point2 nearest = null;
            foreach (Curve3 curve in Segments(path))
            {
                Point2 candidate = ProjectPoint(curve, point);
                double distance = Distance(candidate, point);
                if (distance < smallest)
                {
                    nearest = candidate;
                    smallest = distance;
                }
            }
            return nearest;
        }

        /// <summary>
        /// Checks every segment with its ends clamped, so the result never leaves the polyline.
        /// Ties keep the earlier segment, and an empty polyline returns null.
        /// </summary>
        public static Point2 ClosestPoint(this Polyline polyline, Point2 point)
        {
            double smallest = double.PositiveInfinity;
            double squared = 0d;
            Point2 nearest = null;
            foreach (Segment segment in Segments(polyline))
            {
                Point2 candidate = ClosestPoint(segment, point, false);
                squared = SquaredDistance(candidate, point);
                if (squared < smallest)
                {
                    nearest = candidate;
                    smallest = squared;
                }
            }
            return nearest;
        }

        /// <summary>
        /// The point is first projected onto the group's axis line. The first hole found to contain
        /// the projection gives the nearest point on that hole. Otherwise, a projection outside the
        /// boundary gives the nearest point on the boundary. A projection that is inside the
        /// boundary and in no hole is itself returned.
        /// </summary>
        public static Point2 ClosestPoint(this Group group, Point2 point)
        {
            Line2 axis = GeometryExtensions2.ToAxis(group, 1E-06);
            List<Point2> projected = new List<Point2> { CurveExtensions2.ProjectPointOntoLine(point, axis) };
            Curve3 boundary;
            foreach (Curve3 hole in group.Holes)
            {
                if (DispatchContains(hole, projected, true, 1E-06)) return ProjectPoint(hole, projected[0]);
            }
            boundary = group.Boundary;
            if (!DispatchContains(boundary, projected, true, 1E-06)) return ProjectPoint(boundary, projected[0]);
            return projected[0];
        }

        public static Point2 ProjectPoint(this Shape shape, Point2 point)
        {
            // The dynamic cast routes to the ClosestPoint overload for the shape's concrete type.
            // Unsupported types reach the logging fallback below and give null.
            return ClosestPoint((dynamic)shape, point);
        }

        private static Point2 ClosestPoint(this Shape shape, Point2 point)
        {
            Logger.LogError(Text836() + shape.GetType().Name + GetString96());
            return null;
        }

        /// <summary>
        /// Nearest point on an origin-centered ellipse with semi-axes radiusX and radiusY. The work
        /// is done in the first quadrant using absolute coordinates, then the signs of the input
        /// point are copied back.
        /// </summary>
        private static Point2 EllipseIntersection(double radiusX, double radiusY, Point2 point, double tolerance)
        {
            double px = Math.Abs(point.X);
            double py = Math.Abs(point.Y);
            double major = Math.Max(radiusX, radiusY);
            double minor = Math.Min(radiusX, radiusY);
            double ratio = major / minor;

            // A zero minor axis or an extreme ratio makes the ellipse a line. The quadrant is then
            // replaced by the segment from (radiusX,0) to (0,radiusY). The warning is skipped when
            // radiusY is zero.
            if (minor == 0d || ratio > 1E+20)
            {
                if (radiusY != 0d) Logger.LogWarning(Text837());
                Point2 flat = ClosestPoint(new Segment { Start = new Point2 { X = radiusX }, End = new Point2 { Y = radiusY } }, new Point2 { X = px, Y = py }, false);
                return new Point2 { X = point.X > 0d ? flat.X : -flat.X, Y = point.Y > 0d ? flat.Y : -flat.Y };
            }

            // For moderate ratios, (tx,ty) stands for (cos t, sin t), starting at 45°. Each pass
            // keeps the curve point's distance from its evolute point but turns it toward the
            // query point. The result is renormalized and the loop stops when the norm was already
            // within 1E-15 of one, or after 10 passes. The caller's tolerance is not used in this
            // branch. Example: radii 2 and 2 with point (3,4) make the evolute point the origin.
            // One pass gives (0.6,0.8), so the result is (1.2,1.6).
            if (ratio < 3000d)
            {
                double tx = Math.Sqrt(0.5);
                double ty = tx;
                tolerance = 1E-15;
                int iteration = 0;
                double norm;
                do
                {
                    double evoluteX = (radiusX * radiusX - radiusY * radiusY) * (tx * tx * tx) / radiusX;
                    double evoluteY = (radiusY * radiusY - radiusX * radiusX) * (ty * ty * ty) / radiusY;
                    double toCurveX = radiusX * tx - evoluteX;
                    double toCurveY = radiusY * ty - evoluteY;
                    double toPointX = px - evoluteX;
                    double toPointY = py - evoluteY;
                    double curveReach = Math.Sqrt(toCurveY * toCurveY + toCurveX * toCurveX);
                    double pointReach = Math.Sqrt(toPointY * toPointY + toPointX * toPointX);
                    tx = Math.Min(1d, Math.Max(0d, (toPointX * curveReach / pointReach + evoluteX) / radiusX));
                    ty = Math.Min(1d, Math.Max(0d, (toPointY * curveReach / pointReach + evoluteY) / radiusY));
                    norm = Math.Sqrt(ty * ty + tx * tx);
                    tx /= norm;
                    ty /= norm;
                    iteration++;
                } while (Math.Abs(1d - norm) > tolerance && iteration < 10);

                if (point.X < 0d) tx = -tx;
                if (point.Y < 0d) ty = -ty;
                return new Point2 { X = radiusX * tx, Y = radiusY * ty };
            }

            // Very elongated ellipses step the angle directly. The start is the point's polar
            // angle when it lies outside the axis box, else 45°.
            double angle = px > radiusX || py > radiusY ? Math.Atan2(py, px) : Math.PI / 4d;
            double step = 0d;
            // The tolerance is scaled by minor/(2·major), so the step limit tightens as the
            // ellipse stretches. It is floored at 1E-16 so it stays reachable.
            tolerance = tolerance * minor / (major * 2d);
            tolerance = Math.Max(tolerance, 1E-16);
            int steps = 0;
            double x, y;
            do
            {
                double cos = Math.Cos(angle);
                double sin = Math.Sin(angle);
                x = radiusX * cos;
                y = radiusY * sin;
                double evoluteX = (radiusX * radiusX - radiusY * radiusY) * (cos * cos * cos) / radiusX;
                double evoluteY = (radiusY * radiusY - radiusX * radiusX) * (sin * sin * sin) / radiusY;
                double toCurveX = x - evoluteX;
                double toCurveY = y - evoluteY;
                double toPointX = px - evoluteX;
                double toPointY = py - evoluteY;
                double curveReach = Math.Sqrt(toCurveY * toCurveY + toCurveX * toCurveX);
                double pointReach = Math.Sqrt(toPointY * toPointY + toPointX * toPointX);
                // The asin term is the angle at the evolute point between the curve point and the
                // query point. Multiplying by curveReach turns it into an arc distance. The
                // divisor equals √(rx²sin²+ry²cos²), the speed of the curve per unit angle, so the
                // quotient is an angle increment.
                step = curveReach * Math.Asin((toCurveX * toPointY - toCurveY * toPointX) / (curveReach * pointReach)) / Math.Sqrt(radiusX * radiusX + radiusY * radiusY - x * x - y * y);
                // Keeping the angle in [0, π/2] holds the iterate in the first quadrant that the
                // mirroring assumes.
                angle = Math.Min(Math.PI / 2d, Math.Max(0d, angle + step));
                steps++;
            } while (Math.Abs(step) > tolerance && steps < 40);

            if (point.X < 0d) x = -x;
            if (point.Y < 0d) y = -y;
            return new Point2 { X = x, Y = y };
        }

        /// <summary>
        /// Array.Sort reorders the index array together with the distance keys, so order ends up
        /// holding original positions sorted by distance. That sort is not stable, so tied points
        /// can come out in any order. count must not exceed the number of points, or the copy loop
        /// reads past the arrays.
        /// </summary>
        public static Triple<List<int>, List<double>, List<Point2>> NearestK(this List<Point2> points, Point2 target, int count)
        {
            Point2[] all = points.ToArray();
            int[] order = new int[all.Length];
            double[] distances = new double[all.Length];
            for (int i = 0; i < all.Length; i++)
            {
                order[i] = i;
                distances[i] = Distance(all[i], target);
            }
            Array.Sort(distances, order);

            int[] indices = new int[count];
            double[] nearestDistances = new double[count];
            for (int i = 0; i < count; i++)
            {
                indices[i] = order[i];
                nearestDistances[i] = distances[i];
            }

            Point2[] nearest = new Point2[count];
            for (int i = 0; i < indices.Length; i++) nearest[i] = all[indices[i]];

            return new Triple<List<int>, List<double>, List<Point2>>
            {
                First = indices.ToList(),
                Second = nearestDistances.ToList(),
                Third = nearest.ToList()
            };
        }

        /// <summary>
        /// Five samples at parameters 0, 0.25, 0.5, 0.75 and 1.
        /// </summary>
        public static List<Point2> ListPoints(this Circle circle) => new List<Point2> { StartPoint(circle), PointAt(circle, 0.25), PointAt(circle, 0.5), PointAt(circle, 0.75), ComputeEndpoint(circle) };

        public static List<Point2> ListPoints(this Ray ray) => new List<Point2> { StartPoint(ray), PointAt(ray, 0.25), PointAt(ray, 0.5), PointAt(ray, 0.75), ComputeEndpoint(ray) };

        /// <summary>
        /// The four extreme points along ±XAxis and ±YAxis, with the first repeated so the list
        /// closes.
        /// </summary>
        public static List<Point2> ListPoints(this Arc arc) => new List<Point2>
        {
            arc.Origin + arc.StartAngle * arc.XAxis,
            arc.Origin + arc.EndAngle * arc.YAxis,
            arc.Origin - arc.StartAngle * arc.XAxis,
            arc.Origin - arc.EndAngle * arc.YAxis,
            arc.Origin + arc.StartAngle * arc.XAxis
        };

        public static List<Point2> ListPoints(this Segment segment) => new List<Point2> { segment.Start, segment.End };

        public static List<Point2> ListPoints(this NurbsCurve curve) => curve.ControlPoints;

        public static List<Point2> ListPoints(this Path2 path) => path.Curves.SelectMany<Curve3, Point2>(CurvePoints).ToList();

        public static List<Point2> ListPoints(this Polyline polyline) => polyline.Points;

        /// <summary>
        /// A null ring is logged and gives an empty list. ToList makes a new list, so appending the
        /// first point to close the loop does not touch ring.Points. An empty ring stays empty.
        /// </summary>
        public static List<Point2> ListPoints(this Ring ring)
        {
            if (ring == null)
            {
                Logger.LogError(Text838());
                return new List<Point2>();
            }
            List<Point2> points = ring.Points.ToList();
            if (points.Count > 0) points.Add(points[0]);
            return points;
        }

        public static List<Point2> SamplePoints(this Curve3 curve)
        {
            // The dynamic cast selects the ListPoints overload for the curve's concrete type.
            // Unsupported types reach the logging fallback and give null.
            return ListPoints((dynamic)curve);
        }

        private static List<Point2> ListPoints(this Curve3 curve)
        {
            Logger.LogError(Text839() + curve.GetType().Name + GetString96());
            return null;
        }

        /// <summary>
        /// Eight corners: the four at Max.Z first, then the four at Min.Z, each group walking
        /// around the box.
        /// </summary>
        public static List<Point2> BoxCorners(this BoundingBox box) => new List<Point2>
        {
            box.Max,
            new Point2 { X = box.Min.X, Y = box.Max.Y, Z = box.Max.Z },
            new Point2 { X = box.Min.X, Y = box.Min.Y, Z = box.Max.Z },
            new Point2 { X = box.Max.X, Y = box.Min.Y, Z = box.Max.Z },
            new Point2 { X = box.Max.X, Y = box.Max.Y, Z = box.Min.Z },
            new Point2 { X = box.Min.X, Y = box.Max.Y, Z = box.Min.Z },
            box.Min,
            new Point2 { X = box.Max.X, Y = box.Min.Y, Z = box.Min.Z }
        };

        /// <summary>
        /// derivatives[1] and derivatives[2] are the first and second derivatives at the parameter.
        /// (d1×d2)/|d1|³, crossed with the unit tangent, is a vector perpendicular to the tangent.
        /// Its length is |d1×d2|/|d1|³, the curvature.
        /// </summary>
        public static Vector Curvature(this NurbsCurve curve, double parameter)
        {
            List<Vector> derivatives = SampleCurve(curve, 2, parameter, true);
            Vector first = derivatives[1];
            Vector second = derivatives[2];
            Vector binormal = Cross(first, second);
            double speed = LengthOf(first);
            speed = speed * speed * speed;
            return Cross(binormal / speed, CurveExtensions2.Normalize(first));
        }

        /// <summary>
        /// Gaussian curvature is the product of the principal curvatures, and mean curvature is
        /// their average. For example, principal values 0.5 and 0.5 give 0.25 and 0.5.
        /// </summary>
        public static Pair<double, double> Curvature(this Surface2 surface, double u, double v)
        {
            Quad<double, double, Vector, Vector> principal = PrincipalCurvatures(surface, u, v);
            return new Pair<double, double>
            {
                First = principal.First * principal.Second,
                Second = (principal.First + principal.Second) / 2d
            };
        }

        /// <summary>
        /// The two circles are intersected as full circles first. Any point that lies off either
        /// arc by the same midpoint-chord test as ClosestPoint(Circle) is then dropped, using plain
        /// distances here with tolerance as slack.
        /// </summary>
        public static List<Point2> CommonPoints(this Circle first, Circle second, double tolerance = 1E-06)
        {
            Ray firstFull = new Ray();
            firstFull.Center = first.Frame.Origin;
            firstFull.Normal = first.Frame.Normal;
            firstFull.Length = first.Radius;
            Ray secondFull = new Ray { Center = second.Frame.Origin, Normal = second.Frame.Normal, Length = second.Radius };
            List<Point2> points = Intersect(firstFull, secondFull, tolerance);
            Point2 firstMiddle = PointAt(first, 0.5);
            Point2 secondMiddle = PointAt(second, 0.5);
            double firstReach = Distance(firstMiddle, StartPoint(first));
            double secondReach = Distance(secondMiddle, StartPoint(second));
            // Walking backwards lets RemoveAt run without shifting the entries still to be
            // checked.
            for (int i = points.Count - 1; i >= 0; i--)
            {
                if (Distance(firstMiddle, points[i]) - firstReach > tolerance || Distance(secondMiddle, points[i]) - secondReach > tolerance) points.RemoveAt(i);
            }
            return points;
        }
    }
}

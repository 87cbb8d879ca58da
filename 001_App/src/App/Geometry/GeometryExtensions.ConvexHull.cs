/*
 * Computes a 2D convex hull in the XY plane, counts the non-negligible rows of a matrix, merges
 * points that lie within a tolerance of each other, and finds the closest pair of points between a
 * line segment or arc and another curve. The hull is built by gift wrapping: ConvexHull picks a
 * start point and calls NextHullPoint repeatedly until the wrap returns to that start. Each
 * ClosestPoints overload first returns a shared point when the two curves intersect. Otherwise it
 * builds one or more seed pairs from endpoints, plane intersections, projections or midpoints, and
 * refines them by projecting back and forth between the curves. It then keeps the pair with the
 * smallest gap. Overloads whose own arguments come in the other order delegate to a matching
 * routine and swap First and Second, so First always lies on the receiver.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using Geometry;

namespace App.Geometry
{
    public static partial class GeometryExtensions
    {

        /// <summary>
        /// Returns a closed polyline whose corners run counterclockwise around the points' XY
        /// extent, ignoring Z; the last corner repeats the first.
        /// </summary>
        public static Polyline ConvexHull(List<Vector3D> points)
        {
            List<Vector3D> hull = new List<Vector3D>();
            // Enumerable.First throws InvalidOperationException on an empty list, so at least one
            // point is required.
            hull.Add(points.First());
            for (int i = 1; i < points.Count; i++)
            {
                // The start is the point with the smallest X, and on a tie the smallest Y; such an
                // extreme point always lies on the hull.
                if (hull[0].X > points[i].X) { hull[0] = points[i]; }
                else if (hull[0].X == points[i].X && hull[0].Y > points[i].Y) { hull[0] = points[i]; }
            }
            Vector3D next = new Vector3D();

            int index = 0;
            // The hull list grows while it is scanned, so index chases the newest corner. For the
            // square (0,0),(1,0),(1,1),(0,1) the start is (0,0), and the corners added are (1,0),
            // (1,1) and (0,1). The next step from (0,1) returns (0,0), which adds nothing, so
            // index reaches Count and the loop stops.
            while (index < hull.Count)
            {
                next = NextHullPoint(points, hull[index]);
                // Returning to the start point is the only way the wrap stops adding corners.
                if (next != hull[0])
                {
                    hull.Add(next);
                }
                index++;
            }
            // Closes the ring by repeating the start. A single input point gives two identical
            // corners.
            hull.Add(hull[0]);
            Polyline polyline = new Polyline() { Corners = hull };
            return polyline;
        }
        /// <summary>
        /// Scans all points once and returns the one such that no other point lies clockwise of the
        /// edge from current to it, which makes that edge a counterclockwise hull edge.
        /// </summary>
        private static Vector3D NextHullPoint(List<Vector3D> points, Vector3D current)
        {
            int clockwise = -1;
            int collinear = 0;
            // Starting at current makes the direction vector zero, so every turn is 0 at first;
            // the first point at a positive distance is then taken through the collinear branch.
            Vector3D candidate = current;
            int turn;
            foreach (Vector3D point in points)
            {
                // The sign of the XY cross product of (candidate - current) and (point - current):
                // -1 means point lies clockwise of the current edge, 0 collinear and 1
                // counterclockwise. Z never enters the test.
                turn = ((candidate.X - current.X) * (point.Y - current.Y) - (point.X - current.X) * (candidate.Y - current.Y)).CompareTo(0d);
                // A clockwise point becomes the new candidate. Among collinear points the farthest
                // wins, so intermediate points along a hull edge are skipped rather than added as
                // corners.
                if (turn == clockwise || (turn == collinear && GeometryExtensions3.Distance(current, point) > GeometryExtensions3.Distance(current, candidate)))
                {
                    candidate = point;
                }
            }
            return candidate;
        }
        /// <summary>
        /// Counts rows holding at least one entry whose absolute value reaches tolerance. With the
        /// default tolerance, the rows {0, 1e-7} and {0, 2} give 1. An empty matrix gives 0, and a
        /// row of only NaN is not counted because the comparison with NaN is false.
        /// </summary>
        public static int CountActiveRows(this double[,] matrix, double tolerance = 0.000001)
        {
            int rows = matrix.GetLength(0);
            int columns = matrix.GetLength(1);
            int count = 0;
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    if (Math.Abs(matrix[i, j]) >= tolerance)
                    {
                        count += 1;
                        // Stops at the first qualifying entry so that each row adds at most one to
                        // the count.
                        break;
                    }
                }
            }
            return count;
        }
        /// <summary>
        /// Merges points that lie closer than tolerance. With zero or one point, or two points that
        /// are far enough apart, the same list instance is returned rather than a copy, so callers
        /// may share it with the input.
        /// </summary>
        public static List<Vector3D> CollapseClusters(this List<Vector3D> points, double tolerance = 0.000001)
        {
            int count = points.Count;
            if (count <= 1) return points;
            else if (count == 2)
            {
                // Comparing squared distance against tolerance squared is equivalent to distance <
                // tolerance without a square root. For example, points 4e-7 apart with the default
                // 1e-6 merge into their midpoint.
                if (GeometryExtensions3.DistanceSquared(points[0], points[1]) < tolerance * tolerance)
                    return new List<Vector3D>() { (points[0] + points[1]) / 2d };
                else return points;
            }
            else
            {
                // Three or more points are grouped by ClusterPoints, and each group is reduced to
                // one point through PointListMax.
                List<List<Vector3D>> clusters = ClusterPoints(points, tolerance, 1);
                return (from cluster in clusters
                        select cluster.PointListMax()).ToList();
            }
        }

        /// <summary>
        /// Returns the nearest point on first and the nearest point on second. Two candidates are
        /// compared: an endpoint projected onto the other segment, and the clamped parameters from
        /// FindIntersectionParameters.
        /// </summary>
        public static PairHolder<Vector3D, Vector3D> ClosestPoints(this LineSegment first, LineSegment second, double tolerance = 0.000001)
        {
            List<Vector3D> intersections = GeometryExtensions3.IntersectPaths(first, second, 0.000001);
            if (intersections.Count > 0)
            {
                // Intersecting segments return the same point twice, giving a zero gap.
                return new PairHolder<Vector3D, Vector3D>() { First = intersections[0], Second = intersections[0] };
            }
            Vector3D nearFirst = new Vector3D();
            Vector3D nearSecond = new Vector3D();
            nearFirst = first.First;
            nearSecond = second.First;
            // Keeps whichever endpoint of first lies nearer second; the next line does the same
            // for second against first.
            if (GeometryExtensions3.DistanceToEdge(first.Second, second, false) < GeometryExtensions3.DistanceToEdge(nearFirst, second, false)) nearFirst = first.Second;
            if (GeometryExtensions3.DistanceToEdge(second.Second, first, false) < GeometryExtensions3.DistanceToEdge(nearSecond, first, false)) nearSecond = second.Second;
            // Only the endpoint with the smaller gap is projected onto the other segment, giving
            // the endpoint-based candidate pair.
            if (GeometryExtensions3.DistanceToEdge(nearSecond, first, false) < GeometryExtensions3.DistanceToEdge(nearFirst, second, false)) nearFirst = GeometryExtensions3.ClosestPoint(first, nearSecond, false);
            else nearSecond = GeometryExtensions3.ClosestPoint(second, nearFirst, false);
            PairHolder<double, double> parameters = FindIntersectionParameters(first, second, 0.000001);
            // A null result from FindIntersectionParameters leaves only the endpoint-based pair.
            if (parameters == null) return new PairHolder<Vector3D, Vector3D>() { First = nearFirst, Second = nearSecond };
            double[] paramsT = { parameters.First, parameters.Second };
            // Clamps both parameters into [0,1] so the points stay on the segments; for example
            // 1.3 becomes 1.0 and -0.2 becomes 0.0.
            paramsT[0] = Math.Max(Math.Min(paramsT[0], 1.0), 0.0);
            paramsT[1] = Math.Max(Math.Min(paramsT[1], 1.0), 0.0);
            Vector3 firstVec = first.Second - first.First;
            Vector3 secondVec = second.Second - second.First;
            // The point at parameter t is start + (end - start) * t. The clamped pair is kept only
            // when it beats the endpoint pair, because clamping alone may not give the nearest
            // points.
            if (GeometryExtensions3.Distance(first.First + firstVec * paramsT[0], second.First + secondVec * paramsT[1]) < GeometryExtensions3.Distance(nearFirst, nearSecond))
                return new PairHolder<Vector3D, Vector3D>() { First = first.First + firstVec * paramsT[0], Second = second.First + secondVec * paramsT[1] };
            else
                return new PairHolder<Vector3D, Vector3D> { First = nearFirst, Second = nearSecond };
        }
        /// <summary>
        /// Returns a point on the segment (First) and a point on the arc (Second). It gathers a
        /// nearest candidate on the arc, then refines by alternate projection until the gap stops
        /// changing.
        /// </summary>
        public static PairHolder<Vector3D, Vector3D> ClosestPoints(this LineSegment segment, CircularArc arc, double tolerance = 0.000001)
        {
            List<Vector3D> intersections = GeometryExtensions3.IntersectPaths(segment, arc, 0.000001);
            if (intersections.Count > 0)
            {
                return new PairHolder<Vector3D, Vector3D>() { First = intersections[0], Second = intersections[0] };
            }
            List<Vector3D> planePoints = new List<Vector3D>();
            planePoints.Add(segment.First);
            planePoints.Add(segment.Second);
            planePoints.Add(GeometryExtensions3.CenterOfArc(arc, 0.000001));
            Vector3D candidate = new Vector3D();
            // The plane through both segment endpoints and the arc center holds the segment, so
            // where the arc crosses it is a likely nearest point. When FitPlane returns null, the
            // arc's PresentValue is used instead.
            Pose plane = FitPlane(planePoints, 0.000001);
            if (plane != null)
            {
                // With two crossings, the one nearer the segment is kept.
                List<Vector3D> hits = GeometryExtensions3.IntersectArcWithLine(arc, plane, 0.000001);
                if (hits.Count > 1)
                {
                    if (GeometryExtensions3.DistanceToEdge(hits[0], segment, false) < GeometryExtensions3.DistanceToEdge(hits[1], segment, false)) candidate = hits[0];
                    else candidate = hits[1];
                }
                else if (hits.Count == 1)
                    candidate = hits[0];
                else candidate = GeometryExtensions3.PresentValue(arc);
            }
            else
                candidate = GeometryExtensions3.PresentValue(arc);
            // The arc's PresentValue and EndPoint replace the candidate when they lie nearer the
            // segment, so an arc end is considered even when a plane hit exists.
            if (GeometryExtensions3.DistanceToEdge(GeometryExtensions3.PresentValue(arc), segment, false) < GeometryExtensions3.DistanceToEdge(candidate, segment, false)) candidate = GeometryExtensions3.PresentValue(arc);
            if (GeometryExtensions3.DistanceToEdge(GeometryExtensions3.EndPoint(arc), segment, false) < GeometryExtensions3.DistanceToEdge(candidate, segment, false)) candidate = GeometryExtensions3.EndPoint(arc);
            // Moves the segment onto the arc's own plane and intersects it with the arc. A hit
            // there, measured against the original segment, can give a closer candidate.
            LineSegment projected = GeometryExtensions2.RebaseSegment(segment, FitPlane(arc, 0.000001));
            List<Vector3D> projectedHits = GeometryExtensions3.IntersectPaths(projected, arc, 0.000001);
            if (projectedHits.Count > 0)
            {
                if (projectedHits.Count > 1)
                {
                    if (GeometryExtensions3.DistanceToEdge(projectedHits[0], segment, false) > GeometryExtensions3.DistanceToEdge(projectedHits[1], segment, false))
                        projectedHits[0] = projectedHits[1];
                }
                if (GeometryExtensions3.DistanceToEdge(projectedHits[0], segment, false) < GeometryExtensions3.DistanceToEdge(candidate, segment, false)) candidate = projectedHits[0];
            }
            // Seed one: project the candidate onto the segment, then onto the arc, then back onto
            // the segment, so both points lie on their curves.
            PairHolder<Vector3D, Vector3D> fromCandidate = new PairHolder<Vector3D, Vector3D>();
            fromCandidate.First = GeometryExtensions3.ClosestPoint(segment, candidate, false);
            fromCandidate.Second = GeometryExtensions3.ClosestPoint(arc, fromCandidate.First, 0.000001);
            fromCandidate.First = GeometryExtensions3.ClosestPoint(segment, fromCandidate.Second, false);

            PairHolder<Vector3D, Vector3D> previous = new PairHolder<Vector3D, Vector3D>();
            PairHolder<Vector3D, Vector3D> fromEnd = new PairHolder<Vector3D, Vector3D>();
            // Seed two starts from whichever segment endpoint has the smaller DistanceToRay to the
            // arc, projected onto the arc and back.
            if (GeometryExtensions3.DistanceToRay(segment.First, arc) < GeometryExtensions3.DistanceToRay(segment.Second, arc)) fromEnd.First = segment.First;
            else fromEnd.First = segment.Second;

            fromEnd.Second = GeometryExtensions3.ClosestPoint(arc, fromEnd.First, 0.000001);
            fromEnd.First = GeometryExtensions3.ClosestPoint(segment, fromEnd.Second, false);


            PairHolder<Vector3D, Vector3D> best = new PairHolder<Vector3D, Vector3D>();
            // The seed with the smaller gap is refined; on a tie the end-based seed is used.
            if (GeometryExtensions3.Distance(fromCandidate.First, fromCandidate.Second) < GeometryExtensions3.Distance(fromEnd.First, fromEnd.Second)) best = fromCandidate;
            else best = fromEnd;
            // Alternately projects onto the arc and then the segment. It stops once the gap
            // changes by no more than tolerance squared, so the default 1e-6 gives a threshold of
            // 1e-12. The result stays near the chosen seed, which is why the seeds are compared
            // first.
            do
            {
                previous.First = best.First;
                previous.Second = best.Second;
                best.Second = GeometryExtensions3.ClosestPoint(arc, best.First, 0.000001);
                best.First = GeometryExtensions3.ClosestPoint(segment, best.Second, false);
            } while (Math.Abs(GeometryExtensions3.Distance(previous.First, previous.Second) - GeometryExtensions3.Distance(best.First, best.Second)) > tolerance * tolerance);
            return best;
        }

        /// <summary>
        /// Returns a point on the segment (First) and a point on the circle (Second). It uses a
        /// direct answer when the segment is perpendicular to the axis, and otherwise seeds and
        /// refines as in the arc overload.
        /// </summary>
        public static PairHolder<Vector3D, Vector3D> ClosestPoints(this LineSegment segment, Circle circle, double tolerance = 0.000001)
        {
            List<Vector3D> intersections = GeometryExtensions3.IntersectPaths(segment, circle, 0.000001);
            if (intersections.Count > 0)
            {
                return new PairHolder<Vector3D, Vector3D>() { First = intersections[0], Second = intersections[0] };
            }
            List<Vector3D> planePoints = new List<Vector3D>();
            planePoints.Add(segment.First);
            planePoints.Add(segment.Second);
            planePoints.Add(circle.Origin);
            Vector3D candidate = new Vector3D();
            Pose plane = FitPlane(planePoints, 0.000001);
            PairHolder<Vector3D, Vector3D> result = new PairHolder<Vector3D, Vector3D>();
            // A dot product below 1e-6 between the axis and the unit segment direction means the
            // segment is perpendicular to the axis. That branch returns without iterating.
            if (Math.Abs(GeometryExtensions3.Dot(circle.Axis, GeometryExtensions3.UnitEdgeVector(segment, 0.000001))) < 0.000001)
            {
                double startDistanceSquared = GeometryExtensions3.DistanceSquared(circle.Origin, segment.First);
                // The start point's squared distance from the origin is compared with circle.Angle
                // squared.
                if (startDistanceSquared < Math.Pow(circle.Angle, 2))
                {
                    // When that test passes, the endpoint farther from the origin is used.
                    // Otherwise the segment point nearest the origin is used.
                    result.First = startDistanceSquared < GeometryExtensions3.DistanceSquared(circle.Origin, segment.Second) ? segment.Second : segment.First;
                }
                else
                    result.First = GeometryExtensions3.ClosestPoint(segment, circle.Origin, false);
                result.Second = GeometryExtensions3.ClosestPoint(circle, result.First, 0.000001);
                return result;
            }
            if (plane != null)
            {
                // The two crossings of the circle with the plane through the segment and the
                // origin are compared, and the one nearer the segment is kept.
                List<Vector3D> hits = GeometryExtensions3.IntersectCircleWithLine(circle, plane, 0.000001);
                if (GeometryExtensions3.DistanceToEdge(hits[0], segment, false) < GeometryExtensions3.DistanceToEdge(hits[1], segment, false)) candidate = hits[0];
                else candidate = hits[1];
            }
            else
                candidate = GeometryExtensions3.ClosestPoint(segment, circle.Origin, false);
            // As in the arc overload, the segment is moved onto the circle's plane. A hit is taken
            // when it lies nearer the segment than the current candidate, or when its distance to
            // the segment is less than GeometryExtensions3.Length(candidate, circle).
            LineSegment projected = GeometryExtensions2.RebaseSegment(segment, FitPlane(circle, 0.000001));
            List<Vector3D> projectedHits = GeometryExtensions3.IntersectPaths(projected, circle, 0.000001);
            if (projectedHits.Count > 0)
            {
                if (projectedHits.Count > 1)
                {
                    if (GeometryExtensions3.DistanceToEdge(projectedHits[0], segment, false) > GeometryExtensions3.DistanceToEdge(projectedHits[1], segment, false))
                        projectedHits[0] = projectedHits[1];
                }
                if (GeometryExtensions3.DistanceToEdge(projectedHits[0], segment, false) < GeometryExtensions3.DistanceToEdge(candidate, segment, false) || GeometryExtensions3.DistanceToEdge(projectedHits[0], segment, false) < GeometryExtensions3.Length(candidate, circle))
                    candidate = projectedHits[0];
            }
            // The seed is the segment point nearest the candidate, paired with the circle point
            // nearest that.
            result.First = GeometryExtensions3.ClosestPoint(segment, candidate, false);
            result.Second = GeometryExtensions3.ClosestPoint(circle, result.First, 0.000001);
            PairHolder<Vector3D, Vector3D> previous = new PairHolder<Vector3D, Vector3D>();
            // Projects onto the segment first, then the circle, until the gap changes by no more
            // than tolerance squared.
            do
            {
                previous.First = result.First;
                previous.Second = result.Second;
                result.First = GeometryExtensions3.ClosestPoint(segment, result.Second, false);
                result.Second = GeometryExtensions3.ClosestPoint(circle, result.First, 0.000001);
            } while (Math.Abs(GeometryExtensions3.Distance(previous.First, previous.Second) - GeometryExtensions3.Distance(result.First, result.Second)) > tolerance * tolerance);
            return result;
        }
        /// <summary>
        /// ClosestPointPair takes the curve first, so the pair is swapped to put the segment point
        /// in First.
        /// </summary>
        public static PairHolder<Vector3D, Vector3D> ClosestPoints(this LineSegment segment, CompositeCurve curve, double tolerance = 0.000001)
        {
            PairHolder<Vector3D, Vector3D> pair = GeometryExtensions.ClosestPointPair(curve, segment, 0.000001);
            return new PairHolder<Vector3D, Vector3D>() { First = pair.Second, Second = pair.First };
        }
        public static PairHolder<Vector3D, Vector3D> ClosestPoints(this LineSegment segment, Polyline polyline, double tolerance = 0.000001)
        {
            PairHolder<Vector3D, Vector3D> pair = GeometryExtensions.ClosestPointPair(polyline, segment, 0.000001);
            return new PairHolder<Vector3D, Vector3D>() { First = pair.Second, Second = pair.First };
        }
        /// <summary>
        /// Reuses the segment-arc routine and swaps the result so First lies on the arc.
        /// </summary>
        public static PairHolder<Vector3D, Vector3D> ClosestPoints(this CircularArc arc, LineSegment segment, double tolerance = 0.000001)
        {
            PairHolder<Vector3D, Vector3D> pair = GeometryExtensions.ClosestPoints(segment, arc, 0.000001);
            return new PairHolder<Vector3D, Vector3D>() { First = pair.Second, Second = pair.First };
        }
        /// <summary>
        /// Returns a point on first and a point on second. It builds up to six seed pairs: plane
        /// crossings, the line joining the centers, nearer endpoints of each arc, and each arc's
        /// midpoint. Each seed is refined by alternate projection, and the pair with the smallest
        /// gap is returned.
        /// </summary>
        public static PairHolder<Vector3D, Vector3D> ClosestPoints(this CircularArc first, CircularArc second, double tolerance = 0.000001)
        {
            List<Vector3D> intersections = GeometryExtensions3.IntersectPaths(first, second, 0.000001);
            if (intersections.Count > 0)
            {
                return new PairHolder<Vector3D, Vector3D>() { First = intersections[0], Second = intersections[0] };
            }
            PairHolder<Vector3D, Vector3D> best = new PairHolder<Vector3D, Vector3D>();
            PairHolder<Vector3D, Vector3D> previous = new PairHolder<Vector3D, Vector3D>();
            PairHolder<Vector3D, Vector3D> fromCenters = new PairHolder<Vector3D, Vector3D>();
            PairHolder<Vector3D, Vector3D> fromFirstEnds = new PairHolder<Vector3D, Vector3D>();
            PairHolder<Vector3D, Vector3D> fromSecondEnds = new PairHolder<Vector3D, Vector3D>();
            PairHolder<Vector3D, Vector3D> fromSecondMid = new PairHolder<Vector3D, Vector3D>();
            PairHolder<Vector3D, Vector3D> fromFirstMid = new PairHolder<Vector3D, Vector3D>();
            Pose firstPlane = FitPlane(first, 0.000001);
            Pose secondPlane = FitPlane(second, 0.000001);
            List<Vector3D> hits = new List<Vector3D>();
            bool found = false;
            // Intersects first with second's plane. The crossing with the smaller DistanceToRay to
            // second becomes best, paired with its projection onto second.
            if ((hits = GeometryExtensions3.IntersectArcWithLine(first, secondPlane, 0.000001)).Count > 0)
            {
                if (hits.Count == 1)
                {
                    best.First = hits[0];
                    best.Second = GeometryExtensions3.ClosestPoint(second, hits[0], 0.000001);
                    found = true;
                }
                else if (hits.Count > 1)
                {
                    if (GeometryExtensions3.DistanceToRay(hits[0], second) < GeometryExtensions3.DistanceToRay(hits[1], second))
                    {
                        best.First = hits[0];
                        best.Second = GeometryExtensions3.ClosestPoint(second, hits[0], 0.000001);
                        found = true;
                    }
                    else
                    {
                        best.First = hits[1];
                        best.Second = GeometryExtensions3.ClosestPoint(second, hits[1], 0.000001);
                        found = true;
                    }
                }
            }
            // Crossings of second with first's plane. They replace best only when their
            // DistanceToRay to first is smaller than best.First's DistanceToRay to second; if no
            // earlier seed exists, they set best directly.
            if ((hits = GeometryExtensions3.IntersectArcWithLine(second, firstPlane, 0.000001)).Count > 0)
            {
                if (found)
                {
                    if (hits.Count == 1)
                    {
                        if (GeometryExtensions3.DistanceToRay(hits[0], first) < GeometryExtensions3.DistanceToRay(best.First, second))
                        {
                            best.Second = hits[0];
                            best.First = GeometryExtensions3.ClosestPoint(first, hits[0], 0.000001);
                        }
                    }
                    else if (hits.Count > 1)
                    {
                        if (GeometryExtensions3.DistanceToRay(hits[0], first) < GeometryExtensions3.DistanceToRay(hits[1], first))
                        {
                            if (GeometryExtensions3.DistanceToRay(hits[0], first) < GeometryExtensions3.DistanceToRay(best.First, second))
                            {
                                best.Second = hits[0];
                                best.First = GeometryExtensions3.ClosestPoint(first, hits[0], 0.000001);
                            }
                        }
                        else
                        {
                            if (GeometryExtensions3.DistanceToRay(hits[1], first) < GeometryExtensions3.DistanceToRay(best.First, second))
                            {
                                best.Second = hits[1];
                                best.First = GeometryExtensions3.ClosestPoint(first, hits[1], 0.000001);
                            }
                        }
                    }
                }
                else
                {
                    if (hits.Count == 1)
                    {
                        best.Second = hits[0];
                        best.First = GeometryExtensions3.ClosestPoint(first, hits[0], 0.000001);
                        found = true;
                    }
                    else if (hits.Count > 1)
                    {
                        if (GeometryExtensions3.DistanceToRay(hits[0], first) < GeometryExtensions3.DistanceToRay(hits[1], first))
                        {
                            best.Second = hits[0];
                            best.First = GeometryExtensions3.ClosestPoint(first, hits[0], 0.000001);
                            found = true;
                        }
                        else
                        {
                            best.Second = hits[1];
                            best.First = GeometryExtensions3.ClosestPoint(first, hits[1], 0.000001);
                            found = true;
                        }
                    }
                }
            }
            // The refinement exits as soon as either point moves by no more than tolerance
            // squared, because both moves must exceed it for the loop to continue.
            if (found)
            {
                do
                {
                    previous.First = best.First;
                    previous.Second = best.Second;
                    best.Second = GeometryExtensions3.ClosestPoint(second, best.First, 0.000001);
                    best.First = GeometryExtensions3.ClosestPoint(first, best.Second, 0.000001);
                } while (GeometryExtensions3.Distance(previous.Second, best.Second) > tolerance * tolerance && GeometryExtensions3.Distance(previous.First, best.First) > tolerance * tolerance);
            }
            // From here on, every seed is built and refined without checking found.
            found = false;
            // Takes the point on each arc nearest the line joining the two centers, and starts
            // from whichever lies nearer the other arc.
            LineSegment centerLine = new LineSegment() { First = GeometryExtensions3.CenterOfArc(first, 0.000001), Second = GeometryExtensions3.CenterOfArc(second, 0.000001) };
            Vector3D nearFirst = ClosestPoints(centerLine, first, 0.000001).Second;
            Vector3D nearSecond = ClosestPoints(centerLine, second, 0.000001).Second;
            if (GeometryExtensions3.DistanceToRay(nearFirst, second) < GeometryExtensions3.DistanceToRay(nearSecond, first))
            {
                fromCenters.First = nearFirst;
                fromCenters.Second = GeometryExtensions3.ClosestPoint(second, nearFirst, 0.000001);
            }
            else
            {
                fromCenters.Second = nearSecond;
                fromCenters.First = GeometryExtensions3.ClosestPoint(first, nearSecond, 0.000001);
            }
            do
            {
                previous.First = fromCenters.First;
                previous.Second = fromCenters.Second;
                fromCenters.Second = GeometryExtensions3.ClosestPoint(second, fromCenters.First, 0.000001);
                fromCenters.First = GeometryExtensions3.ClosestPoint(first, fromCenters.Second, 0.000001);
            } while (GeometryExtensions3.Distance(previous.Second, fromCenters.Second) > tolerance * tolerance && GeometryExtensions3.Distance(previous.First, fromCenters.First) > tolerance * tolerance);
            // Uses whichever end of first (EndPoint or PresentValue) lies nearer second; the
            // following block does the same for second against first.
            if (GeometryExtensions3.Distance(GeometryExtensions3.EndPoint(first), GeometryExtensions3.ClosestPoint(second, GeometryExtensions3.EndPoint(first), 0.000001)) < GeometryExtensions3.Distance(GeometryExtensions3.PresentValue(first), GeometryExtensions3.ClosestPoint(second, GeometryExtensions3.PresentValue(first), 0.000001)))
            {
                fromFirstEnds.First = GeometryExtensions3.EndPoint(first);
                fromFirstEnds.Second = GeometryExtensions3.ClosestPoint(second, fromFirstEnds.First, 0.000001);
            }
            else
            {
                fromFirstEnds.First = GeometryExtensions3.PresentValue(first);
                fromFirstEnds.Second = GeometryExtensions3.ClosestPoint(second, fromFirstEnds.First, 0.000001);
            }
            if (GeometryExtensions3.Distance(GeometryExtensions3.EndPoint(second), GeometryExtensions3.ClosestPoint(first, GeometryExtensions3.EndPoint(second), 0.000001)) < GeometryExtensions3.Distance(GeometryExtensions3.PresentValue(second), GeometryExtensions3.ClosestPoint(first, GeometryExtensions3.PresentValue(second), 0.000001)))
            {
                fromSecondEnds.Second = GeometryExtensions3.EndPoint(second);
                fromSecondEnds.First = GeometryExtensions3.ClosestPoint(first, fromSecondEnds.Second, 0.000001);
            }
            else
            {
                fromSecondEnds.Second = GeometryExtensions3.PresentValue(second);
                fromSecondEnds.First = GeometryExtensions3.ClosestPoint(first, fromSecondEnds.Second, 0.000001);
            }
            do
            {
                previous.First = fromFirstEnds.First;
                previous.Second = fromFirstEnds.Second;
                fromFirstEnds.Second = GeometryExtensions3.ClosestPoint(second, fromFirstEnds.First, 0.000001);
                fromFirstEnds.First = GeometryExtensions3.ClosestPoint(first, fromFirstEnds.Second, 0.000001);
            } while (GeometryExtensions3.Distance(previous.Second, fromFirstEnds.Second) > tolerance * tolerance && GeometryExtensions3.Distance(previous.First, fromFirstEnds.First) > tolerance * tolerance);
            do
            {
                previous.First = fromSecondEnds.First;
                previous.Second = fromSecondEnds.Second;
                fromSecondEnds.Second = GeometryExtensions3.ClosestPoint(second, fromSecondEnds.First, 0.000001);
                fromSecondEnds.First = GeometryExtensions3.ClosestPoint(first, fromSecondEnds.Second, 0.000001);
            } while (GeometryExtensions3.Distance(previous.Second, fromSecondEnds.Second) > tolerance * tolerance && GeometryExtensions3.Distance(previous.First, fromSecondEnds.First) > tolerance * tolerance);
            // PointAtParameter(…, 0.5) gives each arc's midpoint as a further seed, so interior
            // minima that the end seeds may miss are still reached.
            fromSecondMid.Second = GeometryExtensions3.PointAtParameter(second, 0.5);
            fromSecondMid.First = GeometryExtensions3.ClosestPoint(first, fromSecondMid.Second, 0.000001);
            fromFirstMid.First = GeometryExtensions3.PointAtParameter(first, 0.5);
            fromFirstMid.Second = GeometryExtensions3.ClosestPoint(second, fromFirstMid.First, 0.000001);
            do
            {
                previous.First = fromSecondMid.First;
                previous.Second = fromSecondMid.Second;
                fromSecondMid.Second = GeometryExtensions3.ClosestPoint(second, fromSecondMid.First, 0.000001);
                fromSecondMid.First = GeometryExtensions3.ClosestPoint(first, fromSecondMid.Second, 0.000001);
            } while (GeometryExtensions3.Distance(previous.Second, fromSecondMid.Second) > tolerance * tolerance && GeometryExtensions3.Distance(previous.First, fromSecondMid.First) > tolerance * tolerance);
            do
            {
                previous.First = fromFirstMid.First;
                previous.Second = fromFirstMid.Second;
                fromFirstMid.Second = GeometryExtensions3.ClosestPoint(second, fromFirstMid.First, 0.000001);
                fromFirstMid.First = GeometryExtensions3.ClosestPoint(first, fromFirstMid.Second, 0.000001);
            } while (GeometryExtensions3.Distance(previous.Second, fromFirstMid.Second) > tolerance * tolerance && GeometryExtensions3.Distance(previous.First, fromFirstMid.First) > tolerance * tolerance);
            // An unset best means neither plane step found a crossing, so the center-line seed
            // takes its place before the comparison.
            if (best.First == null || best.Second == null)
                best = fromCenters;
            // Each later seed replaces best only when its gap is strictly smaller, so on ties the
            // earlier seed wins.
            if (GeometryExtensions3.Distance(fromCenters.Second, fromCenters.First) < GeometryExtensions3.Distance(best.First, best.Second))
                best = fromCenters;
            if (GeometryExtensions3.Distance(fromFirstEnds.Second, fromFirstEnds.First) < GeometryExtensions3.Distance(best.First, best.Second))
                best = fromFirstEnds;
            if (GeometryExtensions3.Distance(fromSecondEnds.Second, fromSecondEnds.First) < GeometryExtensions3.Distance(best.First, best.Second))
                best = fromSecondEnds;
            if (GeometryExtensions3.Distance(fromSecondMid.Second, fromSecondMid.First) < GeometryExtensions3.Distance(best.First, best.Second))
                best = fromSecondMid;
            if (GeometryExtensions3.Distance(fromFirstMid.Second, fromFirstMid.First) < GeometryExtensions3.Distance(best.First, best.Second))
                best = fromFirstMid;
            return best;
        }
    }
}

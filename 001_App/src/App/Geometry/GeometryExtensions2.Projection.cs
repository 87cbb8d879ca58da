/*
 * Trims, extends and joins line segments and circular arcs, and projects points, vectors, planes
 * and conics onto planes. BlendCurves drives the joining. It rejects anything but lines and arcs,
 * and returns the merged chain if the two curves already form one. Otherwise it finds a joint
 * point from their intersections, from the crossing of two lines, or from curves lengthened by
 * straight tails. It then calls SplitCurveBetweenPoints once per curve to trim or extend it to
 * that point, reverses pieces so the chain runs from the kept end of the first curve through the
 * joint to the kept end of the second, and flattens composites. The projection helpers mostly
 * build on ProjectPointOntoPlane, which removes a point's offset along the plane's unit normal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Diagnostics;
using Geometry;
using Mechanics;
using Resources;
using address2 = App.Geometry.GeometryExtensions3;
namespace App.Geometry
{
    public static partial class GeometryExtensions2
    {
        /// <summary>
        /// Fallback for curve types the projection code does not handle: it reports the curve's
        /// runtime type name and gives the caller null, so callers must check for null.
        /// </summary>
        static Curve2 LogUnsupportedCurve(this Curve2 curve, double offset, Vector3 direction = null, bool flip = false, double tolerance = 0.000001, double angleTolerance = 0.000001)
        {
            Logger.LogError(StringTable.GetCachedText827() + curve.GetType().Name + StringTable.Text166());
            // Null is the only result, whatever offset, direction or tolerances were passed.
            return null;
        }
        /// <summary>
        /// Returns the curve trimmed or extended so that it runs from start to end, as a list that
        /// holds one curve, or that curve's members if it came back as a composite. The signed
        /// distances passed to Extend come from how far each target point is from the matching end
        /// of the curve.
        /// </summary>
        static List<Curve2> SplitCurveBetweenPoints(this Curve2 curve, Vector3D start, Vector3D end, bool extend, double tolerance)
        {
            // Straight-line distances from each target point to the curve end it replaces: start
            // against the point from address2.GetValue, end against address2.EndPoint.
            double startDistance = address2.Distance(start, address2.GetValue(curve));
            double endDistance = address2.Distance(end, address2.EndPoint(curve));
            // A point that already lies on the curve gets a negative distance, and one off the
            // curve keeps a positive one. For example, a target 2 units along a line from its
            // start is passed as -2, and one 2 units beyond it as 2, so Extend receives both the
            // amount and the side.
            if (address2.LiesOnDynamic(start, curve, tolerance))
                startDistance = -startDistance;
            if (address2.LiesOnDynamic(end, curve, tolerance))
                endDistance = -endDistance;

            List<Curve2> result = new List<Curve2>();
            if (!extend)
            {
                // For an arc, a straight distance d is turned into an arc length with
                // 2·asin(d/2R)·R. For R = 1 and d = 1 that is 2·(π/6)·1 ≈ 1.047. Math.Asin keeps
                // the sign of d, and it returns NaN when |d| exceeds 2R, so the conversion is only
                // defined for targets within a diameter of the end.
                if (curve is CircularArc)
                    result.Add(Extend(curve as CircularArc, 2 * Math.Asin(startDistance / (2 * (curve as CircularArc).Radius)) * (curve as CircularArc).Radius, 2 * Math.Asin(endDistance / (2 * (curve as CircularArc).Radius)) * (curve as CircularArc).Radius, false, tolerance));
                else
                    result.Add(Extend(curve as LineSegment, startDistance, endDistance, false, tolerance));
            }
            else
            {
                // When extending, a non-negative distance for an arc is passed to Extend as it is.
                // Only negative distances, for points on the arc, go through the
                // chord-to-arc-length conversion, one branch per sign combination.
                if (curve is CircularArc)
                {
                    if (startDistance >= 0 && endDistance >= 0)
                        result.Add(Extend(curve as CircularArc, startDistance, endDistance, true, tolerance));
                    else if (startDistance >= 0 && endDistance < 0)
                        result.Add(Extend(curve as CircularArc, startDistance, 2 * Math.Asin(endDistance / (2 * (curve as CircularArc).Radius)) * (curve as CircularArc).Radius, true, tolerance));
                    else if (startDistance < 0 && endDistance >= 0)
                        result.Add(Extend(curve as CircularArc, 2 * Math.Asin(startDistance / (2 * (curve as CircularArc).Radius)) * (curve as CircularArc).Radius, endDistance, true, tolerance));
                    else
                        result.Add(Extend(curve as CircularArc, 2 * Math.Asin(startDistance / (2 * (curve as CircularArc).Radius)) * (curve as CircularArc).Radius, 2 * Math.Asin(endDistance / (2 * (curve as CircularArc).Radius)) * (curve as CircularArc).Radius, true, tolerance));
                    
                }
                else
                    result.Add(Extend(curve as LineSegment, startDistance, endDistance, true, tolerance));
            }
            // Replaces a composite result in place with its member curves, in order, so that
            // callers such as BlendCurves can index and reverse single segments.
            for (int i = 0; i < result.Count; i++)//Start From 0
            {
                if (result[i] is CompositeCurve)
                {
                    CompositeCurve composite = (CompositeCurve)result[i];
                    result.RemoveAt(i);//Remove
                    result.InsertRange(i, composite.Curves);
                }
            }
            return result;
        }
        /// <summary>
        /// Joins two curves into one chain. firstForward true keeps the first curve's start point
        /// and moves its end to the joint, while false keeps its end point. secondForward works the
        /// same way for the second curve. The result runs from the first curve's kept end, through
        /// the joint, to the second curve's kept end. On unsupported input or when no joint is
        /// found the method logs and returns null.
        /// </summary>
        private static CompositeCurve BlendCurves(this Curve2 first, Curve2 second, bool extend, bool firstForward, bool secondForward, double tolerance = 0.000001, double angleTolerance = 0.000001)
        {
            // Both curves must each be a LineSegment or a CircularArc, because
            // SplitCurveBetweenPoints and the tail construction below only handle those two.
            if (!(first is LineSegment || first is CircularArc) || !(second is LineSegment) && !(second is CircularArc))
            {
                Logger.LogError(StringTable.GetCachedText828());
                return null;
            }
            // If merging the two curves within tolerance gives a single chain, they already
            // connect and that chain is returned unchanged.
            List<CompositeCurve> chains = GeometryExtensions.MergeCloseChains(new List<Curve2>() { first, second }, tolerance).ToList();
            if (chains.Count == 1)
                return chains[0];
            List<Curve2> results = new List<Curve2>();
            bool newLine1FromAtoB = firstForward;
            bool newLine2FromAtoB = secondForward;
            // The intersections found here decide the branch: one or two use an actual meeting
            // point, none falls through to computing a virtual one.
            List<Vector3D> intersectPoints = address2.IntersectPaths(first, second, tolerance);
            // With more than two intersections only an error is logged. results stays empty, and
            // the method ends by returning a composite with no curves rather than null.
            if (intersectPoints.Count > 2)
                Logger.LogError(StringTable.GetCachedText829());
            else if (intersectPoints.Count == 2 || intersectPoints.Count == 1)
            {
                Vector3D commonPoint = intersectPoints[0];
                // With two intersections the one nearest a chosen end of the first curve wins: its
                // start point when firstForward, otherwise its end point. Squared distances are
                // compared, which gives the same order as true distances without a square root.
                if (intersectPoints.Count == 2)
                {
                    double distance = double.MaxValue;
                    if (newLine1FromAtoB)
                    {
                        foreach (Vector3D point in intersectPoints)
                        {
                            double currentDistance = address2.DistanceSquared(point, address2.GetValue(first));
                            if (currentDistance < distance)
                            {
                                commonPoint = point;
                                distance = currentDistance;
                            }
                        }
                    }
                    else
                    {
                        foreach (Vector3D point in intersectPoints)
                        {
                            double currentDistance = address2.DistanceSquared(point, address2.EndPoint(first));
                            if (currentDistance < distance)
                            {
                                commonPoint = point;
                                distance = currentDistance;
                            }
                        }
                    }
                }
                else
                    commonPoint = intersectPoints[0];
                // Each flag pair picks which part of each curve to keep. A piece that would
                // otherwise run toward the joint from the wrong side is reversed, so results[0]
                // ends at the joint and results[1] starts there.
                if (newLine1FromAtoB && newLine2FromAtoB)
                {
                    results.AddRange(SplitCurveBetweenPoints(first, address2.GetValue(first), commonPoint, extend, tolerance));
                    results.AddRange(SplitCurveBetweenPoints(second, address2.GetValue(second), commonPoint, extend, tolerance));
                    // The second piece runs from its start to the joint. Reversing it makes the
                    // chain leave the joint toward the second curve's start.
                    results[1] = ReverseAsSegment(results[1]);
                }
                else if (newLine1FromAtoB && !newLine2FromAtoB)
                {
                    results.AddRange(SplitCurveBetweenPoints(first, address2.GetValue(first), commonPoint, extend, tolerance));
                    results.AddRange(SplitCurveBetweenPoints(second, commonPoint, address2.EndPoint(second), extend, tolerance));
                }
                else if (!newLine1FromAtoB && newLine2FromAtoB)
                {
                    results.AddRange(SplitCurveBetweenPoints(first, commonPoint, address2.EndPoint(first), extend, tolerance));
                    results.AddRange(SplitCurveBetweenPoints(second, address2.GetValue(second), commonPoint, extend, tolerance));
                    // The first curve's piece runs from the joint to its end, and the second from
                    // its start to the joint. Reversing both keeps the first-then-second order
                    // through the joint.
                    results[0] = ReverseAsSegment(results[0]);
                    results[1] = ReverseAsSegment(results[1]);
                }
                else
                {
                    results.AddRange(SplitCurveBetweenPoints(first, commonPoint, address2.EndPoint(first), extend, tolerance));
                    results.AddRange(SplitCurveBetweenPoints(second, commonPoint, address2.EndPoint(second), extend, tolerance));
                    // Only the first piece needs reversing here, because the second already leaves
                    // the joint toward its own end.
                    results[0] = ReverseAsSegment(results[0]);
                }
            }
            else
            {
                // No intersection and two lines: the joint is the crossing point that
                // address2.IntersectionPoint computes for the two segments.
                if (first is LineSegment && second is LineSegment)
                {
                    Vector3D intersection = address2.IntersectionPoint(first as LineSegment, second as LineSegment, true, tolerance, 0.000001);
                    if (newLine1FromAtoB && newLine2FromAtoB)
                    {
                        // Guard for the both-forward case. The end being moved to the joint must
                        // be nearer the other line than the kept end, unless the crossing already
                        // lies on the curve. For instance, a kept start 3 from the other line and
                        // a moving end 2 from it passes; with the two distances swapped the method
                        // warns and returns null.
                        if ((address2.DistanceToEdge(address2.GetValue(first), second as LineSegment, true) < address2.DistanceToEdge(address2.EndPoint(first), second as LineSegment, true) && !address2.LiesOnDynamic(intersection, first, 0.000001))
                            || (address2.DistanceToEdge(address2.GetValue(second), first as LineSegment, true) < address2.DistanceToEdge(address2.EndPoint(second), first as LineSegment, true) && !address2.LiesOnDynamic(intersection, second, 0.000001)))
                        {
                            Logger.LogWarning(StringTable.GetCachedText830());
                            return null;
                        }
                        results.AddRange(SplitCurveBetweenPoints(first, address2.GetValue(first), intersection, extend, tolerance));
                        results.AddRange(SplitCurveBetweenPoints(second, address2.GetValue(second), intersection, extend, tolerance));
                        results[1] = ReverseAsSegment(results[1]);
                    }
                    else if (newLine1FromAtoB && !newLine2FromAtoB)
                    {
                        // Same guard as above, with the second curve's comparison flipped because
                        // its end point is the one kept.
                        if ((address2.DistanceToEdge(address2.GetValue(first), second as LineSegment, true) < address2.DistanceToEdge(address2.EndPoint(first), second as LineSegment, true) && !address2.LiesOnDynamic(intersection, first, 0.000001))
                            || (address2.DistanceToEdge(address2.GetValue(second), first as LineSegment, true) > address2.DistanceToEdge(address2.EndPoint(second), first as LineSegment, true) && !address2.LiesOnDynamic(intersection, second, 0.000001)))
                        {
                            Logger.LogWarning(StringTable.GetCachedText830());
                            return null;
                        }
                        results.AddRange(SplitCurveBetweenPoints(first, address2.GetValue(first), intersection, extend, tolerance));
                        results.AddRange(SplitCurveBetweenPoints(second, intersection, address2.EndPoint(second), extend, tolerance));
                    }
                    else if (!newLine1FromAtoB && newLine2FromAtoB)
                    {
                        // Same guard with the first curve's comparison flipped, because its end
                        // point is kept and its start moves to the joint.
                        if ((address2.DistanceToEdge(address2.GetValue(first), second as LineSegment, true) > address2.DistanceToEdge(address2.EndPoint(first), second as LineSegment, true) && !address2.LiesOnDynamic(intersection, first, 0.000001))
                            || (address2.DistanceToEdge(address2.GetValue(second), first as LineSegment, true) < address2.DistanceToEdge(address2.EndPoint(second), first as LineSegment, true) && !address2.LiesOnDynamic(intersection, second, 0.000001)))
                        {
                            Logger.LogWarning(StringTable.GetCachedText830());
                            return null;
                        }
                        results.AddRange(SplitCurveBetweenPoints(first, intersection, address2.EndPoint(first), extend, tolerance));
                        results.AddRange(SplitCurveBetweenPoints(second, address2.GetValue(second), intersection, extend, tolerance));
                        results[0] = ReverseAsSegment(results[0]);
                        results[1] = ReverseAsSegment(results[1]);
                    }
                    else
                    {
                        // Both comparisons are flipped here, since both curves keep their end
                        // points and move their starts.
                        if ((address2.DistanceToEdge(address2.GetValue(first), second as LineSegment, true) > address2.DistanceToEdge(address2.EndPoint(first), second as LineSegment, true) && !address2.LiesOnDynamic(intersection, first, 0.000001))
                            || (address2.DistanceToEdge(address2.GetValue(second), first as LineSegment, true) > address2.DistanceToEdge(address2.EndPoint(second), first as LineSegment, true) && !address2.LiesOnDynamic(intersection, second, 0.000001)))
                        {
                            Logger.LogWarning(StringTable.GetCachedText830());
                            return null;
                        }
                        results.AddRange(SplitCurveBetweenPoints(first, intersection, address2.EndPoint(first), extend, tolerance));
                        results.AddRange(SplitCurveBetweenPoints(second, intersection, address2.EndPoint(second), extend, tolerance));
                        results[0] = ReverseAsSegment(results[0]);
                    }
                }
                else
                {
                    // At least one curve is an arc and nothing intersected. The joint is either
                    // where the full carriers meet, when not extending, or where tangent tails
                    // meet, when extending.
                    Vector3D interPoint;
                    if (!extend)
                    {
                        // Each curve is replaced by its full carrier: a Circle built from the
                        // arc's data, or a copy of the line flagged IsClosed, so intersections
                        // beyond the current ends can be found.
                        CompositeCurve curve1 = new CompositeCurve();
                        CompositeCurve curve2 = new CompositeCurve();
                        if (first is CircularArc)
                            curve1.Curves.Add(new Circle() { Origin = address2.CenterOfArc(first as CircularArc, 0.000001), Axis = address2.GetArcCenter(first as CircularArc, 0.000001), Angle = (first as CircularArc).Radius });
                        else
                            curve1.Curves.Add(new LineSegment() { First = (first as LineSegment).First, Second = (first as LineSegment).Second, IsClosed = true });
                        if (second is CircularArc)
                            curve2.Curves.Add(new Circle() { Origin = address2.CenterOfArc(second as CircularArc, 0.000001), Axis = address2.GetArcCenter(second as CircularArc, 0.000001), Angle = (second as CircularArc).Radius });
                        else
                            curve2.Curves.Add(new LineSegment() { First = (second as LineSegment).First, Second = (second as LineSegment).Second, IsClosed = true });
                        List <Vector3D> gcps;
                        gcps = address2.Intersect(curve1, curve2, tolerance);
                        // If even the carriers do not meet, no joint exists and null is returned
                        // after logging.
                        if (gcps.Count == 0)
                        {
                            Logger.LogError(StringTable.GetCachedText831());
                            return null;
                        }
                        // From the carrier hits, the point nearest the end that will move is
                        // taken: the first curve's end point when firstForward, its start point
                        // otherwise.
                        if (newLine1FromAtoB && newLine2FromAtoB)
                        {
                            interPoint = address2.ClosestPoint(gcps, address2.EndPoint(first));
                            results.AddRange(SplitCurveBetweenPoints(first, address2.GetValue(first), interPoint, extend, tolerance));
                            results.AddRange(SplitCurveBetweenPoints(second, address2.GetValue(second), interPoint, extend, tolerance));
                            results[1] = ReverseAsSegment(results[1]);
                        }
                        else if (newLine1FromAtoB && !newLine2FromAtoB)
                        {
                            interPoint = address2.ClosestPoint(gcps, address2.EndPoint(first));
                            results.AddRange(SplitCurveBetweenPoints(first, address2.GetValue(first), interPoint, extend, tolerance));
                            results.AddRange(SplitCurveBetweenPoints(second, interPoint, address2.EndPoint(second), extend, tolerance));
                        }
                        else if (!newLine1FromAtoB && newLine2FromAtoB)
                        {
                            interPoint = address2.ClosestPoint(gcps, address2.GetValue(first));
                            results.AddRange(SplitCurveBetweenPoints(first, interPoint, address2.EndPoint(first), extend, tolerance));
                            results.AddRange(SplitCurveBetweenPoints(second, address2.GetValue(second), interPoint, extend, tolerance));
                            results[0] = ReverseAsSegment(results[0]);
                            results[1] = ReverseAsSegment(results[1]);
                        }
                        else
                        {
                            interPoint = address2.ClosestPoint(gcps, address2.GetValue(first));
                            results.AddRange(SplitCurveBetweenPoints(first, interPoint, address2.EndPoint(first), extend, tolerance));
                            results.AddRange(SplitCurveBetweenPoints(second, interPoint, address2.EndPoint(second), extend, tolerance));
                            results[0] = ReverseAsSegment(results[0]);
                        }
                    }
                    else
                    {
                        // Extending: a straight tail is attached at each end that moves, so a hit
                        // can be found beyond the curve itself.
                        if (newLine1FromAtoB && newLine2FromAtoB)
                        {
                            // The tail starts at the curve's end and follows the vector from
                            // address2.TangentDynamic divided by tolerance. At the default
                            // tolerance of 0.000001 that vector is scaled by a factor of
                            // 1,000,000, which gives a tail long enough to reach a distant joint.
                            LineSegment l1 = GeometryFactory.CreateOffsetSegment(address2.EndPoint(first), address2.TangentDynamic(first) / tolerance);
                            l1.IsClosed = false;
                            // The tail goes after the curve because it continues from the end
                            // point. In the cases below, a tail leaving the start point is put
                            // before the curve.
                            CompositeCurve c1 = new CompositeCurve() { Curves = { first, l1 } };
                            LineSegment l2 = GeometryFactory.CreateOffsetSegment(address2.EndPoint(second), address2.TangentDynamic(second) / tolerance);
                            l2.IsClosed = false;
                            CompositeCurve c2 = new CompositeCurve() { Curves = { second, l2 } };
                            List <Vector3D> gcps = address2.Intersect(c1, c2, tolerance);
                            // The hit nearest the moving end of the first curve becomes the joint.
                            // No hit means the tails never meet, so the method warns and returns
                            // null.
                            if (gcps.Count > 0)
                                interPoint = address2.ClosestPoint(gcps, address2.EndPoint(first));
                            else
                            {
                                Logger.LogWarning(StringTable.GetCachedText832());
                                return null;
                            }
                            // The trimmed pieces are wrapped in composites so that Reverse can
                            // flip a whole piece list. Here the second one is reversed to run
                            // outward from the joint.
                            var c3 = new CompositeCurve() { Curves = SplitCurveBetweenPoints(first, address2.GetValue(first), interPoint, extend, tolerance).ToList() };
                            var c4 = new CompositeCurve() { Curves = SplitCurveBetweenPoints(second, address2.GetValue(second), interPoint, extend, tolerance).ToList() };
                            c4 = Reverse(c4);
                            results.AddRange(c3.Curves);
                            results.AddRange(c4.Curves);
                        }
                        else if (newLine1FromAtoB && !newLine2FromAtoB)
                        {
                            LineSegment l1 = GeometryFactory.CreateOffsetSegment(address2.EndPoint(first), address2.TangentDynamic(first) / tolerance);
                            l1.IsClosed = false;
                            CompositeCurve c1 = new CompositeCurve() { Curves = { first, l1 } };
                            // A tail at the start of a curve leaves along the negated vector from
                            // address2.ToAmount, also divided by tolerance, and is placed before
                            // the curve in the composite.
                            LineSegment l2 = GeometryFactory.CreateOffsetSegment(address2.GetValue(second), NegateVector(address2.ToAmount(second)) / tolerance);
                            l2.IsClosed = false;
                            CompositeCurve c2 = new CompositeCurve() { Curves = { l2, second } };
                            List <Vector3D> gcps = address2.IntersectPaths(c1, c2, tolerance);
                            if (gcps.Count > 0)
                                interPoint = address2.ClosestPoint(gcps, address2.EndPoint(first));
                            else
                            {
                                Logger.LogWarning(StringTable.GetCachedText832());
                                return null;
                            }
                            results.AddRange(SplitCurveBetweenPoints(first, address2.GetValue(first), interPoint, extend, tolerance));
                            results.AddRange(SplitCurveBetweenPoints(second, interPoint, address2.EndPoint(second), extend, tolerance));
                        }
                        else if (!newLine1FromAtoB && newLine2FromAtoB)
                        {
                            LineSegment l1 = GeometryFactory.CreateOffsetSegment(address2.GetValue(first), NegateVector(address2.ToAmount(first)) / tolerance);
                            l1.IsClosed = false;
                            CompositeCurve c1 = new CompositeCurve() { Curves = { l1, first } };
                            LineSegment l2 = GeometryFactory.CreateOffsetSegment(address2.EndPoint(second), address2.TangentDynamic(second) / tolerance);
                            l2.IsClosed = false;
                            CompositeCurve c2 = new CompositeCurve() { Curves = { second, l2 } };
                            List <Vector3D> gcps = address2.IntersectPaths(c1, c2, tolerance);
                            if (gcps.Count > 0)
                                interPoint = address2.ClosestPoint(gcps, address2.GetValue(first));
                            else
                            {
                                Logger.LogWarning(StringTable.GetCachedText832());
                                return null;
                            }
                            // Both pieces are reversed, matching the single-segment branch for the
                            // same pair of flags.
                            var c3 = new CompositeCurve() { Curves = SplitCurveBetweenPoints(first, interPoint, address2.EndPoint(first), extend, tolerance).ToList() };
                            var c4 = new CompositeCurve() { Curves = SplitCurveBetweenPoints(second, address2.GetValue(second), interPoint, extend, tolerance).ToList() };
                            c3 = Reverse(c3);
                            c4 = Reverse(c4);
                            results.AddRange(c3.Curves);
                            results.AddRange(c4.Curves);
                        }
                        else
                        {
                            // Both curves keep their end points, so both tails leave the start
                            // points and only the first curve's piece is reversed afterwards.
                            LineSegment l1 = GeometryFactory.CreateOffsetSegment(address2.GetValue(first), NegateVector(address2.ToAmount(first)) / tolerance);
                            l1.IsClosed = false;
                            CompositeCurve c1 = new CompositeCurve() { Curves = { l1, first } };
                            LineSegment l2 = GeometryFactory.CreateOffsetSegment(address2.GetValue(second), NegateVector(address2.ToAmount(second)) / tolerance);
                            l2.IsClosed = false;
                            CompositeCurve c2 = new CompositeCurve() { Curves = { l2, second } };
                            List <Vector3D> gcps = address2.IntersectPaths(c1, c2, tolerance);
                            if (gcps.Count > 0)
                                interPoint = address2.ClosestPoint(gcps, address2.GetValue(first));
                            else
                            {
                                Logger.LogWarning(StringTable.GetCachedText832());
                                return null;
                            }
                            var c3 = new CompositeCurve() { Curves = SplitCurveBetweenPoints(first, interPoint, address2.EndPoint(first), extend, tolerance).ToList() };
                            var c4 = new CompositeCurve() { Curves = SplitCurveBetweenPoints(second, interPoint, address2.EndPoint(second), extend, tolerance).ToList() };
                            c3 = Reverse(c3);
                            results.AddRange(c3.Curves);
                            results.AddRange(c4.Curves);
                        }
                    }

                }
            }
            // Flattens composites from the back, so the curves inserted at i are never revisited
            // and earlier indices stay valid.
            for (int i = results.Count - 1; i >= 0; i--)
            {
                if (results[i] is CompositeCurve)
                {
                    CompositeCurve composite = (CompositeCurve)results[i];
                    results.RemoveAt(i);//Remove
                    results.InsertRange(i, composite.Curves);
                }
            }
            // The flat list becomes the blended chain, in order from the first curve's kept end to
            // the second's.
            CompositeCurve blended = new CompositeCurve() { Curves = results };
            return blended;
        }

        /// <summary>
        /// Moves a component from one frame to another. The explicit cast requires TransformItem to
        /// return an object of the same type A.
        /// </summary>
        public static A TransformToInterval<A>(this A item, Frame2 source, Frame2 target) where A:Component
        {
            // The matrix from GeometryFactory.ChangeFrameMatrix maps coordinates given in source
            // into target.
            Matrix4x4 matrix = GeometryFactory.ChangeFrameMatrix(source, target);
            return (A)TransformItem(item, matrix);
        }
        /// <summary>
        /// Project The Point To The Plane
        /// </summary>
        public static Vector3D ProjectPointOntoPlane(this Vector3D point, Pose plane)
        {
            // The normal is normalised first, so a normal of any nonzero length gives the same
            // projection.
            Vector3 dimension = Normalize(plane.Normal);
            // Subtracts the point's signed offset along the normal. For a plane through the origin
            // with normal (0,0,2) and point (1,2,5), the unit normal is (0,0,1), the offset is 5
            // and the result is (1,2,0).
            return point - address2.Dot(dimension, point - plane.Location) * dimension;
        }
        /// <summary>
        /// Project The Point To The Line
        /// </summary>
        public static Vector3D ProjectPointOntoLine(this Vector3D point, LineSegment line) => address2.ClosestPoint(line, point, true);
        /// <summary>
        /// Project The Vector To The Plane
        /// </summary>
        public static Vector3 ProjectVectorOntoPlane(this Vector3 vector, Pose plane) => vector - address2.Dot(vector, Normalize(plane.Normal)) * Normalize(plane.Normal);
        /// <summary>
        /// Project The Vector To The Vector
        /// </summary>
        public static Vector3 ProjectVectorOntoVector(this Vector3 vector, Vector3 target)
        {
            // Normalising the target makes the dot product the signed length of vector along it,
            // so only the direction of target matters. For vector (3,4,0) and target (2,0,0) the
            // result is (3,0,0). A negative dot product gives a vector pointing opposite to
            // target.
            target = Normalize(target);
            var normal = address2.Dot(vector, target);
            var project = target * normal;
            return project;
        }
        /// <summary>
        /// Project The Plane To The Plane
        /// </summary>
        public static Pose IntersectPlanes(this Pose source, Pose plane)
        {
            // The raw dot product of the two normals is tested, so the 0.000001 threshold treats
            // near-perpendicular planes as having no projection and returns null.
            var normal = address2.Dot(source.Normal, plane.Normal);
            if (Math.Abs(normal) <= 0.000001)
                return null;
            // The target plane's normal is flipped, if needed, to face the same side as the source
            // normal, and the source location is projected onto the target plane.
            Vector3 projectDimension = normal > 0 ? plane.Normal : NegateVector(plane.Normal);
            return new Pose()
            {
                Location = source.Location.ProjectPointOntoPlane(plane),
                Normal = projectDimension
            };
        }
        /// <summary>
        /// Project The Arc To The Plane
        /// </summary>
        public static Curve2 ProjectArcOntoPlane(this CircularArc arc, Pose plane)
        {
            // When address2.CompareDirection gives a non-zero result for the arc's Z axis and the
            // plane normal, the arc is rebuilt with its frame's Rotation point projected onto the
            // plane and its axes, radius and angles kept. Otherwise it is converted to an ellipse
            // and projected with ProjectEllipseOntoPlane.
            if (address2.CompareDirection(arc.Frame.AxisZ, plane.Normal,0.000001)!=0)
            {
                return new CircularArc()
                {
                    Frame = new Frame2(arc.Frame.Rotation.ProjectPointOntoPlane(plane), arc.Frame.AxisX, arc.Frame.AxisY, arc.Frame.AxisZ),
                    Radius = arc.Radius,
                    StartAngle = arc.StartAngle,
                    EndAngle = arc.EndAngle
                };
            }
            else
                return CurveConversions.ToEllipse(arc).ProjectEllipseOntoPlane(plane);
        }
        /// <summary>
        /// Follows the same test as ProjectArcOntoPlane. A circle that passes keeps its axis and
        /// Angle with its origin projected, and any other circle becomes an ellipse.
        /// </summary>
        public static Curve2 ProjectCircleOntoPlane(this Circle circle, Pose plane)
        {
            if (address2.CompareDirection(circle.Axis, plane.Normal, 0.000001) != 0)
                return new Circle()
                {
                    Origin = circle.Origin.ProjectPointOntoPlane(plane),
                    Axis = circle.Axis,
                    Angle = circle.Angle
                };
            else
            {
                // The cross product of the plane normal and the circle axis is perpendicular to
                // both, so it lies in both planes. The diameter along it keeps its full length and
                // becomes the major axis.
                var normal1 = address2.Cross(plane.Normal, circle.Axis);
                // Crossing again with the plane normal gives the in-plane direction perpendicular
                // to the major axis, along which the circle is foreshortened.
                var normal2 = address2.Cross(normal1, plane.Normal);
                // The minor radius is the radius scaled by the cosine between the axis and the
                // plane normal. For radius 2 and a dot product of 0.5 (or -0.5) it is 1.
                double length = circle.Angle * Math.Abs(address2.Dot(circle.Axis, Normalize(plane.Normal)));
                // The ellipse is centred on the projected origin, and MajorRadius takes
                // circle.Angle unchanged.
                return new Ellipse2()
                {
                    Center = circle.Origin.ProjectPointOntoPlane(plane),
                    MajorAxis = normal1,
                    MinorAxis = normal2,
                    MajorRadius = circle.Angle,
                    MinorRadius = length
                };
            }
        }
        public static Curve2 ProjectEllipseOntoPlane(this Ellipse2 ellipse, Pose plane)
        {
            // The ellipse is mapped with the matrix that GeometryFactory.LookAtMatrix builds from
            // the plane and its normal, and TransformBy returns the mapped curve.
            Matrix4x4 cylindricalCoordinate = GeometryFactory.LookAtMatrix(plane, plane.Normal);
            return TransformBy(ellipse, cylindricalCoordinate);
        }
    }
}

/*
 * Static extension methods that sample, evaluate and intersect curves and surfaces. Several entry
 * points cast to dynamic so that the runtime type picks the overload; when only a Curve2 fallback
 * matches, it logs the type name and returns null or an empty list. Arc intersections first treat
 * each arc as its full circle and solve circle against circle, then drop hits outside the arc.
 * Composite curves are split into pieces that are paired only when their bounding boxes overlap.
 * Spline resampling walks the knot spans in even parameter steps, and each point is a
 * weight-normalized sum of control points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using Diagnostics;
using Geometry;
using Resources;

namespace App.Geometry;
public static partial class GeometryExtensions3
{
    public static List<Vector3D> AsPointList(this Curve2 curve)
    {
        // The dynamic cast defers overload choice to run time, so the overload for the curve's
        // actual type runs instead of the Curve2 fallback below.
        return SamplePoints((dynamic)curve);
    }
    private static List<Vector3D> SamplePoints(this Curve2 curve)
    {
        // Reached when runtime binding finds no more specific overload; callers get null, not an
        // empty list.
        Logger.Log(StringTable.CachedString890() + curve.GetType().Name + StringTable.Text166());
        return null;
    }
    /// <summary>
    /// Takes the first and second derivatives, forms (d1 × d2) / |d1|³, then crosses that with the
    /// unit tangent. For a circle of radius r traversed at unit speed, |d1| = 1 and |d2| = 1/r, so
    /// the result has length 1/r.
    /// </summary>
    public static Vector3 ToComplexRoot(this ParametricCurve curve, double parameter)
    {
        var derivatives = EvaluateDerivatives(curve, 2, parameter, true);
        var first = derivatives[1];
        var second = derivatives[2];
        var cross = Cross(first, second);
        var speed = Magnitude(first);
        speed = speed * speed * speed;
        cross /= speed;
        return Cross(cross, GeometryExtensions2.Normalize(first));
    }
    /// <summary>
    /// First is the product of the two principal curvatures and Second is their mean; for
    /// curvatures 2 and 0.5 that gives 1 and 1.25.
    /// </summary>
    public static PairHolder<double, double> ProductAndMidpoint(this SampleSet surface, double u, double v)
    {
        var curvatures = ComputePrincipalCurvatures(surface, u, v);
        return
        new()
        {
            First = curvatures.First * curvatures.Second,
            Second = (curvatures.First + curvatures.Second) / 2,
        };
    }
    /// <summary>
    /// Both arcs are widened to full circles. A hit is kept only if its distance from each arc's
    /// parameter-0.5 point exceeds that point's distance to PresentValue of the arc by no more than
    /// tolerance.
    /// </summary>
    public static List<Vector3D> Intersect(this CircularArc arc, CircularArc other, double tolerance = 1E-06)
    {
        var circle = new Circle
        {
            Origin = arc.Frame.Rotation,
            Axis = arc.Frame.AxisZ,
            Angle = arc.Radius,
        };
        var otherCircle = new Circle
        {
            Origin = other.Frame.Rotation,
            Axis = other.Frame.AxisZ,
            Angle = other.Radius,
        };
        var hits = Intersect(circle, otherCircle, tolerance);
        var middle = PointAt(arc, 0.5);
        var otherMiddle = PointAt(other, 0.5);
        var reach = Distance(middle, PresentValue(arc));
        var otherReach = Distance(otherMiddle, PresentValue(other));
        // Iterating backwards lets RemoveAt run without shifting the entries still to be checked.
        for (var i = hits.Count - 1; i >= 0; i--)
        {
            if (Distance(middle, hits[i]) - reach > tolerance || Distance(otherMiddle, hits[i]) - otherReach > tolerance) hits.RemoveAt(i);
        }
        return hits;
    }
    public static List<Vector3D> Intersect(this CircularArc arc, Circle other, double tolerance = 1E-06)
    {
        var circle = new Circle
        {
            Origin = arc.Frame.Rotation,
            Axis = arc.Frame.AxisZ,
            Angle = arc.Radius,
        };
        var hits = Intersect(circle, other, tolerance);
        var middle = PointAt(arc, 0.5);
        var reach = Distance(middle, PresentValue(arc));
        for (var i = hits.Count - 1; i >= 0; i--)
        {
            if (Distance(middle, hits[i]) - reach > tolerance) hits.RemoveAt(i);
        }
        return hits;
    }
    public static List<Vector3D> Intersect(this Circle circle, CircularArc other, double tolerance = 1E-06)
    {
        return Intersect(other, circle, tolerance);
    }
    /// <summary>
    /// Coplanar circles are solved in the plane; other pairs are solved by cutting each circle with
    /// the other's plane and matching the results.
    /// </summary>
    public static List<Vector3D> Intersect(this Circle circle, Circle other, double tolerance = 1E-06)
    {
        var result = new List<Vector3D>();
        var plane = new Pose
        {
            Location = circle.Origin,
            Normal = circle.Axis,
        };
        var otherPlane = new Pose
        {
            Location = other.Origin,
            Normal = other.Axis,
        };
        if (AreCoplanar(plane, otherPlane, tolerance, 1E-06))
        {
            var center = circle.Origin;
            var otherCenter = other.Origin;
            var radius = circle.Angle;
            var otherRadius = other.Angle;
            var axis = circle.Axis;
            var otherAxis = other.Axis;
            var distanceSquared = DistanceSquared(center, otherCenter);
            var distance = Math.Sqrt(distanceSquared);
            // Concentric circles, including identical ones, return no points.
            if (distance <= tolerance) return result;
            var radiusSum = radius + otherRadius;
            var radiusDifference = Math.Abs(radius - otherRadius);
            var direction = GeometryExtensions2.Normalize(otherCenter - center);
            // External tangency gives the single point r along the line from this centre towards
            // the other.
            if (Math.Abs(distance - radiusSum) <= tolerance)
            {
                result.Add(center + direction * radius);
            }
            else if (Math.Abs(distance - radiusDifference) <= tolerance)
            {
                // Internal tangency: if this circle is the larger, the touching point lies towards
                // the other centre, otherwise away from it.
                result.Add(radius >= otherRadius ? center + direction * radius : center - direction * radius);
            }
            else if (distance - radiusSum < tolerance && distance - radiusDifference >= tolerance)
            {
                // Distance from this centre to the chord's midpoint. For radii 5 and 5 with
                // centres 6 apart, along = 3 and halfChord = 4.
                var along = (radius * radius - otherRadius * otherRadius + distanceSquared) / (2 * distance);
                var foot = center + direction * along;
                // Turning the centre-to-centre direction a quarter turn about the circle's axis
                // gives the chord direction within the shared plane.
                var perpendicular = GeometryExtensions2.RotateAroundAxis(direction, Math.PI / 2, axis);
                var halfChord = Math.Sqrt(radius * radius - DistanceSquared(foot, center));
                result.Add(foot + perpendicular * halfChord);
                result.Add(foot - perpendicular * halfChord);
            }
        }
        else
        {
            // Comparing squared distances avoids a square root per pair.
            var toleranceSquared = tolerance * tolerance;
            var hits = IntersectCircleWithLine(circle, otherPlane, tolerance);
            var otherHits = IntersectCircleWithLine(other, plane, tolerance);
            foreach (var hit in hits)
            {
                foreach (var otherHit in otherHits)
                {
                    // Pairs of points from the two plane cuts that agree within tolerance are
                    // merged into their midpoint.
                    if (DistanceSquared(hit, otherHit) <= toleranceSquared) result.Add((hit + otherHit) * 0.5);
                }
            }
            // Merges near-duplicates that several matching pairs can produce.
            result = GeometryExtensions.CollapseClusters(result, tolerance);
        }
        return result;
    }
    public static List<Vector3D> Intersect(this LineSegment segment, CircularArc other, double tolerance = 1E-06)
    {
        return IntersectCircle(other, segment, false, tolerance);
    }
    public static List<Vector3D> Intersect(this CircularArc arc, LineSegment other, double tolerance = 1E-06)
    {
        return IntersectCircle(arc, other, false, tolerance);
    }
    public static List<Vector3D> Intersect(this Circle circle, LineSegment other, double tolerance = 1E-06)
    {
        return IntersectSphere(circle, other, false, tolerance);
    }
    public static List<Vector3D> Intersect(this LineSegment segment, Circle other, double tolerance = 1E-06)
    {
        return IntersectSphere(other, segment, false, tolerance);
    }
    public static List<Vector3D> Intersect(this LineSegment segment, LineSegment other, double tolerance = 1E-06)
    {
        return IntersectSegment(segment, other, false, tolerance);
    }
    /// <summary>
    /// Bounds are computed once per piece, so the box test costs only a lookup inside the nested
    /// loop.
    /// </summary>
    public static List<Vector3D> Intersect(this CompositeCurve composite, CompositeCurve other, double tolerance = 1E-06)
    {
        var result = new List<Vector3D>();
        var curves = ExpandInstrument((Curve2)composite).ToList();
        var otherCurves = ExpandInstrument((Curve2)other).ToList();
        var boxes = curves.Select(item => item.DynamicBounds()).ToList();
        var otherBoxes = otherCurves.Select(item => item.DynamicBounds()).ToList();
        for (var i = 0; i < curves.Count; i++)
        {
            for (var j = 0; j < otherCurves.Count; j++)
            {
                if (Intersects(boxes[i], otherBoxes[j], tolerance))
                {
                    // Dynamic dispatch picks the pairwise overload; pairs with no specific
                    // overload reach the fallback and add nothing.
                    result.AddRange(Intersect((dynamic)curves[i], (dynamic)otherCurves[j], tolerance));
                }
            }
        }
        // Neighbouring pieces that share an endpoint can report the same hit twice; clustering
        // merges these.
        return GeometryExtensions.CollapseClusters(result, tolerance);
    }
    /// <summary>
    /// Same procedure as the composite overload, but it takes any Curve2 on either side.
    /// </summary>
    public static List<Vector3D> IntersectPaths(this Curve2 path, Curve2 other, double tolerance = 1E-06)
    {
        var result = new List<Vector3D>();
        var curves = ExpandInstrument(path).ToList();
        var otherCurves = ExpandInstrument(other).ToList();
        var boxes = curves.Select(item => item.DynamicBounds()).ToList();
        var otherBoxes = otherCurves.Select(item => item.DynamicBounds()).ToList();
        for (var i = 0; i < curves.Count; i++)
        {
            for (var j = 0; j < otherCurves.Count; j++)
            {
                if (Intersects(boxes[i], otherBoxes[j], tolerance))
                {
                    result.AddRange(Intersect((dynamic)curves[i], (dynamic)otherCurves[j], tolerance));
                }
            }
        }
        return GeometryExtensions.CollapseClusters(result, tolerance);
    }
    private static List<Vector3D> Intersect(this Curve2 curve, Curve2 other, double tolerance = 1E-06)
    {
        Logger.Log(StringTable.CachedString891() + curve.GetType().Name + StringTable.GetCachedText707() + other.GetType().Name + StringTable.CachedString866());
        return new List<Vector3D>();
    }
    /// <summary>
    /// Returns count points at evenly spaced parameters from knots[order-1] to knots[Count-order];
    /// with start 0, end 1 and count 5 the parameters are 0, 0.25, 0.5, 0.75, 1. Count must be at
    /// least 2 for step to be finite.
    /// </summary>
    public static PairHolder<List<Vector3D>, List<double>> Resample(this ParametricCurve curve, int count)
    {
        var points = new Vector3D[count];
        var parameters = new double[count];
        var isOpen = curve.IsOpenChain();
        var order = curve.GetSpanCount();
        var knots = curve.Parameters;
        var last = knots.Count - order;
        var start = knots[order - 1];
        var end = knots[last];
        var step = (end - start) / (count - 1);
        // When IsOpenChain is true the first point is evaluated from the basis at start; otherwise
        // the first control point is used directly.
        if (isOpen)
        {
            points[0] = WeightedAverage(curve.Points, curve.Weights, BasisCoefficients(knots, order - 1, order, start), order - 1, order);
        }
        else
        {
            points[0] = curve.Points[0];
        }
        parameters[0] = start;
        var index = 1;
        double current = start + step;
        // Only interior points are filled here, from index 1; the first and last entries are set
        // outside the loop.
        for (var span = order - 1; span < last; span++)
        {
            while (knots[span] == knots[span + 1] && knots[span] < 1) span++;
            // Emits every pending parameter that falls before the end of the current span, then
            // moves on to the next span.
            while (current < knots[span + 1])
            {
                var basis = BasisCoefficients(knots, span, order, current);
                points[index] = WeightedAverage(curve.Points, curve.Weights, basis, span, order);
                parameters[index] = current;
                index++;
                current += step;
            }
        }
        if (isOpen)
        {
            points[count - 1] = WeightedAverage(curve.Points, curve.Weights, BasisCoefficients(knots, last - 1, order, end), last - 1, order);
        }
        else
        {
            points[count - 1] = curve.Points.Last();
        }
        parameters[count - 1] = end;
        return
        new()
        {
            First = points.ToList(),
            Second = parameters.ToList(),
        };
    }
    /// <summary>
    /// Rational combination over the control points starting at span-order+1. With basis 0.5 and
    /// 0.5, weights 1 and 3 and points A and B, the result is (0.5A + 1.5B) / 2 = 0.25A + 0.75B.
    /// </summary>
    private static Vector3D WeightedAverage(List<Vector3D> points, List<double> weights, List<double> basis, int span, int order)
    {
        var sum = new Vector3D();
        double weightSum = 0;
        var first = span - order + 1;
        for (var i = 0; i < basis.Count; i++)
        {
            var k = first + i;
            double weight = basis[i] * weights[k];
            sum += points[k] * weight;
            weightSum += weight;
        }
        return sum / weightSum;
    }
    public static List<Curve2> GetCurves(this CompositeCurve composite)
    {
        return composite?.Curves;
    }
    public static List<Curve2> GetCurves(this Polycurve polycurve)
    {
        // Returns null for a null polycurve or null Items; otherwise ToList gives the caller a new
        // list.
        return polycurve?.Items?.ToList();
    }
    public static List<Curve2> ToVertexList(this Polygon polygon)
    {
        // Null is returned before the dynamic call, so a null polygon never goes to runtime
        // overload selection.
        if (polygon == null) return null;
        return GetCurves((dynamic)polygon);
    }
    public static int GetSpanCount(this ParametricCurve curve)
    {
        // Knot count minus control point count plus one; for example 8 knots and 5 points give 4.
        return curve.Parameters.Count - curve.Points.Count + 1;
    }
    /// <summary>
    /// Asks for derivative+1 entries and returns the one at index derivative.
    /// </summary>
    public static Vector3 SampleAt(this ParametricCurve curve, double parameter, int derivative, bool rational = true)
    {
        return EvaluateDerivatives(curve, derivative + 1, parameter, rational)[derivative];
    }
    /// <summary>
    /// Requests derivatives up to the combined order uDerivative+vDerivative and indexes the u and
    /// v orders separately.
    /// </summary>
    public static Vector3 SampleSurfaceAt(this SampleSet surface, double u, double v, int uDerivative, int vDerivative, bool rational = true)
    {
        return EvaluateSurfaceDerivatives(surface, uDerivative + vDerivative, u, v, rational)[uDerivative][vDerivative];
    }
    /// <summary>
    /// Clamps t to [0,1], maps it onto the knot domain, then evaluates the basis derivative. With
    /// domain 2 to 6, t = 0.25 maps to 3 and t = 1.5 clamps to 6.
    /// </summary>
    public static double ClampedLerp(this List<double> knots, int span, int order, double t, int derivative = 1)
    {
        t = t < 0 ? 0 : t > 1 ? 1 : t;
        var low = knots[order - 1];
        var high = knots[knots.Count - order];
        t = low + (high - low) * t;
        return BasisDerivativeRecursive(knots, span, order, t, derivative);
    }
}

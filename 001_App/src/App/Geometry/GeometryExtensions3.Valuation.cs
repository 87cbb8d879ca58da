/*
 * Extension methods on curves, shape groups and point sets that answer three questions: which
 * point a curve starts from (GetValue), how a compound object breaks into its leaf pieces (the
 * Expand and Flatten methods), and which unit direction lies at a given fraction or distance along
 * a curve (PriceAt, SolveYield, ValueAtFraction). Each public entry point casts its argument to
 * dynamic, so the runtime type picks the most specific private overload, and a base-type overload
 * catches the rest by logging the type name and returning null. Distance-based calls turn a length
 * into a fraction and pass it to ValueAtFraction. Composite curves and polylines are handled by
 * walking their flattened pieces. No state is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Resources;
using Geometry;
using App.Contracts3;
using Diagnostics;

namespace App.Geometry
{
    public static partial class GeometryExtensions3
    {
        public static Vector3 ToAmount(this Curve2 curve)
        {
            // The dynamic cast defers overload choice to run time, so the most specific Tangent2
            // for the curve's actual type is called.
            return Tangent2((dynamic)curve);
        }
        /// <summary>
        /// Fallback for types with no more specific overload: it logs the runtime type name and
        /// returns null, so callers of ToAmount must accept null.
        /// </summary>
        private static Vector3 Tangent2(this Curve2 curve)
        {
            Logger.Log(StringTable.CachedString993() + curve.GetType().Name + StringTable.Text166());
            return null;
        }

        public static Vector3D PresentValue(this CircularArc arc)
        {
                // The start point is the local X axis scaled by the radius and turned by
                // StartAngle about the local Z axis, then offset by Frame.Rotation.
                Vector3 start = arc.Frame.AxisX * arc.Radius;
                return arc.Frame.Rotation + GeometryExtensions2.RotateAroundAxis(start, arc.StartAngle, arc.Frame.AxisZ);
        }

        public static Vector3D AnnuityValue(this Circle circle)
        {
                // UnitX is the reference unless the axis lies within 1e-6 of parallel to it, where
                // the cross product would vanish. Example: Axis = UnitZ gives a dot of 0, so UnitX
                // is used, and Cross(Z, X) = Y.
                Vector3 reference = 1 - Math.Abs(Dot(circle.Axis, Vector3.UnitX)) > 1e-6 ? Vector3.UnitX : Vector3.UnitZ;
                Vector3 radial = GeometryExtensions2.Normalize(Cross(circle.Axis, reference)) * circle.Angle;
                // Normalizing radial again cancels its scaling by Angle, so the point lies |Angle|
                // from Origin along the perpendicular. With Axis = UnitZ the result is Origin +
                // Angle·Y.
                return circle.Origin + circle.Angle * GeometryExtensions2.Normalize(radial);
        }

        public static Vector3D PerpetuityValue(this Ellipse2 ellipse)
        {
                // Gives the end of the major axis: Center moved MajorRadius along the normalized
                // MajorAxis.
                return ellipse.Center + ellipse.MajorRadius * GeometryExtensions2.Normalize(ellipse.MajorAxis);
        }

        public static Vector3D StartValue(this LineSegment segment)
        {
                return segment.First;
        }

        public static Vector3D OptionValue(this ParametricCurve curve)
        {
            // A null curve returns null once ReportIfNull has reported it, and PointAtParameter is
            // never reached.
            if (curve.ReportIfNull(StringTable.Text010(), StringTable.CachedString910()))
                return null;
            return curve.PointAtParameter(0, true);
        }

        public static Vector3D FirstAvailableValue(this CompositeCurve composite)
        {
                // Pieces are tried in order, and the first one with a non-null start point wins.
                // Each piece goes back through GetValue, so nested composites recurse, and
                // unsupported pieces log and are skipped. An empty or all-unsupported composite
                // yields null.
                foreach (var Edge in composite.Curves)
                {
                    var point = Edge.GetValue();
                    if (point != null)
                        return point;
                }
                return null;
        }

        public static Vector3D FirstCashflow(this Polyline polyline)
        {
            var corners = polyline.Corners;
            // A polyline with no corners has no start point, so null is returned rather than
            // letting First() throw.
            if (corners.Count == 0)
                return null;
            return corners.First();
        }

        public static Vector3D GetValue(this Curve2 curve)
        {
            // Dispatches at run time to the StartPointOf overload that best matches the curve's
            // concrete type. Types with no overload of their own reach the Curve2 fallback, which
            // logs and returns null.
            return StartPointOf((dynamic)curve);
        }
        private static Vector3D LogUnsupportedValue(this Curve2 curve)
        {
            Logger.Log(StringTable.CachedString994() + curve.GetType().Name + StringTable.Text052());
            return null;
        }

        private static Vector3D StartPointOf(CircularArc arc)
        {
            return arc.PresentValue();
        }
        private static Vector3D StartPointOf(Circle circle)
        {
            return circle.AnnuityValue();
        }
        private static Vector3D StartPointOf(Ellipse2 ellipse)
        {
            return ellipse.PerpetuityValue();
        }
        private static Vector3D StartPointOf(LineSegment segment)
        {
            return segment.StartValue();
        }
        private static Vector3D StartPointOf(ParametricCurve curve)
        {
            return curve.OptionValue();
        }
        private static Vector3D StartPointOf(CompositeCurve composite)
        {
            return composite.FirstAvailableValue();
        }
        private static Vector3D StartPointOf(Polyline polyline)
        {
            return polyline.FirstCashflow();
        }
        private static Vector3D StartPointOf(Curve2 curve)
        {
            return curve.LogUnsupportedValue();
        }

        public static List<LineSegment> ToPeriods(this Polyline polyline)
        {
            var segments = new List<LineSegment>();
            var corners = polyline.Corners;
            // Pairs each corner with the one before it, so n corners give n − 1 segments. Example:
            // corners A, B, C give AB and BC. Zero or one corner gives an empty list.
            for (int index = 1; index < corners.Count; index++)
                segments.Add(new LineSegment { First = corners[index - 1], Second = corners[index] });
            return segments;
        }

        public static List<Curve2> FlattenInstruments(this CompositeCurve composite)
        {
            var result = new List<Curve2>();
            var curves = composite.Curves;
            // Each sub-curve is expanded through the dynamic dispatcher, so nested composites
            // flatten recursively and only leaf pieces reach the result.
            for (int index = 0; index < curves.Count; index++)
                result.AddRange(curves[index].ExpandInstrument());
            return result;
        }

        public static List<Element2> FlattenComponents(this NodeList list)
        {
            var result = new List<Element2>();
            var nodes = list.Nodes;
            // Works like FlattenInstruments, but over a NodeList's nodes through ExpandComponent.
            for (int index = 0; index < nodes.Count; index++)
                result.AddRange(nodes[index].ExpandComponent());
            return result;
        }

        public static List<PointIndexSet> BuildLattices(this PointIndexSet set)
        {
            var result = new List<PointIndexSet>();
            var ranges = set.Ranges;
            var positions = set.Positions;
            for (int index = 0; index < ranges.Count; index++)
            {
                // Each range becomes its own PointIndexSet, holding copies of just its points,
                // renumbered from 0. Example: a range with indices 5, 7, 9 becomes points [p5, p7,
                // p9] with indices 0, 1, 2.
                var range = new IndexRange { SourceIndex = 0, TargetIndex = 1, SourceOffset = 2 };
                var points = new List<Vector3D>();
                points.Add(positions[ranges[index].SourceIndex]);
                points.Add(positions[ranges[index].TargetIndex]);
                points.Add(positions[ranges[index].SourceOffset]);
                // Quad ranges also carry a fourth point, which becomes index 3, so the local range
                // still points into the new four-item list.
                if (ranges[index].IsQuad())
                {
                    points.Add(positions[ranges[index].TargetOffset]);
                    range.TargetOffset = 3;
                }
                result.Add(new PointIndexSet { Positions = points.ToList(), Ranges = new List<IndexRange> { range } });
            }
            return result;
        }

        public static List<Component> FlattenHoldings(this ShapeGroup group)
        {
            var result = new List<Component>();
            var members = group.Members;
            // Works like FlattenInstruments, but over a ShapeGroup's members through
            // ExpandHolding.
            for (int index = 0; index < members.Count; index++)
                result.AddRange(members[index].ExpandHolding());
            return result;
        }

        /// <summary>
        /// Mengembalikan IEnumerable dari Component
        /// </summary>
        public static IEnumerable<Component> ExpandHolding(this Component component)
        {
            // The dynamic call picks the Flatten overload for the runtime type. Its result is
            // converted at run time to the declared enumerable type, so any Flatten overload
            // reached here must return elements of that type.
            return Flatten((dynamic)component);
        }
        /// <summary>
        /// Mengembalikan IEnumerable dari Curve2
        /// </summary>
        public static IEnumerable<Curve2> ExpandInstrument(this Curve2 curve)
        {
            return Flatten((dynamic)curve);
        }
        /// <summary>
        /// Mengembalikan IEnumerable dari Element2
        /// </summary>
        public static IEnumerable<Element2> ExpandComponent(this Element2 element)
        {
            return Flatten((dynamic)element);
        }

        /// <summary>
        /// Mengembalikan IEnumerable berisi hanya itu sendiri
        /// </summary>
        private static IEnumerable<Component> SingleHolding(this Component component)
        {
            // Leaf case: the item wraps itself in a one-element list, which ends the recursion of
            // the flattening methods.
            return new List<Component> { component };
        }
        /// <summary>
        /// Mengembalikan IEnumerable berisi hanya itu sendiri
        /// </summary>
        private static IEnumerable<Curve2> SingleInstrument(this Curve2 curve)
        {
            return new List<Curve2> { curve };
        }
        /// <summary>
        /// Mengembalikan IEnumerable berisi hanya itu sendiri
        /// </summary>
        private static IEnumerable<Element2> SingleComponent(this Element2 element)
        {
            return new List<Element2> { element };
        }

        /// <summary>
        /// Container overloads: each delegates to its flattening method, which calls Expand again
        /// on every child, so the two sets of methods recurse into each other until they reach
        /// leaves.
        /// </summary>
        private static List<LineSegment> Flatten(Polyline polyline)
        {
            return polyline.ToPeriods();
        }
        private static List<Curve2> Flatten(CompositeCurve composite)
        {
            return composite.FlattenInstruments();
        }
        private static List<Element2> Flatten(NodeList list)
        {
            return list.FlattenComponents();
        }
        private static List<PointIndexSet> Flatten(PointIndexSet set)
        {
            return set.BuildLattices();
        }
        private static List<Component> Flatten(ShapeGroup group)
        {
            return group.FlattenHoldings();
        }
        /// <summary>
        /// Base-type overloads catch any runtime type without a container overload and return it as
        /// a single leaf.
        /// </summary>
        private static IEnumerable<Component> Flatten(Component component)
        {
            return component.SingleHolding();
        }
        private static IEnumerable<Curve2> Flatten(Curve2 curve)
        {
            return curve.SingleInstrument();
        }
        private static IEnumerable<Element2> Flatten(Element2 element)
        {
            return element.SingleComponent();
        }

        public static Vector3 SumAmounts(this IEnumerable<Vector3> vectors)
        {
            // An empty sequence returns the freshly constructed Vector3 unchanged.
            var sum = new Vector3();
            foreach (var vector in vectors)
            {
                sum += vector;
            }
            return sum;
        }

        public static Vector3 SolveYield(this CircularArc arc, double length, double tolerance = 1e-6)
        {
            // Converts an absolute distance into a fraction of the whole length. Example: arc
            // length 10 and length 2.5 give fraction 0.25.
            var fraction = length / arc.ArcLength();
            return arc.ValueAtFraction(fraction, tolerance);
        }

        public static Vector3 SolveYield(this Circle circle, double length, double tolerance = 1e-6)
        {
            var fraction = length / circle.Circumference();
            return circle.ValueAtFraction(fraction, tolerance);
        }

        public static Vector3 SolveYield(this LineSegment segment, double length, double tolerance = 1e-6)
        {
            var fraction = length / segment.SegmentLength();
            return segment.ValueAtFraction(fraction, tolerance);
        }

        public static Vector3 SolveYield(this CompositeCurve composite, double length, double tolerance = 1e-6)
        {
            var fraction = length / composite.TotalLength();
            return composite.ValueAtFraction(fraction, tolerance);
        }

        public static Vector3 SolveYield(this Polyline polyline, double length, double tolerance = 1e-6)
        {
            var fraction = length / polyline.PathLength();
            return polyline.ValueAtFraction(fraction, tolerance);
        }
        public static Vector3 PriceAt(this Curve2 curve, double length, double tolerance = 1e-6)
        {
            // Chooses the SolveYield overload by runtime type. Types without their own overload
            // reach the Curve2 version below, which logs the type name and returns null.
            return SolveYield((dynamic)curve, length, tolerance);
        }
        private static Vector3 SolveYield(this Curve2 curve, double length, double tolerance = 1e-6)
        {
            Logger.Log(StringTable.CachedString995() + curve.GetType().Name + StringTable.Text166());
            return null;
        }
        public static Vector3 ValueAtFraction(this CircularArc arc, double fraction, double tolerance = 1e-6)
        {
            if (arc.ReportIfNull(StringTable.Text010(), StringTable.CachedString996()))
                return null;

            // Turns the absolute tolerance into fraction units. Example: length 100 with tolerance
            // 1e-6 gives margin 1e-8, so 1.000000005 passes and 1.00000002 returns null. Values
            // inside the margin are passed on unclamped.
            var margin = tolerance / arc.ArcLength();
            if (fraction > 1 + margin || fraction < 0 - margin) return null;

            // Rotates the frame's Y axis by the angle interpolated between StartAngle and
            // EndAngle. The result is perpendicular to the radius at that angle.
            return GeometryExtensions2.RotateAroundAxis(arc.Frame.AxisY, arc.StartAngle + (arc.EndAngle - arc.StartAngle) * fraction, arc.Frame.AxisZ);
        }

        public static Vector3 ValueAtFraction(this Circle circle, double fraction, double tolerance = 1e-6)
        {
            if (circle.ReportIfNull(StringTable.Text010(), StringTable.CachedString996()))
                return null;

            double margin = tolerance / circle.Circumference();
            if (fraction > 1 + margin || fraction < 0 - margin) return null;

            var axis = circle.Axis;
            // Uses the same reference choice as AnnuityValue, to get a vector perpendicular to the
            // axis that is never degenerate.
            var reference = 1 - Math.Abs(Dot(axis, Vector3.UnitX)) > 1e-6 ? Vector3.UnitX : Vector3.UnitZ;
            var side = GeometryExtensions2.Normalize(Cross(axis, reference));

            // Example: Axis = UnitZ gives side = Y and Cross(Z, Y) = −X, so fraction 0 returns −X,
            // and larger fractions rotate it about the axis by fraction·2π.
            return GeometryExtensions2.RotateAroundAxis(Cross(axis, side), fraction * 2 * Math.PI, axis);
        }

        public static Vector3 ValueAtFraction(this Ellipse2 ellipse, double fraction, double tolerance = 1e-6)
        {
            if (ellipse.ReportIfNull(StringTable.Text010(), StringTable.CachedString996()))
                return null;
            // Unlike the other overloads, out-of-range fractions are clamped to [0, 1] rather than
            // rejected. So 1.5 behaves like 1, whose angle of 2π equals fraction 0.
            if (fraction < 0) fraction = 0;
            else if (fraction > 1) fraction = 1;

            var angle = fraction * 2 * Math.PI;
            // When the radii have opposite signs, both terms are flipped, which reverses the
            // returned direction.
            var sign = ellipse.MajorRadius * ellipse.MinorRadius < 0 ? -1.0 : 1.0;
            // With positive radii, fraction 0 gives the normalized MinorAxis direction, because
            // the sine term is zero.
            return GeometryExtensions2.Normalize(ellipse.MinorAxis * (sign * Math.Cos(angle) * ellipse.MinorRadius) - ellipse.MajorAxis * (sign * Math.Sin(angle) * ellipse.MajorRadius));
        }

        public static Vector3 ValueAtFraction(this LineSegment segment, double fraction, double tolerance = 1e-6)
        {
            if (segment.ReportIfNull(StringTable.Text010(), StringTable.CachedString996()))
                return null;

            double margin = tolerance / segment.SegmentLength();
            if (fraction > 1 + margin || fraction < 0 - margin) return null;

            // Any fraction in range gives the same unit direction, since a segment's direction
            // does not change along it.
            return segment.UnitEdgeVector(1e-6);
        }

        public static Vector3 ValueAtFraction(this ParametricCurve curve, double fraction, double tolerance = 1e-6)
        {
            if (curve.ReportIfNull(StringTable.Text010(), StringTable.CachedString996()))
                return null;

            // The fraction is used directly as the curve parameter, with no range check. Entry [1]
            // of the table is the first derivative, normalized here.
            return GeometryExtensions2.Normalize(curve.EvaluateDerivatives(1, fraction, true)[1]);
        }

        public static Vector3 ValueAtFraction(this CompositeCurve composite, double fraction, double tolerance = 1e-6)
        {
            if (composite.ReportIfNull(StringTable.Text010(), StringTable.CachedString996()))
                return null;

            double totalLength = composite.TotalLength(), margin = tolerance / totalLength;
            if (fraction > 1 + margin || fraction < 0 - margin) return null;

            // Distance is used up piece by piece. Example: pieces of length 3 and 5 with fraction
            // 0.5 give 4; the first piece (3 < 4) leaves 1, and the second gets local fraction 1/5
            // = 0.2.
            double remaining = fraction * totalLength;
            foreach (var Edge in composite.FlattenInstruments())
            {
                double edgeLength = Edge.LengthDynamic();
                if (edgeLength >= remaining)
                    return Edge.ValueAtFractionDynamic(remaining / edgeLength, 1e-6);
                remaining -= edgeLength;
            }
            // Reached when rounding or an in-margin fraction above 1 uses up every piece; the
            // composite's own direction is returned instead.
            return composite.TangentDynamic();
        }

        public static Vector3 ValueAtFraction(this Polyline polyline, double fraction, double tolerance = 1e-6)
        {
            if (polyline.ReportIfNull(StringTable.Text010(), StringTable.CachedString996()))
                return null;

            double totalLength = polyline.PathLength(), margin = tolerance / totalLength;
            if (fraction > 1 + margin || fraction < 0 - margin) return null;

            // Running totals find the segment containing the target. Example: lengths 3 and 5 with
            // fraction 0.5 give a target of 4, which lands in the second segment. A target exactly
            // at 3 still picks the first segment.
            double target = fraction * totalLength;
            double covered = 0;
            foreach (var segment in polyline.ToPeriods())
            {
                covered += segment.SegmentLength();
                if (target <= covered)
                    return segment.UnitEdgeVector(1e-6);
            }
            // Reached only when the target lies past the last running total, for example a
            // fraction slightly above 1 inside the margin.
            return polyline.TangentDynamic();
        }

        public static PairHolder<Vector3, Vector3> ValueRangeAtFraction(this SampleSet samples, double u, double v, double tolerance = 1e-6)
        {
            if (samples.ReportIfNull(StringTable.Text010(), StringTable.CachedString996()))
                return null;

            // Takes the first-order derivatives at (u, v). Entries [1][0] and [0][1] are the
            // single steps in the first and second parameter, normalized into First and Second.
            List<List<Vector3>> derivatives = samples.EvaluateSurfaceDerivatives(1, u, v, true);
            return new PairHolder<Vector3, Vector3>
            {
                First = GeometryExtensions2.Normalize(derivatives[1][0]),
                Second = GeometryExtensions2.Normalize(derivatives[0][1])
            };
        }
    }
}

/*
 * Turns geometry and constraint objects into flat arrays of doubles by reducing each shape to a
 * few sample points, each passed to TracePointElement with a numeric offset and a path name built
 * by JoinPath. TraceElement dispatches on runtime type, and most flatteners return null when the
 * QueryConfig's EntityTypes lists their exact type. The shape-specific ones then raise the offset
 * by a fixed amount before tracing or recursing, so a point's values depend on the chain of kinds
 * it was reached through. Callers turn a null child result into an empty array, so an excluded
 * part drops out of its parent's output.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using Geometry;
using Resources;

namespace App.Geometry
{
    public static partial class GeometryExtensions3
    {
        /// <summary>
        /// Returns null for a null curve or when Curve2 is excluded; otherwise the result is built
        /// from the curve's expanded segments, or from the curve itself when it expands to none.
        /// </summary>
        private static double[] FlattenSeries(this Curve2 curve, double offset, QueryConfig comparisonConfig = null, string fullName = null)
        {
            if (curve == null)
                return null;
            if (comparisonConfig?.EntityTypes?.Any((Type type) => type == typeof(Curve2)) == true)
                return null;
            var segments = ExpandInstrument(curve).ToList();
            // With no segments, a Polyline is traced as its point list, and any other curve is
            // treated as one segment; that segment must be an arc or line, or FlattenSegment
            // throws.
            if (!segments.Any())
                if (curve is Polyline)
                    return TracePointElements((IEnumerable<Vector3D>)AsPointList(curve), offset, comparisonConfig, JoinPath(fullName, ""));
                else
                    return FlattenSegment(curve, offset, false, comparisonConfig, fullName);
            var values = new List<double>();
            // Every segment but the last skips its end point, which is assumed to repeat the next
            // segment's start. With 3 segments, indices 0 and 1 skip their end points and index 2
            // keeps it. With 1 segment this loop does nothing.
            for (int i = 0; i < segments.Count - 1; i++)
                values.AddRange(FlattenSegment(segments[i], offset, true, comparisonConfig, JoinPath(fullName, string.Format("[{0}]", i))) ?? new double[0]);
            values.AddRange(FlattenSegment(segments.Last(), offset, false, comparisonConfig, JoinPath(fullName, string.Format(StringTable.CachedString906(), segments.Count - 1))) ?? new double[0]);
            return values.ToArray();
        }

        /// <summary>
        /// Throws NotSupportedException for any type other than CircularArc or LineSegment,
        /// including null.
        /// </summary>
        private static double[] FlattenSegment(Curve2 segment, double offset, bool skipEndPoint, QueryConfig comparisonConfig, string fullName)
        {
            if (segment is CircularArc arc)
                return FlattenPairs(arc, offset, skipEndPoint, comparisonConfig, fullName);
            if (segment is LineSegment line)
                return FlattenBlocks(line, offset, comparisonConfig, skipEndPoint, fullName);
            throw new NotSupportedException("Unsupported segment type: " + segment?.GetType().Name);
        }

        private static double[] FlattenPairs(this CircularArc arc, double offset, bool skipEndPoint = false, QueryConfig comparisonConfig = null, string fullName = null)
        {
            if (comparisonConfig?.EntityTypes?.Any((Type type) => type == typeof(CircularArc)) == true)
                return null;
            // An arc traced at offset 0 passes 3000 to each TracePointElement call.
            offset += 3000;
            // Emits the PresentValue point and the point at parameter 0.5, then optionally the end
            // point. That gives two or three traced points.
            var values = (TracePointElement(PresentValue(arc), offset, comparisonConfig, JoinPath(fullName, StringTable.CachedString907())) ?? new double[0]).Concat(TracePointElement(PointAt(arc, 0.5), offset, comparisonConfig, JoinPath(fullName, StringTable.CachedString908())) ?? new double[0]);
            if (!skipEndPoint)
                values = values.Concat(TracePointElement(EndPoint(arc), offset, comparisonConfig, JoinPath(fullName, StringTable.CachedString909())) ?? new double[0]);
            return values.ToArray();
        }

        private static double[] FlattenRanges(this Circle circle, double offset, QueryConfig comparisonConfig, string fullName = null)
        {
            if (comparisonConfig?.EntityTypes?.Any((Type type) => type == typeof(Circle)) == true)
                return null;
            // Three points are traced at offset + 4000: the AnnuityValue point and the points at
            // parameters 0.33 and 0.66.
            offset += 4000;
            var values = (TracePointElement(AnnuityValue(circle), offset, comparisonConfig, JoinPath(fullName, StringTable.CachedString910())) ?? new double[0]).Concat((TracePointElement(PointAt(circle, 0.33), offset, comparisonConfig, JoinPath(fullName, StringTable.CachedString911())) ?? new double[0]).Concat(TracePointElement(PointAt(circle, 0.66), offset, comparisonConfig, JoinPath(fullName, StringTable.CachedString912())) ?? new double[0]));
            return values.ToArray();
        }

        private static double[] FlattenBands(this Ellipse2 ellipse, double offset, QueryConfig comparisonConfig, string fullName = null)
        {
            if (comparisonConfig?.EntityTypes?.Any((Type type) => type == typeof(Ellipse2)) == true)
                return null;
            // Same three-point pattern as the circle, using PerpetuityValue and offset + 5000. It
            // also reuses the circle's three path names.
            offset += 5000;
            var values = (TracePointElement(PerpetuityValue(ellipse), offset, comparisonConfig, JoinPath(fullName, StringTable.CachedString910())) ?? new double[0]).Concat((TracePointElement(PointAt(ellipse, 0.33), offset, comparisonConfig, JoinPath(fullName, StringTable.CachedString911())) ?? new double[0]).Concat(TracePointElement(PointAt(ellipse, 0.66), offset, comparisonConfig, JoinPath(fullName, StringTable.CachedString912())) ?? new double[0]));
            return values.ToArray();
        }

        private static double[] FlattenBlocks(this LineSegment line, double offset, QueryConfig comparisonConfig, bool skipEndPoint = false, string fullName = null)
        {
            if (comparisonConfig?.EntityTypes?.Any((Type type) => type == typeof(LineSegment)) == true)
                return null;
            offset += 2000;
            // When skipping, only the start point is traced, so consecutive line segments in a
            // series do not repeat shared points.
            if (skipEndPoint)
                return TracePointElement(StartValue(line), offset, comparisonConfig, JoinPath(fullName, StringTable.CachedString910())) ?? new double[0];
            else
                return (TracePointElement(StartValue(line), offset, comparisonConfig, JoinPath(fullName, StringTable.CachedString910())) ?? new double[0]).Concat(TracePointElement(EndPoint(line), offset, comparisonConfig, JoinPath(fullName, StringTable.CachedString909())) ?? new double[0]).ToArray();
        }

        private static double[] FlattenIndexed(this ParametricCurve curve, double offset, QueryConfig comparisonConfig, string fullName = null)
        {
            if (comparisonConfig?.EntityTypes?.Any((Type type) => type == typeof(ParametricCurve)) == true)
                return null;
            // The sign of the span count is dropped, so -1 and 1 behave alike.
            var span = Math.Abs(GetSpanCount(curve));
            // A span of 1 rebuilds the curve as a point chain and flattens that as a series. That
            // path skips the 6000 added below.
            if (span == 1)
                return FlattenSeries((Curve2)GeometryFactory.CreatePointChain(curve.Points), offset, comparisonConfig, JoinPath(fullName, StringTable.CachedString913()));
            offset += 6000;
            var values = new List<double>();
            var pointCount = curve.Points.Count();
            for (int i = 0; i < pointCount; i++)
            {
                double parameterSum = 0;
                // The sum covers Parameters from index i, up to span entries, and is computed only
                // when i is before the last parameter and span is below Count - 1. Otherwise it
                // stays 0. Example: Parameters [0,0,1,2,3], span 2, i = 1 sums entries 1 and 2,
                // giving 1.
                if (i < curve.Parameters.Count - 1 && span < curve.Parameters.Count - 1)
                    parameterSum = curve.Parameters.GetRange(global::System.Math.Min(i, curve.Parameters.Count), global::System.Math.Min(curve.Parameters.Count - 1 - i, span)).Sum();
                // The per-point offset adds that sum and the point's weight, or 0 when Weights is
                // shorter than Points. With sum 1, weight 1 and incoming offset 0, the value is
                // 6002.
                var pointValues = TracePointElement(curve.Points[i], parameterSum + curve.Weights.ElementAtOrDefault(i) + offset, comparisonConfig, JoinPath(fullName, string.Format(StringTable.CachedString914(), StringTable.CachedString913(), i)));
                values.AddRange(pointValues ?? new double[0]);
            }
            return values.ToArray();
        }

        /// <summary>
        /// Applies only the Element2 exclusion; everything else is decided by TraceElement's
        /// dispatch.
        /// </summary>
        private static double[] FlattenConverted(this Element2 element, double offset, QueryConfig comparisonConfig, string fullName = null)
        {
            if (comparisonConfig?.EntityTypes?.Any((Type type) => type == typeof(Element2)) == true)
                return null;
            return TraceElement(element, offset, comparisonConfig, fullName);
        }

        /// <summary>
        /// The first matching type wins, so an item that is both a Circle and a Curve2 goes to
        /// FlattenRanges, not FlattenSeries. Unmatched items fall through to TraceUnsupported.
        /// </summary>
        private static double[] TraceElement(object item, double offset, QueryConfig comparisonConfig, string fullName)
        {
            if (item is ConstraintGroup group)
                return FlattenChildren(group, offset, comparisonConfig, fullName);
            if (item is ConstraintSample sample)
                return FlattenPaired(sample, offset, comparisonConfig, fullName);
            if (item is ConstraintList list)
                return FlattenSelected(list, offset, comparisonConfig, fullName);
            if (item is Circle circle)
                return FlattenRanges(circle, offset, comparisonConfig, fullName);
            if (item is Ellipse2 ellipse)
                return FlattenBands(ellipse, offset, comparisonConfig, fullName);
            if (item is ParametricCurve parametricCurve)
                return FlattenIndexed(parametricCurve, offset, comparisonConfig, fullName);
            if (item is Curve2 curve)
                return FlattenSeries(curve, offset, comparisonConfig, fullName);
            return TraceUnsupported(item, offset, comparisonConfig, fullName);
        }

        private static double[] FlattenChildren(this ConstraintGroup group, double offset, QueryConfig comparisonConfig, string fullName = null)
        {
            // Offset, config and name are stored on a state object so its GenerateSamples method
            // group can read them for every child.
            ExpansionState state = new ExpansionState();
            state.Step = offset;
            state.Grid = comparisonConfig;
            state.Format = fullName;
            if (state.Grid?.EntityTypes?.Any((Type type) => type == typeof(ConstraintGroup)) == true)
                return null;
            // The 7000 is added to state.Step before the parent and children are flattened, so
            // both see the raised offset.
            state.Step += 7000;
            // Output is the parent curve's series followed by each child's samples, in Children
            // order. ToArray enumerates immediately while the state still holds these values.
            return (FlattenSeries(group.Parent, state.Step, state.Grid, JoinPath(state.Format, StringTable.CachedString915())) ?? new double[0]).Concat(group.Children.SelectMany(state.GenerateSamples)).ToArray();
        }

        private static double[] FlattenPaired(this ConstraintSample sample, double offset, QueryConfig comparisonConfig, string fullName = null)
        {
            if (comparisonConfig?.EntityTypes?.Any((Type type) => type == typeof(ConstraintSample)) == true)
                return null;
            offset += 9000;
            // The constraint is flattened twice, first translated by Bias and then as given, under
            // the same offset and path name.
            return (FlattenSeries(GeometryExtensions2.TranslatePrimitive(sample.Constraint, sample.Bias), offset, comparisonConfig, JoinPath(fullName, StringTable.CachedString916())) ?? new double[0]).Concat(FlattenSeries(sample.Constraint, offset, comparisonConfig, JoinPath(fullName, StringTable.CachedString916())) ?? new double[0]).ToArray();
        }

        private static double[] FlattenSelected(this ConstraintList list, double offset, QueryConfig comparisonConfig, string fullName = null)
        {
            SampleGeneratorB state = new SampleGeneratorB();
            state.Step = offset;
            state.Grid = comparisonConfig;
            state.Format = fullName;
            if (state.Grid?.EntityTypes?.Any((Type type) => type == typeof(ConstraintList)) == true)
                return null;
            state.Step += 10000;
            // Each constraint is expanded through GenerateSamplesB with the raised Step, and
            // results are concatenated in list order.
            return list.Constraints.SelectMany(state.GenerateSamplesB).ToArray();
        }
    }
}

/*
 * Turns geometry objects into flat arrays of doubles by projecting their points with ProjectPoint
 * or integrating their curves with Integrate, each at an offset raised by a fixed amount per
 * geometry kind, under a key that AppendKey extends per part. Every method first returns null when
 * the options' Types contain IgnoredType, and turns a null sub-result into an empty array so the
 * concatenation goes on. Compound shapes reuse the others: Surface2 passes its edges to
 * CollectSingleSeries, and Blend passes its surfaces to CollectTypedSeries. Parts are emitted in a
 * fixed order, so the position of each value in the result depends on that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Core;
using Contouring.Text;
using Geometry.Model;

namespace Geometry
{
	public static partial class GeometryExtensions3
	{

        /// <summary>
        /// Samples the arc at three places: its start point, then PointAt with 0.33 and with 0.66.
        /// The values are concatenated in that order, each part under its own key suffix.
        /// </summary>
        private static double[] CollectScaledSeries(this Arc arc, double offset, QueryOptions options, string key = null)
        {
            if (options?.Types?.Any(type => type == IgnoredType) == true) return null;
            // The offset is a value parameter, so this shift and every similar one below stays
            // local and the caller's number is unchanged.
            offset += 5000;
            return (GetStartPoint(arc).ProjectPoint(offset, options, AppendKey(key, StringTable.StringAt859())) ?? new double[] { })
                .Concat(PointAt(arc, 0.33).ProjectPoint(offset, options, AppendKey(key, StringTable.StringAt860())) ?? new double[] { })
                .Concat(PointAt(arc, 0.66).ProjectPoint(offset, options, AppendKey(key, StringTable.StringAt861())) ?? new double[] { }).ToArray();
        }

        private static double[] CollectFlaggedSeries(this Segment segment, double offset, QueryOptions options, bool startOnly = false, string key = null)
        {
            if (options?.Types?.Any(type => type == IgnoredType) == true) return null;

            offset += 2000;
            // With startOnly set, only the start point is projected and the end-point part is left
            // out.
            if (startOnly) return GetStartPoint(segment).ProjectPoint(offset, options, AppendKey(key, StringTable.StringAt859())) ?? new double[] { };
            return (GetStartPoint(segment).ProjectPoint(offset, options, AppendKey(key, StringTable.StringAt859())) ?? new double[] { })
              .Concat(ComputeEndpoint(segment).ProjectPoint(offset, options, AppendKey(key, StringTable.StringAt858())) ?? new double[] { }).ToArray();
        }

        private static double[] CollectGroupedSeries(this NurbsCurve curve, double offset, QueryOptions options, string key = null)
        {
            if (options?.Types?.Any(type => type == IgnoredType) == true) return null;

            // A single-span curve is handled as a polyline through its control points. That path
            // returns before the 6000 shift, so it integrates at the caller's offset.
            int spans = Math.Abs(GetSpanCount(curve));
            if (spans == 1) return CurveFactory.CreatePolyline(curve.ControlPoints).Integrate(offset, options, AppendKey(key, StringTable.StringAt862()));

            offset += 6000;

            var values = new List<double>();
            int count = curve.ControlPoints.Count();

            for (int i = 0; i < count; i++)
            {
                double knotSum = 0;
                // knotSum adds up to `spans` knots starting at index i, clipped so the range stays
                // inside the list. Example: with 8 knots and spans 3, i = 6 sums knot 6 alone, and
                // i = 7 fails the guard and gives 0. When spans is not below Count - 1, every
                // knotSum is 0.
                if (i < curve.Knots.Count - 1 && spans < curve.Knots.Count - 1)
                    knotSum = curve.Knots.GetRange(Math.Min(i, curve.Knots.Count), Math.Min(curve.Knots.Count - 1 - i, spans)).Sum();

                // ElementAtOrDefault yields 0 for control points that have no matching weight.
                // Each point's key carries its index through the format string.
                double[] pointValues = curve.ControlPoints[i].ProjectPoint(
                    knotSum + curve.Weights.ElementAtOrDefault(i) + offset, options, AppendKey(key, string.Format(StringTable.StringAt863(), StringTable.StringAt862(), i)));
                values.AddRange(pointValues ?? new double[] { });
            }
            return values.ToArray();
        }

        private static double[] CollectTypedSeries(this Surface surface, double offset, QueryOptions options, string key = null)
        {
            if (options?.Types?.Any(type => type == IgnoredType) == true) return null;

            // Adds no shift of its own and hands the surface unchanged to ProjectObject.
            return ProjectObject(surface, offset, options, key);
        }

        private static double[] CollectOffsetSeries(this Group group, double offset, QueryOptions options, string key = null)
        {
            if (options?.Types?.Any(type => type == IgnoredType) == true) return null;

            offset += 7000;
            // The outline's values come first, followed by each hole's values in the order of
            // Holes.
            return (group.Outline.Integrate(offset, options, AppendKey(key, StringTable.StringAt864())) ?? new double[] { })
                 .Concat(group.Holes.SelectMany((curve, index) => curve.Integrate(offset, options, AppendKey(key, StringTable.StringAt866())) ?? new double[] { }))
                 .ToArray();
        }

        private static double[] CollectPairedSeries(this OffsetCurve offsetCurve, double offset, QueryOptions options, string key = null)
        {
            if (options?.Types?.Any(type => type == IgnoredType) == true) return null;
            offset += 9000;
            // Integrates the base curve translated by the curve's Offset, then the untranslated
            // base curve. Both use the same shifted offset.
            return (CurveExtensions2.TranslateDynamic(offsetCurve.BaseCurve, offsetCurve.Offset).Integrate(offset, options, AppendKey(key, StringTable.StringAt865())) ?? new double[] { })
                .Concat(offsetCurve.BaseCurve.Integrate(offset, options, AppendKey(key, StringTable.StringAt865())) ?? new double[] { }).ToArray();
        }

        private static double[] CollectFlatSeries(this Composite composite, double offset, QueryOptions options, string key = null)
        {
            if (options?.Types?.Any(type => type == IgnoredType) == true) return null;
            offset += 10000;
            // Each curve gets the incoming key unchanged, so no part-specific suffix is added
            // here.
            return composite.Curves.SelectMany((curve, index) => curve.Integrate(offset, options, key) ?? new double[] { }).ToArray();
        }

        private static double[] CollectGridSeries(this Surface2 surface, double offset, QueryOptions options, string key = null)
        {
            if (options?.Types?.Any(type => type == IgnoredType) == true) return null;
            offset += 11000;

            var counts = ControlPointCounts(surface);
            var knotsU = surface.KnotsU.ToList();
            var knotsV = surface.KnotsV.ToList();
            var values = new List<double>();

            // Control points are stored row by row, so k = i * counts[1] + j. For example, with
            // counts [3, 4], i = 1 and j = 2 give k = 6. GetRange throws unless each knot list
            // holds DegreeU or DegreeV entries past the last row or column index.
            for (var i = 0; i < counts[0]; i++)
            {
                var sumU = knotsU.GetRange(i, surface.DegreeU).Sum();
                for (var j = 0; j < counts[1]; j++)
                {
                    var k = i * counts[1] + j;
                    var sumV = knotsV.GetRange(j, surface.DegreeV).Sum();
                    var pointValues = surface.ControlPoints[k]
                        .ProjectPoint(sumU + sumV + surface.Weights[k] + offset, options, AppendKey(key, string.Format(StringTable.StringAt863(), StringTable.StringAt862(), k)));
                    values.AddRange(pointValues ?? new double[] { });
                }
            }
            // Edge values follow the control-point values, outer edges before inner ones.
            // CollectSingleSeries adds its own 12000 on top of this method's 11000. It cannot
            // return null here, because it repeats the ignore check that already passed above.
            return values
                  .Concat(surface.OuterEdges.SelectMany((edge, index) => edge.CollectSingleSeries(offset, options, key)))
                  .Concat(surface.InnerEdges.SelectMany((edge, index) => edge.CollectSingleSeries(offset, options, key))).ToArray();
        }

        private static double[] CollectTailSeries(this Extrusion extrusion, double offset, QueryOptions options, string key = null)
        {
            if (options?.Types?.Any(type => type == IgnoredType) == true) return null;

            offset += 8000;
            // The extrusion depth is added to the offset for the profile. A two-sided extrusion
            // also appends the reversed profile at the same offset, under a second suffix.
            var values = extrusion.Profile.Integrate(offset + extrusion.Depth, options, AppendKey(key, StringTable.StringAt866())) ?? new double[] { };
            if (extrusion.IsTwoSided) values = values.Concat(Reversed(extrusion.Profile).Integrate(offset + extrusion.Depth, options, AppendKey(key, StringTable.StringAt867())) ?? new double[] { }).ToArray();
            return values;
        }

        private static double[] CollectIndexedSeries(this Blend blend, double offset, QueryOptions options, string key = null)
        {
            if (options?.Types?.Any(type => type == IgnoredType) == true) return null;

            // Adds no shift of its own, and each surface's series is appended in list order under
            // the unchanged key.
            return blend.Surfaces.SelectMany((surface, index) => surface.CollectTypedSeries(offset, options, key)).ToArray();
        }

        private static double[] CollectSingleSeries(this Edge edge, double offset, QueryOptions options, string key = null)
        {
            if (options?.Types?.Any(type => type == IgnoredType) == true) return null;

            offset += 12000;

            // The edge's curve is integrated under the edge's own key suffix.
            return (edge.Curve.Integrate(offset, options, AppendKey(key, StringTable.StringAt868())) ?? new double[] { }).ToArray();
        }

        private static double[] CollectCountedSeries(this Mesh2 mesh, double offset, QueryOptions options, string key = null)
        {
            if (options?.Types?.Any(type => type == IgnoredType) == true) return null;

            offset += 13000;

            // Maps each node index to the sum of the indices of the faces that use it. A node in
            // faces 0, 2 and 3 gets 5. A node used only by face 0 gets 0, the same as an unused
            // node.
            var nodeOffsets = new Dictionary<int, int>();
            var values = new List<double>();

            // When the face type is requested, the face pass is skipped and every vertex is
            // projected at the plain shifted offset.
            if (options?.Types?.Any(type => type == BIM.FaceType) != true)
                for (var i = 0; i < mesh.Faces.Count; i++)
                {
                    // When the index type is requested, each face's node indices are emitted as
                    // doubles ahead of all vertex values.
                    if (options?.Types?.Any(type => type == GetIndexType()) == true)
                        values.AddRange(GetNodeIndices(mesh.Faces[i]).Select(index => (double)index));


                    foreach (var j in GetNodeIndices(mesh.Faces[i]))
                        if (nodeOffsets.ContainsKey(j))
                            nodeOffsets[j] += i;
                        else nodeOffsets[j] = i;
                }


            // Each vertex is shifted by its face-index sum, or by 0 when no face refers to it.
            for (var i = 0; i < mesh.Vertices.Count; i++)
                values.AddRange(
                    mesh.Vertices[i].ProjectPoint((!nodeOffsets.TryGetValue(i, out var nodeOffset) ? 0 : nodeOffset) + offset, options, AppendKey(key, string.Format(StringTable.StringAt863(), StringTable.StringAt869(), i))) ??
                    new double[] { });
            return values.ToArray();
        }

        private static double[] CollectInvertedSeries(this MeshSource mesh, double offset, QueryOptions options, string key = null)
        {
            if (options?.Types?.Any(type => type == IgnoredType) == true) return null;

            // Same steps as the Mesh2 version, with a 14000 shift in place of 13000.
            offset += 14000;

            var nodeOffsets = new Dictionary<int, int>();
            var values = new List<double>();

            if (options?.Types?.Any(type => type == BIM.FaceType) != true)
                for (var i = 0; i < mesh.Faces.Count; i++)
                {
                    if (options?.Types?.Any(type => type == GetIndexType()) == true)
                        values.AddRange(GetNodeIndices(mesh.Faces[i]).Select(index => (double)index));


                    foreach (var j in GetNodeIndices(mesh.Faces[i]))
                        if (nodeOffsets.ContainsKey(j))
                            nodeOffsets[j] += i;
                        else nodeOffsets[j] = i;
                }


            for (var i = 0; i < mesh.Vertices.Count; i++)
                values.AddRange(
                    mesh.Vertices[i].ProjectPoint((!nodeOffsets.TryGetValue(i, out var nodeOffset) ? 0 : nodeOffset) + offset, options, AppendKey(key, string.Format(StringTable.StringAt863(), StringTable.StringAt869(), i))) ??
                    new double[] { });
            return values.ToArray();
        }

        private static double[] CollectNestedSeries(this IEnumerable<Point2> points, double offset, QueryOptions options, string key = null)
        {
            if (options?.Types?.Any(type => type == IgnoredType) == true) return null;

            // Points are projected at the given offset with the incoming key unchanged, and a null
            // result counts as empty.
            return points.SelectMany((point, index) => point.ProjectPoint(offset, options, key) ?? new double[] { }).ToArray();
        }

        private static double[] CollectNodeSeries(this Face3 face, double offset, QueryOptions options, string key = null)
        {
            if (options?.Types?.Any(type => type == IgnoredType) == true) return null;

            // Each item is passed to ProjectObject with its position in Items as the offset value,
            // and the results are joined in item order.
            return face.Items.SelectMany((shape, index) => ProjectObject(shape, index, options, key)).ToArray();
        }
    }
}

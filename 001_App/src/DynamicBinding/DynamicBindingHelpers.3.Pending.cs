using System;
using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using App.Contracts3;
using App.Models3;
using App.Quoting;
using App.Ranges;
using Diagnostics;
using Drawing;
using Geometry;
using Geometry.Sections;
using Records4;
using Resources;
using Placement = Drawing.Placement;
namespace Geometry4
{
    public static partial class DynamicBindingHelpers
    {

        public static List<Contact> GetLinkedPoints(this Track track)
        {
            return Validate(track, StringTable.LinkedPointsSource(), StringTable.Text010())
                ? null
                : GeometryExtensions3.ExpandInstrument(track.Origin20).ToList();
        }

        /// <summary>
        /// Builds the result diagrams of all records whose value matches the given spans.
        /// </summary>
        public static List<Curve2> BuildIsochrones(this List<DataRecord> records, List<SpanRecord> spans, Type valueType, double scale = 1d, object filter = null, bool showFx = true, bool showFy = true, bool showFz = true, bool showMx = true, bool showMy = true, bool showMz = true)
        {
            // Type problems return an empty list, not null, so callers can always append the
            // result.
            if (valueType == null)
            {
                Logger.Error(StringTable.MissingTypeMessage());
                return new List<Curve2>();
            }

            if (!typeof(IValueHolder).IsAssignableFrom(valueType))
            {
                Logger.Error(StringTable.Text162() + valueType.Name + StringTable.Text163() + typeof(IValueHolder).Name + StringTable.Text164());
                return new List<Curve2>();
            }

            spans = FilterByText(spans, filter);
            List<Curve2> curves = new List<Curve2>();

            foreach (DataRecord record in records)
            {
                // Records that cannot be converted to the value type are logged and skipped. The
                // remaining records are still processed.
                IValueHolder holder = Cloner.ConvertTo<IValueHolder>(record, valueType);
                if (holder == null)
                {
                    Logger.Warning(StringTable.MissingValueMessage());
                    continue;
                }

                string valueText = holder.Value.ToString();
                // Spans match a record when their Name equals the text of the holder's value, so
                // the comparison depends on ToString formatting.
                List<SpanRecord> matching = spans.Where(span => span.Name == valueText).ToList();
                // Sorting relies on SpanRecord's own ordering. It puts the points in order, so the
                // chained offset points follow that order.
                matching.Sort();
                curves.AddRange(BuildIsochroneBands(record, matching, scale, showFx, showFy, showFz, showMx, showMy, showMz));
            }

            return curves;
        }

        private static List<Curve2> BuildIsochroneBands(DataRecord record, List<SpanRecord> results, double scale = 1d, bool showFx = true, bool showFy = true, bool showFz = true, bool showMx = true, bool showMy = true, bool showMz = true)
        {
            Vector3 span = ComputeSpanDifference(record, false);
            Vector3 normal = GeometryExtensions2.Normalize(span);
            Vector3 direction = ToAngle(record);
            Vector3 perpendicular = GeometryExtensions3.Cross(direction, normal);
            // Result values are divided by 1000 before use as offsets. With scale 1, a value of
            // 2500 moves its point 2.5 along the diagram direction.
            scale = scale / 1000d;

            // Position is a fraction of the span vector from StartPoint: 0 is the start and 0.5 is
            // the midpoint.
            List<Vector3D> basePoints = results.Select(result => record.StartPoint + span * result.Position).ToList();
            List<Curve2> curves = new List<Curve2>();

            if (showFx)
                curves.AddRange(BuildBandPolygon(direction, basePoints, results.Select(result => result.Fx * scale).ToList()));
            if (showFy)
                curves.AddRange(BuildBandPolygon(perpendicular, basePoints, results.Select(result => result.Fy * scale).ToList()));
            if (showFz)
                curves.AddRange(BuildBandPolygon(direction, basePoints, results.Select(result => result.Fz * scale).ToList()));
            if (showMx)
                curves.AddRange(BuildBandPolygon(direction, basePoints, results.Select(result => result.Mx * scale).ToList()));
            if (showMy)
                curves.AddRange(BuildBandPolygon(direction, basePoints, results.Select(result => result.My * scale).ToList()));
            if (showMz)
                curves.AddRange(BuildBandPolygon(perpendicular, basePoints, results.Select(result => result.Mz * scale).ToList()));

            return curves;
        }

        public static List<Vector3D> GetPointsAt(this ParameterSet parameters, double position = -1d)
        {
            if (Validate((IAnalysisMetrics)parameters, StringTable.Text010(), StringTable.PointsAtSource()))
                return null;

            List<Vector3D> points = new List<Vector3D>();
            if (TryGetSegments(parameters, out List<Curve2> lines, out List<Curve2> openings, out List<ElementNode> nodes, out List<Placement> placements, out double nodeOffset, out double placementOffset))
            {
                foreach (ElementNode node in nodes)
                    if (position < 0d || node.OffsetX <= position && node.ScaleX >= position)
                        points.AddRange(GetPolygonFeatures(node, nodeOffset, lines, openings));
            }

            return points;
        }

        public static List<Curve2> GetLinesAt(this ParameterSet parameters, double position = -1d)
        {
            if (Validate((IAnalysisMetrics)parameters, StringTable.Text010(), StringTable.LinesAtSource()))
                return null;

            List<Curve2> curves = new List<Curve2>();
            if (TryGetSegments(parameters, out List<Curve2> lines, out List<Curve2> openings, out List<ElementNode> nodes, out List<Placement> placements, out double nodeOffset, out double placementOffset))
            {
                foreach (Placement placement in placements)
                    if (position < 0d || placement.Rotation <= position && placement.Scale9 >= position)
                        curves.AddRange(GetLineFeatures(placement, placementOffset, lines, openings));
            }

            return curves;
        }

        public static List<Component> GetFeaturesAt(this ParameterSet parameters, double position = -1d)
        {
            if (Validate((IAnalysisMetrics)parameters, StringTable.Text010(), StringTable.FeaturesSource()))
                return null;

            List<Component> features = new List<Component>();
            if (TryGetSegments(parameters, out List<Curve2> lines, out List<Curve2> openings, out List<ElementNode> nodes, out List<Placement> placements, out double nodeOffset, out double placementOffset))
            {
                foreach (ElementNode node in nodes)
                    if (position < 0d || node.OffsetX <= position && node.ScaleX >= position)
                        features.AddRange(GetPolygonFeatures(node, nodeOffset, lines, openings));

                foreach (Placement placement in placements)
                    if (position < 0d || placement.Rotation <= position && placement.Scale9 >= position)
                        features.AddRange(GetLineFeatures(placement, placementOffset, lines, openings));
            }

            return features;
        }

        public static List<Curve2> GetRouteFeatures(this DataRecord record)
        {
            if (Validate(record, StringTable.Text010(), StringTable.FeaturesSource()))
                return null;

            List<Curve2> features = new List<Curve2>();
            // The as cast leaves parameters null when Schedule is not a ParameterSet, and
            // TryGetSegments then decides whether anything is built.
            ParameterSet parameters = record.Schedule as ParameterSet;

            if (TryGetSegments(parameters, out List<Curve2> lines, out List<Curve2> openings, out List<ElementNode> nodes, out List<Placement> placements, out double nodeOffset, out double placementOffset))
            {
                // The transform and length are computed once per record and shared by every node
                // and placement.
                Matrix4x4 transform = GetTransform(record);
                double length = ShapeExtensions.GetLength(record);

                foreach (ElementNode node in nodes)
                    features.AddRange(BuildPgOffsets(node, nodeOffset, lines, openings, length, transform));

                foreach (Placement placement in placements)
                    features.AddRange(BuildPiSpacing(placement, placementOffset, lines, openings, length, transform));
            }

            return features;
        }
}
}

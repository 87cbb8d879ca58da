/*
 * Extension helpers that turn records, catalogs, parameter sets and filled items into display
 * geometry: result-diagram curves along a record, sample points inside a catalog outline, polygon
 * rings with midpoints and a centroid, and point or line features at a position along a parameter
 * set. Most entry points first call a Validate overload and return null when it reports a problem,
 * while mismatched or unsupported input is logged and yields null or an empty list. Diagram
 * building runs from BuildIsochrones, which matches spans to each record, through
 * BuildIsochroneBands, which sets up a local frame and scales values, to BuildBandPolygon, which
 * emits the curves. The position-based getters share TryGetSegments and the same inclusive range
 * test, and ToPointList and ToDuration dispatch on runtime type.
 */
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

        /// <summary>
        /// Fallback for ToDuration: logs a warning that includes the runtime type name and returns
        /// null, so callers must handle a null direction.
        /// </summary>
        private static Vector3 ReportUnsupportedTravel(this IFilled filled)
        {
            Logger.Warning(StringTable.UnsupportedTravelMessage() + filled.GetType().Name);
            return null;
        }

        /// <summary>
        /// Used by ToDuration for a Catalog2; the result is whatever ShapeExtensions.GetDirection
        /// returns for that catalog.
        /// </summary>
        private static Vector3 ComputeTravelTime(this Catalog2 catalog)
        {
            return ShapeExtensions.GetDirection(catalog);
        }

        /// <summary>
        /// Returns the end of the record that is not the given route.
        /// </summary>
        public static Route GetOppositeEnd(this DataRecord record, Route route)
        {
            // If either argument fails validation, null is returned before any key is compared.
            if (Validate(record, StringTable.Text010(), StringTable.OppositeEndSource()) || Validate(route, StringTable.Text010(), StringTable.OppositeEndSource()))
                return null;

            // Ends are matched by UniqueId, not by reference; if both keys carry the route's id,
            // this check runs first and PrimaryKey is returned.
            if (record.SecondaryKey.UniqueId == route.UniqueId)
                return record.PrimaryKey;

            if (record.PrimaryKey.UniqueId == route.UniqueId)
                return record.SecondaryKey;

            // Neither key matches, so the route is not an end of this record; this is logged as an
            // error and null returned.
            Logger.Error(StringTable.OppositeEndMismatch());
            return null;
        }

        /// <summary>
        /// Null when the track fails validation; otherwise the expansion of Origin20 is
        /// materialized as a list of Contact.
        /// </summary>
        public static List<Contact> GetLinkedPoints(this Track track)
        {
            return Validate(track, StringTable.LinkedPointsSource(), StringTable.Text010())
                ? null
                : GeometryExtensions3.ExpandInstrument(track.Origin20).ToList<Contact>();
        }

        /// <summary>
        /// Builds the result diagrams of all records whose value matches the given spans.
        /// </summary>
        public static List<Curve2> BuildIsochrones(this List<DataRecord> records, List<SpanRecord> spans, Type valueType, double scale = 1d, object filter = null, bool showFx = true, bool showFy = true, bool showFz = true, bool showMx = true, bool showMy = true, bool showMz = true)
        {
            // A missing type or one that does not implement IValueHolder ends with an empty list
            // rather than null, so callers can still iterate the result.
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

            // Filtering happens once, before the loop, so every record is matched against the same
            // filtered spans.
            spans = FilterByText(spans, filter);
            List<Curve2> curves = new List<Curve2>();

            foreach (DataRecord record in records)
            {
                // Each record is converted to the requested holder type; a failed conversion is
                // logged and only that record is skipped.
                IValueHolder holder = Cloner.ConvertTo<IValueHolder>(record, valueType);
                if (holder == null)
                {
                    Logger.Warning(StringTable.MissingValueMessage());
                    continue;
                }

                // Spans are matched by comparing Name with the string form of the holder's value,
                // so a value of 12 matches spans named "12". The sort puts them in SpanRecord's
                // default order, which is the order the offset chain later joins them in.
                string valueText = holder.Value.ToString();
                List<SpanRecord> matching = spans.Where(span => span.Name == valueText).ToList();
                matching.Sort();
                curves.AddRange(BuildIsochroneBands(record, matching, scale, showFx, showFy, showFz, showMx, showMy, showMz));
            }

            return curves;
        }

        /// <summary>
        /// Builds the diagram curves for one record, one set for each enabled force or moment
        /// component.
        /// </summary>
        private static List<Curve2> BuildIsochroneBands(DataRecord record, List<SpanRecord> results, double scale = 1d, bool showFx = true, bool showFy = true, bool showFz = true, bool showMx = true, bool showMy = true, bool showMz = true)
        {
            // Base points lie at StartPoint plus span times Position, so a span with Position 0.5
            // sits halfway along the span vector from StartPoint.
            Vector3 span = ComputeSpanDifference(record, false);
            Vector3 normal = GeometryExtensions2.Normalize(span);
            Vector3 direction = ToAngle(record);
            // The second offset direction is the cross product of the record direction and the
            // normalized span.
            Vector3 perpendicular = GeometryExtensions3.Cross(direction, normal);
            // Values are divided by 1000 through the scale, so a value of 2500 with the default
            // scale of 1 is offset 2.5 units.
            scale = scale / 1000d;

            List<Vector3D> basePoints = results.Select(result => record.StartPoint + span * result.Position).ToList();
            List<Curve2> curves = new List<Curve2>();

            // Fx, Fz, Mx and My are offset along direction, while Fy and Mz use perpendicular;
            // components sharing a direction are drawn in the same plane over the same base
            // points.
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

        /// <summary>
        /// Offsets every base point along the direction by its value, joins each pair and chains the offset points.
        /// </summary>
        private static List<Curve2> BuildBandPolygon(Vector3 direction, List<Vector3D> basePoints, List<double> values)
        {
            // values is read by the same index as basePoints, so it needs at least as many
            // entries.
            List<Vector3D> offsetPoints = new List<Vector3D>();
            for (int index = 0; index < basePoints.Count; index++)
                offsetPoints.Add(basePoints[index] + direction * values[index]);

            // For n base points this yields n connecting segments plus one chain, so 3 points give
            // 4 curves.
            List<Curve2> curves = new List<Curve2>();
            for (int index = 0; index < basePoints.Count; index++)
                curves.Add(GeometryFactory.CreateSegment(basePoints[index], offsetPoints[index]));

            curves.Add(GeometryFactory.CreatePointChain(offsetPoints));
            return curves;
        }

        /// <summary>
        /// Samples a 9 x 9 grid over the outline and keeps the points that lie inside it and outside of its openings.
        /// </summary>
        public static List<Vector3D> GetSampleGrid(this Catalog2 catalog)
        {
            if (Validate(catalog, StringTable.Text010(), StringTable.PointsSource()))
                return null;

            // Own segments form the outer loops and descendant segments form the hole loops, each
            // merged into closed chains at a 1e-06 tolerance.
            List<Curve2> outline = ShapeExtensions.CollectOwnSegments(catalog, true);
            List<CompositeCurve> outerLoops = GeometryExtensions.MergeCloseChains(outline, 1e-06);
            List<CompositeCurve> holeLoops = GeometryExtensions.MergeCloseChains(ShapeExtensions.CollectDescendantSegments(catalog, true), 1e-06);
            // The plane is fitted to the first outer loop only; the axis and angle between its
            // normal and Z rotate that plane parallel to the XY plane.
            Pose plane = GeometryExtensions.FitPlane(outerLoops.First(), 1e-06);
            Vector3 up = Vector3.UnitZ;
            double angle = GeometryExtensions3.VectorAngle(plane.Normal, up);
            Vector3 axis = GeometryExtensions3.Cross(plane.Normal, up);
            Matrix4x4 rotation = GeometryFactory.RotationAboutAxis(Vector3D.Zero, axis, angle);
            // Only the outer outline is flattened; these loops serve solely to find the grid's
            // extent.
            List<CompositeCurve> flatLoops = GeometryExtensions.MergeCloseChains(outline.Select(curve => curve.Rotate(axis, angle)).ToList(), 1e-06);

            // The bounds cover all flattened loops together, not just the first.
            BoundingBox bounds = GeometryExtensions3.BoundsOfShapeGroup(flatLoops.First());
            for (int index = 1; index < flatLoops.Count; index++)
                bounds += GeometryExtensions3.BoundsOfShapeGroup(flatLoops[index]);

            double minimumX = bounds.Min.X, minimumY = bounds.Min.Y, minimumZ = bounds.Min.Z;
            const int resolution = 9;
            // The step is a ninth of the extent and indices run 0 to 8, so with a width of 9 the X
            // samples are min, min+1, up to min+8 and the far edge is never sampled; Z stays at
            // the minimum Z of the bounds.
            double stepX = (bounds.Max.X - minimumX) / resolution, stepY = (bounds.Max.Y - minimumY) / resolution;

            List<Vector3D> points = new List<Vector3D>();
            // Reverses the flattening rotation so grid points can be returned and tested in the
            // catalog's original orientation.
            Matrix4x4 backTransform = GeometryExtensions2.CopyTransform(GeometryFactory.RotationAboutAxis(Vector3D.Zero, axis, -angle));

            for (int x = 0; x < resolution; x++)
            {
                double currentX = minimumX + stepX * x;
                for (int y = 0; y < resolution; y++)
                {
                    Vector3D testPoint = new Vector3D { X = currentX, Y = minimumY + stepY * y, Z = minimumZ };
                    bool containsPoint = false;
                    // Grid points are laid out in the flattened frame. Each one is mapped by the
                    // reverse rotation before being tested against the outer and hole loops, which
                    // keep the catalog's own orientation.
                    testPoint = GeometryExtensions2.TransformPoint(testPoint, backTransform);

                    // A point is kept when it lies inside any outer loop and inside none of the
                    // hole loops, at a 0.001 tolerance, which caps the result at 81 points.
                    foreach (CompositeCurve loop in outerLoops)
                    {
                        List<Vector3D> candidate = new List<Vector3D> { testPoint };
                        if (GeometryExtensions3.IsWithinRegion(loop, candidate, true, 0.001))
                        {
                            if (!holeLoops.Any(hole => GeometryExtensions3.IsWithinRegion(hole, candidate, true, 0.001)))
                            {
                                containsPoint = true;
                                break;
                            }
                        }
                    }

                    if (containsPoint)
                        points.Add(testPoint);
                }
            }

            return points;
        }

        public static List<List<Vector3D>> GetPolygonRings(this RecordCollection collection)
        {
            // One vertex ring is produced per line in the collection, or null when the collection
            // fails validation.
            return Validate(collection, true, true, (List<int>)null, StringTable.Text010(), StringTable.PointsSource())
                ? null
                : collection.Lines.Select(line => GetRingVertices(line, collection)).ToList();
        }

        /// <summary>
        /// Returns the ring's vertices followed by the midpoints of its edges and its centroid.
        /// </summary>
        public static List<Vector3D> GetRingVertices(this SampleBatch batch, RecordCollection collection)
        {
            if (Validate(batch, StringTable.Text010(), StringTable.PointsSource()) || Validate(collection, true, true, (List<int>)null, StringTable.Text010(), StringTable.PointsSource()))
                return null;

            // Samples are indices into collection.Points, so each index must be within that list.
            List<Vector3D> vertices = batch.Samples.Select(index => collection.Points[index]).ToList();
            List<Vector3D> midpoints = new List<Vector3D>();
            for (int index = 0; index < vertices.Count; index++)
            {
                // The modulo wraps the last edge back to the first vertex; with 4 vertices, edge 3
                // joins vertex 3 and vertex 0.
                int next = (index + 1) % vertices.Count;
                midpoints.Add((vertices[index] + vertices[next]) / 2d);
            }

            vertices.AddRange(midpoints);
            // The centroid is taken after the midpoints are appended, so it averages vertices and
            // midpoints together; a square yields 4 + 4 + 1 = 9 points.
            vertices.Add(GeometryExtensions3.PointCentroid(vertices));
            return vertices;
        }

        /// <summary>
        /// Resolves the points of a filled item according to its runtime type.
        /// </summary>
        public static List<Vector3D> ToPointList(this IFilled filled)
        {
            // A missing input gives null, a Catalog2 gives its sample grid, and any other type is
            // logged and gives an empty list.
            if (IsMissingAndReport(filled, StringTable.Text010(), nameof(ToPointList)))
                return null;

            switch (filled)
            {
                case Catalog2 catalog:
                    return GetSampleGrid(catalog);
                default:
                    return ReportUnsupportedPoints(filled);
            }
        }

        private static List<Vector3D> ReportUnsupportedPoints(this IFilled filled)
        {
            Logger.Warning(StringTable.UnsupportedPointsPrefix() + filled.GetType().Name + StringTable.UnsupportedPointsSuffix());
            return new List<Vector3D>();
        }

        public static List<Vector3D> GetPointsAt(this ParameterSet parameters, double position = -1d)
        {
            if (Validate((IAnalysisMetrics)parameters, StringTable.Text010(), StringTable.PointsAtSource()))
                return null;

            List<Vector3D> points = new List<Vector3D>();
            // When TryGetSegments fails the list stays empty. A negative position, such as the
            // default -1, takes every node; otherwise a node is used when OffsetX <= position <=
            // ScaleX, so a node spanning 2 to 5 is included at both 2 and 5.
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
                // Placements use Rotation and Scale9 as the bounds of the same inclusive range
                // test.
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
            // Collects from both nodes and placements with the same range tests as GetPointsAt and
            // GetLinesAt.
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

        public static List<Vector3D> GetPolygonFeatures(this ElementNode node, double offset, List<Curve2> curves, List<Curve2> openings = null)
        {
            // A single null curve makes the whole call return null.
            if (Validate((IDimensioned)node, StringTable.Text010(), StringTable.FeaturesSource()) || curves.Any(curve => curve == null))
                return null;

            openings = openings ?? new List<Curve2>();
            // Curves are shifted by the offset plus half of Opacity; an offset of 10 with Opacity
            // 4 gives 12.
            double distance = offset + node.Opacity / 2d;
            // Curves whose offset returns null are dropped; if none survive, an error is logged
            // and null returned.
            IEnumerable<Curve2> offsetCurves = curves.Select(curve => curve.Offset(distance)).Where(curve => curve != null).ToList();
            IEnumerable<Curve2> offsetOpenings = openings.Select(curve => curve.Offset(distance)).Where(curve => curve != null).ToList();

            if (offsetCurves.Count() == 0)
            {
                Logger.Error(StringTable.NoLinesMessage());
                return null;
            }

            return ShapeExtensions.DiscretizeDynamic(node.Style, offsetCurves, offsetOpenings);
        }


        public static List<Curve2> GetLineFeatures(this Placement placement, double offset, List<Curve2> curves, List<Curve2> openings = null)
        {
            if (Validate((IDimensioned)placement, StringTable.Text010(), StringTable.FeaturesSource()) || curves.Any(curve => curve == null))
                return null;

            // Unlike GetPolygonFeatures, openings are passed through as given, including null, and
            // the offset is not widened by half a thickness.
            return ShapeExtensions.OffsetEdgesDynamic(placement.Anchor, curves, openings, offset);
        }

        public static List<Curve2> GetRouteFeatures(this DataRecord record)
        {
            if (Validate(record, StringTable.Text010(), StringTable.FeaturesSource()))
                return null;

            List<Curve2> features = new List<Curve2>();
            // The schedule is cast with as, so a schedule of any other type leaves parameters null
            // and the result depends on TryGetSegments.
            ParameterSet parameters = record.Schedule as ParameterSet;

            if (TryGetSegments(parameters, out List<Curve2> lines, out List<Curve2> openings, out List<ElementNode> nodes, out List<Placement> placements, out double nodeOffset, out double placementOffset))
            {
                Matrix4x4 transform = GetTransform(record);
                double length = ShapeExtensions.GetLength(record);

                // No position filter applies here: every node and placement is laid out along the
                // record's length and mapped through its transform.
                foreach (ElementNode node in nodes)
                    features.AddRange(BuildElementNodeOffsets(node, nodeOffset, lines, openings, length, transform));

                foreach (Placement placement in placements)
                    features.AddRange(BuildPlacementSpacing(placement, placementOffset, lines, openings, length, transform));
            }

            return features;
        }
            /// <summary>
        /// Resolves the direction of a filled item according to its runtime type.
        /// </summary>
        public static Vector3 ToDuration(this IFilled filled)
        {
            // A DataRecord gives ToAngle, a Catalog2 gives ComputeTravelTime, and any other type
            // is logged with a warning and gives null.
            if (Validate(filled, StringTable.Text010(), nameof(ToDuration)))
                return null;

            switch (filled)
            {
                case DataRecord record:
                    return ToAngle(record);
                case Catalog2 catalog:
                    return ComputeTravelTime(catalog);
                default:
                    return ReportUnsupportedTravel(filled);
            }
        }
    }
}

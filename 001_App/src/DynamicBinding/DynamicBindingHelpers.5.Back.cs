using System;
using System.Collections.Generic;
using App.Contracts3;
using App.Geometry;
using App.Models3;
using App.Profiles2;
using Diagnostics;
using Geometry;
using Geometry.Sections;
using Resources;
namespace Geometry4
{
    public static partial class DynamicBindingHelpers
    {
        public static List<Curve2> BuildCurves(this PointSetThree source, double scale = 1.0, bool showFirst = true, bool showSecond = true, bool showDetails = true, bool useLoops = true, bool useEdges = false)
        {
            // Validation failure returns null, not an empty list; callers must handle both.
            if (Validate(source, StringTable.Text010(), StringTable.BuildCurvesCaller()))
                return null;
            var curves = new List<Curve2>();
            // Total is multiplied by 1000 before the scale factor is applied. Each face then
            // pushes the load along its own normal, so faces with different orientations get
            // different arrow directions.
            var magnitude = source.Total * 1000.0 * scale;
            foreach (IFilled surface in source.Values.Entries)
            {
                var lineLoops = useLoops ? GetLineLoops(surface) : new List<List<Curve2>>();
                var faces = GetFaceList(surface);
                var edgeLoops = useEdges ? ConvertToEdgeLoops(surface) : new List<List<Vector3D>>();
                // Loops, faces and edge loops are indexed together, so the helpers must return one
                // entry per face in the same order. A disabled list stays empty and is never
                // indexed.
                for (int i = 0; i < faces.Count; i++)
                {
                    var loop = useLoops ? lineLoops[i] : null;
                    var edges = useEdges ? edgeLoops[i] : null;
                    var face = faces[i];
                    var load = face.AxisZ * magnitude;
                    if (useLoops)
                        curves.AddRange(BuildSymmetricPoints(loop, load, true, null, 0, true));
                    if (useEdges)
                        curves.AddRange(CollectPoints(edges, load, true, null, 0, true));
                }
            }
            return curves;
        }

        public static List<Curve2> BuildCurves(this PointSetTwo source, double scale = 1.0, bool showFirst = true, bool showSecond = true, bool showDetails = true, bool useLoops = true, bool useEdges = false)
        {
            if (Validate(source, StringTable.Text010(), StringTable.BuildCurvesCaller()))
                return null;
            // When the first component is hidden the result is empty, which differs from the null
            // returned after a failed validation.
            if (!showFirst)
                return new List<Curve2>();
            var curves = new List<Curve2>();
            var bounds = source.Bounds * scale;
            foreach (IFilled surface in source.Entries.Entries)
            {
                Vector3 load;
                var lineLoops = useLoops ? GetLineLoops(surface) : new List<List<Curve2>>();
                var faces = GetFaceList(surface);
                var edgeLoops = useEdges ? ConvertToEdgeLoops(surface) : new List<List<Vector3D>>();
                for (int i = 0; i < faces.Count; i++)
                {
                    var loop = useLoops ? lineLoops[i] : null;
                    var edges = useEdges ? edgeLoops[i] : null;
                    var axes = faces[i];
                    // For global loads the arrows are drawn in world axes. When IsVisible is set
                    // the load is scaled by the absolute cosine between the face normal and the
                    // load direction, so a load parallel to the face gives zero and one along the
                    // normal keeps its full size.
                    if (source.Category == Direction.Global)
                    {
                        if (source.IsVisible)
                        {
                            var normal = axes.AxisZ;
                            // Normalize of a zero-length bounds vector is not guarded here.
                            var factor = Math.Abs(GeometryExtensions3.Dot(normal, GeometryExtensions2.Normalize(bounds)));
                            load = bounds * factor;
                        }
                        else
                        {
                            load = bounds;
                        }
                        axes = AxisSet.Standard;
                    }
                    else
                    {
                        load = bounds;
                    }
                    if (useLoops)
                        curves.AddRange(BuildSymmetricPoints(loop, load, showDetails, axes, 1, true));
                    if (useEdges)
                        curves.AddRange(CollectPoints(edges, load, showDetails, axes, 1, true));
                }
            }
            return curves;
        }

        public static List<Curve2> BuildCurves(this ValueRecord source, double scale = 1.0, bool showFirst = true, bool showSecond = true, bool showDetails = true)
        {
            if (Validate(source, StringTable.Text010(), StringTable.BuildCurvesCaller()))
                return null;
            var curves = new List<Curve2>();
            var factor = source.Scale * scale;
            foreach (DataRecord record in source.Values.Entries)
            {
                if (showFirst)
                    curves.AddRange(BuildSymmetricPoints(new List<Curve2>() { GetEndpointPair(record) }, ToAngle(record) * factor, true, null, 0, true));
            }
            return curves;
        }

        public static List<Curve2> BuildCurves(this RangeRecord source, double scale = 1.0, bool showFirst = true, bool showSecond = true, bool showDetails = true)
        {
            if (Validate(source, StringTable.Text010(), StringTable.BuildCurvesCaller()))
                return null;
            var curves = new List<Curve2>();
            // Ratio is multiplied by 1000 and the scale factor, then by each record's ToAngle
            // vector.
            var factor = source.Ratio * 1000.0 * scale;
            foreach (DataRecord record in source.Samples.Entries)
            {
                curves.AddRange(BuildSymmetricPoints(new List<Curve2>() { GetEndpointPair(record) }, ToAngle(record) * factor, true, null, 0, true));
            }
            return curves;
        }

        public static List<Curve2> BuildCurves(this RangeCell source, double scale = 1.0, bool showFirst = true, bool showSecond = true, bool showDetails = true)
        {
            if (Validate(source, StringTable.Text010(), StringTable.BuildCurvesCaller()))
                return null;
            var curves = new List<Curve2>();
            var lower = source.Origin12 * scale;
            var upper = source.Extent * scale;
            // Components with a squared magnitude at or below 1e-12 are skipped, so zero loads
            // draw no arrows.
            double tolerance = 1e-12;
            foreach (DataRecord record in source.Entries.Entries)
            {
                AxisSet axes;
                var loads = ComputeResolvedPair(record, lower, upper, source.Mode, source.IsActive, out axes);
                if (showFirst && loads[0].SquaredMagnitude() > tolerance)
                    curves.AddRange(BuildSymmetricPoints(new List<Curve2>() { GetEndpointPair(record) }, loads[0], showDetails, axes, 1, true));
                if (showSecond && loads[1].SquaredMagnitude() > tolerance)
                    curves.AddRange(BuildSymmetricPoints(new List<Curve2>() { GetEndpointPair(record) }, loads[1], showDetails, axes, 1, false));
            }
            return curves;
        }

        public static List<Curve2> BuildCurves(this Sequence source, double scale = 1.0, bool showFirst = true, bool showSecond = true, bool showDetails = true)
        {
            if (Validate(source, StringTable.Text010(), StringTable.BuildCurvesCaller()))
                return null;
            var curves = new List<Curve2>();
            // Origin13 is multiplied by 9.80665, standard gravity, to turn a mass into a weight,
            // then by scale.
            var weight = source.Origin13 * scale * 9.80665;
            foreach (EntityBase child in source.Children.Entries)
            {
                if (child is DataRecord)
                {
                    var record = child as DataRecord;
                    // A record with no schedule or no schedule content is logged and skipped, and
                    // the loop carries on with the rest.
                    if (record.Schedule == null || record.Schedule.Baseline == null)
                    {
                        Logger.Warn(StringTable.MissingScheduleMessage());
                    }
                    else
                    {
                        var load = ToRiskTerm(record.Schedule) * weight;
                        if (showFirst)
                            curves.AddRange(BuildSymmetricPoints(new List<Curve2>() { GetEndpointPair(record) }, load, true, null, 1, true));
                    }
                }
                else if (child is IFilled)
                {
                    var surface = child as IFilled;
                    var load = ToDouble(surface.Outline) * weight;
                    if (showFirst)
                        curves.AddRange(BuildSymmetricPoints(GetBoundaryCurves(surface), load, true, null, 1, true));
                }
                else
                {
                    // Children that are neither records nor filled surfaces are logged and skipped
                    // rather than ending the loop.
                    Logger.Warn(StringTable.UnsupportedChildMessage());
                }
            }
            return curves;
        }

        public static List<Curve2> BuildCurves(this KeyedCell source, double scale = 1.0, bool showFirst = true, bool showSecond = true, bool showDetails = true)
        {
            if (Validate(source, StringTable.Text010(), StringTable.BuildCurvesCaller()))
                return null;
            if (!showFirst)
                return new List<Curve2>();
            var curves = new List<Curve2>();
            var bounds = source.Bounds * scale;
            Vector3 load;
            AxisSet axes;
            // Same projection rule as the surface case, using the polygon normal with a 1e-06
            // tolerance; local mode builds the axes from that normal instead.
            if (source.Mode == Direction.Global)
            {
                if (source.IsReady)
                {
                    var normal = source.Formatter.PolygonNormal(1e-06);
                    double factor = Math.Abs(GeometryExtensions3.Dot(normal, GeometryExtensions2.Normalize(bounds)));
                    load = bounds * factor;
                }
                else
                {
                    load = bounds;
                }
                axes = AxisSet.Standard;
            }
            else
            {
                axes = ToAxisSet(source.Formatter.PolygonNormal(1e-06), 0.0);
                load = bounds;
            }
            curves.AddRange(BuildSymmetricPoints(source.Formatter.ToPeriods(), load, showDetails, axes, 1, true));
            return curves;
        }

        public static List<Curve2> BuildCurves(this KeyedBinding source, double scale = 1.0, bool showFirst = true, bool showSecond = true, bool showDetails = true)
        {
            if (Validate(source, StringTable.Text010(), StringTable.BuildCurvesCaller()))
                return null;
            var curves = new List<Curve2>();
            var startFirst = source.Minimum * scale;
            var endFirst = source.Maximum * scale;
            var startSecond = source.Padding * scale;
            var endSecond = source.Margin * scale;
            const int steps = 5;
            const double tolerance = 1E-12;
            // Only global, non-ready bindings can be drawn; the others are logged and return an
            // empty list, not null.
            if (source.IsReady || source.Mode == Direction.Local)
            {
                Logger.Warn(StringTable.UnsupportedBindingMessage());
                return curves;
            }
            var samples = source.Layout.SampleAtCount(steps);
            var axes = AxisSet.Standard;
            Vector3[] startLoads = new Vector3[] { startFirst, startSecond };
            Vector3[] endLoads = new Vector3[] { endFirst, endSecond };
            if (showFirst && (startLoads[0].SquaredMagnitude() > tolerance || endLoads[0].SquaredMagnitude() > tolerance))
            {
                Vector3D[] previous = null;
                for (int i = 0; i < samples.Count; i++)
                {
                    // Same interpolation as the bounded-cell case, with SampleAtCount expected to
                    // return steps + 1 points so the last one gets the full end load.
                    double t = i / (double) steps;
                    Vector3D[] tips;
                    var load = (1 - t) * startLoads[0] + t * endLoads[0];
                    curves.AddRange(GenerateSamplePoints(samples[i], load, true, showDetails, out tips, axes, 1));
                    if (i > 0)
                    {
                        for (int j = 0; j < tips.Length; j++)
                        {
                            curves.Add(new LineSegment() { First = previous[j], Second = tips[j] });
                        }
                    }
                    previous = tips;
                }
            }
            if (showSecond && (startLoads[1].SquaredMagnitude() > tolerance || endLoads[1].SquaredMagnitude() > tolerance))
            {
                for (int i = 0; i < samples.Count; i++)
                {
                    double t = i / (double) steps;
                    Vector3D[] tips;
                    var load = (1 - t) * startLoads[1] + t * endLoads[1];
                    curves.AddRange(GenerateSamplePoints(samples[i], load, false, showDetails, out tips, axes, 1));
                }
            }
            return curves;
        }
    }
}

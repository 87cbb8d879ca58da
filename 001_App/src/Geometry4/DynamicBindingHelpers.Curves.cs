/*
 * Turns several kinds of source object into flat lists of Curve2 drawing elements. Each overload
 * scales the source's vector or scalar values into `load` values and pairs them with geometry
 * taken from the source: route sources, face loops, record endpoint pairs, or points sampled along
 * a record. Those pairs go to the shared helpers GenerateSamplePoints, BuildSymmetricPoints and
 * CollectPoints, and their output is concatenated. ComputeDynamic is the untyped entry point: it
 * picks the matching overload at run time and falls back to a warning and an empty list for
 * unhandled types.
 */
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

        /// <summary>
        /// Casting to dynamic defers overload resolution to run time, so the most specific
        /// BuildCurves overload for the concrete type of source is chosen. A PrimaryChannel reaches
        /// the PrimaryChannel overload, and a type with no overload of its own binds to the private
        /// IDirected fallback. If Validate reports true, no dispatch happens and null is returned.
        /// The five arguments also bind to the PointSet overloads, whose extra parameters keep
        /// their defaults.
        /// </summary>
        public static IEnumerable<Component> ComputeDynamic(this IDirected source, double scale = 1.0, bool showFirst = true, bool showSecond = true, bool showDetails = true) => Validate(source, StringTable.Text010(), nameof(ComputeDynamic)) ? null : BuildCurves((dynamic)source, scale, showFirst, showSecond, showDetails);

        /// <summary>
        /// Catch-all target of the dynamic dispatch. It draws nothing, logs the runtime type name,
        /// and returns an empty list rather than null so callers can still enumerate the result.
        /// </summary>
        private static IEnumerable<Component> BuildCurves(this IDirected source, double scale, bool showFirst, bool showSecond, bool showDetails)
        {
            Logger.Warn(StringTable.UnsupportedTypeMessage() + source.GetType().Name);
            return new List<Component>();
        }

        /// <summary>
        /// Every typed overload shares the same convention: a true result from Validate returns
        /// null, while valid input with nothing to draw returns an empty list.
        /// </summary>
        public static List<Curve2> BuildCurves(this PrimaryChannel source, double scale = 1.0, bool showFirst = true, bool showSecond = true, bool showDetails = true)
        {
            if (Validate(source, StringTable.Text010(), StringTable.BuildCurvesCaller()))
                return null;
            var curves = new List<Curve2>();
            // Both channel values are multiplied by scale and by 1000 before drawing, so scale 2
            // and Inputs 0.5 give 1000.
            var inputLoad = source.Inputs * scale * 1000.0;
            var outputLoad = source.Outputs * scale * 1000.0;
            // Each route contributes up to two curve groups from its Source point. The true/false
            // argument selects the first or the second component, and showFirst and showSecond
            // gate them independently.
            foreach (Route route in source.Items.Entries)
            {
                if (showFirst)
                    curves.AddRange(GenerateSamplePoints(route.Source, inputLoad, true, showDetails, null, 1));
                if (showSecond)
                    curves.AddRange(GenerateSamplePoints(route.Source, outputLoad, false, showDetails, null, 1));
            }
            return curves;
        }

        /// <summary>
        /// Same flow as the PrimaryChannel overload, including the factor of 1000, but reading from
        /// a SecondaryChannel.
        /// </summary>
        public static List<Curve2> BuildCurves(this SecondaryChannel source, double scale = 1.0, bool showFirst = true, bool showSecond = true, bool showDetails = true)
        {
            if (Validate(source, StringTable.Text010(), StringTable.BuildCurvesCaller()))
                return null;
            var curves = new List<Curve2>();
            var inputLoad = source.Inputs * scale * 1000.0;
            var outputLoad = source.Outputs * scale * 1000.0;
            foreach (Route route in source.Items.Entries)
            {
                if (showFirst)
                    curves.AddRange(GenerateSamplePoints(route.Source, inputLoad, true, showDetails, null, 1));
                if (showSecond)
                    curves.AddRange(GenerateSamplePoints(route.Source, outputLoad, false, showDetails, null, 1));
            }
            return curves;
        }

        public static List<Curve2> BuildCurves(this TertiaryChannel source, double scale = 1.0, bool showFirst = true, bool showSecond = true, bool showDetails = true)
        {
            if (Validate(source, StringTable.Text010(), StringTable.BuildCurvesCaller()))
                return null;
            var curves = new List<Curve2>();
            // In this overload Inputs and Outputs are multiplied by scale only, with no factor of
            // 1000.
            var inputLoad = source.Inputs * scale;
            var outputLoad = source.Outputs * scale;
            foreach (Route route in source.Items.Entries)
            {
                if (showFirst)
                    curves.AddRange(GenerateSamplePoints(route.Source, inputLoad, true, showDetails, null, 1));
                if (showSecond)
                    curves.AddRange(GenerateSamplePoints(route.Source, outputLoad, false, showDetails, null, 1));
            }
            return curves;
        }

        public static List<Curve2> BuildCurves(this QuaternaryChannel source, double scale = 1.0, bool showFirst = true, bool showSecond = true, bool showDetails = true)
        {
            if (Validate(source, StringTable.Text010(), StringTable.BuildCurvesCaller()))
                return null;
            var curves = new List<Curve2>();
            // Same flow as the PrimaryChannel overload, including the factor of 1000.
            var inputLoad = source.Inputs * scale * 1000.0;
            var outputLoad = source.Outputs * scale * 1000.0;
            foreach (Route route in source.Items.Entries)
            {
                if (showFirst)
                    curves.AddRange(GenerateSamplePoints(route.Source, inputLoad, true, showDetails, null, 1));
                if (showSecond)
                    curves.AddRange(GenerateSamplePoints(route.Source, outputLoad, false, showDetails, null, 1));
            }
            return curves;
        }

        public static List<Curve2> BuildCurves(this KeyedCell source, double scale = 1.0, bool showFirst = true, bool showSecond = true, bool showDetails = true)
        {
            if (Validate(source, StringTable.Text010(), StringTable.BuildCurvesCaller()))
                return null;
            // Only the first component is drawn for this type, so turning it off returns an empty
            // list before any geometry is queried.
            if (!showFirst)
                return new List<Curve2>();
            var curves = new List<Curve2>();
            var bounds = source.Bounds * scale;
            Vector3 load;
            AxisSet axes;
            // In Global mode the load is drawn in standard axes. When IsReady is set, it is first
            // scaled by the absolute cosine between the polygon normal and the load direction. In
            // Local mode, axes built from the polygon normal are used and the load is left
            // unchanged.
            if (source.Mode == Direction.Global)
            {
                if (source.IsReady)
                {
                    var normal = source.Formatter.PolygonNormal(1e-06);
                    // Worked example: bounds (0,0,-10) with normal (0,0,1) gives factor 1 and an
                    // unchanged load. A normal tilted 60 degrees away gives factor 0.5 and load
                    // (0,0,-5). Abs keeps the load's direction whichever way the normal faces.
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
            // One symmetric point set is built over the periods from ToPeriods, all carrying the
            // same load.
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
            // IsReady bindings and Local-mode bindings are not drawn. A warning is logged and an
            // empty list is returned.
            if (source.IsReady || source.Mode == Direction.Local)
            {
                Logger.Warn(StringTable.UnsupportedBindingMessage());
                return curves;
            }
            // Five steps are used for the parameter t = i / 5, so sample index 5 reaches t = 1.
            var samples = source.Layout.SampleAtCount(steps);
            var axes = AxisSet.Standard;
            Vector3[] startLoads = new Vector3[] { startFirst, startSecond };
            Vector3[] endLoads = new Vector3[] { endFirst, endSecond };
            // A component is drawn only if its start or end load has squared magnitude above
            // 1e-12, which skips components that are zero at both ends.
            if (showFirst && (startLoads[0].SquaredMagnitude() > tolerance || endLoads[0].SquaredMagnitude() > tolerance))
            {
                Vector3D[] previous = null;
                for (int i = 0; i < samples.Count; i++)
                {
                    double t = i / (double) steps;
                    Vector3D[] tips;
                    // Linear interpolation between start and end. With start (0,0,-2) and end
                    // (0,0,-4), i = 2 gives t = 0.4 and load 0.6·(-2) + 0.4·(-4) = -2.8 on z.
                    var load = (1 - t) * startLoads[0] + t * endLoads[0];
                    curves.AddRange(GenerateSamplePoints(samples[i], load, true, showDetails, out tips, axes, 1));
                    // From the second sample on, each tip is joined to the matching tip of the
                    // previous sample, which outlines the first component's envelope. This relies
                    // on every sample returning the same number of tips, because previous[j] is
                    // indexed by the current tips.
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
            // The second component uses the same interpolation but adds no connecting segments
            // between samples.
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

        public static List<Curve2> BuildCurves(this PointSetThree source, double scale = 1.0, bool showFirst = true, bool showSecond = true, bool showDetails = true, bool useLoops = true, bool useEdges = false)
        {
            if (Validate(source, StringTable.Text010(), StringTable.BuildCurvesCaller()))
                return null;
            var curves = new List<Curve2>();
            // The per-face load is a scalar (Total × 1000 × scale) applied along each face's
            // AxisZ, so it follows that face's orientation.
            var magnitude = source.Total * 1000.0 * scale;
            foreach (IFilled surface in source.Values.Entries)
            {
                // lineLoops, faces and edgeLoops are indexed with the same i. When loops or edges
                // are enabled, GetLineLoops and ConvertToEdgeLoops must return at least one entry
                // per face from GetFaceList.
                var lineLoops = useLoops ? GetLineLoops(surface) : new List<List<Curve2>>();
                var faces = GetFaceList(surface);
                var edgeLoops = useEdges ? ConvertToEdgeLoops(surface) : new List<List<Vector3D>>();
                for (int i = 0; i < faces.Count; i++)
                {
                    // A disabled representation gets an empty list above and null here, and the
                    // matching draw call below is skipped.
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
            if (!showFirst)
                return new List<Curve2>();
            var curves = new List<Curve2>();
            // Bounds is one scaled vector shared by every face of every surface.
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
                    // axes starts as the face's own axis set. In Global mode, the face normal is
                    // read first to compute the projection factor, and then axes is replaced by
                    // the standard set. In Local mode, the face's axes are kept, so the load is
                    // drawn in face coordinates.
                    if (source.Category == Direction.Global)
                    {
                        if (source.IsVisible)
                        {
                            var normal = axes.AxisZ;
                            // Same projection as the KeyedCell overload: the absolute value of the
                            // dot product between the face normal and the normalized bounds scales
                            // the load.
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
        public static List<Curve2> BuildCurves(this ValueCell source, double scale = 1.0, bool showFirst = true, bool showSecond = true, bool showDetails = true)
        {
            if (Validate(source, StringTable.Text010(), StringTable.BuildCurvesCaller()))
                return null;
            var curves = new List<Curve2>();
            var lower = source.MinBound * scale;
            var upper = source.MaxBound * scale;
            foreach (DataRecord record in source.Items.Entries)
            {
                AxisSet axes;
                // ComputeResolvedPair returns two loads, indexed 0 for the first component and 1
                // for the second, and sets the axes they are drawn in, using the source's Mode and
                // IsEnabled.
                var loads = ComputeResolvedPair(record, lower, upper, source.Mode, source.IsEnabled, out axes);
                var origin = record.PrimaryKey.Source;
                var span = ComputeSpanDifference(record, true);
                // The drawing origin moves along the vector from ComputeSpanDifference by Weight.
                // A key source at (0,0,0), a span of (4,0,0) and Weight 0.25 give an origin of
                // (1,0,0).
                origin += span * source.Weight;
                if (showFirst)
                    curves.AddRange(GenerateSamplePoints(origin, loads[0], true, showDetails, axes, 1));
                if (showSecond)
                    curves.AddRange(GenerateSamplePoints(origin, loads[1], false, showDetails, axes, 1));
            }
            return curves;
        }

        public static List<Curve2> BuildCurves(this ValueRecord source, double scale = 1.0, bool showFirst = true, bool showSecond = true, bool showDetails = true)
        {
            if (Validate(source, StringTable.Text010(), StringTable.BuildCurvesCaller()))
                return null;
            var curves = new List<Curve2>();
            // A single factor (Scale × scale) multiplies the vector from ToAngle for each record.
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
            // Same per-record construction as the ValueRecord overload, but with Ratio × 1000 ×
            // scale, and every record is drawn because no show flag is checked.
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
            double tolerance = 1e-12;
            foreach (DataRecord record in source.Entries.Entries)
            {
                AxisSet axes;
                var loads = ComputeResolvedPair(record, lower, upper, source.Mode, source.IsActive, out axes);
                // Each resolved load is skipped when its squared magnitude is at most 1e-12. The
                // final boolean passed to BuildSymmetricPoints separates the first component
                // (true) from the second (false).
                if (showFirst && loads[0].SquaredMagnitude() > tolerance)
                    curves.AddRange(BuildSymmetricPoints(new List<Curve2>() { GetEndpointPair(record) }, loads[0], showDetails, axes, 1, true));
                if (showSecond && loads[1].SquaredMagnitude() > tolerance)
                    curves.AddRange(BuildSymmetricPoints(new List<Curve2>() { GetEndpointPair(record) }, loads[1], showDetails, axes, 1, false));
            }
            return curves;
        }

        public static List<Curve2> BuildCurves(this BoundedCell source, double scale = 1.0, bool showFirst = true, bool showSecond = true, bool showDetails = true)
        {
            if (Validate(source, StringTable.Text010(), StringTable.BuildCurvesCaller()))
                return null;
            var curves = new List<Curve2>();
            var startFirst = source.Start * scale;
            var endFirst = source.Anchor * scale;
            var startSecond = source.End * scale;
            var endSecond = source.Pivot * scale;
            const int steps = 5;
            const double tolerance = 1E-12;
            foreach (DataRecord record in source.Points.Entries)
            {
                var length = ShapeExtensions.GetLength(record);
                // When IsSelected is set, Offset and Length are fractions of the record length.
                // Otherwise they are absolute distances measured from the ends. With length 10,
                // Offset 0.2 and Length 0.1, the range is 2 to 9. Unselected, Offset 2 and Length
                // 1 give the same 2 to 9.
                var startDistance = source.IsSelected ? length * source.Offset : source.Offset;
                var endDistance = source.IsSelected ? length * (1 - source.Length) : length - source.Length;
                // Five steps of samples lie between the two distances, and t = i / 5 below moves
                // from the start loads to the end loads across them.
                var samples = SampleTimePoints(record, steps, startDistance, endDistance);
                AxisSet axes;
                var startLoads = ComputeResolvedPair(record, startFirst, startSecond, source.Alignment2, source.IsClosed, out axes);
                // Both calls write axes, so the later call, for the end loads, sets the axes used
                // to draw every sample.
                var endLoads = ComputeResolvedPair(record, endFirst, endSecond, source.Alignment2, source.IsClosed, out axes);
                if (showFirst && (startLoads[0].SquaredMagnitude() > tolerance || endLoads[0].SquaredMagnitude() > tolerance))
                {
                    // previous is reset for each record, so connecting segments never join tips of
                    // different records.
                    Vector3D[] previous = null;
                    for (int i = 0; i < samples.Count; i++)
                    {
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
            }
            return curves;
        }

        public static List<Curve2> BuildCurves(this Sequence source, double scale = 1.0, bool showFirst = true, bool showSecond = true, bool showDetails = true)
        {
            if (Validate(source, StringTable.Text010(), StringTable.BuildCurvesCaller()))
                return null;
            var curves = new List<Curve2>();
            // The scaled Origin13 is multiplied by the constant 9.80665 once, and that weight is
            // applied to every child below.
            var weight = source.Origin13 * scale * 9.80665;
            foreach (EntityBase child in source.Children.Entries)
            {
                // Children are handled by runtime type. Any child that is neither a DataRecord nor
                // an IFilled is only logged, and the loop carries on with the next child.
                if (child is DataRecord)
                {
                    var record = child as DataRecord;
                    // A record without a Schedule or a Baseline is skipped with a warning, because
                    // ToRiskTerm needs the schedule to produce its load.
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
                    Logger.Warn(StringTable.UnsupportedChildMessage());
                }
            }
            return curves;
        }
    }
}

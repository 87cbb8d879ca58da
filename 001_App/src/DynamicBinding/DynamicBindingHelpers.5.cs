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
        /// Dispatches on the runtime type through dynamic: a source whose concrete type has a
        /// public BuildCurves overload gets that overload, and any other IDirected falls to the
        /// private fallback, which logs a warning and returns an empty list. Validation runs first,
        /// so a source that fails it yields null, not an empty list.
        /// </summary>
        public static IEnumerable<Component> ComputeDynamic(this IDirected source, double scale = 1.0, bool showFirst = true, bool showSecond = true, bool showDetails = true) => Validate(source, StringTable.Text010(), nameof(ComputeDynamic)) ? null : BuildCurves((dynamic)source, scale, showFirst, showSecond, showDetails);

        /// <summary>
        /// Fallback for dynamic dispatch: it is picked only when no more specific BuildCurves
        /// overload matches the runtime type, so removing it turns unsupported types into a runtime
        /// binder exception.
        /// </summary>
        private static IEnumerable<Component> BuildCurves(this IDirected source, double scale, bool showFirst, bool showSecond, bool showDetails)
        {
            Logger.Warn(StringTable.UnsupportedTypeMessage() + source.GetType().Name);
            return new List<Component>();
        }

        public static List<Curve2> BuildCurves(this PrimaryChannel source, double scale = 1.0, bool showFirst = true, bool showSecond = true, bool showDetails = true)
        {
            if (Validate(source, StringTable.Text010(), StringTable.BuildCurvesCaller()))
                return null;
            var curves = new List<Curve2>();
            // The inputs and outputs are multiplied by 1000 here, as in the primary, secondary and
            // quaternary channels.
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
            // Unlike the other channel builders, no factor of 1000 is applied here.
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
                var loads = ComputeResolvedPair(record, lower, upper, source.Mode, source.IsEnabled, out axes);
                var origin = record.PrimaryKey.Source;
                var span = ComputeSpanDifference(record, true);
                // The point of application is moved along the record's span by the Weight
                // fraction.
                origin += span * source.Weight;
                if (showFirst)
                    curves.AddRange(GenerateSamplePoints(origin, loads[0], true, showDetails, axes, 1));
                if (showSecond)
                    curves.AddRange(GenerateSamplePoints(origin, loads[1], false, showDetails, axes, 1));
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
                var startDistance = source.IsSelected ? length * source.Offset : source.Offset;
                // When IsSelected is set, Offset and Length are fractions of the member length;
                // otherwise they are absolute distances. Length is measured back from the far end,
                // so 0.25 on a 10 m member ends sampling at 7.5 m.
                var endDistance = source.IsSelected ? length * (1 - source.Length) : length - source.Length;
                var samples = SampleTimePoints(record, steps, startDistance, endDistance);
                AxisSet axes;
                var startLoads = ComputeResolvedPair(record, startFirst, startSecond, source.Alignment2, source.IsClosed, out axes);
                // Both calls write the same axes; the value kept is the one from the end call.
                var endLoads = ComputeResolvedPair(record, endFirst, endSecond, source.Alignment2, source.IsClosed, out axes);
                // Nothing is drawn for a component that is near zero at both ends; a component
                // that is zero at one end only is still drawn as a tapering envelope.
                if (showFirst && (startLoads[0].SquaredMagnitude() > tolerance || endLoads[0].SquaredMagnitude() > tolerance))
                {
                    Vector3D[] previous = null;
                    for (int i = 0; i < samples.Count; i++)
                    {
                        // Interpolation parameter runs from 0 at the first sample to 1 at index
                        // steps, so this assumes SampleTimePoints returns steps + 1 points; with 5
                        // steps, sample 2 gets 0.6 of the start load plus 0.4 of the end load.
                        double t = i / (double) steps;
                        Vector3D[] tips;
                        var load = (1 - t) * startLoads[0] + t * endLoads[0];
                        curves.AddRange(GenerateSamplePoints(samples[i], load, true, showDetails, out tips, axes, 1));
                        // Tips from consecutive samples are joined to trace the envelope of the
                        // varying load, which needs each call to return the same number of tips;
                        // the first sample has no predecessor to join to.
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
                // The second component draws arrows only, with no connecting envelope, unlike the
                // first.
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
    }
}

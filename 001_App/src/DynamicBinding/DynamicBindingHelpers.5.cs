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
            foreach (Route route in source.Items.Elements)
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
            foreach (Route route in source.Items.Elements)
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
            foreach (Route route in source.Items.Elements)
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
            foreach (Route route in source.Items.Elements)
            {
                if (showFirst)
                    curves.AddRange(GenerateSamplePoints(route.Source, inputLoad, true, showDetails, null, 1));
                if (showSecond)
                    curves.AddRange(GenerateSamplePoints(route.Source, outputLoad, false, showDetails, null, 1));
            }
            return curves;
        }
    }
}

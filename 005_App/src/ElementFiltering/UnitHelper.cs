// Display of values in a document's units.
using System;
using System.Globalization;
using Autodesk.Revit.DB;

namespace ElementFiltering
{
    public static partial class UnitHelper
    {
        /// <summary>
        /// A value already converted to the format's unit, rounded to the format's accuracy and
        /// written with as many decimals as the accuracy has (invariant culture); without a format
        /// the value is written as it is.
        /// </summary>
        public static string FormatValue(double value, FormatOptions format, Document document)
        {
            if (format == null || format.Accuracy <= 0) return value.ToString(CultureInfo.InvariantCulture);
            double rounded = Math.Round(value / format.Accuracy) * format.Accuracy;
            return rounded.ToString("F" + Decimals(format.Accuracy), CultureInfo.InvariantCulture);
        }

        /// <summary>The smallest difference the document shows for the spec, in internal units.</summary>
        public static double GetDisplayTolerance(ForgeTypeId spec, Document document)
        {
            FormatOptions format = document.GetUnits().GetFormatOptions(spec);
            return UnitUtils.ConvertToInternalUnits(format.Accuracy, format.GetUnitTypeId());
        }

        /// <summary>The number of decimals a rounding step needs (0.01 gives 2, 1 gives 0).</summary>
        internal static int Decimals(double step)
        {
            int decimals = 0;
            while (decimals < 10 && Math.Abs(step * Math.Pow(10, decimals) - Math.Round(step * Math.Pow(10, decimals))) > 1e-9) decimals++;
            return decimals;
        }
    }
}

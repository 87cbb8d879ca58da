/*
 * Maps an input value onto an axis's output value. A continuous axis rescales the number linearly
 * from its Domain interval to its Range interval. A categorical axis finds the value's position in
 * Categories, then either rescales that index into the interval bounded by its two numeric Values
 * or picks an entry from Values. InterpolateDynamic casts the axis to dynamic so the Interpolate
 * overload is chosen by the object's runtime type. Any other SeriesResult reaches the SeriesResult
 * overload, which returns null.
 */
using System;
using System.Linq;
using Charts.Data;

namespace Charts.Dynamic
{
    public static class DynamicChartExtensions
    {
        public static object InterpolateDynamic(this SeriesResult axis, object value)
        {
            return Interpolate((dynamic)axis, value);
        }
        public static object Interpolate(this ContinuousAxis axis, object value)
        {
            if (axis == null) { Diagnostics.Logger.LogError("Affectation règle interpolation null: "); return null; }
            return Rescale(axis.Domain, axis.Range, Convert.ToDouble(value));
        }
        public static object Interpolate(this CategoricalAxis axis, object value)
        {
            if (axis == null) { Diagnostics.Logger.LogError("Affectation règle discrete null: "); return null; }
            // Matching is by string, so the number 3 and the text "3" find the same category; a
            // null value throws here.
            int index = axis.Categories.IndexOf(value.ToString());
            if (index == -1)
                return null;
            // Only exactly two numeric Values turn on the continuous mapping; three numbers, or
            // two where one isn't numeric, use the lookup branch instead.
            var valuesAllNumeric = axis.Values.All(t => Charting.ChartExtensions.IsNumeric(t));
            if (valuesAllNumeric && axis.Values.Count==2)
            { // interpolation Discretes
                // The category interval is built from 0 and Categories.Count rather than Count -
                // 1, so the index is scaled against the full count.
                var categoryInterval = new Indexing.Interval(0, axis.Categories.Count);
                var valueInterval = new Indexing.Interval(Convert.ToDouble(axis.Values[0]), Convert.ToDouble(axis.Values[1]));
                return Rescale(categoryInterval, valueInterval, index);
            }
            else
            {
                // This early return also keeps the modulo below from dividing by zero.
                if (axis.Values.Count == 0)
                    return null;
                // Extra categories wrap round the Values list: with 5 categories and 3 values,
                // index 4 becomes 4 % 3 = 1 and returns Values[1].
                if (index > axis.Values.Count - 1)
                    index %= axis.Values.Count;
                return axis.Values[index];
            }
        }
        /// <summary>
        /// Catches any SeriesResult that is neither a ContinuousAxis nor a CategoricalAxis when
        /// InterpolateDynamic dispatches at runtime.
        /// </summary>
        public static object Interpolate(this SeriesResult axis, object value)
        {
            return null;
        }
        /// <summary>
        /// Computes (v - source.DfK) / (source.Dfk - source.DfK) * (target.Dfk - target.DfK) + target.DfK. v is
        /// shifted by the source offset, then divided by the source width. A source width of
        /// zero gives an infinite or NaN result, not an exception.
        /// </summary>
        static double Rescale(Indexing.Interval source, Indexing.Interval target, double v)
        {
            double deltaOldValue = source.Dfk - source.DfK;
            double deltaNewValue = target.Dfk - target.DfK;
            return ((v - source.DfK) / deltaOldValue) * deltaNewValue + target.DfK;
        }
    }
}

// Text helpers of 005's views and commands. The ones part 001's WPF helpers
// (App.Features.WpfHelpers) hold forward to them.
using System;
using System.Globalization;
using App.Features;

namespace ViewTextHelpers
{
    public static partial class VisualTreeHelper2
    {
        /// <summary>The label of a key, or null for a missing key.</summary>
        public static string FindString(string key) => string.IsNullOrEmpty(key) ? null : WpfHelpers.ToTitleWords(key);

        /// <summary>The text itself, or the empty text when it is null or empty.</summary>
        public static string AvoidNullOrEmptyValue(string text) => string.IsNullOrEmpty(text) ? string.Empty : text;

        /// <summary>
        /// A value rounded to the precision step and written with at most <paramref name="digits"/>
        /// decimals, followed by the unit symbol when there is one (invariant culture).
        /// </summary>
        public static string FormatValue(double value, string symbol, double precision, int digits)
        {
            double rounded = precision > 0 ? Math.Round(value / precision) * precision : value;
            string text = Math.Round(rounded, digits).ToString("0." + new string('#', Math.Max(digits, 0)), CultureInfo.InvariantCulture);
            return string.IsNullOrEmpty(symbol) ? text : text + " " + symbol;
        }
    }
}

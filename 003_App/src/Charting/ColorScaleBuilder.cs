/*
 * Builds color scales that map decimal positions to colors, and wraps chart data into axis, panel
 * and plot area objects. The parameterless BuildScale spreads a fixed palette evenly over
 * positions and passes them to the two-argument BuildScale. That overload pairs colors with
 * positions and sorts them by position. Count and range checks only log warnings, so a scale is
 * still returned. MergeSeries picks a continuous axis when every x and y value is numeric, and a
 * categorical axis otherwise.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Collections.Generic;
using Diagnostics2;
using Contouring.Text;
using Geometry.Model;
using Charts.Data;
using Charts.Models;
using Factories;

namespace Charting
{
    public static class ColorScaleBuilder
    {
        /// <summary>
        /// Sixteen colors; their order decides which position each one gets in the default scale.
        /// </summary>
        private static System.Drawing.Color[] Palette = new System.Drawing.Color[]
        {
            System.Drawing.Color.FromArgb(230, 72, 77),
            System.Drawing.Color.FromArgb(141, 185, 202),
            System.Drawing.Color.FromArgb(238, 120, 55),
            System.Drawing.Color.FromArgb(252, 209, 109),
            System.Drawing.Color.FromArgb(175, 193, 162),
            System.Drawing.Color.FromArgb(182, 43, 119),
            System.Drawing.Color.FromArgb(143, 114, 176),
            System.Drawing.Color.FromArgb(93, 130, 45),
            System.Drawing.Color.FromArgb(88, 82, 83),
            System.Drawing.Color.FromArgb(36, 19, 95),
            System.Drawing.Color.FromArgb(109, 16, 78),
            System.Drawing.Color.FromArgb(0, 109, 168),
            System.Drawing.Color.FromArgb(240, 172, 27),
            System.Drawing.Color.FromArgb(28, 54, 96),
            System.Drawing.Color.FromArgb(188, 32, 75),
            System.Drawing.Color.FromArgb(208, 106, 19),
        };

        public static ColorStopSet BuildScale(IEnumerable<System.Drawing.Color> colors, IEnumerable<decimal> positions)
        {
            // A count mismatch is only logged; Zip stops at the shorter sequence, so extra colors
            // or positions are dropped. Max and Min throw on an empty positions sequence.
            if (colors.Count() != positions.Count()) Logger.LogWarning(StringTable.ColorCountMismatch());
            if (positions.Max() > decimal.One || positions.Min() < decimal.Zero) Logger.LogWarning(StringTable.PositionOutOfRange());

            // ToDictionary throws on duplicate positions; the SortedDictionary keeps stops in
            // ascending position order.
            return new ColorStopSet { Stops = new SortedDictionary<decimal, System.Drawing.Color>(colors.Zip(positions, (color, position) => new Pair4<System.Drawing.Color, decimal>(color, position)).ToDictionary(pair => pair.Second, pair => pair.First)) };
        }

        public static ColorStopSet BuildScale()
        {
            var valueArray = new List<System.Drawing.Color>();
            var keyArray = new List<decimal>();
            // With sixteen colors the step is 0.0625, giving positions 0, 0.0625, … 0.9375, so
            // position 1 is never used.
            var step = 1D / Palette.Length;

            for (var i = 0; i < Palette.Length; i++)
            {
                valueArray.Add(Palette[i]);
                keyArray.Add(Convert.ToDecimal(step * i));
            }

            return BuildScale(valueArray, keyArray);
        }

        public static SeriesResult MergeSeries(List<object> xValues, List<object> yValues)
        {
            SeriesResult result = null;

            // Both lists must be fully numeric; numeric x with any non-numeric y falls through to
            // the categorical branch.
            if (xValues.All(item => ChartExtensions.IsNumeric(item)))
                if (yValues.All(item => ChartExtensions.IsNumeric(item)))
                {
                    var collector = new
                    {
                        XValues = new List<double>(),
                        YValues = new List<double>(),
                    };

                    xValues.ForEach(item => collector.XValues.Add(Convert.ToDouble(item)));
                    yValues.ForEach(item => collector.YValues.Add(Convert.ToDouble(item)));

                    // Domain is built from the x values and Range from the y values.
                    result = new ContinuousAxis { Domain = Builders2.CreateRange(collector.XValues), Range = Builders2.CreateRange(collector.YValues) };
                    return result;
                }
            // Categories are the distinct string forms of the x values, while Values keeps every y
            // value, so the two counts can differ when x has repeats.
            var categories = xValues.ToStringList().Distinct().ToList();

            result = new CategoricalAxis { Categories = categories, Values = yValues };
            return result;
        }

        private static List<string> ToStringList(this List<object> items)
        {
            var collector = new
            {
                TextValues = new List<string>(),
            };

            // A null item makes ToString throw.
            items.ForEach(item => collector.TextValues.Add(item.ToString()));

            return collector.TextValues;
        }

        public static GradientStops BuildCheckedScale(IEnumerable<System.Drawing.Color> colors, IEnumerable<decimal> positions)
        {
            // Returns null instead of a scale when Cloner.IsNullOrEmpty reports either input.
            // Otherwise it builds the scale in the same way as BuildScale, but into GradientStops.
            if (Cloner.IsNullOrEmpty(colors, StringTable.GetString1(), StringTable.EmptyInputMessage()) || Cloner.IsNullOrEmpty(positions, StringTable.GetString1(), StringTable.EmptyInputMessage())) return null;

            if (colors.Count() != positions.Count()) Logger.LogWarning(StringTable.ColorCountMismatch());
            if (positions.Max() > decimal.One || positions.Min() < decimal.Zero) Logger.LogWarning(StringTable.PositionOutOfRange());

            return new GradientStops { Gradient = new SortedDictionary<decimal, System.Drawing.Color>(colors.Zip(positions, (color, position) => new Pair4<System.Drawing.Color, decimal>(color, position)).ToDictionary(pair => pair.Second, pair => pair.First)) };
        }

        /// <summary>
        /// The legend box is derived from the panels through ChartExtensions.GetBounds.
        /// </summary>
        public static PlotArea WrapSeries(this List<Panel2> panels) => new PlotArea { Panels = panels, Legend = ChartExtensions.GetBounds(panels) };
        public static PlotArea WrapSeries(List<Panel2> panels, BoundingBox legend) => new PlotArea { Panels = panels, Legend = legend };

        /// <summary>
        /// A null axis is replaced by a default AxisOptions, so Axis is never null.
        /// </summary>
        public static Panel2 CreateSeriesItem(List<Shape> shapes, AxisOptions axis = null) => new Panel2 { Series = shapes, Axis = axis == null ? new AxisOptions() : axis };

        public static AxisOptions CreateStyle(double minimum = 1, string title = "black", string format = "none", double spacing = 1, double scale = 1, List<double> ticks = null)
        {
            var options = new AxisOptions { Minimum = minimum, Title = title, Format = format, Spacing = spacing, Scale = scale };

            // Null ticks become a single tick at 0.
            options.Ticks = ticks ?? new List<double> { 0 };

            return options;
        }
    }
}

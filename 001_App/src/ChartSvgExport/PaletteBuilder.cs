/*
 * Builds the color scales, color maps, series data, shape groups and shape styles that the SVG
 * helpers in this namespace turn into markup. Both color factories pair each color with a portion
 * in [0,1] and store the pairs in a SortedDictionary, so lookups run in ascending portion order.
 * When a count or range check fails, the problem is logged and the build still goes ahead. The
 * default scale spreads the sixteen DefaultColors evenly from 0. The shape factories wrap
 * component lists and RangeSettings into GroupItem2 and GroupCollection objects.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using App.Contracts;
using ChartModel;
using DataBuilders;
using Diagnostics;
using Geometry;

using static Resources.StringTable;

namespace ChartSvgExport
{
    public static class PaletteBuilder
    {
        #region LevelGauge

        #region LevelGauge

        #region factory

        /// <param name="iterableItems">A collection type of System.Drawing.Color</param>
        /// <param name="iterablePortions">A collection type of decimal</param>
        public static TickColorMap CreateColorScale(IEnumerable<Color> iterableItems, IEnumerable<decimal> iterablePortions)
        {
            // A count mismatch is only logged. Zip then pairs items only up to the shorter
            // sequence and drops the extra colors or portions.
            if (iterableItems.Count() != iterablePortions.Count())
            {
                Logger.Error(@"mismatch between number of colors and number of portions");
            }
            // An out-of-range portion is logged but still used. With an empty portion sequence,
            // Max() on decimals throws InvalidOperationException before any map is built.
            if (iterablePortions.Max() > 1 || iterablePortions.Min() < 0)
            {
                Logger.Error(@"Illegal portion input, not within [0,1]");
            }
            // The portion becomes the dictionary key, so two equal portions make ToDictionary
            // throw ArgumentException. The SortedDictionary then orders the entries by ascending
            // portion, whatever the input order.
            var colorScale = new TickColorMap
            {
                ColorMap = new SortedDictionary<decimal, Color>(
                    iterableItems.Zip(iterablePortions, (item, portion) => new Pair2<Color, decimal>(item, portion))
                        .ToDictionary(item => item.Second, item => item.First))
            };
            return colorScale;
        }

        public static TickColorMap CreateDefaultColorScale()
        {
            var colors = new List<Color>();
            var portions = new List<decimal>();
            // With 16 default colors the step is 1/16, so the portions run 0, 0.0625, …, 0.9375.
            // The last color sits below 1, not at it.
            var step = 1d / DefaultColors.Length;
            for (int i = 0; i < DefaultColors.Length; i++)
            {
                colors.Add(DefaultColors[i]);
                portions.Add(Convert.ToDecimal(step * i));
            }
            return CreateColorScale(colors, portions);
        }

        /// <summary>
        /// Returns a ScaleOptions with ranges built from the numbers only when every x and every y
        /// value passes IsNumeric. If even one value fails, it returns a LabelSet instead.
        /// </summary>
        public static IDisplayable BuildSeriesData(List<object> xValues, List<object> yValues)
        {
            IDisplayable data = null;
            // All() is true for an empty list, so two empty lists take the numeric branch and
            // CreateRange receives empty lists.
            if (xValues.All(value => ChartExtensions.IsNumeric(value)) && yValues.All(value => ChartExtensions.IsNumeric(value)))
            {
                var xNumbers = new List<double>();
                xValues.ForEach(value => xNumbers.Add(Convert.ToDouble(value)));
                var yNumbers = new List<double>();
                yValues.ForEach(value => yNumbers.Add(Convert.ToDouble(value)));
                data = new ScaleOptions
                {
                    XRange = Builders.CreateRange(xNumbers),
                    YRange = Builders.CreateRange(yNumbers),
                };
                return data;
            }
            else
            {
                // Labels are de-duplicated while Values keep every y value, so the two lists can
                // differ in length. For example, x = "a","b","a" gives labels a,b against three
                // values. Each x value must be non-null because ToString is called on it.
                var labels = xValues.ToStringList().Distinct().ToList();
                data = new LabelSet
                {
                    Labels = labels,
                    Values = yValues
                };
                return data;
            }
        }

        private static List<string> ToStringList(this List<object> values)
        {
            var strings = new List<string>();
            values.ForEach(value => strings.Add(value.ToString()));
            return strings;
        }

        /// <summary>
        /// Works like CreateColorScale, except that it returns null when Cloner.IsNullOrEmpty flags
        /// either sequence. That check runs before Max/Min, so an empty portion list returns null
        /// instead of throwing.
        /// </summary>
        public static SecondaryColorMap CreateColorMap(IEnumerable<Color> colors, IEnumerable<decimal> portions)
        {
            if (Cloner.IsNullOrEmpty(colors, Text010(), @"NULL") || Cloner.IsNullOrEmpty(portions, Text010(), @"NULL")) return null;
            else
            {
                if (colors.Count() != portions.Count())
                {
                    Logger.Error(@"mismatch between number of colors and number of portions");
                }
                if (portions.Max() > 1 || portions.Min() < 0)
                {
                    Logger.Error(@"Illegal portion input, not within [0,1]");
                }
                return new SecondaryColorMap
                {
                    Colors = new SortedDictionary<decimal, Color>(
                        colors.Zip(portions, (item, portion) => new Pair2<Color, decimal>(item, portion))
                            .ToDictionary(item => item.Second, item => item.First))
                };
            }
        }
        #endregion factory

        #region Construct Shape

        public static GroupCollection ToLayer(this List<GroupItem2> items)
        {
            // The group bounds are derived from the items through ChartExtensions.ToBounds.
            return new GroupCollection { Items = items, GroupData = ChartExtensions.ToBounds(items) };
        }

        /// <summary>
        /// The caller's bounds are stored as given and are not checked against the items.
        /// </summary>
        public static GroupCollection ToLayerWithBounds(List<GroupItem2> items, BoundingBox bounds)
        {
            return new GroupCollection { Items = items, GroupData = bounds };
        }

        public static GroupItem2 CreateShapeGroup(List<Component> members, RangeSettings settings = null)
        {
            // A null settings argument is replaced with a new RangeSettings, so the group always
            // carries settings for SvgHelpers to render.
            return new GroupItem2 { Members = members, Settings = settings == null ? new RangeSettings() : settings };
        }

        /// <summary>
        /// In SvgHelpers.ToSvg(RangeSettings), Start becomes rx, Step becomes ry, End becomes fill,
        /// Format becomes stroke, Separator becomes stroke-opacity and Values becomes
        /// stroke-dasharray. A null values argument becomes a single 0.
        /// </summary>
        public static RangeSettings CreateShapeStyle(double start = 1, string format = @"black", string separator = @"none",
            double step = 1, double end = 1, List<double> values = null)
        {
            return new RangeSettings
            {
                Start = start,
                Format = format,
                Separator = separator,
                Step = step,
                End = end,
                Values = values ?? new List<double>() { 0 }
            };
        }
        #endregion Construct Shape

        #endregion LevelGauge

        /// <summary>
        /// Array order sets each color's portion in CreateDefaultColorScale: index i gets i/16.
        /// Reordering entries moves colors along the scale.
        /// </summary>
        private static Color[] DefaultColors = {

            Color.FromArgb(230, 72, 77), // a red
            Color.FromArgb(141, 185, 202), // a light blue
            Color.FromArgb(238, 120, 55), // a orange
            Color.FromArgb(252, 209, 109), // a cream
            Color.FromArgb(175, 193, 162), // a light green
            Color.FromArgb(182, 43, 119), // a magenta
            Color.FromArgb(143, 114, 176), // a light purple
            Color.FromArgb(93, 130, 45), // a green
            Color.FromArgb(88, 82, 83), // a gray
            Color.FromArgb(36, 19, 95), // a purple
            Color.FromArgb(109, 16, 78), // a wine
            Color.FromArgb(0, 109, 168), // a blue
            Color.FromArgb(240, 172, 27), // a yellow
            Color.FromArgb(28, 54, 96), // a navy
            Color.FromArgb(188, 32, 75), // a red-purple
            Color.FromArgb(208, 106, 19) // a brown
        };
        #endregion LevelGauge
    }
}

/*
 * Turns chart model objects into SVG text by string concatenation, alongside helpers that parse
 * colors, flatten object sequences and convert palettes and index sets. A GroupCollection is
 * rendered by emitting every GroupItem2. Each item places its RangeSettings markup in a path and
 * appends each member component, which ConvertElementToSvg hands on through dynamic dispatch to
 * the matching ToSvg overload. A component type without its own overload reaches the private
 * Component fallback, which logs a warning. Every ToSvg overload logs a null argument and returns
 * Text010() instead of markup.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;

using App.Geometry;
using ChartModel;
using GroupCollection = ChartModel.GroupCollection;
using Diagnostics;
using Geometry;

using static Resources.StringTable;

namespace ChartSvgExport
{
    public static class SvgHelpers
    {
        #region LevelGauge

        #region strings
        /// <summary>
        /// The checks run in sequence, and a later match overwrites an earlier one. A string
        /// containing both Text117() and "#" ends up parsed by FromHtml.
        /// </summary>
        public static Color ParseColor(object value)
        {
            var color = new Color();
            if (value is Color)
            {
                color = (Color)value;
            }
            if (value is string)
            {
                var text = Convert.ToString(value);
                if (text.Contains(Text117()))
                {
                    var nameParts = text.Split(',');
                    color = Color.FromName(nameParts[0].Replace("Color [", Text010()));
                }
                // Needs at least five comma-separated parts, or the indexing below throws
                // IndexOutOfRangeException.
                if (text.Contains("FromArgb"))
                {
                    var argbParts = text.Split(',');
                    var alpha = 0;
                    var red = 0;
                    var green = 0;
                    var blue = 0;
                    // A failed TryParse leaves 0. For "FromArgb,255,10,20,30)" the parts give
                    // alpha 255, red 10 and green 20, and stripping non-digits from "30)" gives
                    // blue 30.
                    int.TryParse(argbParts[1].Replace("A=", Text010()), out alpha);
                    int.TryParse(argbParts[2], out red);
                    int.TryParse(argbParts[3], out green);
                    int.TryParse(Regex.Replace(argbParts[4], "[^0-9]", Text010()), out blue);
                    color = Color.FromArgb(alpha, red, green, blue);
                }
                if (text.Contains(@"#"))
                {
                    color = ColorTranslator
                        .FromHtml(text);
                }
            }
            // Input that matches no branch, such as a number, returns default(Color), whose ARGB
            // components are all zero.
            return color;
        }
        #endregion strings

        #region object
        /// <summary>
        /// Through interface covariance this accepts sequences of reference types such as
        /// List&lt;string&gt;, but not List&lt;int&gt;. Any other value yields an empty list, and
        /// null elements are skipped.
        /// </summary>
        public static List<object> ToObjectList(object value)
        {
            var list = new List<object>();
            if (value is IEnumerable<object>)
            {
                var items = (IEnumerable<object>)value;
                var enumerator = items.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    if (enumerator.Current != null) list.Add(enumerator.Current);
                }
            }
            return list;
        }
        #endregion object

        #region factory

        public static SeriesCollection ToChartModel(this PointIndexSet indexSet)
        {
            if (indexSet == null)
            {
                Logger.Warn("cannot construct SeriesCollection of one does not exist, null returned");
                return null;
            }

            // Each position is turned into a PointStyle with an explicit cast. Ranges are assigned
            // to Series directly.
            var series = new SeriesCollection
            {
                Points = indexSet.Positions.Select(position => (PointStyle)position).ToList(),
                Series = indexSet.Ranges,
            };
            return series;
        }

        /// <summary>
        /// An existing SecondaryColorMap is returned as the same instance. The default count of -1
        /// copies PriceColors into a new sorted map. A positive count samples count + 1 evenly
        /// spaced colors.
        /// </summary>
        public static SecondaryColorMap ToColorMap(this IPalette palette, int count = -1)
        {
            if (palette == null) return null;
            if (palette is SecondaryColorMap) return palette as SecondaryColorMap;
            if (count == -1) return new SecondaryColorMap { Colors = new SortedDictionary<decimal, Color>(palette.PriceColors) };
            if (count > 0)
            {
                // Keys and sample positions use the same step. With count = 4 both run at 0,
                // 0.25, 0.5, 0.75, 1.0, so the last key reaches 1.
                var step = 1.0m / count;
                var position = 1d / count;
                var map = new SecondaryColorMap();
                // The loop includes i == count. With count = 2 it writes keys 0, 0.5 and 1.0,
                // sampled at 0, 0.5 and 1.0.
                for (int i = 0; i <= count; i++)
                    map.Colors[step * i] = ChartExtensions.SampleColorAt(palette, position * i);
                return map;
            }
            // Reached for a count of 0 or any negative value other than -1.
            Logger.Warn($@"number of desired color > 0, null returned");
            return null;
        }

        #endregion factory

        #region string

        /// <summary>
        /// Fills a fixed ellipse template. Start, Step and End go straight into rx, ry and fill,
        /// and three placeholders are replaced after that.
        /// </summary>
        public static string ToSvg(this RangeSettings settings)
        {
            if (settings == null)
            {
                Logger.Warn($@"argurment Shape is null, empty string returned");
                return Text010();
            }

            var svg = @"<ellipse rx=""" +
                         settings.Start +
                         @"""" +
                         @" ry=""" +
                         settings.Step +
                         @"""" +
                         @" fill=""" +
                         settings.End +
                         @"""" +
                         @" stroke=""@StrokeColor""" +
                         @" stroke-opacity=""StrokeOpacity""" +
                         @" stroke-dasharray=""StrokeDash""" +
                         @" />";
            var format = settings.Format.ToString();
            // Match is unanchored and case-insensitive, so a match anywhere in the value is enough
            // to trigger the quoted form below.
            var pattern = new Regex(@"(?i)(?=.*[A-Z])([A-Z0-9-_/]){3,}(?<!.*\1.*\1)");
            var formatMatch = pattern.Match(format);
            if (formatMatch.Success)
            {
                var quotedFormat = @"'" +
                         settings.Format +
                         Text239();
                // Placeholders are replaced in order (stroke color, then opacity, then dashes).
                // Text inserted early that contains a later placeholder name would be replaced
                // too.
                svg = svg.Replace(@"@StrokeColor", quotedFormat);
            }
            else
            {
                svg = svg.Replace(@"@StrokeColor", settings.Format.ToString());
            }

            var separator = settings.Separator.ToString();
            var separatorMatch = pattern.Match(separator);
            if (separatorMatch.Success)
            {
                var quotedSeparator = @"'" +
                         settings.Separator +
                         Text239();
                svg = svg.Replace(@"StrokeOpacity", quotedSeparator);
            }
            else
            {
                svg = svg.Replace(@"StrokeOpacity", settings.Separator.ToString());
            }

            var dashes = Text010();
            // Values are joined with Text001() between them. An empty Values list leaves dashes as
            // Text010().
            for (int j = 0; j < settings.Values.Count; j++)
            {
                var value = settings.Values[j].ToString();
                if (j == 0) dashes += value;
                else dashes += Text001() + value;
            }
            svg = svg.Replace(@"StrokeDash", dashes);
            return svg;
        }

        /// <summary>
        /// The settings markup goes inside the path's d attribute, and the members make up the
        /// animate values.
        /// </summary>
        public static string ToSvg(this GroupItem2 item)
        {
            if (item == null)
            {
                Logger.Warn($@"argurment Curve is null, empty string returned");
                return Text010();
            }

            var svg = @"<path d=""" +
                         ToSvg(item.Settings) +
                         @"""><animate attributeName=""path""" +
                         @" begin=""0s""" +
                         @" dur=""6s""" +
                         @" repeatCount=""indefinite""" +
                         @" values=" + @"""";
            // Taken together with the check below, every member is followed by exactly one
            // Text065(), whether there is one member or several. With no members nothing is
            // appended.
            for (int i = 0; i < item.Members.Count; i++)
            {
                svg += item.Members[i].ConvertElementToSvg();
                if (item.Members.Count > 1)
                {
                    svg += Text065();
                }
            }

            if (item.Members.Count == 1)
            {
                svg += Text065();
            }

            svg += @"""></animate></path>";
            return svg;
        }

        /// <summary>
        /// Width and height come from the bounding box of the group. The viewBox is built from the
        /// minimum X and Y followed by the width and height.
        /// </summary>
        public static string ToSvg(this GroupCollection group)
        {
            if (group == null)
            {
                Logger.Warn($@"argurment ShapeBound is null, empty string returned");
                return Text010();
            }

            // Bounds are recomputed from the group through ChartExtensions.ToBounds instead of
            // read from GroupData. For min (2,3) and max (10,7), width is 8 and height 4, and the
            // viewBox is "2 3 8 4".
            var bounds = ChartExtensions.ToBounds(group);
            var width = (bounds.Max.X - bounds.Min.X).ToString();
            var height = (bounds.Max.Y - bounds.Min.Y).ToString();
            var svg = @"width=""" + width + @"""" + @" height=""" + height + @"""" +
                    @" viewBox=""";
            var viewHeight = bounds.Max.Y - bounds.Min.Y;
            var offsetX = (-bounds.Min.X).ToString();
            var offsetY = (-bounds.Min.Y).ToString();
            svg += bounds.Min.X + @" " + bounds.Min.Y + @" "
                 + width + @" " +
                 @"" + height +
                 @""">";
            // Items are emitted in list order, so later items are drawn over earlier ones.
            for (var j = 0; j < group.Items.Count; j++)
            {
                svg += group.Items[j].ToSvg();
            }
            svg += @"</svg>";
            return svg;
        }

        /// <summary>
        /// The dynamic call picks the ToSvg overload by runtime type. Because the call sits inside
        /// this class, the private Component overload is the match for types that have no overload
        /// of their own.
        /// </summary>
        public static string ConvertElementToSvg(this Component element)
        {
            return ToSvg((dynamic)element);
        }

        public static string ToSvg(this Vector3D point)
        {
            if (point == null)
            {
                Logger.Warn(@"argurment Point is null, empty string returned");
                return Text010();
            }

            // X and Y become the radii, and the fill is fixed at 0.5.
            double fill = 0.5;
            var svg = @"<ellipse rx=""" + point.X + @"""" + @" ry=""" + point.Y + @"""" +
                    @" fill=""" + fill +
                    @""" stroke=""black"" />";
            return svg;
        }

        public static string ToSvg(this LineSegment segment)
        {
            if (segment == null)
            {
                Logger.Warn("argurment Rectangle is null, empty string returned");
                return Text010();
            }

            // Only the two end points are written, so the polygon has two vertices.
            var first = segment.First;
            var second = segment.Second;
            var svg = @"<polygon points=""" + first.X + @"," + first.Y + @" " +
                    second.X + @"," + second.Y + @"""" +
                    @" fill=""url(#lg-0)""" + @" stroke-width=""1""" + @" />";
            return svg;
        }

        public static string ToSvg(this Circle circle)
        {
            if (circle == null)
            {
                Logger.Warn($@"argurment Circle is null, empty string returned");
                return Text010();
            }

            // The origin supplies rx/ry, and Angle is written as r.
            var origin = circle.Origin;
            var svg = @"<ellipse rx=""" + origin.X + @""" ry=""" + origin.Y + @"""" +
                    @" r=""" + circle.Angle + @"""" +
                    @" fill=""url(#lg-0)"" stroke=""gray"" />";
            return svg;
        }

        public static string ToSvg(this CircularArc arc)
        {
            if (arc == null)
            {
                Logger.Warn($@"argurment Arc is null, empty string returned");
                return Text010();
            }

            // Convert.ToInt32(bool) gives 1 or 0. A sweep of 3π/2 exceeds π, so largeArc is 1. The
            // sweep flag is 1 when ContainsAngleArc returns false for the unit Z axis with
            // tolerance 1e-06.
            var largeArc = Convert.ToInt32(GeometryExtensions3.ArcSweep(arc) > Math.PI);
            var sweep = Convert.ToInt32(!GeometryExtensions3.ContainsAngleArc(arc, Vector3.UnitZ, 1e-06));
            var start = GeometryExtensions3.PresentValue(arc);
            var end = GeometryExtensions3.EndPoint(arc);
            // Text289() separates the numbers within each pair, and Text001() separates the flags
            // from the end point.
            var svg = @"<path d = ""M "
                    + start.X + Text289() + start.Y +
                    @" A " + arc.Radius + Text289() + arc.Radius +
                    @" 0 " + largeArc + Text289() + sweep +
                    Text001() + end.X + Text289() + end.Y +
                    @"""" + @" stroke = ""gray"" fill=""none""/>";
            return svg;
        }

        public static string ToSvg(this Ellipse2 ellipse)
        {
            if (ellipse == null)
            {
                Logger.Warn($@"argurment Ellipse is null, empty string returned");
                return Text010();
            }

            var center = ellipse.Center;
            // VectorAngle returns radians, which are converted to degrees. An angle of π/2 between
            // the major axis and unit X is written as 90.
            var svg = @"<ellipse rx=""" + center.X + @"""" + @" ry=""" + center.Y + @"""" +
                    @" skewX=""" + ellipse.MajorRadius + @"""" + @" skewY=""" + ellipse.MinorRadius
                    + @"""" + @" rotate-degree=""" + (GeometryExtensions3.VectorAngle(ellipse.MajorAxis, Vector3.UnitX) * 180 / Math.PI)
                    + Text001() + center.X + Text001() + center.Y + @")"" fill=""url(#lg-0)"" stroke=""gray"" />";
            return svg;
        }

        public static string ToSvg(this Polyline polyline)
        {
            if (polyline == null)
            {
                Logger.Warn($@"argurment Polyline is null, empty string returned");
                return Text010();
            }

            // Writes "M" followed by the corners joined with Text001(). With no corners the result
            // is "M" plus the closing text.
            var corners = polyline.Corners;
            var svg = @"M";
            for (int i = 0; i < corners.Count; i++)
            {
                if (i == 0)
                {
                    svg += corners[i].X + Text001() +
                         corners[i].Y;
                }
                else svg += Text001() + corners[i].X + Text001() +
                          corners[i].Y;
            }
            svg += @"""" + @" />";
            return svg;
        }

        public static string ToSvg(this ParametricCurve curve)
        {
            if (curve == null)
            {
                Logger.Warn($@"argurment Spline is null, empty string returned");
                return Text010();
            }

            var points = curve.Points;
            var svg = "M";
            // count is a double, so the divisions below are floating-point and % 1 tests for a
            // whole-number result.
            double count = System.Linq.Enumerable.Count(curve.Points);
            var isCubic = false;
            // 4 or 7 points give a whole number here (0 or 1), so they count as cubic. 5 points
            // fail this test but pass the next one, since (5-3)/2 = 1, so they are not cubic. 6
            // points pass neither test and fall through to cubic.
            if ((count - 4) / 3 % 1 == 0)
            {
                isCubic = true;
            }
            else if ((count - 3) / 2 % 1 == 0)
            {
                isCubic = false;
            }
            else isCubic = true;

            for (int i = 0; i < points.Count; i++)
            {
                if (i == 0)
                {
                    // Only the first point carries the " A0,0,0,0," prefix and the flag triple,
                    // which depends on isCubic. Later points are appended with Text001()
                    // separators.
                    svg += " A0,0,0,0," + points[i].X + Text001() + points[i].Y;
                    if (isCubic)
                    {
                        svg += @" 0 0 1";
                    }
                    else
                    {
                        svg += @" 0 1 0";
                    }
                }
                else
                {
                    svg += Text001() + points[i].X + Text001() + points[i].Y;
                }
            }
            svg += @"""" + @" />";
            return svg;
        }

        /// <summary>
        /// Fallback for components without a dedicated overload. It logs the runtime type name and
        /// returns Text010(), so such members add nothing to the path's values.
        /// </summary>
        private static string ToSvg(this Component element)
        {
            if (element == null)
            {
                Logger.Warn(@"argument Component is null, empty string returned");
                return Text010();
            }

            Logger.Warn(Text010() + element.GetType().Name + @" is not implemented in code, empty string returned");
            return Text010();
        }

        #endregion string
        #endregion LevelGauge
    }
}

/*
 * Converts chart, geometry and colour values between representations: loosely formatted objects
 * into colours, meshes into point series, units into gradient stop tables, and shapes into SVG
 * markup strings. ToSvgEntry dispatches on the runtime shape type to one writer per type, and the
 * container writers nest. ToSvgNetwork writes a header and a transform and then each panel through
 * ToSvgLayer. ToSvgLayer writes its axis through ToSvgPath and each series back through
 * ToSvgEntry. Every markup fragment comes from StringTable, and every SVG writer logs through
 * Diagnostics.Logger and returns StringTable.GetString1() when given null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using Charts.Models;
using Contouring.Text;
using Geometry;
using Geometry.Model;

namespace Charting
{
    public static class ConversionExtensions
    {
        /// <summary>
        /// The conversions are tested one after another rather than as alternatives, so when a
        /// string matches several markers the last matching branch wins. A Color passes through
        /// unchanged. Any other input, including null or an unmatched string, yields
        /// default(Color).
        /// </summary>
        public static Color ToColor(object value)
        {
            Color color = default(Color);
            if (value is Color) color = (Color)value;
            if (value is string)
            {
                string text = Convert.ToString(value);
                if (text.Contains(StringTable.GetString294()))
                    color = Color.FromName(text.Split(',')[0].Replace(StringTable.ColorNameTrim(), StringTable.GetString1()));
                if (text.Contains(StringTable.ArgbMarker()))
                {
                    // Reads alpha, red, green and blue from comma-separated parts 1 to 4. A part
                    // that fails to parse leaves its component at 0.
                    string[] parts = text.Split(',');
                    int alpha = 0;
                    int red = 0;
                    int green = 0;
                    int blue = 0;
                    int.TryParse(parts[1].Replace(StringTable.ArgbPrefix(), StringTable.GetString1()), out alpha);
                    int.TryParse(parts[2], out red);
                    int.TryParse(parts[3], out green);
                    // Strips every non-digit from the blue part so that trailing characters do not
                    // make parsing fail; for example " 200x" parses as 200.
                    int.TryParse(Regex.Replace(parts[4], "[^0-9]", StringTable.GetString1()), out blue);
                    // Color.FromArgb throws ArgumentException when any component lies outside 0 to
                    // 255.
                    color = Color.FromArgb(alpha, red, green, blue);
                }
                // ColorTranslator.FromHtml parses the whole text. Because this branch runs last,
                // it overrides the earlier branches whenever its marker is present.
                if (text.Contains(StringTable.HtmlColorMarker())) color = ColorTranslator.FromHtml(text);
            }
            return color;
        }

        /// <summary>
        /// Only IEnumerable&lt;object&gt; inputs are read, which through covariance covers
        /// sequences of reference types but not, for example, a List&lt;int&gt;. Null items are
        /// dropped, and any other input gives an empty list, never null.
        /// </summary>
        public static List<object> ToObjectList(object value)
        {
            List<object> items = new List<object>();
            if (value is IEnumerable<object> sequence)
            {
                foreach (object item in sequence)
                {
                    if (item != null) items.Add(item);
                }
            }
            return items;
        }

        /// <summary>
        /// Logs an error and returns null for a null mesh. Otherwise each vertex goes through the
        /// explicit PointItem conversion, and the mesh's Segments are assigned directly to the
        /// series.
        /// </summary>
        public static PointSeries ToChartModel(this Mesh2 mesh)
        {
            if (mesh == null)
            {
                Diagnostics.Logger.LogError(StringTable.NullMeshMessage());
                return null;
            }
            return new PointSeries
            {
                Points = mesh.Vertices.Select(point => (PointItem)point).ToList(),
                Segments = mesh.Segments
            };
        }

        /// <summary>
        /// A unit that already is a GradientStops is returned as the same instance. With the
        /// default count of -1, the unit's own stops are copied into a new sorted dictionary. Any
        /// count that is neither -1 nor positive logs an error and returns null.
        /// </summary>
        public static GradientStops ToColorScale(this Unit unit, int count = -1)
        {
            if (unit == null) return null;
            if ((object)unit is GradientStops stops) return stops;
            if (count == -1) return new GradientStops { Gradient = new SortedDictionary<decimal, Color>(unit.Stops) };
            if (count > 0)
            {
                // Positions and colour fractions both use 1/count. For count 4, both are 0, 0.25,
                // 0.5, 0.75, 1, giving count+1 stops.
                decimal step = 1.0m / count;
                // The keys are decimal, while ChartExtensions.ColorAt receives the same fraction
                // as a double.
                double fraction = 1d / count;
                GradientStops result = new GradientStops();
                for (int i = 0; i <= count; i++)
                {
                    decimal position = step * i;
                    result.Gradient[position] = ChartExtensions.ColorAt(unit, fraction * i);
                }
                return result;
            }
            Diagnostics.Logger.LogError(StringTable.InvalidStopCountMessage());
            return null;
        }

        /// <summary>
        /// Builds a template from Minimum, Spacing and Scale, then replaces the title, format and
        /// tick placeholders in that order. String.Replace substitutes every occurrence of a
        /// placeholder.
        /// </summary>
        public static string ToSvgPath(this AxisOptions axis)
        {
            if (axis == null)
            {
                Diagnostics.Logger.LogError(StringTable.NullAxisMessage());
                return StringTable.GetString1();
            }
            string svg = StringTable.AxisTemplateStart() + axis.Minimum.ToString() + StringTable.AxisTemplateSpacing() + axis.Spacing.ToString() + StringTable.AxisTemplateScale() + axis.Scale.ToString() + StringTable.AxisTemplateEnd();
            string title = axis.Title.ToString();
            Regex pattern = new Regex(StringTable.AxisValuePattern());
            // When AxisValuePattern matches, the title is enclosed between
            // StringTable.WrapPrefix() and StringTable.GetString169(); otherwise it is inserted as
            // it is. The format below follows the same rule with the same pattern.
            if (pattern.Match(title).Success)
            {
                string wrappedTitle = StringTable.WrapPrefix() + axis.Title.ToString() + StringTable.GetString169();
                svg = svg.Replace(StringTable.TitlePlaceholder(), wrappedTitle);
            }
            else svg = svg.Replace(StringTable.TitlePlaceholder(), axis.Title.ToString());
            string format = axis.Format.ToString();
            if (pattern.Match(format).Success)
            {
                string wrappedFormat = StringTable.WrapPrefix() + axis.Format.ToString() + StringTable.GetString169();
                svg = svg.Replace(StringTable.FormatPlaceholder(), wrappedFormat);
            }
            else svg = svg.Replace(StringTable.FormatPlaceholder(), axis.Format.ToString());
            string ticks = StringTable.GetString1();
            // Joins the ticks with StringTable.GetString12() between neighbours, so ticks a, b, c
            // give a, separator, b, separator, c. With no ticks, the placeholder is replaced by
            // StringTable.GetString1().
            for (int i = 0; i < axis.Ticks.Count; i++)
            {
                string tick = axis.Ticks[i].ToString();
                if (i == 0) ticks += tick;
                else ticks = ticks + StringTable.GetString12() + tick;
            }
            svg = svg.Replace(StringTable.TicksPlaceholder(), ticks);
            return svg;
        }

        public static string ToSvgLayer(this Panel2 panel)
        {
            if (panel == null)
            {
                Diagnostics.Logger.LogError(StringTable.NullPanelMessage());
                return StringTable.GetString1();
            }
            string svg = StringTable.PanelTemplateStart() + ToSvgPath(panel.Axis) + StringTable.PanelTemplateBody();
            // Together with the check after the loop, every series entry ends up followed by
            // exactly one StringTable.GetString56(). With several series it is appended inside the
            // loop, and with a single series it is appended once afterwards. With no series, none
            // is written.
            for (int i = 0; i < panel.Series.Count; i++)
            {
                svg += ToSvgEntry(panel.Series[i]);
                if (panel.Series.Count > 1) svg += StringTable.GetString56();
            }
            if (panel.Series.Count == 1) svg += StringTable.GetString56();
            svg += StringTable.PanelTemplateEnd();
            return svg;
        }

        public static string ToSvgNetwork(this PlotArea area)
        {
            if (area == null)
            {
                Diagnostics.Logger.LogError(StringTable.NullPlotAreaMessage());
                return StringTable.GetString1();
            }
            // The size and the offset both come from the plot area's bounds. For a minimum corner
            // (2, 3) and a maximum (12, 8), the header gets width 10 and height 5, and the
            // transform gets height 5 and the negated offsets -2 and -3.
            BoundingBox bounds = ChartExtensions.GetBounds(area);
            string width = (bounds.Max.X - bounds.Min.X).ToString();
            string height = (bounds.Max.Y - bounds.Min.Y).ToString();
            string svg = StringTable.SvgHeaderStart() + width + StringTable.SvgHeaderHeight() + height + StringTable.SvgHeaderEnd();
            double flipHeight = bounds.Max.Y - bounds.Min.Y;
            string offsetX = (-bounds.Min.X).ToString();
            string offsetY = (-bounds.Min.Y).ToString();
            svg = svg + StringTable.TransformStart() + flipHeight.ToString() + StringTable.TransformTranslate() + offsetX + StringTable.GetString220() + offsetY + StringTable.TransformEnd();
            // Panels are rendered in list order inside the transform opened above, before the
            // footer closes the markup.
            for (int i = 0; i < area.Panels.Count; i++) svg += ToSvgLayer(area.Panels[i]);
            svg += StringTable.SvgFooter();
            return svg;
        }

        /// <summary>
        /// The switch takes the first case whose type matches, so the case order decides which
        /// writer receives a value that matches several types. A null shape matches no type pattern
        /// and falls to ToSvgUnsupported, which logs it.
        /// </summary>
        public static string ToSvgEntry(this Shape shape)
        {
            object item = shape;
            switch (item)
            {
                case Point2 point: return ToSvgPoint(point);
                case Segment segment: return ToSvgLine(segment);
                case Ray ray: return ToSvgCircle(ray);
                case Circle circle: return ToSvgArc(circle);
                case Arc arc: return ToSvgSector(arc);
                case Polyline polyline: return ToSvgPolygon(polyline);
                case NurbsCurve curve: return ToSvgSpline(curve);
                case AxisOptions axis: return ToSvgPath(axis);
                case Panel2 panel: return ToSvgLayer(panel);
                case PlotArea area: return ToSvgNetwork(area);
                default: return ToSvgUnsupported(shape);
            }
        }

        public static string ToSvgPoint(this Point2 point)
        {
            if (point == null)
            {
                Diagnostics.Logger.LogError(StringTable.NullPointMessage());
                return StringTable.GetString1();
            }
            // Points are drawn with a fixed radius of 0.5, whatever the coordinates' scale.
            double radius = 0.5;
            return StringTable.CircleStart() + point.X.ToString() + StringTable.CenterY() + point.Y.ToString() + StringTable.CircleRadius() + radius.ToString() + StringTable.ElementEnd();
        }

        public static string ToSvgLine(this Segment segment)
        {
            if (segment == null)
            {
                Diagnostics.Logger.LogError(StringTable.NullSegmentMessage());
                return StringTable.GetString1();
            }
            Point2 start = segment.Start;
            Point2 end = segment.End;
            return StringTable.LineStart() + start.X.ToString() + StringTable.LineY1() + start.Y.ToString() + StringTable.LineX2() + end.X.ToString() + StringTable.LineY2() + end.Y.ToString() + StringTable.ElementEnd();
        }

        public static string ToSvgCircle(this Ray ray)
        {
            if (ray == null)
            {
                Diagnostics.Logger.LogError(StringTable.NullRayMessage());
                return StringTable.GetString1();
            }
            // The ray is written as a circle at its Center, with its Length as the radius.
            Point2 center = ray.Center;
            return StringTable.CircleStart() + center.X.ToString() + StringTable.CenterY() + center.Y.ToString() + StringTable.CircleRadius() + ray.Length.ToString() + StringTable.ElementEnd();
        }

        public static string ToSvgArc(this Circle circle)
        {
            if (circle == null)
            {
                Diagnostics.Logger.LogError(StringTable.NullCircleMessage());
                return StringTable.GetString1();
            }
            // Convert.ToInt32 turns each condition into a flag of 1 or 0. largeArc is 1 when the
            // span exceeds Math.PI, so a span of 3π/2 gives 1 and π/2 gives 0. sweep is 1 when the
            // arc is not counter-clockwise about the Z axis within a 1e-06 tolerance.
            int largeArc = Convert.ToInt32(GeometryExtensions3.ArcSpan(circle) > Math.PI);
            int sweep = Convert.ToInt32(!GeometryExtensions3.IsCounterClockwiseArc(circle, Vector.ZAxis, 1e-06));
            Point2 start = GeometryExtensions3.ComputeStartpoint(circle);
            Point2 end = GeometryExtensions3.ComputeEndpoint(circle);
            // The radius is written twice, once as the x radius and once as the y radius.
            return StringTable.ArcPathStart() + start.X.ToString() + StringTable.GetString220() + start.Y.ToString() + StringTable.ArcRadius() + circle.Radius.ToString() + StringTable.GetString220() + circle.Radius.ToString() + StringTable.ArcFlags() + largeArc.ToString() + StringTable.GetString220() + sweep.ToString() + StringTable.GetString12() + end.X.ToString() + StringTable.GetString220() + end.Y.ToString() + StringTable.ElementEnd();
        }

        public static string ToSvgSector(this Arc arc)
        {
            if (arc == null)
            {
                Diagnostics.Logger.LogError(StringTable.NullArcMessage());
                return StringTable.GetString1();
            }
            Point2 origin = arc.Origin;
            // Takes the angle between the arc's XAxis and the world X axis and converts it from
            // radians to degrees, so π/2 becomes 90.
            double rotation = GeometryExtensions3.ArcAngle(arc.XAxis, Vector.XAxis) * 180d / Math.PI;
            // The origin appears twice: once as the centre and again after the rotation angle.
            return StringTable.SectorStart() + origin.X.ToString() + StringTable.CenterY() + origin.Y.ToString() + StringTable.SectorStartAngle() + arc.StartAngle.ToString() + StringTable.SectorEndAngle() + arc.EndAngle.ToString() + StringTable.SectorRotation() + rotation.ToString() + StringTable.GetString12() + origin.X.ToString() + StringTable.GetString12() + origin.Y.ToString() + StringTable.SectorEnd();
        }

        public static string ToSvgPolygon(this Polyline polyline)
        {
            if (polyline == null)
            {
                Diagnostics.Logger.LogError(StringTable.NullPolylineMessage());
                return StringTable.GetString1();
            }
            List<Point2> points = polyline.Points;
            string svg = StringTable.PolygonStart();
            // Only the first point lacks a leading StringTable.GetString12(), so every coordinate
            // number is separated from the next. An empty point list yields only the start and end
            // markup.
            for (int i = 0; i < points.Count; i++)
            {
                if (i == 0) svg = svg + points[i].X.ToString() + StringTable.GetString12() + points[i].Y.ToString();
                else svg = svg + StringTable.GetString12() + points[i].X.ToString() + StringTable.GetString12() + points[i].Y.ToString();
            }
            svg += StringTable.ElementEnd();
            return svg;
        }

        public static string ToSvgSpline(this NurbsCurve curve)
        {
            if (curve == null)
            {
                Diagnostics.Logger.LogError(StringTable.NullNurbsMessage());
                return StringTable.GetString1();
            }
            List<Point2> points = curve.ControlPoints;
            string svg = StringTable.SplinePathStart();
            double count = points.Count();
            bool cubic;
            // Chooses the command from the control point count. A count passes the cubic test when
            // (count-4)/3 is whole (4, 7, 10) and the quadratic test when (count-3)/2 is whole (3,
            // 5, 7). Cubic is tested first, so 7 stays cubic while 3 and 5 become quadratic.
            // Counts that pass neither test, such as 6, default to cubic.
            if ((count - 4d) / 3d % 1d == 0d) cubic = true;
            else if ((count - 3d) / 2d % 1d == 0d) cubic = false;
            else cubic = true;
            for (int i = 0; i < points.Count; i++)
            {
                if (i == 0)
                {
                    svg = svg + StringTable.SplineMoveTo() + points[i].X.ToString() + StringTable.GetString12() + points[i].Y.ToString();
                    // The command is emitted once, after the first point, and all remaining points
                    // follow it as one run of coordinates.
                    if (cubic) svg += StringTable.CubicCommand();
                    else svg += StringTable.QuadraticCommand();
                }
                else svg = svg + StringTable.GetString12() + points[i].X.ToString() + StringTable.GetString12() + points[i].Y.ToString();
            }
            svg += StringTable.ElementEnd();
            return svg;
        }

        /// <summary>
        /// Reached from ToSvgEntry's default case. It logs the runtime type name of the unhandled
        /// shape and returns StringTable.GetString1().
        /// </summary>
        private static string ToSvgUnsupported(this Shape shape)
        {
            if (shape == null)
            {
                Diagnostics.Logger.LogError(StringTable.NullShapeMessage());
                return StringTable.GetString1();
            }
            Diagnostics.Logger.LogError(StringTable.UnsupportedShapeStart() + shape.GetType().Name + StringTable.UnsupportedShapeEnd());
            return StringTable.GetString1();
        }
    }
}

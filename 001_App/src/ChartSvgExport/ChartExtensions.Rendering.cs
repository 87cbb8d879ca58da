/*
 * Computes bounding boxes for chart items, samples colors from palettes, builds color-bar meshes
 * with tick labels and a legend, and draws arrow heads. Several public entry points cast their
 * argument to dynamic, so the runtime type picks the matching overload in this class:
 * ConvertFigure, SampleColorAt, BuildMeshFromSeries and BuildArrow2. The guts-based BuildChart
 * measures the surrounding scene, derives the bar size, origin and text size from it, then hands
 * off to the explicit BuildChart. That method builds the bar through BuildMeshFromSeries and
 * formats its tick labels through FormatNumber. Most methods log a null receiver and return null,
 * Color.Transparent or an empty list instead of throwing.
 */
using System;
using System.Drawing;
using System.Linq;

namespace ChartSvgExport
{
    public static partial class ChartExtensions
    {
        /// <summary>
        /// Accumulates the dynamic bounds of every member into a fresh box with the BoundingBox +
        /// operator; a group with no members returns the untouched new box.
        /// </summary>
        public static Geometry.BoundingBox ToBounds(this ChartModel.GroupItem2 d)
        {
            if (d == null)
            {
                Diagnostics.Logger.Error(Resources.StringTable.GroupItemIsNull());
                return null;
            }
            var bounds = new Geometry.BoundingBox();
            for (var i = 0; i < d.Members.Count; i++)
                bounds += App.Geometry.GeometryExtensions3.DynamicBounds(d.Members[i]);
            return bounds;
        }

        /// <summary>
        /// Each group is measured through the single-group overload, so a null element is logged
        /// there and its null result is folded into the running sum.
        /// </summary>
        public static Geometry.BoundingBox ToBounds(this System.Collections.Generic.List<ChartModel.GroupItem2> d)
        {
            if (d == null)
            {
                Diagnostics.Logger.Error(Resources.StringTable.GroupItemIsNull());
                return null;
            }

            var bounds = new Geometry.BoundingBox();
            for (var i = 0; i < d.Count; i++)
                bounds += d[i].ToBounds();
            return bounds;
        }

        public static Geometry.BoundingBox ToBounds(this ChartModel.GroupCollection d)
        {
            if (d == null)
            {
                Diagnostics.Logger.Error(Resources.StringTable.GroupCollectionIsNull());
                return null;
            }

            // Returns the stored GroupData box as is; the members of the collection are not
            // re-measured here.
            return d.GroupData;
        }

        public static Geometry.BoundingBox ToBounds(this System.Collections.Generic.List<ChartModel.GroupCollection> d)
        {
            if (d == null)
            {
                Diagnostics.Logger.Error(Resources.StringTable.GroupCollectionIsNull());
                return null;
            }

            var bounds = new Geometry.BoundingBox();
            for (var i = 0; i < d.Count; i++)
                bounds += d[i].ToBounds();
            return bounds;
        }

        public static Geometry.BoundingBox ToBounds(this ChartModel.SeriesCollection d)
        {
            if (d == null)
            {
                Diagnostics.Logger.Error(Resources.StringTable.SeriesCollectionIsNull());
                return null;
            }

            // Only the Point of each PointStyle is measured; colors play no part in the extent.
            return
                App.Geometry.GeometryExtensions3.BoundsOfBoxes(d.Points.Select(d_ => d_.Point)
                    .ToList());
        }

        public static Geometry.BoundingBox ToBounds(this ChartModel.PointStyle d)
        {
            if (d == null)
            {
                Diagnostics.Logger.Error(Resources.StringTable.PointStyleIsNull());
                return null;
            }

            return App.Geometry.GeometryExtensions3.BoundsOfPoint(d.Point);
        }

        public static Geometry.BoundingBox ToBounds(this ChartModel.SeriesStyle d)
        {
            if (d == null)
            {
                Diagnostics.Logger.Error(Resources.StringTable.SeriesStyleIsNull());
                return null;
            }

            return App.Geometry.GeometryExtensions3.DynamicBounds(d.Data);
        }

        public static Geometry.BoundingBox ConvertFigure(this ChartModel.ITinted d)
        {
            if (d == null)
            {
                Diagnostics.Logger.Error(Resources.StringTable.TintedIsNull());
                return null;
            }

            // The dynamic cast defers overload resolution to run time, so the most specific
            // ToBounds for d's concrete type wins. The private ITinted overload below catches any
            // tinted type that has no dedicated overload.
            return ToBounds((dynamic)d);
        }

        private static Geometry.BoundingBox ToBounds(this ChartModel.ITinted d)
        {
            object o;
            // Calls a method by name on d through Logger.TryInvoke. The result is accepted only
            // when the call succeeds and yields a BoundingBox; anything else is logged with d's
            // type name and null is returned.
            if (Diagnostics.Logger.TryInvoke(d, Resources.StringTable.CachedString877(), out o) && o is Geometry.BoundingBox) return o as Geometry.BoundingBox;
            Diagnostics.Logger.Error(Resources.StringTable.NoBoundsForTypePrefix() + d.GetType().Name + Resources.StringTable.Text166());
            return null;
        }

        public static Color SampleColor(this ChartModel.TickColorMap d, double f)
        {
            if (d == null)
            {
                Diagnostics.Logger.Error(Resources.StringTable.PaletteIsNull());
                return Color.Transparent;
            }

            if (double.IsNaN(f))
            {
                Diagnostics.Logger.Warning(Resources.StringTable.FractionIsNaN());
                return Color.Transparent;
            }

            // Clamps f into [0, 1], so out-of-range fractions take the color of the nearest end of
            // the map.
            f = f > 1 ? 1 : f < 0 ? 0 : f;

            // Both searches go by position in ColorMap, so keys must be in ascending order. first
            // is the nearest key at or above f, last the nearest at or below. Example: map {0:
            // black, 1: white} and f = 0.25 give last = (0, black) and first = (1, white).
            var first = d.ColorMap.FirstOrDefault(d_ => d_.Key >= (decimal)f);
            var last = d.ColorMap.LastOrDefault(d_ => d_.Key <= (decimal)f);

            // No key at or below f means f lies under the lowest key, so the color of the first
            // entry is returned unblended.
            if (last.Equals(default(System.Collections.Generic.KeyValuePair<decimal, Color>)))
            {
                last = d.ColorMap.First();
                return last.Value;
            }

            // No key at or above f means f lies beyond the highest key, so the color of the final
            // entry is returned.
            if (first.Equals(default(System.Collections.Generic.KeyValuePair<decimal, Color>)))
            {
                last = d.ColorMap.Last();
                return last.Value;
            }

            // The lower key goes first. For the black-to-white example with f = 0.25, each channel
            // becomes 255 × 0.25 = 63.75, which rounds to 64. An exact key match makes both
            // neighbors the same entry, and that entry's color comes back directly.
            return InterpolateColor(last, first, (decimal)f);
        }

        public static Color SampleColor(this ChartModel.SecondaryColorMap d, double f)
        {
            if (d == null)
            {
                Diagnostics.Logger.Error(Resources.StringTable.PaletteIsNull());
                return Color.Transparent;
            }

            if (double.IsNaN(f))
            {
                Diagnostics.Logger.Warning(Resources.StringTable.FractionIsNaN());
                return Color.Transparent;
            }

            // Clamping keeps f inside the key range the bands cover.
            f = f > 1 ? 1 : f < 0 ? 0 : f;

            // This is a step lookup with no blending: the color of the last key at or below f.
            // Example: keys {0: red, 0.5: blue} with f = 0.7 give blue. If no key qualifies, the
            // default pair's Value is returned, which is Color.Empty.
            return d.ColorMap.LastOrDefault(d_ => d_.Key <= (decimal)f)
                .Value;
        }

        public static Color SampleColorRange(this ChartModel.IPalette d, double value, double min, double max)
        {
            if (d == null)
            {
                Diagnostics.Logger.Error(Resources.StringTable.PaletteIsNull());
                return Color.Transparent;
            }

            // Maps value linearly into a fraction: value 15 with min 10 and max 20 gives 0.5. When
            // min equals max the double division yields ±Infinity, which the samplers clamp to 0
            // or 1, or NaN (0/0), which they log and answer with Transparent.
            return d.SampleColorAt((value - min) / (max - min));
        }

        public static Color SampleColorAt(this ChartModel.IPalette d, double f)
        {
            if (d == null)
            {
                Diagnostics.Logger.Error(Resources.StringTable.PaletteIsNull());
                return Color.Transparent;
            }

            // Runtime dispatch picks the TickColorMap or SecondaryColorMap overload. A palette
            // type with neither overload fails in the runtime binder.
            return SampleColor((dynamic)d, f);
        }

        private static Color InterpolateColor(System.Collections.Generic.KeyValuePair<decimal, Color> first,
            System.Collections.Generic.KeyValuePair<decimal, Color> second, decimal d)
        {
            // Clamps d into [first.Key, second.Key] so diff_pos stays within 0..1.
            d = d > first.Key ? d < second.Key ? d : second.Key : first.Key;
            var diff = second.Key - first.Key;

            // Equal keys would make the decimal division below throw DivideByZeroException, so the
            // first color is returned instead.
            if (diff == decimal.Zero) return first.Value;
            var diff_pos = (d - first.Key) / diff;
            // Channels are blended in decimal. Math.Round on a decimal rounds midpoints to even,
            // so 127.5 becomes 128 and 126.5 becomes 126.
            var color_a = (int)Math.Round(Lerp(first.Value.A, second.Value.A, diff_pos));
            var color_r = (int)Math.Round(Lerp(first.Value.R, second.Value.R, diff_pos));
            var color_g = (int)Math.Round(Lerp(first.Value.G, second.Value.G, diff_pos));
            var color_b = (int)Math.Round(Lerp(first.Value.B, second.Value.B, diff_pos));

            return Color.FromArgb(color_a, color_r, color_g, color_b);
        }

        /// <summary>
        /// At t = 0 this gives a0, at t = 1 it gives a1; for example a0 = 0, a1 = 255, t = 0.5
        /// gives 127.5.
        /// </summary>
        private static decimal Lerp(decimal a0, decimal a1, decimal t)
        {
            return (a1 - a0) * t + a0;
        }

        public static Geometry.Component GetPosition(this ChartModel.PointStyle d)
        {
            // Unlike the other members, a null style is not logged here; null is returned
            // silently.
            if (d == null) return null;
            return d.Point;
        }

        public static ChartModel.SeriesCollection BuildMesh(this ChartModel.TickColorMap d, Mechanics.Frame2 settings = null, double height = 10, double width = 1)
        {
            if (d == null) return null;
            // Rotation serves as the bar's origin, AxisY as the bar's length direction and AxisX
            // as its width direction.
            settings = settings ?? new Mechanics.Frame2();
            var mesh = new ChartModel.SeriesCollection();
            // Each key adds a left and a right point at height × key along AxisY, so every key
            // owns one point pair and the map's order fixes the point order.
            foreach (var color_key in d.ColorMap)
            {
                var position = (double)color_key.Key;
                mesh.Points.Add(new ChartModel.PointStyle
                {
                    Point = settings.Rotation + position * height * settings.AxisY,
                    PointColor = color_key.Value
                });
                mesh.Points.Add(new ChartModel.PointStyle
                {
                    Point = settings.Rotation + position * height * settings.AxisY + settings.AxisX * width,
                    PointColor = color_key.Value
                });
            }

            // Consecutive pairs are stitched into quads (i, i+1, i+3, i+2). Adjacent keys with
            // different colors therefore form a gradient band. Example: three keys give six points
            // and the quads (0,1,3,2) and (2,3,5,4). A single key gives two points and no quad.
            for (var i = 0; i <= mesh.Points.Count - 4; i += 2)
                mesh.Series.Add(new Geometry.IndexRange
                {
                    SourceIndex = i,
                    TargetIndex = i + 1,
                    SourceOffset = i + 3,
                    TargetOffset = i + 2
                });
            return mesh;
        }

        public static ChartModel.SeriesCollection BuildMesh(this ChartModel.SecondaryColorMap d, Mechanics.Frame2 settings = null, double height = 10, double width = 1)
        {
            if (d == null) return null;
            settings = settings ?? new Mechanics.Frame2();
            var mesh = new ChartModel.SeriesCollection();
            // Each key becomes its own solid band running from its key to the next key, built from
            // four points of one color.
            var keys = d.ColorMap.ToList();
            for (var i = 0; i < keys.Count; i++)
            {
                var color = keys[i].Value;
                var start = (double)keys[i].Key;
                double end;
                // The last band runs up to 1. If its key is already about 1, it runs to 1 +
                // 1/Count so the band keeps a nonzero height. Example: keys 0, 0.5 and 1 give a
                // last band from 1 to about 1.333.
                if (i < keys.Count - 1)
                    end = (double)keys[i + 1].Key;
                else
                    end = start > 0.999999 ? 1 + 1.0 / keys.Count : 1;

                mesh.Points.Add(new ChartModel.PointStyle
                {
                    Point = settings.Rotation + start * height * settings.AxisY,
                    PointColor = color
                });
                mesh.Points.Add(new ChartModel.PointStyle
                {
                    Point = settings.Rotation + start * height * settings.AxisY + settings.AxisX * width,
                    PointColor = color
                });
                mesh.Points.Add(new ChartModel.PointStyle
                {
                    Point = settings.Rotation + end * height * settings.AxisY,
                    PointColor = color
                });
                mesh.Points.Add(new ChartModel.PointStyle
                {
                    Point = settings.Rotation + end * height * settings.AxisY + settings.AxisX * width,
                    PointColor = color
                });
            }

            // The stride is 4 because every band owns four points. The bands share no vertices,
            // which keeps their color edges hard.
            for (var i = 0; i <= mesh.Points.Count - 4; i += 4)
                mesh.Series.Add(new Geometry.IndexRange
                {
                    SourceIndex = i,
                    TargetIndex = i + 1,
                    SourceOffset = i + 3,
                    TargetOffset = i + 2
                });
            return mesh;
        }

        public static ChartModel.SeriesCollection BuildMeshFromSeries(this ChartModel.IPalette d, Mechanics.Frame2 settings = null, double height = 10, double width = 1)
        {
            if (d == null) return null;
            // Runtime dispatch picks the TickColorMap or SecondaryColorMap BuildMesh from d's
            // concrete type.
            return BuildMesh((dynamic)d, settings, height, width);
        }

        public static App.Contracts3.TripleHolder<ChartModel.SeriesCollection, System.Collections.Generic.List<ChartModel.LabelStyle>, ChartModel.LabelStyle> BuildChart(this SeriesData.Series d, Mechanics.Frame2 settings = null, double height = 10, double width = 1, double text_height = 0.2, int text_precision = 4)
        {
            // A null series yields a holder whose First, Second and Third are all left at their
            // defaults.
            if (d == null)
                return new App.Contracts3.TripleHolder<ChartModel.SeriesCollection, System.Collections.Generic.List<ChartModel.LabelStyle>,
                    ChartModel.LabelStyle>();
            settings = settings ?? new Mechanics.Frame2();
            var bar = d.Source.BuildMeshFromSeries(settings, height, width);
            var texts = new System.Collections.Generic.List<ChartModel.LabelStyle>();
            ChartModel.LabelStyle legend_name = null;

            // Tick labels need both ends of the value range. If either end is NaN, Second stays an
            // empty list.
            if (!double.IsNaN(d.Minimum) && !double.IsNaN(d.Maximum))
            {
                // Sets decimal places from the magnitude of the larger end. Example: min −3 and
                // max 250 give floor(log10 250) = 2, so −2 + 4 + 2 = 4. Min 0.00123 and max 0.005
                // give floor(log10 0.005) = −3, so 3 + 4 + 2 = 9.
                var max_precision = -(int)Math.Floor(Math.Log10(Math.Max(Math.Abs(d.Minimum), Math.Abs(d.Maximum)))) +
                                    text_precision + 2;
                max_precision = Math.Max(max_precision, 0);

                foreach (var color_key in d.Source.PriceColors)
                {
                    // Each label sits at its key's height along AxisY and is pushed past the bar
                    // along AxisX by width + text_height, so it clears the bar.
                    var point = (double)color_key.Key * height * settings.AxisY + settings.AxisX * (width + text_height);
                    // Maps the key linearly back into data units: min 10, max 20 and key 0.25 give
                    // 12.5.
                    var h = d.Minimum + (d.Maximum - d.Minimum) * (double)color_key.Key;
                    // Math.Round(double, int) accepts at most 15 digits, so larger precisions skip
                    // rounding rather than throw.
                    if (max_precision <= 15)
                        h = Math.Round(h, max_precision);
                    texts.Add(new ChartModel.LabelStyle
                    {
                        Font = App.Geometry.GeometryExtensions2.TranslateBy(settings, point),
                        Scale = text_height,
                        BackColor = Color.Black,
                        Text = FormatNumber(h, text_precision)
                    });
                }
            }

            // The legend is placed 1.1 × height along AxisY, just beyond the top of the bar. A
            // blank description leaves Third null.
            if (!string.IsNullOrWhiteSpace(d.Description))
                legend_name = new ChartModel.LabelStyle
                {
                    Font = App.Geometry.GeometryExtensions2.TranslateBy(settings, settings.AxisY * height * 1.1),
                    Scale = text_height,
                    BackColor = Color.Black,
                    Text = d.Description
                };
            return new App.Contracts3.TripleHolder<ChartModel.SeriesCollection, System.Collections.Generic.List<ChartModel.LabelStyle>,
                ChartModel.LabelStyle>
            {
                First = bar,
                Second = texts,
                Third = legend_name
            };
        }

        public static App.Contracts3.TripleHolder<ChartModel.SeriesCollection, System.Collections.Generic.List<ChartModel.LabelStyle>, ChartModel.LabelStyle> BuildChart(this SeriesData.Series d, System.Collections.Generic.List<System.Collections.Generic.List<App.Contracts3.IRecord>> guts,
            Mechanics.Frame2 settings = null, double height = double.NaN, double width = double.NaN,
            double text_height = double.NaN, int text_precision = 4)
        {
            if (d == null)
                return new App.Contracts3.TripleHolder<ChartModel.SeriesCollection, System.Collections.Generic.List<ChartModel.LabelStyle>,
                    ChartModel.LabelStyle>();
            var points =
                new System.Collections.Generic.List<Geometry.BoundingBox>();
            // Flattens the nested record lists and measures each record by the first type test it
            // passes. Records matching none of the four tests, and entities that Cloner cannot
            // turn into a component, add nothing.
            foreach (var g in guts.SelectMany(g_ => g_))
            {
                if (g is Geometry.Component) points.Add(App.Geometry.GeometryExtensions3.DynamicBounds((Geometry.Component)g));
                else if (g is ChartModel.ITinted) points.Add(((ChartModel.ITinted)g).ConvertFigure());
                else if (g is Records4.IDescribable)
                    points.Add(Geometry.Sections.ShapeExtensions.BoundingBoxDynamic((Records4.IDescribable)g));
                else if (g is App.Contracts3.IEntity)
                {
                    var tr = Diagnostics.Cloner.ToComponent((App.Contracts3.IEntity)g);
                    if (tr != null) points.Add(App.Geometry.GeometryExtensions3.DynamicBounds(tr));
                }
            }

            var bounds = App.Geometry.GeometryExtensions3.BoundsOfBoxes(points);

            // An empty scene still gets a default box, so the sizes below are derived from that
            // box.
            if (bounds == null)
            {
                Diagnostics.Logger.Warning(Resources.StringTable.BoundsNotFound());
                bounds = new Geometry.BoundingBox();
            }

            // Defaults are derived in dependency order: height first, then origin and width, then
            // text size. Example: a scene spanning Y 0..50 gives height 0.6 × 50 = 30.
            if (double.IsNaN(height))
                height = 0.6 * (bounds.Max.Y - bounds.Min.Y);


            if (settings == null)
            {
                // The bar is centered vertically on the scene and placed a tenth of the scene
                // width to its right. Example: X 0..100 and Y 0..50 with height 30 give origin X =
                // 110, Y = 25 − 15 = 10. A caller-supplied frame keeps its own origin, but height
                // is still derived from the scene.
                var baseP = new Geometry.Vector3D
                {
                    Y = (bounds.Max.Y + bounds.Min.Y) / 2 - height / 2,
                    X = bounds.Max.X + (bounds.Max.X - bounds.Min.X) / 10
                };
                settings = new Mechanics.Frame2 {Rotation = baseP};
            }

            // Continuing the example, a height of 30 gives a width of 3.
            if (double.IsNaN(width))
                width = height / 10;

            // Text must fit one slot per color key and stay within half the bar width. Height 30
            // with five keys gives min(1.8, 1.5) = 1.5.
            if (double.IsNaN(text_height))
                text_height =
                    Math.Min(0.3 * height / d.Source.PriceColors.Count, width / 2);

            return BuildChart(d, settings, height, width, text_height, text_precision);
        }

        /// <summary>
        /// Rounds t to max_precision through a format string, then trims trailing zeros after the
        /// decimal point. It pads back with zeros when fewer significant digits than
        /// max_precision remain.
        /// </summary>
        private static string FormatNumber(double t, int max_precision)
        {
            var format_s = Resources.StringTable.NumberFormatPrefix() + max_precision + Resources.StringTable.Text241();

            var text = Convert.ToDouble(string.Format(format_s, t))
                .ToString(Resources.StringTable.NumberFormat());

            // Text with the Text166 marker has its trailing zeros trimmed. Other text gets the
            // marker appended, unless it is in exponent form, so the steps below see one shape.
            if (text.Contains(Resources.StringTable.Text166()))
                text = text.TrimEnd('0');
            else if (!text.Contains("E"))
                text += Resources.StringTable.Text166();

            // Strips the marker and any leading zeros so that sub's length counts the digits that
            // remain.
            var sub = text.Replace(Resources.StringTable.Text166(), Resources.StringTable.Text010())
                .TrimStart('0');

            // Too few digits are padded with trailing zeros up to max_precision. Otherwise a
            // dangling marker left at the end is removed.
            if (max_precision > sub.Length)
            {
                text += new string('0', max_precision - sub.Length);
            }
            else if (text.EndsWith(Resources.StringTable.Text166()))
                text = text.Substring(0, text.Length - 1);

            return text;
        }

        public static System.Collections.Generic.List<Geometry.Curve2> BuildArrow2(this Styling.ArrowTarget kv, Geometry.Vector3D place, Geometry.Vector3 dir)
        {
            if (kv == null || place == null || dir == null)
            {
                Diagnostics.Logger.Error(Resources.StringTable.ArrowArgumentIsNull());
                return new System.Collections.Generic.List<Geometry.Curve2>();
            }

            // The runtime type of kv selects the most specific BuildArrow overload among those in
            // this class.
            return BuildArrow((dynamic)kv, place, dir);
        }

        public static System.Collections.Generic.List<Geometry.Curve2> BuildArrow(this Styling.ScaleSettings d, Geometry.Vector3D place, Geometry.Vector3 dir)
        {
            if (d == null || place == null || dir == null)
            {
                Diagnostics.Logger.Error(Resources.StringTable.ArrowArgumentIsNull());
                return new System.Collections.Generic.List<Geometry.Curve2>();
            }

            App.Geometry.GeometryExtensions2.Normalize(dir);

            // The arrow's sides run back from the tip, against dir, for a length of ScaleX.
            var main_line_dir = App.Geometry.GeometryExtensions2.NegateVector(dir) * d.ScaleX;

            // A side vector perpendicular to the shaft comes from a cross product with Z. A shaft
            // parallel to Z gives a zero vector, so Y is used in that case instead.
            var shift_dir_zero = App.Geometry.GeometryExtensions3.Cross(main_line_dir, Geometry.Vector3.UnitZ);

            if (App.Geometry.GeometryExtensions3.Magnitude(shift_dir_zero) == 0) shift_dir_zero = App.Geometry.GeometryExtensions3.Cross(main_line_dir, Geometry.Vector3.UnitY);

            var shift_dir = App.Geometry.GeometryExtensions2.Normalize(shift_dir_zero);

            shift_dir *= d.ScaleY;
            // The two barbs are mirrored about the shaft. Example: place at the origin, dir
            // (1,0,0), ScaleX 2 and ScaleY 1 give corners (−2, ±1, 0).
            var corner1 = place + (main_line_dir + shift_dir);
            var corner2 = place + (main_line_dir - shift_dir);

            var lines = new System.Collections.Generic.List<Geometry.Curve2>();
            lines.Add((Geometry.Curve2)App.Geometry.GeometryFactory.CreateSegment(corner1, place));
            lines.Add((Geometry.Curve2)App.Geometry.GeometryFactory.CreateSegment(corner2, place));
            // IsLinked closes the head into a triangle by joining the two barb ends.
            if (d.IsLinked) lines.Add((Geometry.Curve2)App.Geometry.GeometryFactory.CreateSegment(corner1, corner2));


            return lines;
        }

        public static System.Collections.Generic.List<Geometry.Curve2> BuildArrow(this Styling.ArrowTarget d, Geometry.Vector3D place, Geometry.Vector3 dir)
        {
            return new System.Collections.Generic.List<Geometry.Curve2>();
        }

        public static ChartModel.SeriesCollection RenderMesh(this App.Contracts3.IRecord d, ChartModel.AxisSettings sett = null)
        {
            object o = null;
            var settings = sett == null ? new ChartModel.AxisSettings() : sett;
            // The named render method is tried first with the settings. A null result falls
            // through to the fallback name.
            Diagnostics.Logger.TryInvoke(d, Resources.StringTable.RenderMethodName(), new object[]
                {
                    settings
                }, out o);
            // A non-null result that is not a SeriesCollection returns null here, and the fallback
            // is not tried.
            if (o != null) return o as ChartModel.SeriesCollection;
            Diagnostics.Logger.TryInvoke(d, Resources.StringTable.FallbackRenderMethodName(), new object[]
                {
                    settings
                }, out o);
            return o as ChartModel.SeriesCollection;
        }
    }
}

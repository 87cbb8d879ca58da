/*
 * Computes bounding boxes, colour lookups, colour-bar meshes with text labels, and arrow-like line
 * segments for chart and geometry items. Many public entry points cast their argument to dynamic,
 * so the runtime type picks the matching overload in this class, with a general fallback overload
 * where one exists. The colour-bar path runs Measurement.ToColorBar, then BuildGradientMesh, then
 * the ColorStopSet or GradientStops mesh builder, and adds labels from the unit's ColorMap. Most
 * methods log and return null, Color.Transparent or an empty result when given null instead of
 * throwing.
 */
using App.Core;
using App.Measures;
using App.Settings;
using Chains;
using Charts.Models;
using Contouring.Text;
using Defaults;
using Diagnostics2;
using Geometry;
using Geometry.Items;
using Geometry.Model;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
namespace Charting
{
    public static class ChartExtensions
    {
        #region New BT Disp
        public static BoundingBox BoundingBox(this Panel2 d)
        {
            if (d == null)
            {
                Logger.LogError("e0973b8f-c863-4803-a91d-a56f5946ef99");
                return null;
            }
            // Starts from a new BoundingBox and merges each series' bounds into it with
            // BoundingBox's + operator, so a panel with no series returns that new box.
            BoundingBox totalDisp = new BoundingBox();
            for (int i = 0; i < d.Series.Count; i++)
                totalDisp += GeometryExtensions3.ToBoundsDynamic(d.Series[i]);
            return totalDisp;
        }
        public static BoundingBox BoundingBox(this List<Panel2> d)
        {
            if (d == null)
            {
                Logger.LogError("c66c59e7-cc52-4bf7-b470-870ac6edaafe");
                return null;
            }
            BoundingBox totalDisp = new BoundingBox();
            for (int i = 0; i < d.Count; i++)
                totalDisp += BoundingBox(d[i]);
            return totalDisp;
        }
        public static BoundingBox BoundingBox(this PlotArea d)
        {
            if (d == null)
            {
                Logger.LogError("54a13dea-1087-473c-810d-07354cde9ec1");
                return null;
            }
            // A plot area's extent is taken as the box stored in its Legend, not computed from its
            // contents.
            return d.Legend;
        }
        public static BoundingBox BoundingBox(this List<PlotArea> d)
        {
            if (d == null)
            {
                Logger.LogError("49f5ebfa-b559-4cc8-8d25-d33f80d4a102");
                return null;
            }
            BoundingBox totalDisp = new BoundingBox();
            for (int i = 0; i < d.Count; i++)
                totalDisp += BoundingBox(d[i]);
            return totalDisp;
        }
        public static BoundingBox BoundingBox(this PointSeries d)
        {
            if (d == null)
            {
                Logger.LogError("PointSeries is null");
                return null;
            }
            // Collects every point's coordinates into one list and bounds them in a single call.
            return GeometryExtensions3.BoundingBox(d.Points.Select(p => p.Coordinates).ToList());
        }
        public static BoundingBox BoundingBox(this PointItem d)
        {
            if (d == null)
            {
                Logger.LogError("PointItem is null");
                return null;
            }
            return GeometryExtensions3.BoundingBox(d.Coordinates);
        }
        public static BoundingBox BoundingBox(this MarkerSeriesStyle d)
        {
            if (d == null)
            {
                Logger.LogError("MarkerSeriesStyle is null");
                return null;
            }
            return GeometryExtensions3.ToBoundsDynamic(d.Symbol);
        }
        public static BoundingBox ToBoundsDynamic(this ChartItem d)
        {
            if (d == null)
            {
                Logger.LogError("dac4ebf0-c473-4b12-b963-a1b62a0c98d9");
                return null;
            }
            // The dynamic cast defers overload resolution to run time, so the most specific
            // BoundingBox overload here for d's actual type is chosen, with the private ChartItem
            // overload as the fallback.
            return BoundingBox((dynamic)d);
        }
        /// <summary>
        /// Fallback for chart items with no dedicated overload: it asks Logger.TryRun to invoke, on
        /// d, the member named by StringTable.Text826. Only a BoundingBox result is accepted;
        /// anything else logs the type name and yields null.
        /// </summary>
        private static BoundingBox BoundingBox(this ChartItem d)
        {
            if (Logger.TryRun(d, StringTable.Text826(), out object resultObj) && resultObj is BoundingBox result)
                return result;
            Logger.LogError(nameof(BoundingBox) + d.GetType().Name + "!");
            return null;
        }
        #endregion
        public static Color ToColorInDgnscript(this ColorStopSet d, double t)
        {
            if (d == null)
            {
                Logger.LogError("5eb85aec-e498-456e-9e74-d5d9114230b7");
                return Color.Transparent;
            }
            // NaN fails every comparison, so it would slip through the clamp below; it is rejected
            // here instead.
            if (double.IsNaN(t))
            {
                Logger.LogWarning("Bad C-Rule in HdCadMenu");
                return Color.Transparent;
            }
            // Clamps t into [0, 1]; for example 1.7 becomes 1 and -0.2 becomes 0.
            t = t > 1 ? 1 : (t < 0 ? 0 : t);
            // Despite the names, before is the first stop at or above t (upper bound) and after is
            // the last stop at or below t (lower bound); they are passed to blendSections in
            // lower, upper order.
            var before = d.Stops.FirstOrDefault(kvp => kvp.Key >= (decimal)t);
            var after = d.Stops.LastOrDefault(kvp => kvp.Key <= (decimal)t);
            // With no stop at or below t, the colour of the first stop is used; with no stop at or
            // above t, the last stop's colour is used.
            if (after.Equals(default(KeyValuePair<decimal, Color>)))
                return d.Stops.First().Value;
            if (before.Equals(default(KeyValuePair<decimal, Color>)))
                return d.Stops.Last().Value;
            // Example: stops {0: black, 1: white} and t = 0.25 give lower 0, upper 1, and each RGB
            // channel becomes round(255 * 0.25) = 64. When t equals a stop's key, both bounds are
            // that stop, and blendSections returns its colour.
            return blendSections(after, before, (decimal)t);
        }
        public static Color ToColorInDgnscript(this GradientStops d, double t)
        {
            if (d == null)
            {
                Logger.LogError("5eb85aec-e498-456e-9e74-d5d9114230b7");
                return Color.Transparent;
            }
            if (double.IsNaN(t))
            {
                Logger.LogWarning("Bad C-Rule in HdCadMenu");
                return Color.Transparent;
            }
            t = t > 1 ? 1 : (t < 0 ? 0 : t);

            // Stepped lookup with no blending: the colour of the last gradient key at or below t
            // is returned. For keys {0, 0.5} and t = 0.7, the 0.5 colour wins.
            var before = d.Gradient.LastOrDefault(kvp => kvp.Key <= (decimal)t);
            return before.Value;
        }
        #region ToColorinDgnScript
        public static Color ToColorInDgnscript(this Unit d, double dVal, double dMin, double dMax)
        {
            if (d == null)
            {
                Logger.LogError("5eb85aec-e498-456e-9e74-d5d9114230b7");
                return Color.Transparent;
            }

            // Normalises the value into the unit range: dVal 15 with range 10 to 20 gives t = 0.5.
            // If dMax equals dMin, the division yields NaN or an infinity, which later becomes
            // Transparent or is clamped to an end.
            return ToColor(d, (dVal - dMin) / (dMax - dMin));
        }
        public static Color ToColor(this Unit d, double t)
        {
            if (d == null)
            {
                Logger.LogError("5eb85aec-e498-456e-9e74-d5d9114230b7");
                return Color.Transparent;
            }

            // The runtime type of d selects between the ColorStopSet (interpolating) and
            // GradientStops (stepped) overloads.
            return ToColorInDgnscript((dynamic)d, t);
        }
        private static Color blendSections(KeyValuePair<decimal, Color> before, KeyValuePair<decimal, Color> after, decimal t)
        {
            // Clamps t into [before.Key, after.Key] before the blend weight is computed.
            t = t > before.Key ? (t < after.Key ? t : after.Key) : before.Key;

            decimal diff = after.Key - before.Key;

            // Equal keys mean a zero-width section; this avoids dividing by zero and returns the
            // lower stop's colour.
            if (diff == (decimal)0)
                return before.Value;

            // Blend weight within the section: for keys 0.2 and 0.6 and t = 0.3, v0 = 0.1 / 0.4 =
            // 0.25.
            decimal v0 = (t - before.Key) / diff;

            // Each ARGB channel is interpolated linearly in decimal, then rounded to the nearest
            // integer.
            int A = (int)Math.Round(blend(before.Value.A, after.Value.A, v0));
            int R = (int)Math.Round(blend(before.Value.R, after.Value.R, v0));
            int G = (int)Math.Round(blend(before.Value.G, after.Value.G, v0));
            int B = (int)Math.Round(blend(before.Value.B, after.Value.B, v0));

            return Color.FromArgb(A, R, G, B);
        }
        /// <summary>
        /// Linear interpolation from l to u: v = 0 gives l, and v = 1 gives u.
        /// </summary>
        private static decimal blend(decimal l, decimal u, decimal v) => (u - l) * v + l;

        public static Shape GetStopPosition(this PointItem d)
        {
            if (d == null) return null;
            return d.Coordinates;
        }
        #endregion
        public static PointSeries ToColorBar(this ColorStopSet d, Frame mCoords = null, double lengthMultiplier = 10, double thicknessMultiplier = 1)
        {
            if (d == null) return null;
            mCoords = mCoords ?? new Frame();
            PointSeries mesh = new PointSeries();

            // Each stop adds two points: one on the bar's base line at its key times the length
            // along CrossWidth, and one shifted by CrossNormal times the thickness. The points are
            // coloured with the stop's colour.
            foreach (var k in d.Stops)
            {
                mesh.Points.Add(new PointItem { Coordinates = mCoords.CrossPoint + (double)k.Key * lengthMultiplier * mCoords.CrossWidth, PointColor = k.Value });
                mesh.Points.Add(new PointItem { Coordinates = mCoords.CrossPoint + (double)k.Key * lengthMultiplier * mCoords.CrossWidth + mCoords.CrossNormal * thicknessMultiplier, PointColor = k.Value });
            }
            // One quad joins each pair of neighbouring stops, stepping two points at a time. Three
            // stops give six points and faces at j = 0 and 2, while fewer than two stops give no
            // faces.
            for (int j = 0; j <= mesh.Points.Count - 4; j += 2)
                mesh.Segments.Add(new Face2
                {
                    v1 = j,
                    v3 = j + 1,
                    v2 = j + 3,
                    v4 = j + 2
                });
            return mesh;
        }
        public static PointSeries ToColorBar(this GradientStops d, Frame mCoords = null, double lengthMultiplier = 10, double thicknessMultiplier = 1)
        {
            if (d == null) return null;
            mCoords = mCoords ?? new Frame();
            PointSeries mesh = new PointSeries();
            var list = d.Gradient.ToList();
            // Unlike the ColorStopSet builder, each gradient entry gets its own four points (start
            // base, start top, end base, end top) in one flat colour, so the bar shows hard steps.
            for (int i = 0; i < list.Count; i++)
            {
                var val = list[i].Value;
                var proportion = (double)list[i].Key;
                double nextproportion;
                // A band ends at the next key. The last band ends at 1, unless it already starts
                // at 1, in which case it ends at 1 + 1/count. For example, four entries with the
                // last at 1.0 end at 1.25, so that band keeps a visible width.
                if (i < list.Count - 1)
                    nextproportion = (double)list[i + 1].Key;
                else if (proportion > 0.999999)
                    nextproportion = 1 + 1d / list.Count;
                else
                    nextproportion = 1;
                mesh.Points.Add(new PointItem { Coordinates = mCoords.CrossPoint + proportion * lengthMultiplier * mCoords.CrossWidth, PointColor = val });
                mesh.Points.Add(new PointItem { Coordinates = mCoords.CrossPoint + proportion * lengthMultiplier * mCoords.CrossWidth + mCoords.CrossNormal * thicknessMultiplier, PointColor = val });
                mesh.Points.Add(new PointItem { Coordinates = mCoords.CrossPoint + nextproportion * lengthMultiplier * mCoords.CrossWidth, PointColor = val });
                mesh.Points.Add(new PointItem { Coordinates = mCoords.CrossPoint + nextproportion * lengthMultiplier * mCoords.CrossWidth + mCoords.CrossNormal * thicknessMultiplier, PointColor = val });
            }
            // Steps four points at a time, giving exactly one quad per gradient entry.
            for (int j = 0; j <= mesh.Points.Count - 4; j += 4)
                mesh.Segments.Add(new Face2
                {
                    v1 = j,
                    v3 = j + 1,
                    v2 = j + 3,
                    v4 = j + 2
                });
            return mesh;
        }
        public static PointSeries BuildGradientMesh(this Unit d, Frame mCoords = null, double lengthMultiplier = 10, double thicknessMultiplier = 1)
        {
            if (d == null) return null;
            // Dispatches on the runtime type of the unit to the ColorStopSet or GradientStops mesh
            // builder.
            return ToColorBar((dynamic)d, mCoords, lengthMultiplier, thicknessMultiplier);
        }
        public static Triple<PointSeries, List<TextStyle>, TextStyle> ToColorBar(this Measurement d, Frame mCoords = null, double lengthMultiplier = 10, double thicknessMultiplier = 1, double tickThickness = 0.2, int nDigits = 4)
        {
            if (d == null) return new Triple<PointSeries, List<TextStyle>, TextStyle>();
            mCoords = mCoords ?? new Frame();
            PointSeries mData = BuildGradientMesh(d.Unit, mCoords, lengthMultiplier, thicknessMultiplier);
            List<TextStyle> textElements = new List<TextStyle>();

            if (!double.IsNaN(d.Minimum) && !double.IsNaN(d.Maximum))
            {
                // Decimal places come from the magnitude of the larger bound. With min 0, max 250
                // and nDigits 4: floor(log10 250) = 2, so nDecimals = -2 + 4 + 2 = 4.
                int nDecimals = -(int)Math.Floor(Math.Log10(Math.Max(Math.Abs(d.Minimum), Math.Abs(d.Maximum)))) + nDigits + 2;
                nDecimals = Math.Max(nDecimals, 0);
                // One label is made per ColorMap key. It sits at the key's position along the bar,
                // beyond the bar's thickness plus the tick size, and shows the measured value at
                // that fraction of the range: key 0.5 over 0 to 250 gives 125.
                foreach (var k in d.Unit.ColorMap)
                {
                    var p = (double)k.Key * lengthMultiplier * mCoords.CrossWidth + mCoords.CrossNormal * (thicknessMultiplier + tickThickness);
                    var textVal = d.Minimum + (d.Maximum - d.Minimum) * (double)k.Key;
                    // Math.Round accepts at most 15 fractional digits, so larger counts skip
                    // rounding here and leave it to the string formatting.
                    if (nDecimals <= 15)
                        textVal = Math.Round(textVal, nDecimals);
                    textElements.Add(new TextStyle { Font = CurveExtensions2.Translate(mCoords, p), FontSize = tickThickness, TextColor = Color.Black, Text = textValToString(textVal, nDigits) });
                }
            }
            TextStyle ttext = null;
            // A title is only made for a non-blank name; it sits past the bar's end at 1.1 times
            // its length, otherwise Third stays null.
            if (!string.IsNullOrWhiteSpace(d.Name))
                ttext = new TextStyle { Font = CurveExtensions2.Translate(mCoords, mCoords.CrossWidth * lengthMultiplier * 1.1), FontSize = tickThickness, TextColor = Color.Black, Text = d.Name };
            return new Triple<PointSeries, List<TextStyle>, TextStyle> { First = mData, Second = textElements, Third = ttext };
        }
        public static Triple<PointSeries, List<TextStyle>, TextStyle> ToColorBar(this Measurement d, List<List<IValued>> activeLines, Frame mCoords = null, double lengthMultiplier = double.NaN, double barThickness = double.NaN, double tickThickness = double.NaN, int nDigits = 4)
        {
            if (d == null) return new Triple<PointSeries, List<TextStyle>, TextStyle>();
            List<BoundingBox> points = new List<BoundingBox>();
            // Gathers bounds of every item in all lines. The first matching type test decides how
            // an item is bounded, and items matching none of these types are ignored.
            foreach (var k in activeLines.SelectMany(elt => elt))
                if (k is Shape)
                    points.Add(GeometryExtensions3.ToBoundsDynamic((Shape)k));
                else if (k is ChartItem)
                    points.Add(ToBoundsDynamic((ChartItem)k));
                else if (k is IGeometryItem)
                    points.Add(NodeAccess.ToBoundsDynamic((IGeometryItem)k));
                else if (k is IResettable)
                {
                    // Resettable items are converted first and only contribute when the conversion
                    // yields something.
                    var v = Cloner.ConvertToExpression((IResettable)k);
                    if (v != null)
                        points.Add(GeometryExtensions3.ToBoundsDynamic(v));
                }
            var boundingBox = GeometryExtensions3.BoundingBox(points);
            if (boundingBox == null)
            {
                Logger.LogWarning(nameof(BoundingBox) + "Should not be here");
                boundingBox = new BoundingBox();
            }
            if (double.IsNaN(lengthMultiplier))
                lengthMultiplier = 0.6 * (boundingBox.Max.X - boundingBox.Min.X);
            if (mCoords==null)
            {
                // The bar is centred horizontally over the content and raised above its top by a
                // tenth of its height. For bounds X 0 to 100 and Y 0 to 50: length 60 and origin
                // (20, 55).
                var p0 = new Point2
                {
                    X = (boundingBox.Max.X + boundingBox.Min.X) / 2 - lengthMultiplier / 2,
                    Y = boundingBox.Max.Y + (boundingBox.Max.Y - boundingBox.Min.Y) / 10
                };
                mCoords = new Frame();
                mCoords.CrossPoint =  p0;
            }
            // Defaults follow from the length: with length 60 and five ColorMap entries, bar
            // thickness is 6 and tick size is min(0.3 * 60 / 5, 3) = 3.
            if (double.IsNaN(barThickness))
                barThickness = lengthMultiplier / 10;
            if (double.IsNaN(tickThickness))
                tickThickness = Math.Min(0.3 * lengthMultiplier / d.Unit.ColorMap.Count, barThickness/2);
            // The bar thickness is passed in the thickness multiplier slot of the main overload.
            return d.ToColorBar(mCoords, lengthMultiplier,barThickness, tickThickness, nDigits);
        }
        private static string textValToString(double d, int d1)
        {
            // Rounds to d1 fixed decimals, then reparses and prints in general form to drop
            // redundant zeros, so 125 becomes "125".
            var strVal = Convert.ToDouble(string.Format("{0:F" + d1.ToString() + "}", d)).ToString("G");
            // Trailing zeros after a decimal point are removed. A whole number without an exponent
            // gets a temporary '.' so that zeros can be padded after it.
            if (strVal.Contains("."))
                strVal = strVal.TrimEnd('0');
            else if (!strVal.Contains("E"))
                strVal += ".";
            // Counts significant digits by removing the point and any leading zeros. Shorter
            // results are padded with zeros up to d1 digits. For d1 = 4, 125 becomes "125.0", 0.5
            // becomes "0.5000", and 12345 loses its temporary point and becomes "12345".
            string strVal2 = strVal.Replace(".", "").TrimStart('0');
            if (d1 > strVal2.Length)
                strVal += new string('0', d1 - strVal2.Length);
            else if (strVal.EndsWith("."))
                strVal = strVal.Substring(0, strVal.Length - 1);
            return strVal;
        }
        public static bool IsNumeric(this object d)
        {
            if (d==null)
                return false;
            // Type.GetTypeCode reports an enum's underlying integer type, so boxed enum values
            // also count as numeric here, while char, bool and strings do not.
            TypeCode typeCode = Type.GetTypeCode(d.GetType());
            switch (typeCode)
            {
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return true;
                default: return false;
            }
        }
        #region Quilt_Extensions
        public static List<Curve3> ComputeSegments(this IItemRef d, Point2 center, Vector dir)
        {
            if (d == null||center==(Point2)null||dir==(Vector)null)
            {
                Logger.LogError("5bbd2028-4c26-47b2-80a3-871a636d8518");
                return new List<Curve3>();
            }
            // Dispatches on the runtime type of d. A type with its own BuildSegments overload,
            // such as ScaleOptions, uses it, and any other IItemRef reaches the overload that
            // returns an empty list.
            return BuildSegments((dynamic)d, center, dir);
        }
        public static List<Curve3> BuildSegments(this ScaleOptions d, Point2 center, Vector dir)
        {
            if (d == null || center == (Point2)null || dir == (Vector)null)
            {
                Logger.LogError("5bbd2028-4c26-47b2-80a3-871a636d8518");
                return new List<Curve3>();
            }
            CurveExtensions2.Normalize(dir);
            // The barbs point back from center against dir, reaching ScaleX along it.
            var refDir = CurveExtensions2.Reverse(dir) * d.ScaleX;
            var secDir = GeometryExtensions3.crossProduct(refDir, Vector.Plus_I3);
            if (GeometryExtensions3.vectMag(secDir) == 0)
                secDir = GeometryExtensions3.crossProduct(refDir, Vector.Plus_J3);

            secDir = CurveExtensions2.Normalize(secDir);
            secDir *= d.ScaleY;

            // The two barb tips sit on either side of the back point, ScaleY away. Lines run from
            // each tip to center, and the base line that closes the triangle is added only when
            // Enabled is true.
            var p2 = center + (refDir + secDir);
            var p3 = center + (refDir - secDir);
            List<Curve3> result = new List<Curve3>();
            result.Add((Curve3)CurveFactory.Line(p2, center));
            result.Add((Curve3)CurveFactory.Line(p3, center));
            if (d.Enabled == true)
                result.Add((Curve3)CurveFactory.Line(p2, p3));

            return result;
        }
        /// <summary>
        /// Fallback target for the dynamic dispatch in ComputeSegments; item types without a
        /// dedicated overload produce no segments.
        /// </summary>
        public static List<Curve3> BuildSegments(this IItemRef d, Point2 center, Vector dir) => new List<Curve3>();
        public static PointSeries ToMesh(this IValued d, DisplayOptions context = null)
        {
            object resultObj = null;
            var cntxt = (context == null ? new DisplayOptions() : context);
            // A default DisplayOptions is used when none is given. "ItemSamples" is tried first,
            // and "GetPrimarySampleModel" only when the first call produced nothing.
            Logger.TryRun(d, "ItemSamples", new object[] { cntxt }, out resultObj);
            if (resultObj != null)
                return resultObj as PointSeries;
            Logger.TryRun(d, "GetPrimarySampleModel", new object[] { cntxt }, out resultObj);
            return resultObj as PointSeries;
        }
        #endregion
    }
}

/*
 * Prepares color maps for measurements and lays out grouped panels, item labels and connectors on
 * a chart canvas. For measurements, ApplyColorMap works on a deep copy: it fills missing bounds
 * from sample values, loads a named color map, and then rescales the stops so the map's midpoint
 * color sits at data zero. RenderSeries picks a Render overload from the column set's runtime
 * type. Column rendering first builds x, y and color scales in static fields that its label
 * placement reads back. Connector rendering joins labels that column rendering attached to the
 * primary items, so it depends on that pass having run.
 */
using System;

using System.Collections.Generic;

using System.Drawing;

using System.Linq;

using App.Core;

using App.FileLookup;

using App.Items2;

using App.Measures;

using App.Settings;

using App.Sources;

using Charts.Data;

using Charts.Dynamic;

using Charts.Layout;

using Charts.Models;

using Contouring.Text;

using Diagnostics2;

using Geometry;

using Geometry.Model;

using Links2;

namespace Charting
{
    public static class ColorMapExtensions
    {
        /// <summary>
        /// Shared by every call and overwritten by each PrepareScales run; Render and AddLabel read
        /// whatever the latest run left here.
        /// </summary>
        static SeriesResult xScale, yScale, colorScale;

        /// <summary>
        /// Adjusts the range or color stops in place according to Source and expects both bounds to
        /// be set already; a Fixed source is left unchanged.
        /// </summary>
        public static void NormalizeRange(this Measurement measurement)
        {
            if (measurement == null) return;

            switch (measurement.Source)
            {
                case DataSource.Fixed: break;

                case DataSource.Diverging:
                    // Replaces the unit with a copy whose stops are stretched around data zero;
                    // InterpolateColors returns null when fewer than two stops exist.
                    measurement.Unit = InterpolateColors(measurement.Unit, measurement.Minimum, measurement.Maximum);
                    break;

                case DataSource.Symmetric:
                    // Makes the range symmetric about zero using the larger magnitude, e.g.
                    // Minimum -3 and Maximum 5 become -5 and 5.
                    measurement.Maximum = Math.Max(Math.Abs(measurement.Maximum), Math.Abs(measurement.Minimum));
                    measurement.Minimum = -measurement.Maximum;
                    break;
            }
        }

        /// <summary>
        /// Returns an adjusted deep copy, so the caller's measurement is untouched; a null
        /// measurement is logged and yields null.
        /// </summary>
        public static Measurement ApplyColorMap(this Measurement measurement, IEnumerable<double> values = default(IEnumerable<double>), bool warnOutOfRange = true, string colorMapName = "BlueToRed")
        {
            if (measurement == null)
            {
                Logger.LogError(StringTable.MeasurementMissing());
                return null;
            }

            var copy = Cloner.DeepClone(measurement);
            // The order matters: bounds must be filled before NormalizeRange reads them, and a
            // unit must be loaded before a Diverging source can interpolate it.
            copy.ValidateRange(values, warnOutOfRange);
            copy.EnsureColorMap(colorMapName);
            copy.NormalizeRange();

            return copy;
        }

        /// <summary>
        /// Remaps normalized stop positions so the stop at 0.5 lands where the value zero falls
        /// within minimum to maximum; works on a copy and returns null if there are fewer than two
        /// stops.
        /// </summary>
        public static Unit InterpolateColors(this Unit unit, double minimum, double maximum)
        {
            if (unit?.ColorStops == null || unit.ColorStops.Count < 2)
            {
                Logger.LogError(StringTable.ColorStopsMissing());
                return null;
            }

            var copy = Cloner.DeepClone(unit);

            // Inserts a midpoint stop with the map's own color at 0.5, so every branch below has a
            // stop that can be pinned to zero.
            if (!copy.ColorStops.ContainsKey(0.5M)) 
                copy.ColorStops.Add(0.5M, ChartExtensions.ColorAt(copy, 0.5));

            // All values at or below zero: only stops up to 0.5 are kept and their positions
            // doubled, so 0, 0.5, 1 become 0, 1 and the lower half spans the whole range. In the
            // next branch, with all values at zero or above, stops from 0.5 up are kept and mapped
            // by (k-1)*2+1, so 0.5 goes to 0 and 1 stays 1.
            if (maximum <= 0)
                copy.SetColorStops(
                    copy.ColorStops
                    .Where(kv => kv.Key <= 0.5M)
                    .Select(kv => kv.Value),

                    copy.ColorStops.Keys
                    .Select(k => k * 2)
                    .Where(k => k <= 1));

            else if (minimum >= 0)
                copy.SetColorStops(
                    copy.ColorStops
                    .Where(kv => kv.Key >= 0.5M)
                    .Select(kv => kv.Value),

                    copy.ColorStops.Keys
                    .Select(k => (k - 1) * 2 + 1)
                    .Where(k => k >= 0));

            else
            {
                // Fraction of the range below zero; e.g. minimum -10 and maximum 30 give 10/40 =
                // 0.25.
                var zeroPosition = (decimal) (-minimum / (maximum - minimum));

                copy.SetColorStops(
                    copy.ColorStops.Values, copy.ColorStops.Keys.Select(k =>
                    {
                        // Positions up to 0.5 are squeezed into 0..zeroPosition and the rest into
                        // zeroPosition..1; with zeroPosition 0.25, stop 0.5 goes to 0.25, stop
                        // 0.75 goes to 0.625, and the ends stay at 0 and 1.
                        if (k <= 0.5M) 
                            return k * 2 * zeroPosition;
                        
                        else 
                            return (k - 1) * 2 * (1 - zeroPosition) + 1;
                    }));
            }

            return copy;
        }

        public static void RenderSeries(this IColumnSet columns, Dataset dataset, ChartCanvas canvas)
        {
            // The dynamic argument makes overload resolution happen at run time, so the Render
            // overload matching the object's actual type is called; the IColumnSet overload below
            // receives any type without its own overload and does nothing.
            Render((dynamic)columns, dataset, canvas);
        }

        private static void Render(this IColumnSet columns, Dataset dataset, ChartCanvas canvas) { }

        /// <summary>
        /// Lays out one panel per distinct Key value and one label per item, adds the panels to the
        /// dataset as one group, and returns early after logging if any argument is null.
        /// </summary>
        public static void Render(this ColumnInfo column, Dataset dataset, ChartCanvas canvas)
        {
            if (column == null || dataset == null || canvas == null)
            {
                Logger.LogError(StringTable.ColumnArgumentsMissing());
                return;
            }

            // Must run before any scale lookups below, because it rebuilds the static xScale,
            // yScale and colorScale from this dataset.
            column.PrepareScales(dataset, canvas);

            // Items of the entity tagged as primary are grouped by the value of the property named
            // by column.Key.
            var groups = ((EntityList<IResettable>)dataset.Entities.Find(entity => entity.Tag == StringTable.PrimaryTag()))
                .Items.GroupBy(item => Cloner.GetPropertyValue(item, column.Key));

            // Without any groups there is nothing to lay out; PrepareScales has already logged it.
            if (!groups.Any()) return;
            var groupKeys = groups.Select(group => group.Key?.ToString()).ToList();
            // The largest group sets the cell count along the stacking axis, so every group shares
            // the same cell size.
            var maxGroupSize = groups.Max(group => group.Count());

            double cellWidth = 0, cellHeight = 0; // Line 가로세로 값

            // 가로방향
            if (column.Sortable)
            {
                // Sortable lays groups out as rows: e.g. a 600×400 canvas, 4 groups, column.Width
                // 10 and a largest group of 6 give cellWidth 100 and cellHeight (400-40)/4 = 90.
                cellWidth = canvas.Width / maxGroupSize;
                cellHeight = (canvas.Height - groupKeys.Count() * column.Width) / groupKeys.Count();
            }

            // 세로방향
            else
            {
                // Otherwise groups are columns: the column.Width gap per group is taken from the
                // width, and the height is shared among the cells.
                cellWidth = (canvas.Width - groupKeys.Count() * column.Width) / groupKeys.Count();
                cellHeight = canvas.Height / maxGroupSize;
            }

            var panels = new List<LeafItem>(); // 패널 리스트

            var index = 0;
            var groupBox = new GroupItem(); // 패널 합치기용 그룹 박스

            foreach (var group in groups)
            {
                // 가로 방향
                if (column.Sortable)
                {
                    // Restarts the cell index for each group, so each group's items start from the
                    // first cell along its own row or column.
                    index = 0;
                    // Items are ordered by the property named by column.Format, which sets their
                    // cell order.
                    var items = group.OrderBy(item => Cloner.GetPropertyValue(item, column.Format));

                    // The row starts at x position 0 on the scale, and its y position comes from
                    // the group key on yScale.
                    var x = Convert.ToDouble(DynamicChartExtensions.InterpolateDynamic(xScale, 0));
                    var y = Convert.ToDouble(DynamicChartExtensions.InterpolateDynamic(yScale, group.Key));

                    var panel = new LeafItem();
                    // The panel rectangle covers exactly as many cells as the group has items, so
                    // a short group gives a shorter panel.
                    panel.Origin = CreateRectangle(CurveFactory.CreatePoint(x, y, 0), cellWidth * items.Count(), cellHeight);
                    // The panel offset is pulled back by one column.Width along x, placing it in
                    // the gap before the row.
                    panel.Offset = OffsetPoint(CurveFactory.CreatePoint(x, y, 0), -column.Width, 0, 0);
                    panel.Padding = Vector.YAxis;
                    // The panel is tinted by looking up the group key on colorScale, which
                    // PrepareScales built from the Footer values.
                    panel.Tint = ConversionExtensions.ToColor(DynamicChartExtensions.InterpolateDynamic(colorScale, group.Key));
                    panel.Caption = group.Key.ToString();

                    panels.Add(panel);

                    foreach (var item in items)
                    {
                        // AddLabel reads the same static scales and uses index as the cell
                        // position along the row.
                        item.AddLabel(index, column, cellWidth, cellHeight);
                        index++;
                    }
                }

                // 세로 방향
                else
                {
                    index = 0;
                    var items = group.OrderBy(item => Cloner.GetPropertyValue(item, column.Format));

                    // Mirror of the row case: x comes from the group key and y starts at position
                    // 0.
                    var x = Convert.ToDouble(DynamicChartExtensions.InterpolateDynamic(xScale, group.Key));
                    var y = Convert.ToDouble(DynamicChartExtensions.InterpolateDynamic(yScale, 0));

                    var panel = new LeafItem();
                    panel.Origin = CreateRectangle(CurveFactory.CreatePoint(x, y, 0), cellWidth, cellHeight * items.Count());
                    // The offset is lifted by the canvas top margin rather than by column.Width.
                    panel.Offset = OffsetPoint(CurveFactory.CreatePoint(x, y, 0), 0, -canvas.Margins.Top, 0);
                    panel.Padding = Vector.XAxis;
                    panel.Tint = ConversionExtensions.ToColor(DynamicChartExtensions.InterpolateDynamic(colorScale, group.Key));
                    panel.Caption = group.Key.ToString();

                    panels.Add(panel);


                    foreach (var item in items)
                    {
                        item.AddLabel(index, column, cellWidth, cellHeight);
                        index++;
                    }
                }
            }

            groupBox.Children = panels;
            // All panels are added to the dataset's components as one group item, after every
            // group has been processed.
            dataset.Components.AddItem(groupBox);
        }

        /// <summary>
        /// Attaches a label to the item, inset by column.Width on each side of its cell; e.g. a
        /// 100×90 cell with Width 10 gives an 80×70 label.
        /// </summary>
        private static void AddLabel(this IResettable item, int index, ColumnInfo column, double cellWidth, double cellHeight)
        {
            double x = 0;
            double y = 0;

            double width = cellWidth - 2 * column.Width; // 가로길이
            double height = cellHeight - 2 * column.Width; // 세로길이

            // 가로방향
            if (column.Sortable)
            {
                // In the row layout the cell index sets x and the item's own Key value sets the
                // row on yScale.
                x = Convert.ToDouble(DynamicChartExtensions.InterpolateDynamic(xScale, index));
                y = Convert.ToDouble(DynamicChartExtensions.InterpolateDynamic(yScale, Cloner.GetPropertyValue(item, column.Key)));
            }

            // 세로방향
            else
            {
                x = Convert.ToDouble(DynamicChartExtensions.InterpolateDynamic(xScale, Cloner.GetPropertyValue(item, column.Key)));
                y = Convert.ToDouble(DynamicChartExtensions.InterpolateDynamic(yScale, index));
            }

            var label = new LabelItem();
            // The label's corner is shifted by column.Width on both axes from the cell corner to
            // create the inset.
            var origin = OffsetPoint(CurveFactory.CreatePoint(x, y, 0), column.Width, column.Width, 0);
            label.Origin = CreateRectangle(origin, width, height);
            label.Caption = Cloner.GetPropertyValue(item, column.Header).ToString();

            label.Offset = OffsetPoint(origin, column.Width, column.Width, 0);
            // Pivot is the middle of the label's right edge and Anchor the middle of its left
            // edge; connector rendering draws lines from a source Pivot to a target Anchor.
            label.Pivot = OffsetPoint(origin, width, height / 2, 0);
            label.Anchor = OffsetPoint(origin, 0, height / 2, 0);
            // Label color comes from the item's Footer value on colorScale.
            label.Tint = ConversionExtensions.ToColor(DynamicChartExtensions.InterpolateDynamic(colorScale, Cloner.GetPropertyValue(item, column.Footer)));

            item.Components.AddItem(label);
        }

        /// <summary>
        /// Builds a closed five-point outline, starting and ending at corner, that goes along +X
        /// first and then +Y.
        /// </summary>
        private static Polyline CreateRectangle(Point2 corner, double width, double height)
        {
            return CurveFactory.CreatePolyline(new List<Point2>(){corner, corner + Vector.XAxis * width,
            corner + Vector.XAxis * width + Vector.YAxis * height,
            corner + Vector.YAxis * height, corner});
        }

        private static Point2 OffsetPoint(Point2 point, double dx, double dy, double dz)
        {
            return point + Vector.XAxis * dx + Vector.YAxis * dy + Vector.ZAxis * dz;
        }

        /// <summary>
        /// Builds the scales that Render and AddLabel use. If no Key values are found it logs and
        /// returns, and the scales from any earlier call stay in place.
        /// </summary>
        private static void PrepareScales(this ColumnInfo column, Dataset dataset, ChartCanvas canvas)
        {
            var items = ((EntityList<IResettable>)dataset.Entities.Find(entity => entity.Tag == StringTable.PrimaryTag()))
                .Items;

            var widthRange = new List<object>() { 0, canvas.Width };
            var heightRange = new List<object>() { 0, canvas.Height };

            var keyGroups = ConversionExtensions.ToObjectList(Cloner.GetPropertyValue(items, column.Key)).GroupBy(value => value);
            if (keyGroups.Count() == 0) { Logger.LogError(StringTable.PositionValuesMissing() + column.Key + StringTable.GetString96()); return; }

            // The largest count of any Key value sets the size of the index domain, 0 to
            // maxGroupSize, along the stacking axis.
            var maxGroupSize = keyGroups.Max(group => group.Count());
            var colorKeys = ConversionExtensions.ToObjectList(Cloner.GetPropertyValue(items, column.Footer));

            if (column.Sortable)
            {
                // Row layout: cell indices map across the canvas width and the distinct keys map
                // down its height.
                xScale = ColorScaleBuilder.MergeSeries(new List<object>() { 0, maxGroupSize }, widthRange);
                yScale = ColorScaleBuilder.MergeSeries(keyGroups.Select(group => group.Key).ToList(), heightRange);
            }

            else
            {
                // Column layout: keys map across the width and cell indices map down the height.
                xScale = ColorScaleBuilder.MergeSeries(keyGroups.Select(group => group.Key).ToList(), widthRange);
                yScale = ColorScaleBuilder.MergeSeries(new List<object>() { 0, maxGroupSize }, heightRange);
            }

            var scale = ColorScaleBuilder.BuildScale();

            // Each Footer value is matched to the stop colors of a newly built scale; panels and
            // labels look up their tints here.
            colorScale = ColorScaleBuilder.MergeSeries(colorKeys, scale.Stops.Values.Cast<object>().ToList());
        }

        /// <summary>
        /// Draws one connector per secondary item, from the label of the primary item it names in
        /// Second to the label of the one it names in Third. Both labels must already exist from
        /// column rendering.
        /// </summary>
        private static void Render(this TextFields fields, Dataset dataset, ChartCanvas canvas)
        {
            var primaryItems = ((EntityList<IResettable>)dataset.Entities.Find(entity => entity.Tag == StringTable.PrimaryTag())).Items;
            var secondaryItems = ((EntityList<IResettable>)dataset.Entities.Find(entity => entity.Tag == StringTable.SecondaryTag())).Items;

            var scale = ColorScaleBuilder.BuildScale();

            var colorKeys = new List<object>();

            // A first or second marker in Fourth means the color field is read from primary items
            // with the marker removed; otherwise it is read from the secondary items.
            if (fields.Fourth.Contains(StringTable.FirstMarker()))
                colorKeys = ConversionExtensions.ToObjectList(Cloner.GetPropertyValue(primaryItems, fields.Fourth.Replace(StringTable.FirstMarker(), StringTable.GetString1())));

            else if (fields.Fourth.Contains(StringTable.SecondMarker()))
                colorKeys = ConversionExtensions.ToObjectList(Cloner.GetPropertyValue(primaryItems, fields.Fourth.Replace(StringTable.SecondMarker(), StringTable.GetString1())));

            else colorKeys = ConversionExtensions.ToObjectList(Cloner.GetPropertyValue(secondaryItems, fields.Fourth));

            var colors = ColorScaleBuilder.MergeSeries(colorKeys, scale.Stops.Values.Cast<object>().ToList());

            foreach (var secondary in secondaryItems)
            {
                // Source and target are the primary items whose Value equals the secondary item's
                // Second and Third property values.
                var sourceItem = primaryItems.Find(item => item.Value
                .Equals(Cloner.GetPropertyValue(secondary, fields.Second)));

                var targetItem = primaryItems.Find(item => item.Value
                .Equals(Cloner.GetPropertyValue(secondary, fields.Third)));

                var sourceLabel = Cloner.GetComponent<LabelItem>(sourceItem, null);
                var targetLabel = Cloner.GetComponent<LabelItem>(targetItem, null);

                var connector = new ContainerItem();
                // Runs from the source label's right-middle Pivot to the target label's
                // left-middle Anchor.
                var line = CurveFactory.CreateSegment(sourceLabel.Pivot, targetLabel.Anchor);

                connector.Items.Add(line);
                // Adds the segments that ChartExtensions.ComputeSegments builds from
                // fields.Parent, the line's end point and the line's direction.
                connector.Items.AddRange(ChartExtensions.ComputeSegments(fields.Parent, line.End, GeometryExtensions3.SegmentDirection(line, 0.000001)));
                connector.Padding = GeometryExtensions3.SegmentDirection(line, 0.000001);
                // The connector's text position is one third of the way along the line from the
                // source.
                connector.Offset = GeometryExtensions3.PointAtLength(line, GeometryExtensions3.GetLength(line) / 3);

                // Title follows the same marker rule as the color: the first marker reads from the
                // source item, the second from the target, and otherwise from the secondary item
                // itself.
                if (fields.First.Contains(StringTable.FirstMarker()))
                    connector.Title = Cloner.GetPropertyValue(
                        sourceItem, fields.First.Replace(StringTable.FirstMarker(), StringTable.GetString1())).ToString();

                else if (fields.First.Contains(StringTable.SecondMarker()))
                    connector.Title = Cloner.GetPropertyValue(
                        targetItem, fields.First.Replace(StringTable.SecondMarker(), StringTable.GetString1())).ToString();

                else connector.Title = Cloner.GetPropertyValue(
                        secondary, fields.First).ToString();


                // The color value is taken from the same item chosen by the marker and looked up
                // on the colors scale built above.
                if (fields.Fourth.Contains(StringTable.FirstMarker())) connector.Tint =
                        ConversionExtensions.ToColor(DynamicChartExtensions.InterpolateDynamic(colors,
                        Cloner.GetPropertyValue(sourceItem, fields.Fourth.Replace(StringTable.FirstMarker(), StringTable.GetString1()))));

                else if (fields.Fourth.Contains(StringTable.SecondMarker())) connector.Tint =
                    ConversionExtensions.ToColor(DynamicChartExtensions.InterpolateDynamic(colors,
                    Cloner.GetPropertyValue(targetItem, fields.Fourth.Replace(StringTable.SecondMarker(), StringTable.GetString1()))));

                else connector.Tint =
                        ConversionExtensions.ToColor(DynamicChartExtensions.InterpolateDynamic(colors,
                        Cloner.GetPropertyValue(secondary, fields.Fourth)));

                secondary.Components.AddItem(connector);
            }
        }

        /// <summary>
        /// Loads the named color map only when the unit is still null, so an existing unit is kept;
        /// failure to find one is logged and Unit stays null.
        /// </summary>
        public static void EnsureColorMap(this Measurement measurement, string colorMapName = "BlueToRed")
        {
            if (measurement == null) return;

            if (measurement.Unit == null)
            {
                measurement.Unit = PathIndex.FindEntry(StringTable.ColorMapFolder(), colorMapName, true, true) as ColorStopSet;

                if (measurement.Unit == null) Logger.LogError(StringTable.ColorMapNotFound() + colorMapName + StringTable.ColorMapNotFoundSuffix());
            }
        }

        /// <summary>
        /// Returns a deep copy placed at the given coordinates; a null point is logged and returned
        /// as null.
        /// </summary>
        public static PointItem WithReference(this PointItem point, Point2 coordinates)
        {
            if (point == null)
            {
                Logger.LogError(StringTable.PointItemMissing());
                return point;
            }

            var copy = Cloner.DeepClone(point);
            copy.Coordinates = coordinates;

            return copy;
        }

        /// <summary>
        /// Fills NaN bounds from the sample values and otherwise warns when samples fall outside
        /// the given bounds. If a bound is NaN and there are no values, it logs and leaves both
        /// bounds unchanged.
        /// </summary>
        public static void ValidateRange(this Measurement measurement, IEnumerable<double> values = default(IEnumerable<double>), bool warnOutOfRange = true)
        {
            if (measurement == null) return;

            // 최소, 최대값 세팅
            if (double.IsNaN(measurement.Maximum) || double.IsNaN(measurement.Minimum))
                if (values == null || values.Count() < 1)
                {
                    Logger.LogError(StringTable.RangeValuesMissing());
                    return;
                }

            // E.g. Minimum NaN, Maximum 10 and values {2, 12} set Minimum to 2 and then raise the
            // above-maximum warning.
            if (double.IsNaN(measurement.Minimum)) measurement.Minimum = values.Min();
            else if (warnOutOfRange && values != null && values.Any(value => value < measurement.Minimum))
                Logger.LogWarning(StringTable.ValuesBelowMinimum());

            if (double.IsNaN(measurement.Maximum))
            {
                // Returning here skips the above-maximum check, which could not fire once Maximum
                // equals the largest value.
                measurement.Maximum = values.Max();
                return;
            }

            if (warnOutOfRange && values != null && values.Any(value => value > measurement.Maximum))
                Logger.LogWarning(StringTable.ValuesAboveMaximum());
        }

        /// <summary>
        /// Returns a shallow copy with transformed coordinates, or null after logging if the
        /// transform fails the validity check at the given tolerance.
        /// </summary>
        public static PointItem Translate(this PointItem point, Transform2 transform, double tolerance = 0.000001)
        {
            if (!GeometryExtensions3.IsValidTransform(transform, tolerance))
            {
                Logger.LogError(StringTable.InvalidTransform());
                return null;
            }

            var copy = Cloner.ShallowClone(point);
            copy.Coordinates = CurveExtensions2.Transform(copy.Coordinates, transform);

            return copy;
        }

        public static PointSeries Translate(this PointSeries series, Transform2 transform, double tolerance = 0.000001)
        {
            if (!GeometryExtensions3.IsValidTransform(transform, tolerance))
            {
                Logger.LogError(StringTable.InvalidTransform());
                return null;
            }

            var copy = Cloner.ShallowClone(series);
            // Each point is translated on its own, so the transform check runs again for every
            // point and each point becomes its own shallow copy.
            copy.Points = copy.Points.Select(point => Translate(point, transform, tolerance)).ToList();

            return copy;
        }

        /// <summary>
        /// Replaces the stops with a position-keyed sorted map; returns without change if the unit
        /// is null or either sequence is null or empty.
        /// </summary>
        public static void SetColorStops(this Unit unit, IEnumerable<Color> colors, IEnumerable<decimal> positions)
        {
            if (unit == null || Cloner.IsNullOrEmpty(colors, StringTable.GetString1(), StringTable.ColorStopsArgument()) || Cloner.IsNullOrEmpty(positions, StringTable.GetString1(), StringTable.ColorStopsArgument())) return;
            // Only a warning is logged: Zip below pairs colors and positions in order and stops at
            // the shorter sequence.
            if (colors.Count() != positions.Count()) Logger.LogWarning(StringTable.CountMismatch());

            // Positions outside 0..1 produce a warning but are still stored.
            if (positions.Max() > 1 || positions.Min() < 0) Logger.LogWarning(StringTable.StopsOutOfRange());
            // Duplicate positions make ToDictionary throw, so each position may appear only once.
            unit.ColorStops = new SortedDictionary<decimal, Color>(colors.Zip(positions, (c, d) => new Pair4<Color, decimal>(c, d))
                .ToDictionary(k => k.Second, v => v.First));
        }

        /// <summary>
        /// Draws Data before Theme on the same canvas; connector rendering reads labels that column
        /// rendering adds, so that order matters when Theme draws connectors.
        /// </summary>
        public static void RenderLayers(this ChartConfig config, Dataset dataset)
        {
            if (config == null || dataset == null)
            {
                Logger.LogError(StringTable.LayerArgumentsMissing());
                return;
            }

            config.Data.RenderSeries(dataset, config.Canvas);
            config.Theme.RenderSeries(dataset, config.Canvas);
        }

        public static void RenderLayerDispatch(this Filter filter, Dataset dataset)
        {
            if (filter == null || dataset == null)
            {
                Logger.LogError(StringTable.LayerArgumentsMissing());
                return;
            }

            // The runtime type of filter chooses the RenderLayers overload; one taking a Filter
            // does nothing.
            RenderLayers((dynamic)filter, dataset);
        }

        public static void RenderLayers(this Filter filter, Dataset dataset) { }
    }
}

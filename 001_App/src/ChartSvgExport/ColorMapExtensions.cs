/*
 * Builds and adjusts color palettes for numeric series and draws chart annotations: grouped label
 * boxes, and connector lines between labelled entries. ApplyColorMap clones a series, fills a
 * missing value range, loads a named color map, then reshapes the palette's stops to fit the
 * range. Label rendering first calls BuildScales, which stores three scales in static fields;
 * RenderPlotSeries and AddEntryLabel then use those scales to turn values into positions and
 * colors. Connector rendering reads the Offset and Padding points of TextLabels found on primary
 * entries, which AddEntryLabel sets. RenderWithBinder and RenderLayer pick an overload from the
 * argument's runtime type.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using Annotations4;
using App.Catalog;
using App.Contracts;
using App.Contracts3;
using App.Geometry;
using ChartLayout;
using ChartModel;
using App.Enums.Export;
using Diagnostics;
using DynamicExtensions;
using Geometry;
using Profiles3;
using Resources;
using SeriesData;
using Styling;
using LabelStyle = Styling.LabelStyle;

namespace ChartSvgExport
{
    /// <summary>
    /// Extensions for building color maps and rendering chart annotations
    /// </summary>
    public static class ColorMapExtensions
    {
        /// <summary>
        /// Set by BuildScales and read by the label-drawing methods, so they hold whatever the most
        /// recent successful BuildScales call produced; a call that logs missing groups leaves them
        /// unchanged.
        /// </summary>
        private static IDisplayable horizontalScale;
        private static IDisplayable verticalScale;
        private static IDisplayable colorScale;

        public static void NormalizeRange(this Series e)
        {
            if (e == null) return;
            // Orientation values other than the three listed cases fall through and leave the
            // series unchanged.
            switch (e.Orientation)
            {
                case (CodeKind.Code2):
                    // Makes the range symmetric about zero using the larger magnitude: Minimum -3
                    // and Maximum 5 become -5 and 5.
                    e.Maximum = System.Math.Max(System.Math.Abs(e.Maximum), System.Math.Abs(e.Minimum));
                    e.Minimum = -e.Maximum;
                    break;
                case (CodeKind.Code1):
                    // Minimum and Maximum are passed as tension and compression, so the palette's
                    // stops are reshaped to where zero falls in the range.
                    e.Source = BuildGradientStops(e.Source, e.Minimum, e.Maximum);
                    break;
                case (CodeKind.Code0):
                    break;
            }
        }

        public static Series ApplyColorMap(this Series e, IEnumerable<double> values = null, bool makeContinuous = true, string scheme = "BlueToRed")
        {
            // A null series is logged and yields null rather than throwing.
            if (e == null)
            {
                Logger.Error(StringTable.NullSeriesMessage());
                return null;
            }
            // All later steps mutate the clone, so the caller's series is not modified.
            Series output = Cloner.DeepClone<Series>(e);
            // The order matters: bounds must be real numbers before NormalizeRange compares them,
            // and Source must be loaded before BuildGradientStops reshapes it.
            output.FillMissingRange(values, makeContinuous);
            output.EnsureColorMap(scheme);
            output.NormalizeRange();
            return output;
        }

        /// <summary>
        /// Will ensure in a step function between color dictionaries Key decimal vary between 0 and 1
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public static IPalette BuildGradientStops(this IPalette e, double tension, double compression)
        {
            // At least two stops are required, because the palette is sampled at 0.5 between them;
            // otherwise this logs and returns null.
            if (e?.PriceColors == null || e.PriceColors.Count < 2)
            {
                Logger.Error(StringTable.InvalidPaletteMessage());
                return null;
            }
            IPalette output = Cloner.DeepClone<IPalette>(e);
            // A stop at 0.5 is guaranteed so each half of the palette has an exact midpoint to
            // split on.
            if (!output.PriceColors.ContainsKey(0.5M)) output.PriceColors.Add(0.5M, ChartExtensions.SampleColorAt(output, 0.5));
            // compression is the range maximum; when it is zero or below, every value is
            // non-positive, so only the lower half of the palette is kept and stretched over 0 to
            // 1: keys 0 and 0.5 become 0 and 1.
            if (compression <= 0)
            {
                output.SetGradientStops(output.PriceColors.Where(x => x.Key <= 0.5M).Select(x => x.Value), output.PriceColors.Keys.Select(x => x * 2.0M).Where(x => x <= 1.0M));
            }
            else if (tension >= 0)
            {
                // The maximum is positive and the minimum is not negative, so only the upper half
                // is kept: keys 0.5, 0.75 and 1 map to 0, 0.5 and 1.
                output.SetGradientStops(output.PriceColors.Where(x => x.Key >= 0.5M).Select(x => x.Value), output.PriceColors.Keys.Select(x => ((x - 1.0M) * 2.0M) + 1.0M).Where(x => x >= 0.0M));
            }
            else
            {
                // The range crosses zero; the ratio is zero's relative position, e.g. minimum -2
                // and maximum 6 give 2 / 8 = 0.25.
                decimal compressionRatio = (decimal)(-1.0 * tension / (compression - tension));
                output.SetGradientStops(output.PriceColors.Values, output.PriceColors.Keys.Select(x =>
                {
                    // The midpoint color moves to the zero position: with ratio 0.25, key 0.5 maps
                    // to 0.25, key 0.75 to 0.625, and keys 0 and 1 stay put.
                    if (x > 0.5M) return (((x - 1.0M) * 2.0M) * (1 - compressionRatio)) + 1.0M;
                    else return (x) * 2.0M * (compressionRatio);
                }));
            }
            return output;
        }

        public static void RenderWithBinder(this SeriesBase series, ProfileEntry profile, PageLayout layout)
        {
            // The dynamic cast makes the runtime type select among the RenderPlotSeries overloads,
            // including the private TitleStyle one.
            RenderPlotSeries((dynamic)series, profile, layout);
        }

        /// <summary>
        /// Catch-all for runtime types that no more specific overload matches; such series draw
        /// nothing.
        /// </summary>
        private static void RenderPlotSeries(this SeriesBase series, ProfileEntry profile, PageLayout layout)
        {
        }

        public static void RenderPlotSeries(this LabelStyle style, ProfileEntry profile, PageLayout layout)
        {
            // Any null input is logged and nothing is drawn.
            if (style == null || profile == null || layout == null)
            {
                Logger.Error(StringTable.NullLabelInputMessage());
                return;
            }
            // Must run first: the scales it stores are what the loop below and AddEntryLabel
            // invoke.
            BuildScales(style, profile, layout);
            EntityList<IEntity> records = (EntityList<IEntity>)profile.Records.Find(x => x.Name == StringTable.PrimaryRecordName());
            List<IEntity> entries = records.Entries;
            IEnumerable<IGrouping<object, IEntity>> groups = entries.GroupBy(x => Cloner.GetValue(x, style.Format));
            // Without any groups there is nothing to lay out; BuildScales has already logged it.
            if (!groups.Any()) return;
            // The group keys are turned into text; only their count is used below.
            List<string> keys = groups.Select(x => x.Key?.ToString()).ToList();
            // The largest group's size sets how many cells fit along the axis the entries run on.
            int maxCount = groups.Max(x => x.Count());
            double width = 0;
            double height = 0;
            // IsVisible selects the orientation: true stacks groups vertically with entries
            // running horizontally; false swaps the axes.
            if (style.IsVisible)
            {
                width = layout.Width / maxCount;
                // Rotation acts as a gap per group: height 400, four groups and Rotation 10 give
                // (400 - 40) / 4 = 90 per group.
                height = (layout.Height - keys.Count * style.Rotation) / keys.Count;
            }
            else
            {
                width = (layout.Width - keys.Count * style.Rotation) / keys.Count;
                height = layout.Height / maxCount;
            }
            List<TextItem> items = new List<TextItem>();
            LabelGroup labelGroup = new LabelGroup();
            foreach (IGrouping<object, IEntity> group in groups)
            {
                // Positions restart at zero for each group, so entries are numbered within their
                // own group.
                int position = 0;
                // Entries inside a group are laid out in the order of their Pattern value.
                IOrderedEnumerable<IEntity> ordered = group.OrderBy(x => Cloner.GetValue(x, style.Pattern));
                double left = 0;
                double bottom = 0;
                TextItem item = new TextItem();
                if (style.IsVisible)
                {
                    left = Convert.ToDouble(DynamicInvoker.InvokeDynamic(horizontalScale, 0));
                    bottom = Convert.ToDouble(DynamicInvoker.InvokeDynamic(verticalScale, group.Key));
                    // The group's box spans one cell per entry, starting at the scale's value for
                    // 0 and the group key's position.
                    item.Font = CreateRectangle(GeometryFactory.CreatePoint(left, bottom, 0), width * ordered.Count(), height);
                    // The group text is placed just outside the box, shifted back by the Rotation
                    // gap, and Size gives the text direction along the Y axis.
                    item.Location = OffsetPoint(GeometryFactory.CreatePoint(left, bottom, 0), -style.Rotation, 0, 0);
                    item.Size = Vector3.UnitY;
                }
                else
                {
                    left = Convert.ToDouble(DynamicInvoker.InvokeDynamic(horizontalScale, group.Key));
                    bottom = Convert.ToDouble(DynamicInvoker.InvokeDynamic(verticalScale, 0));
                    item.Font = CreateRectangle(GeometryFactory.CreatePoint(left, bottom, 0), width, height * ordered.Count());
                    // In the horizontal layout the group text sits below the box by the top margin
                    // and runs along the X axis.
                    item.Location = OffsetPoint(GeometryFactory.CreatePoint(left, bottom, 0), 0, -layout.Margins.Top, 0);
                    item.Size = Vector3.UnitX;
                }
                // The header color is the color scale invoked with the group key.
                item.Color = SvgHelpers.ParseColor(DynamicInvoker.InvokeDynamic(colorScale, group.Key));
                item.Text = group.Key.ToString();
                items.Add(item);
                // AddEntryLabel attaches each entry's label to the entry itself, not to the
                // LabelGroup.
                foreach (IEntity entry in ordered)
                {
                    AddEntryLabel(entry, position, style, width, height);
                    position++;
                }
            }
            labelGroup.Items = items;
            // The group headers are added to the profile as one LabelGroup after every group has
            // been processed.
            profile.Collection.Add(labelGroup);
        }

        private static void AddEntryLabel(this IEntity entry, int position, LabelStyle style, double width, double height)
        {
            double left = 0;
            double bottom = 0;
            // The cell is shrunk by Rotation on each side: width 100 and Rotation 5 leave 90.
            double innerWidth = width - 2 * style.Rotation;
            double innerHeight = height - 2 * style.Rotation;
            // Same orientation rule as the caller: the entry's position indexes one axis and its
            // Format value, which is its group, indexes the other.
            if (style.IsVisible)
            {
                left = Convert.ToDouble(DynamicInvoker.InvokeDynamic(horizontalScale, position));
                bottom = Convert.ToDouble(DynamicInvoker.InvokeDynamic(verticalScale, Cloner.GetValue(entry, style.Format)));
            }
            else
            {
                left = Convert.ToDouble(DynamicInvoker.InvokeDynamic(horizontalScale, Cloner.GetValue(entry, style.Format)));
                bottom = Convert.ToDouble(DynamicInvoker.InvokeDynamic(verticalScale, position));
            }
            TextLabel label = new TextLabel();
            // Moves the cell's corner inward by the Rotation gap on both axes, matching the
            // shrunken size.
            Vector3D corner = OffsetPoint(GeometryFactory.CreatePoint(left, bottom, 0), style.Rotation, style.Rotation, 0);
            label.Font = CreateRectangle(corner, innerWidth, innerHeight);
            label.Text = Cloner.GetValue(entry, style.Prefix).ToString();
            // Offset is the middle of the box's right edge and Padding the middle of its left
            // edge; the TitleStyle renderer draws connectors from one entry's Offset to another's
            // Padding.
            label.Anchor = OffsetPoint(corner, style.Rotation, style.Rotation, 0);
            label.Offset = OffsetPoint(corner, innerWidth, innerHeight / 2, 0);
            label.Padding = OffsetPoint(corner, 0, innerHeight / 2, 0);
            // The label color comes from the entry's Suffix value, the same values BuildScales
            // used for the color scale.
            label.Color = SvgHelpers.ParseColor(DynamicInvoker.InvokeDynamic(colorScale, Cloner.GetValue(entry, style.Suffix)));
            entry.Origin.Add(label);
        }

        /// <summary>
        /// Returns a closed outline: four corners starting at origin, going +X then +Y, with origin
        /// repeated at the end to close it.
        /// </summary>
        private static Polyline CreateRectangle(Vector3D origin, double width, double height)
        {
            List<Vector3D> points = new List<Vector3D>();
            points.Add(origin);
            points.Add(origin + Vector3.UnitX * width);
            points.Add(origin + Vector3.UnitX * width + Vector3.UnitY * height);
            points.Add(origin + Vector3.UnitY * height);
            points.Add(origin);
            return GeometryFactory.CreatePointChain(points);
        }

        private static Vector3D OffsetPoint(Vector3D point, double dx, double dy, double dz)
        {
            // Translates a point by independent offsets along each axis.
            return point + Vector3.UnitX * dx + Vector3.UnitY * dy + Vector3.UnitZ * dz;
        }

        private static void BuildScales(this LabelStyle style, ProfileEntry profile, PageLayout layout)
        {
            EntityList<IEntity> records = (EntityList<IEntity>)profile.Records.Find(x => x.Name == StringTable.PrimaryRecordName());
            List<IEntity> entries = records.Entries;
            // Positions are mapped onto 0 to layout width and 0 to layout height.
            List<object> horizontalRange = new List<object> { 0, layout.Width };
            List<object> verticalRange = new List<object> { 0, layout.Height };
            object formatValues = Cloner.GetValue(entries, style.Format);
            // Reads the Format value of every entry and groups equal values, giving one group per
            // distinct category.
            IEnumerable<IGrouping<object, object>> groups = SvgHelpers.ToObjectList(formatValues).GroupBy(x => x);
            // With no categories this logs and returns without touching the stored scales.
            if (groups.Count() == 0)
            {
                Logger.Error(StringTable.MissingGroupsPrefix() + style.Format + StringTable.Text166());
                return;
            }
            int maxCount = groups.Max(x => x.Count());
            List<object> colorValues = SvgHelpers.ToObjectList(Cloner.GetValue(entries, style.Suffix));
            // The group keys go on the axis that stacks groups, and the numeric 0 to maxCount
            // range goes on the axis that counts entries.
            if (style.IsVisible)
            {
                horizontalScale = PaletteBuilder.BuildSeriesData(new List<object> { 0, maxCount }, horizontalRange);
                verticalScale = PaletteBuilder.BuildSeriesData(groups.Select(x => x.Key).ToList(), verticalRange);
            }
            else
            {
                horizontalScale = PaletteBuilder.BuildSeriesData(groups.Select(x => x.Key).ToList(), horizontalRange);
                verticalScale = PaletteBuilder.BuildSeriesData(new List<object> { 0, maxCount }, verticalRange);
            }
            TickColorMap colorMap = PaletteBuilder.CreateDefaultColorScale();
            // The color scale maps every entry's Suffix value onto the default color map's colors.
            colorScale = PaletteBuilder.BuildSeriesData(colorValues, colorMap.ColorMap.Values.Cast<object>().ToList());
        }

        private static void RenderPlotSeries(this TitleStyle style, ProfileEntry profile, PageLayout layout)
        {
            EntityList<IEntity> primaryRecords = (EntityList<IEntity>)profile.Records.Find(x => x.Name == StringTable.PrimaryRecordName());
            List<IEntity> primaryEntries = primaryRecords.Entries;
            EntityList<IEntity> titleRecords = (EntityList<IEntity>)profile.Records.Find(x => x.Name == StringTable.TitleRecordName());
            List<IEntity> titleEntries = titleRecords.Entries;
            TickColorMap colorMap = PaletteBuilder.CreateDefaultColorScale();
            List<object> colorValues = new List<object>();
            // If the caption contains the subheading or footer token, the token is replaced with
            // StringTable.Text010() and values are read from the primary entries; otherwise they
            // are read from the title entries.
            if (style.Caption.Contains(StringTable.SubheadingToken())) colorValues = SvgHelpers.ToObjectList(Cloner.GetValue(primaryEntries, style.Caption.Replace(StringTable.SubheadingToken(), StringTable.Text010())));
            else if (style.Caption.Contains(StringTable.FooterToken())) colorValues = SvgHelpers.ToObjectList(Cloner.GetValue(primaryEntries, style.Caption.Replace(StringTable.FooterToken(), StringTable.Text010())));
            else colorValues = SvgHelpers.ToObjectList(Cloner.GetValue(titleEntries, style.Caption));
            // One color scale is built over these values and invoked per entry below.
            IDisplayable scale = PaletteBuilder.BuildSeriesData(colorValues, colorMap.ColorMap.Values.Cast<object>().ToList());
            foreach (IEntity entry in titleEntries)
            {
                // Each title entry links two primary entries: its Subheading value and its Footer
                // value are matched against primary entry Ids.
                IEntity first = primaryEntries.Find(x => x.Id.Equals(Cloner.GetValue(entry, style.Subheading)));
                IEntity second = primaryEntries.Find(x => x.Id.Equals(Cloner.GetValue(entry, style.Footer)));
                TextLabel firstLabel = Cloner.FindAttribute<TextLabel>(first, null);
                TextLabel secondLabel = Cloner.FindAttribute<TextLabel>(second, null);
                MultiLine line = new MultiLine();
                // The connector runs from the right-edge middle (Offset) of the first entry's
                // TextLabel to the left-edge middle (Padding) of the second, so labels must
                // already be attached.
                LineSegment segment = GeometryFactory.CreateSegment(firstLabel.Offset, secondLabel.Padding);
                line.Fonts.Add(segment);
                // An arrowhead is added at the segment's end, pointing along its unit direction.
                line.Fonts.AddRange(ChartExtensions.BuildArrow2(style.Style, segment.Second, GeometryExtensions3.UnitEdgeVector(segment, 1e-06)));
                line.Size = GeometryExtensions3.UnitEdgeVector(segment, 1e-06);
                // The line's text is anchored one third of the way along the segment.
                line.Location = GeometryExtensions3.PointAtLength(segment, GeometryExtensions3.SegmentLength(segment) / 3);
                // The heading uses the same token rule: subheading reads from the first entry,
                // footer from the second, and otherwise from the title entry.
                if (style.Heading.Contains(StringTable.SubheadingToken())) line.Text = Cloner.GetValue(first, style.Heading.Replace(StringTable.SubheadingToken(), StringTable.Text010())).ToString();
                else if (style.Heading.Contains(StringTable.FooterToken())) line.Text = Cloner.GetValue(second, style.Heading.Replace(StringTable.FooterToken(), StringTable.Text010())).ToString();
                else line.Text = Cloner.GetValue(entry, style.Heading).ToString();
                // The color is taken from the entry that the caption token names, matching how the
                // scale's values were gathered above.
                if (style.Caption.Contains(StringTable.SubheadingToken())) line.Color = SvgHelpers.ParseColor(DynamicInvoker.InvokeDynamic(scale, Cloner.GetValue(first, style.Caption.Replace(StringTable.SubheadingToken(), StringTable.Text010()))));
                else if (style.Caption.Contains(StringTable.FooterToken())) line.Color = SvgHelpers.ParseColor(DynamicInvoker.InvokeDynamic(scale, Cloner.GetValue(second, style.Caption.Replace(StringTable.FooterToken(), StringTable.Text010()))));
                else line.Color = SvgHelpers.ParseColor(DynamicInvoker.InvokeDynamic(scale, Cloner.GetValue(entry, style.Caption)));
                entry.Origin.Add(line);
            }
        }

        public static void EnsureColorMap(this Series e, string scheme = "BlueToRed")
        {
            if (e == null) return;
            // An existing Source is kept; a lookup happens only when none is set.
            if (e.Source == null)
            {
                // The as-cast yields null when the found item is not a TickColorMap, which is then
                // logged as missing.
                e.Source = FileIndex.FindItem(StringTable.ColorMapCategory(), scheme, true, true) as TickColorMap;
                if (e.Source == null)
                {
                    Logger.Error(StringTable.ColorMapMissingPrefix() + scheme + StringTable.ColorMapMissingSuffix());
                }
            }
        }

        public static PointStyle WithPosition(this PointStyle e, Vector3D position)
        {
            if (e == null)
            {
                Logger.Error(StringTable.NullPointStyleMessage());
                // A null style is logged and returned as null.
                return e;
            }
            // Returns a modified clone; the input style keeps its point.
            PointStyle output = Cloner.DeepClone<PointStyle>(e);
            output.Point = position;
            return output;
        }

        public static void FillMissingRange(this Series e, IEnumerable<double> values = null, bool makeContinuous = true)
        {
            if (e == null) return;
            // A bound can only be filled in from values, so a missing bound with no values is
            // logged and both bounds stay as they are.
            if ((double.IsNaN(e.Maximum) || double.IsNaN(e.Minimum)) && (values == null || values.Count() < 1))
            {
                Logger.Error(StringTable.MissingRangeMessage());
                return;
            }
            // Only NaN bounds are replaced: minimum NaN, maximum 10 and values {2, 15} give
            // minimum 2 and keep maximum 10.
            if (double.IsNaN(e.Minimum)) e.Minimum = values.Min();
            else if (makeContinuous && values != null && values.Any(x => x < e.Minimum)) Logger.Warning(StringTable.BelowMinimumMessage());
            // When makeContinuous is set, values outside an existing bound only raise a warning;
            // the bound itself is not widened.
            if (double.IsNaN(e.Maximum)) e.Maximum = values.Max();
            else if (makeContinuous && values != null && values.Any(x => x > e.Maximum)) Logger.Warning(StringTable.AboveMaximumMessage());
        }

        public static PointStyle ApplyTolerance(this PointStyle e, Matrix4x4 transform, double tolerance = 1e-06)
        {
            // Only a rotation matrix within the tolerance is accepted; anything else is logged and
            // yields null.
            if (!GeometryExtensions3.IsRotationMatrix(transform, tolerance))
            {
                Logger.Error(StringTable.InvalidTransformMessage());
                return null;
            }
            PointStyle output = Cloner.DeepClone<PointStyle>(e);
            output.Point = GeometryExtensions2.TransformBy(output.Point, transform);
            return output;
        }

        public static SeriesCollection ApplyTolerance(this SeriesCollection e, Matrix4x4 transform, double tolerance = 1e-06)
        {
            if (!GeometryExtensions3.IsRotationMatrix(transform, tolerance))
            {
                Logger.Error(StringTable.InvalidTransformMessage());
                return null;
            }
            SeriesCollection output = Cloner.DeepClone<SeriesCollection>(e);
            // Each point goes through the single-point overload on a clone, which repeats the
            // matrix check per point.
            output.Points = output.Points.Select(x => ApplyTolerance(x, transform, tolerance)).ToList();
            return output;
        }

        public static void SetGradientStops(this IPalette structure, IEnumerable<Color> values, IEnumerable<decimal> percentages)
        {
            // Returns without change if the palette is null or either sequence is null or empty.
            if (structure == null || Cloner.IsNullOrEmpty(values, StringTable.Text010(), StringTable.GradientStopsContext()) || Cloner.IsNullOrEmpty(percentages, StringTable.Text010(), StringTable.GradientStopsContext())) return;
            // A count mismatch only warns; Zip then pairs items up to the shorter sequence.
            if (values.Count() != percentages.Count())
            {
                Logger.Warning(StringTable.CountMismatchMessage());
            }
            // Stops outside 0 to 1 only warn and are kept.
            if (percentages.Max() > 1.0M || percentages.Min() < 0)
            {
                Logger.Warning(StringTable.StopsOutOfRangeMessage());
            }
            // Replaces all stops with a dictionary sorted by percentage; a repeated percentage
            // makes ToDictionary throw.
            structure.PriceColors = new SortedDictionary<decimal, Color>(values.Zip(percentages, (Value, Key) => new Pair2<Color, decimal>(Value, Key)).ToDictionary(item => item.Second, item => item.First));
        }

        public static void RenderChart(this ChartOptions options, ProfileEntry profile)
        {
            if (options == null || profile == null)
            {
                Logger.Error(StringTable.NullChartInputMessage());
                return;
            }
            // Primary is rendered before secondary, so the secondary series can use labels the
            // primary attached.
            RenderWithBinder(options.PrimarySeries, profile, options.Options);
            RenderWithBinder(options.SecondarySeries, profile, options.Options);
        }

        public static void RenderLayer(this ChartElementLayer layer, ProfileEntry profile)
        {
            if (layer == null || profile == null)
            {
                Logger.Error(StringTable.NullChartInputMessage());
                return;
            }
            // The dynamic cast chooses the RenderChart overload from the layer's runtime type.
            RenderChart((dynamic)layer, profile);
        }

        /// <summary>
        /// Catch-all for layers that no more specific RenderChart overload matches; it draws
        /// nothing.
        /// </summary>
        public static void RenderChart(this ChartElementLayer layer, ProfileEntry profile)
        {
        }
    }
}

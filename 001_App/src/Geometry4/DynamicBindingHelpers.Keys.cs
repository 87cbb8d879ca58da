using App.Contracts3;
using App.Curves;
using App.Geometry;
using App.Models3;
using App.Quoting;
using App.Ranges;
using App.Styling;
using Annotations3;
using Diagnostics;
using Geometry;
using Geometry.Sections;
using Pricing;
using Resources;
using Transforms;
using System;
using System.Collections.Generic;
using System.Linq;
using FillStyle = Pricing.FillStyle;
using Curve2 = Geometry.Curve2;
namespace Geometry4
{
    public static partial class DynamicBindingHelpers
    {
        /// <summary>
        /// 按类型参数的键值为每条记录匹配标签，并生成对应的构件。
        /// </summary>
        public static List<Component> BuildSectionsByKey(this List<DataRecord> elements, List<RangeRecordB> labels, Type typeinfo, object param, double Scale = 1, bool selected = false)
        {
            if (typeinfo is null)
            {
                Logger.PrintLine(StringTable.TypeNotSetMessage());
                return new List<Component>();
            }

            // The type must implement IValueHolder, because the key is read through that
            // interface; any other type returns an empty list before labels are touched.
            if (!typeof(IValueHolder).IsAssignableFrom(typeinfo))
            {
                Logger.PrintLine(StringTable.Text162() + typeinfo.Name + StringTable.Text163() + typeof(IValueHolder).Name + StringTable.Text164());
                return new List<Component>();
            }

            // Labels are filtered by param before grouping, so only the filtered labels can ever
            // be matched.
            labels = FilterByText<RangeRecordB>(labels, param);
            var objectLabels = new List<Component>();
            // Labels are grouped by the string form of their ElementId, so record lookups must use
            // the same ToString form of the key value. Several labels with one key end up in one
            // group.
            var idAndAXiss = labels.GroupBy(o => o.ElementId.ToString()).ToDictionary(o => o.Key);
            if (selected) Logger.Print(StringTable.MultipleModeNotice());
            foreach (var ele in elements) 
            {
                var info = Cloner.ConvertTo<IValueHolder>(ele, typeinfo);
                if (info is null)
                {
                    Logger.Print(StringTable.MissingValueHolderMessage());
                    continue;
                }
                // The key value is compared as text, so a record key and a label ElementId match
                // only when their ToString output is identical.
                var element_ID = info.Value.ToString();
                List<RangeRecordB> axis; IGrouping<string, RangeRecordB> asISGrouping;
                if (idAndAXiss.TryGetValue(element_ID, out asISGrouping))
                    axis = asISGrouping.ToList();
                else
                {
                    // Records with no labels under their key produce no component at all, so the
                    // result can be shorter than the input and is not index-aligned with it.
                    continue;
                }
                // Sorting relies on RangeRecordB's own ordering; the polyline corners and
                // constraint order follow that order.
                axis.Sort();
                // In multiple mode each record can add several constraint lists, one per curve;
                // otherwise it adds exactly one polyline.
                if (selected)
                    objectLabels.AddRange(CreateMultiplePoints(ele, axis, Scale));
                else 
                    objectLabels.Add(CreateLinearPoints(ele, axis, Scale));
            }

            return objectLabels;
        }
        /// <summary>
        /// 按类型参数的键值为每个记录集合匹配节点，并生成点索引集。
        /// </summary>
        public static List<PointIndexSet> BuildSectionsByKey(this List<RecordCollection> elements, List<Node> labels, Type typeinfo, object param, double Scale = 1)
        {
            if (typeinfo is null)
            {
                Logger.PrintLine(StringTable.TypeNotSetMessage());
                return new List<PointIndexSet>();
            }

            if (!typeof(IValueHolder).IsAssignableFrom(typeinfo))
            {
                Logger.PrintLine(StringTable.Text162() + typeinfo.Name + StringTable.Text163() + typeof(IValueHolder).Name + StringTable.Text164());
                return new List<PointIndexSet>();
            }
            labels = FilterByText<Node>(labels, param);
            var objectLabels = new List<PointIndexSet>();
            var unGroupedLabel = labels.GroupBy(o => o.ElementId.ToString()).ToDictionary(o => o.Key);
            foreach (var ele in elements)
            {
                var info = Cloner.ConvertTo<IValueHolder>(ele, typeinfo);
                if (info is null)
                {
                    Logger.Print(StringTable.MissingValueHolderMessage2());
                    continue;
                }
                var element_ID = info.Value.ToString();
                List<Node> axis; IGrouping<string, Node> asISGrouping;
                if (unGroupedLabel.TryGetValue(element_ID, out asISGrouping))
                    axis = asISGrouping.ToList();
                else
                {
                    continue;
                }
                // The group key already equals element_ID, so First here always returns the
                // group's first node; later nodes sharing the key are ignored.
                var label = axis.First(o => o.ElementId.ToString() == element_ID);
                objectLabels.Add(BuildMeshFromSamples(ele, label.Children.Cast<ILineShape>(), typeinfo, Scale));
            }

            return objectLabels;
        }
        /// <summary>
        /// 为记录的每条曲线平移标签，生成约束列表
        /// </summary>
        private static List<ConstraintList> CreateMultiplePoints(DataRecord record, List<RangeRecordB> labels, double Scale = 1d)
        {
            // Each label's shift is its scaled bounds plus span multiplied by Offset, and the same
            // shift is applied to every curve, so all curves receive identical label copies.
            Vector3 span = ComputeSpanDifference(record, false);
            // The cast assumes every component from BuildGeometry is a Curve2; any other kind
            // throws at enumeration time.
            IEnumerable<Curve2> curves = BuildGeometry(record, false).Select(component => (Curve2)component);
            var constraintLists = new List<ConstraintList>();
            foreach (var curve in curves)
            {
                var constraintList = new ConstraintList();
                foreach (var label in labels)
                {
                    var step1 = new Vector3() { X = label.Bound1 * Scale, Y = label.Bound2 * Scale, Z = label.Bound3 * Scale };
                    step1 += span * label.Offset;
                    constraintList.Constraints.Add(GeometryExtensions2.TranslatePrimitive(curve, step1));
                }
                constraintLists.Add(constraintList);
            }

            return constraintLists;
        }
        /// <summary>
        /// 由记录集合的路径与线形生成点位及索引范围
        /// </summary>
        private static PointIndexSet BuildMeshFromSamples(RecordCollection records, IEnumerable<ILineShape> shapes, Type typeinfo, double Scale)
        {
            var pointIndexSet = new PointIndexSet();
            foreach (var route in records.Entries)
            {
                // The shape is matched by comparing its ElementId text with the route's key value;
                // a route whose key value is null compares against null and will only match a
                // shape whose ElementId text is null, which ToString does not normally yield.
                var shape = shapes.FirstOrDefault(o => o.ElementId.ToString() == Cloner.ConvertTo<IValueHolder>(route, typeinfo)?.Value?.ToString());
                if (shape == null)
                {
                    Logger.PrintLine(StringTable.NoMatchingShapeMessage() + Cloner.ConvertTo<IValueHolder>(route, typeinfo)?.Value?.ToString());
                    // One unmatched route discards every position gathered so far and returns an
                    // empty set, so the result is either complete or empty, never partial.
                    return new PointIndexSet();
                }
                // The offset is built in the line style's own basis: LineStartX along BasisX,
                // LineStartY along BasisY and LineEndX along BasisZ, each multiplied by Scale. For
                // example, with unit axes, starts 2 and 3, end 4 and Scale 0.5, the offset is (1,
                // 1.5, 2) in that basis.
                Vector3 offset = shape.LineStyleRef.BasisX * shape.LineStartX * Scale + shape.LineStyleRef.BasisY * shape.LineStartY * Scale + shape.LineStyleRef.BasisZ * shape.LineEndX * Scale;
                pointIndexSet.Positions.Add(route.Source + offset);
            }
            foreach (var batch in records.Lines)
            {
                // A line batch must hold 3 or 4 samples: source index, target index, source
                // offset, and an optional target offset. Batches outside that range are logged and
                // skipped, but the positions are still returned.
                if (batch.Samples.Count < 3)
                {
                    Logger.PrintLine(StringTable.TooFewSamplesMessage());
                }
                else if (batch.Samples.Count > 4)
                {
                    Logger.PrintLine(StringTable.TooManySamplesMessage());
                }
                else
                {
                    var range = new IndexRange();
                    range.SourceIndex = batch.Samples[0];
                    range.TargetIndex = batch.Samples[1];
                    range.SourceOffset = batch.Samples[2];
                    // With only 3 samples TargetOffset keeps whatever default IndexRange gives it.
                    if (batch.Samples.Count == 4) range.TargetOffset = batch.Samples[3];
                    pointIndexSet.Ranges.Add(range);
                }
            }

            return pointIndexSet;
        }
        /// <summary>
        /// Panel2的拼接函数
        /// </summary>
        public static string ToReportString(this Panel2 ad)
        {
            if (ad == null) return StringTable.NullStylingText();

            // The kind labels are always shown; the numeric details are appended only when
            // IsDetailed holds.
            string text = GetKindLabel(ad.Top) + GetKindLabel(ad.Bottom) + GetKindLabel(ad.Side);
            if (IsDetailed(ad))
            {
                text += string.Format(StringTable.PanelFormat(), ad.Opacity, ad.Padding, ad.Margin);
            }
            return text;
        }
        /// <summary>
        /// BorderStyle2的拼接函数
        /// </summary>
        public static string ToReportString(this BorderStyle2 ad)
        {
            if (ad == null) return StringTable.NullStylingText();

            string text = GetKindLabel(ad.TopStyle) + GetKindLabel(ad.RightStyle) + GetKindLabel(ad.BottomStyle) + GetKindLabel(ad.LeftStyle);
            if (IsDetailed(ad))
            {
                text = text + string.Format(StringTable.WidthFormat(), ad.TopWidth, ad.RightWidth, ad.BottomWidth) + string.Format(StringTable.LeftWidthFormat(), ad.LeftWidth);
            }
            return text;
        }
        /// <summary>
        /// AxisStyle的拼接函数
        /// </summary>
        public static string ToReportString(this AxisStyle ad)
        {
            if (ad == null) return StringTable.NullStylingText();

            string text = GetKindLabel(ad.LineStyle) + GetKindLabel(ad.TickStyle) + GetKindLabel(ad.GridStyle) + GetKindLabel(ad.LabelStyle) + GetKindLabel(ad.BorderStyle) + GetKindLabel(ad.FillStyle);
            if (IsDetailed(ad))
            {
                // Minimum, Maximum and Interval reuse the width format, so they appear with the
                // width layout.
                text = text + string.Format(StringTable.WidthFormat(), ad.Minimum, ad.Maximum, ad.Interval) + string.Format(StringTable.IntervalFormat(), ad.MinorInterval, ad.MajorInterval, ad.Spacing);
            }
            return text;
        }
    }
}

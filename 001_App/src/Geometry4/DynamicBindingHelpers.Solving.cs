/*
 * Extension helpers of three kinds: laying out label points along a record's segment, solving a
 * node's curves for a value, and formatting many calibration, quoting, pricing, styling and
 * annotation objects as report text. The two SolveForValue overloads run the same null-section
 * guard and the same curve intersection, and differ only in whether the knot parameters are handed
 * back. Each ToReportString overload returns a placeholder for its category when given null
 * instead of throwing. Otherwise it fills a format string from StringTable with the object's
 * fields in a fixed argument order, and passes nested members to shared helpers such as
 * ResolveCaption, ToDynamicString, GetDisplayName and FormatSummary.
 */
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

namespace Geometry4
{
    public static partial class DynamicBindingHelpers
    {
        /// <summary>
        /// 沿记录的两个端点方向布置标签点
        /// </summary>
        private static Polyline CreateLinearPoints(DataRecord record, List<RangeRecordB> labels, double Scale = 1d)
        {
            // The direction runs from the primary key's source to the secondary key's source and
            // is not normalised, so a label's Offset acts as a fraction of the segment: 0 is the
            // primary end and 1 is the secondary end.
            Vector3 line = record.SecondaryKey.Source - record.PrimaryKey.Source;
            // Corners are added in the order of the labels list, so the polyline follows that
            // order rather than a sorted one; an empty list gives a polyline with no corners.
            var profileLabels = new List<Vector3D>();
            foreach (var label in labels)
            {
                // Scale multiplies only the three bound components, not the Offset, so scaling
                // moves labels off the line without sliding them along it.
                var step1 = new Vector3() { X = label.Bound1 * Scale, Y = label.Bound2 * Scale, Z = label.Bound3 * Scale };
                // Example: primary at (0,0,0), secondary at (10,0,0), Offset 0.5, bounds (0,2,0)
                // and Scale 1 give (0,0,0) + (10,0,0)*0.5 + (0,2,0) = (5,2,0).
                Vector3D end = record.PrimaryKey.Source + line * label.Offset + step1;
                profileLabels.Add(end);
            }

            return new Polyline() { Corners = profileLabels };
        }
        /// <summary>
        /// 在节点曲线上求给定输入对应的值
        /// </summary>
        public static double SolveForValue(this INodeInfo ad, double PRESSURE)
        {
            // When the guard reports a missing section, 0 is returned, so a caller cannot tell
            // that result apart from a real solved value of 0.
            if (ShapeExtensions.CheckNullSection(ad, StringTable.Text010(), StringTable.SolveForValueName()))
            {
                return 0d;
            }
            // The input is intersected against the node's Links with a fixed 1e-06 tolerance and
            // Pose.Reverse; only the result's Scale is kept and its Knots are discarded.
            var ee = GeometryExtensions3.IntersectCurves(ad.Links, PRESSURE, 1d, Pose.Reverse, 1e-06);
            return ee.Scale;
        }
        /// <summary>
        /// 在节点曲线上求给定输入对应的值，并输出节点参数
        /// </summary>
        public static double SolveForValue(this INodeInfo ad, double PRESSURE, ref double[] param)
        {
            // On this early return param is left exactly as the caller passed it, so stale
            // contents survive a missing section.
            if (ShapeExtensions.CheckNullSection(ad, StringTable.Text010(), StringTable.SolveForValueName()))
            {
                return 0d;
            }
            // The arguments match the other overload, so both overloads return the same value for
            // the same input and differ only in exposing the knots.
            var ee = GeometryExtensions3.IntersectCurves(ad.Links, PRESSURE, 1d, Pose.Reverse, 1e-06);
            // param is replaced with the result's Knots array, not copied into the caller's
            // existing array, which is why it is passed by ref.
            param = ee.Knots;
            return ee.Scale;
        }
        #region 数据扩展方法
        /// <summary>
        /// StepBandSet的拼接函数
        /// </summary>
        public static string ToReportString(this StepBandSet ad)
        {
            // A null calibration gives the shared calibration placeholder; the quoting, pricing,
            // styling, label, pivot and annotation overloads below each use their own null text.
            if (ad == null) return StringTable.NullCalibrationText();
            // Placeholders in the format string are positional, so Floor, Ceiling, Start and End
            // fill slots 0 to 3; reordering the arguments changes the report silently.
            return string.Format(StringTable.StepBandFormat(), ad.Floor, ad.Ceiling, ad.Start, ad.End);
        }
        /// <summary>
        /// PartialCalibration的拼接函数
        /// </summary>
        public static string ToReportString(this PartialCalibration ad)
        {
            if (ad == null) return StringTable.NullCalibrationText();
            return string.Format(StringTable.PartialCalibrationFormat(), ad.Primary, ad.Secondary, ad.Tertiary);
        }
        /// <summary>
        /// FullCalibration的拼接函数
        /// </summary>
        public static string ToReportString(this FullCalibration ad)
        {
            if (ad == null) return StringTable.NullCalibrationText();
            return string.Format(StringTable.FullCalibrationFormat(), ad.Primary, ad.Secondary, ad.Tertiary, ad.Quaternary);
        }
        /// <summary>
        /// FlaggedCalibration的拼接函数
        /// </summary>
        public static string ToReportString(this FlaggedCalibration ad)
        {
            if (ad == null) return StringTable.NullCalibrationText();
            return string.Format(StringTable.FlaggedCalibrationFormat(), ad.Primary, ad.Secondary, ad.Tertiary, ad.Quaternary);
        }
        /// <summary>
        /// SingleCalibration的拼接函数
        /// </summary>
        public static string ToReportString(this SingleCalibration ad)
        {
            if (ad == null) return StringTable.NullCalibrationText();
            return string.Format(StringTable.SingleCalibrationFormat(), ad.Primary);
        }
        /// <summary>
        /// RangedCalibration的拼接函数
        /// </summary>
        public static string ToReportString(this RangedCalibration ad)
        {
            if (ad == null) return StringTable.NullCalibrationText();
            // Two format strings are concatenated: the first holds Primary and Secondary, and the
            // shared triple format holds Tertiary, Quaternary and Quinary.
            return string.Format(StringTable.RangedCalibrationFormat(), ad.Primary, ad.Secondary) + string.Format(StringTable.TripleValueFormat(), ad.Tertiary, ad.Quaternary, ad.Quinary);
        }
        /// <summary>
        /// ComplexCalibration的拼接函数
        /// </summary>
        public static string ToReportString(this ComplexCalibration ad)
        {
            if (ad == null) return StringTable.NullCalibrationText();

            // The second reported value is the larger of two sums that both start from Secondary.
            // Example: Secondary 10, Octonary 2 and Nonary 3 give 15, while Senary 4 and Septenary
            // 4 give 18, so 18 is printed where Secondary would otherwise go.
            double v2 = Math.Max(ad.Secondary + ad.Octonary + ad.Nonary, ad.Secondary + ad.Senary + ad.Septenary);
            // The Quaternary and Quinary pair is appended through the shared pair format, the same
            // one the bounded-rate overload uses for Floor and Cap.
            return string.Format(StringTable.ComplexCalibrationFormat(), ad.Primary, v2, ad.Tertiary) + string.Format(StringTable.PairValueFormat(), ad.Quaternary, ad.Quinary);
        }
        /// <summary>
        /// ThreeValueSet的拼接函数
        /// </summary>
        public static string ToReportString(this ThreeValueSet ad)
        {
            if (ad == null) return StringTable.NullCalibrationText();

            // End goes in slot 0 and Start in slot 1, the reverse of the indexed set's overload,
            // so each format string depends on its own argument positions.
            return string.Format(StringTable.ThreeValueFormat(), ad.End, ad.Start, ad.Step);
        }
        /// <summary>
        /// ExtendedCalibration的拼接函数
        /// </summary>
        public static string ToReportString(this ExtendedCalibration ad)
        {
            if (ad == null) return StringTable.NullCalibrationText();

            return string.Format(StringTable.ExtendedCalibrationFormat(), ad.Primary, ad.Secondary, ad.Tertiary) + string.Format(StringTable.TripleValueFormat(), ad.Quaternary, ad.Quinary, ad.Senary);
        }
        /// <summary>
        /// EmptyCalibration的拼接函数
        /// </summary>
        public static string ToReportString(this EmptyCalibration ad)
        {
            if (ad == null) return StringTable.NullCalibrationText();

            // A non-null empty calibration always yields the same fixed text, since it has no
            // fields to report.
            return StringTable.EmptyCalibrationText();
        }
        /// <summary>
        /// ThreeValueIndexedSet的拼接函数
        /// </summary>
        public static string ToReportString(this ThreeValueIndexedSet ad)
        {
            if (ad == null) return StringTable.NullCalibrationText();

            return string.Format(StringTable.ThreeValueIndexedFormat(), ad.Start, ad.End, ad.Step);
        }
        /// <summary>
        /// ToleranceBandSet的拼接函数
        /// </summary>
        public static string ToReportString(this ToleranceBandSet ad)
        {
            if (ad == null) return StringTable.NullCalibrationText();

            return string.Format(StringTable.ToleranceBandFormat(), ad.Start, ad.End, ad.Step, ad.Tolerance);
        }
        /// <summary>
        /// BoundedRateSet的拼接函数
        /// </summary>
        public static string ToReportString(this BoundedRateSet ad)
        {
            if (ad == null) return StringTable.NullCalibrationText();

            return string.Format(StringTable.BoundedRateFormat(), ad.Minimum, ad.Maximum) + string.Format(StringTable.BoundedRateLowerFormat(), ad.Lower, ad.Upper) + string.Format(StringTable.PairValueFormat(), ad.Floor, ad.Cap);
        }
        /// <summary>
        /// TwoValueSet的拼接函数
        /// </summary>
        public static string ToReportString(this TwoValueSet ad)
        {
            if (ad == null) return StringTable.NullCalibrationText();

            return string.Format(StringTable.TwoValueFormat(), ad.First, ad.Second);
        }
        /// <summary>
        /// StyledShape的拼接函数
        /// </summary>
        public static string ToReportString(this StyledShape ad)
        {
            if (ad == null) return StringTable.NullQuotingText();

            // The outline goes through ToDynamicString and the transform through ResolveCaption,
            // joined by the shared separator after a type-specific prefix; the four overloads that
            // follow have the same structure.
            return StringTable.StyledShapePrefix() + ToDynamicString(ad.Outline) + StringTable.Separator() + ResolveCaption(ad.Transform);
        }
        /// <summary>
        /// ParameterSet的拼接函数
        /// </summary>
        public static string ToReportString(this ParameterSet ad)
        {
            if (ad == null) return StringTable.NullQuotingText();

            return StringTable.ParameterSetPrefix() + ToDynamicString(ad.Basis) + StringTable.Separator() + ResolveCaption(ad.Curve);
        }
        /// <summary>
        /// PlainShape的拼接函数
        /// </summary>
        public static string ToReportString(this PlainShape ad)
        {
            if (ad == null) return StringTable.NullQuotingText();

            return StringTable.PlainShapePrefix() + ToDynamicString(ad.Outline) + StringTable.Separator() + ResolveCaption(ad.Transform);
        }
        /// <summary>
        /// Sensitivities的拼接函数
        /// </summary>
        public static string ToReportString(this Sensitivities ad)
        {
            if (ad == null) return StringTable.NullQuotingText();

            return StringTable.SensitivitiesPrefix() + ToDynamicString(ad.Curve) + StringTable.Separator() + ResolveCaption(ad.Parameters);
        }
        /// <summary>
        /// RateSet的拼接函数
        /// </summary>
        public static string ToReportString(this RateSet ad)
        {
            if (ad == null) return StringTable.NullQuotingText();

            return StringTable.RateSetPrefix() + ToDynamicString(ad.Basis) + StringTable.Separator() + ResolveCaption(ad.Curve);
        }
        /// <summary>
        /// Leg的拼接函数
        /// </summary>
        public static string ToReportString(this Leg ad)
        {
            if (ad == null) return StringTable.NullQuotingText();

            // Count and Strike are formatted directly, while the parameters object is turned into
            // text by ResolveCaption.
            return string.Format(StringTable.LegFormat(), ad.Count, ad.Strike, ResolveCaption(ad.Parameters));
        }
        /// <summary>
        /// ParameterBuffer的拼接函数
        /// </summary>
        public static string ToReportString(this ParameterBuffer ad)
        {
            if (ad == null) return StringTable.NullQuotingText();

            // The weights go in the order 01, 05, 06, 04, not numeric order; the format string's
            // slots 0 to 3 expect exactly this sequence.
            return string.Format(StringTable.ParameterBufferFormat(), ad.Weight01, ad.Weight05, ad.Weight06, ad.Weight04, ResolveCaption(ad.Curve));
        }
        /// <summary>
        /// MarkerStyle的拼接函数
        /// </summary>
        public static string ToReportString(this MarkerStyle ad)
        {
            if (ad == null) return StringTable.NullPricingText();

            return string.Format(StringTable.MarkerFormat(), ad.Size, ResolveCaption(ad.Position));
        }
        /// <summary>
        /// ExtentRecord的拼接函数
        /// </summary>
        public static string ToReportString(this ExtentRecord ad)
        {
            if (ad == null) return StringTable.NullPricingText();

            return string.Format(StringTable.ExtentFormat(), ad.Thickness, ad.Slope, ad.Breadth) + StringTable.Separator() + ResolveCaption(ad.Bounds);
        }
        /// <summary>
        /// LineStyle的拼接函数
        /// </summary>
        public static string ToReportString(this LineStyle ad)
        {
            if (ad == null) return StringTable.NullPricingText();

            // When Target is null the origin's caption is printed in both caption slots, so a
            // missing target never reaches ResolveCaption as null.
            return string.Format(StringTable.LineStyleFormat(), ad.Depth, ResolveCaption(ad.Origin3), ad.Pitch, ad.Elevation, ResolveCaption(ad.Target ?? ad.Origin3), ad.Yaw);
        }
        /// <summary>
        /// ShapeStyle的拼接函数
        /// </summary>
        public static string ToReportString(this ShapeStyle ad)
        {
            if (ad == null) return StringTable.NullPricingText();

            // A null End falls back to Start in the same way, so the second caption repeats the
            // first.
            return string.Format(StringTable.ShapeStyleFormat(), ad.Left, ResolveCaption(ad.Start), ad.Right, ad.Top, ResolveCaption(ad.End ?? ad.Start), ad.Bottom);
        }
        /// <summary>
        /// FillStyle的拼接函数
        /// </summary>
        public static string ToReportString(this FillStyle ad)
        {
            if (ad == null) return StringTable.NullPricingText();

            // The tertiary and secondary captions each fall back to Primary when null; only
            // Primary itself is passed without a fallback.
            return string.Format(StringTable.FillStyleFormat(), ad.Brightness, ResolveCaption(ad.Primary), ad.Contrast, ResolveCaption(ad.Tertiary ?? ad.Primary), ad.Gamma, ad.Saturation, ResolveCaption(ad.Secondary ?? ad.Primary), ad.Exposure);
        }
        /// <summary>
        /// Position2的拼接函数
        /// </summary>
        public static string ToReportString(this Position2 ad)
        {
            if (ad == null) return StringTable.NullPricingText();

            // The report is three format strings concatenated in a fixed order: rate and spread,
            // then cap and margin, then fee, floor and the settings caption.
            return string.Format(StringTable.PositionRateFormat(), ad.Rate, ad.Spread) + string.Format(StringTable.PositionCapFormat(), ad.Cap, ad.Margin) + string.Format(StringTable.PositionFeeFormat(), ad.Fee, ad.Floor, ResolveCaption(ad.Settings));
        }
        /// <summary>
        /// LevelRecord的拼接函数
        /// </summary>
        public static string ToReportString(this LevelRecord ad)
        {
            if (ad == null) return StringTable.NullPricingText();

            // Unit and Count use their own ToString, so numeric output follows the current
            // culture's formatting.
            return StringTable.LevelUnitPrefix() + ad.Unit.ToString() + StringTable.LevelCountPrefix() + ad.Count.ToString();
        }
        /// <summary>
        /// GroupRecord的拼接函数
        /// </summary>
        public static string ToReportString(this GroupRecord ad)
        {
            if (ad == null) return StringTable.NullPricingText();

            var items = new List<string>();
            // A null entry becomes the null-item text instead of being skipped, so positions in
            // the joined list still match positions in Items.
            foreach (var item in ad.Items)
            {
                if (item == null)
                    items.Add(StringTable.NullItemText());
                else
                    items.Add(string.Format(StringTable.MarkerFormat(), item.Bias, ResolveCaption(item.Pivot)));
            }
            // An empty Items list joins to an empty string, and the position caption is still
            // appended after the group prefix.
            return StringTable.GroupPrefix() + string.Join(StringTable.Text238(), items) + StringTable.GroupPositionPrefix() + ResolveCaption(ad.Position);
        }
        /// <summary>
        /// SegmentRecord的拼接函数
        /// </summary>
        public static string ToReportString(this SegmentRecord ad)
        {
            if (ad == null) return StringTable.NullPricingText();

            // The explicit casts to Presentation.IDescribed pass null through unchanged but throw
            // InvalidCastException at run time for a non-null value that does not implement the
            // interface.
            return string.Format(StringTable.SegmentFormat(), ad.Duration, GetDisplayName((Presentation.IDescribed)ad.Start), ad.Note, GetDisplayName((Presentation.IDescribed)ad.End), ad.Lower, ad.Gain);
        }
        /// <summary>
        /// ProfileRecord的拼接函数
        /// </summary>
        public static string ToReportString(this ProfileRecord ad)
        {
            if (ad == null) return StringTable.NullPricingText();

            // Only the origin goes through GetDisplayName; the five numeric fields fill the format
            // slots in the order given here.
            return string.Format(StringTable.ProfileFormat(), GetDisplayName((Presentation.IDescribed)ad.Origin4), ad.Scale, ad.Width, ad.Height, ad.Offset, ad.Depth);
        }
        /// <summary>
        /// Label2的拼接函数
        /// </summary>
        public static string ToReportString(this Label2 ad)
        {
            if (ad == null) return StringTable.NullLabelText();

            // The start and end display names are joined by the shared separator with no prefix.
            return GetDisplayName((Presentation.IDescribed)ad.Start2) + StringTable.Separator() + GetDisplayName((Presentation.IDescribed)ad.End);
        }
        /// <summary>
        /// ChartFlags的拼接函数
        /// </summary>
        public static string ToReportString(this ChartFlags ad)
        {
            if (ad == null) return StringTable.NullStylingText();

            // One marker is appended for each of the twelve flags in this fixed order, Text233
            // when set and the off text when not. Example: with only IsVisible and IsLocked set,
            // the output is on, off, on and then nine off markers, so a marker's position
            // identifies its flag.
            string text = ad.IsVisible ? StringTable.Text233() : StringTable.FlagOffText();
            text += ad.IsEnabled ? StringTable.Text233() : StringTable.FlagOffText();
            text += ad.IsLocked ? StringTable.Text233() : StringTable.FlagOffText();
            text += ad.IsDirty ? StringTable.Text233() : StringTable.FlagOffText();
            text += ad.IsPinned ? StringTable.Text233() : StringTable.FlagOffText();
            text += ad.IsFrozen ? StringTable.Text233() : StringTable.FlagOffText();
            text += ad.IsSelected ? StringTable.Text233() : StringTable.FlagOffText();
            text += ad.IsHovered ? StringTable.Text233() : StringTable.FlagOffText();
            text += ad.IsFocused ? StringTable.Text233() : StringTable.FlagOffText();
            text += ad.IsReadOnly ? StringTable.Text233() : StringTable.FlagOffText();
            text += ad.IsExpanded ? StringTable.Text233() : StringTable.FlagOffText();
            text += ad.IsCollapsed ? StringTable.Text233() : StringTable.FlagOffText();
            return text;
        }
        /// <summary>
        /// PivotPair的拼接函数
        /// </summary>
        public static string ToReportString(this PivotPair ad)
        {
            if (ad == null) return StringTable.NullPivotText();

            // Both ranges of the pair go through FormatRange and are joined by the shared
            // separator.
            return FormatRange(ad.Primary) + StringTable.Separator() + FormatRange(ad.Secondary);
        }
        /// <summary>
        /// ShapeSummary的拼接函数
        /// </summary>
        public static string ToReportString(this ShapeSummary ad)
        {
            if (ad == null) return StringTable.NullAnnotationText();

            // The shared summary text fills slot 0, followed by skew and kurtosis.
            return string.Format(StringTable.ShapeSummaryFormat(), FormatSummary(ad), ad.Skew, ad.Kurtosis);
        }
        /// <summary>
        /// ScoreRecord的拼接函数
        /// </summary>
        public static string ToReportString(this ScoreRecord ad)
        {
            if (ad == null) return StringTable.NullAnnotationText();

            return string.Format(StringTable.ScoreFormat(), FormatSummary(ad), ad.Density, ad.Mass);
        }
        /// <summary>
        /// Annotation的拼接函数
        /// </summary>
        public static string ToReportString(this Annotation ad)
        {
            if (ad == null) return StringTable.NullAnnotationText();

            // Annotation, summary, detail and item records differ only in their prefix and in
            // whether the plain or the detailed summary helper is used.
            return StringTable.AnnotationPrefix() + FormatSummary(ad);
        }
        /// <summary>
        /// SummaryRecord的拼接函数
        /// </summary>
        public static string ToReportString(this SummaryRecord ad)
        {
            if (ad == null) return StringTable.NullAnnotationText();

            return StringTable.SummaryPrefix() + FormatSummary(ad);
        }
        /// <summary>
        /// ShapeDetail的拼接函数
        /// </summary>
        public static string ToReportString(this ShapeDetail ad)
        {
            if (ad == null) return StringTable.NullAnnotationText();

            return StringTable.DetailPrefix() + FormatDetailedSummary(ad);
        }
        /// <summary>
        /// ItemRecord的拼接函数
        /// </summary>
        public static string ToReportString(this ItemRecord ad)
        {
            if (ad == null) return StringTable.NullAnnotationText();

            return StringTable.SummaryPrefix() + FormatDetailedSummary(ad);
        }
        /// <summary>
        /// IAnalysisWeighted的拼接函数
        /// </summary>
        public static string ToReportString(this IAnalysisWeighted ad)
        {
            if (ad == null) return StringTable.NullAnnotationText();

            // The dynamic description always comes first, whatever the state of the links.
            string text = DescribeDynamic(ad);
            // When the Primary, Secondary and Quaternary links are all null, the no-links text is
            // appended instead of the detailed summary.
            if (ad.PrimaryLink == null && ad.QuaternaryLink == null && ad.SecondaryLink == null)
                return text + StringTable.NoLinksText();
            return text + StringTable.Separator() + FormatDetailedSummary(ad);
        }
        #endregion
    }
}

/*
 * Derives geometric and sizing values from the pipe, segment, anchor and node records.
 * ToCoefficients and ComputeVolume start from GetSegmentValue, which builds a line from an
 * ILinkedPair's two ends through GetNodePair and measures it, then scale section or frame
 * dimensions by that length. Problems are reported through Logger with StringTable messages and
 * signalled by null, -1 or NaN rather than exceptions. Overloads that share a name repeat one
 * pattern for each record type and differ in which dimensions they read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Curves;
using App.Geometry;
using App.Graph2;
using App.Contracts3;
using Core.Models;
using Diagnostics;
using Geometry;
using Curve2 = Geometry.Curve2;
using Layout.Rules;
using Measurement.Aggregation;
using Metrics.Profiles;
using Resources;

namespace Extensions
{
    /// <summary>Helpful static methods that reference other extension methods</summary>
    public static partial class ModelExtensions
    {
        /// <summary>
        /// Unlike GetNodePair, this checks only b itself, so a pair with null ends still yields a
        /// LineSegment with null endpoints.
        /// </summary>
        public static LineSegment ToNodePair(this ILinkedPair b)
        {
            if (b == null)
            {
                Logger.Error(StringTable.NullLinkedPairMessage());
                return null;
            }

            LineSegment r = new LineSegment() { First = b.Primary, Second = b.Secondary };

            return r;
        }

        /// <summary>
        /// The dynamic call resolves at runtime. It picks the PartialCalibration overload of
        /// EquivalentDiameter when b is one and the private object overload otherwise, so any other
        /// INodeInfo gives 0, not -1.
        /// </summary>
        public static double ToDouble(this INodeInfo b)
        {
            if (b == null)
            {
                Logger.Error(StringTable.NullNodeInfoMessage());
                return -1;
            }

            return EquivalentDiameter((dynamic)b);
        }

        /// <summary>
        /// Equivalent diameter 1.30·(d1·d2)^(5/8)/(d1+d2)^(1/4) of the two sides. The expression is
        /// of degree one, so the ×1000 and /1000 cancel apart from rounding and the result is in
        /// the inputs' unit. For example, Primary 0.4 and Secondary 0.2 give
        /// 1.30·80000^0.625/600^0.25/1000 ≈ 0.305.
        /// </summary>
        public static double EquivalentDiameter(this PartialCalibration b)
        {
            if (b == null)
            {
                Logger.Error(StringTable.NullCalibrationMessage());
                return -1;
            }

            double d1 = 1000*b.Primary;
            double d2 = 1000*b.Secondary;
            double output = 1.30d*Math.Pow(d1*d2,5.0/8)/Math.Pow(d1+d2, 0.25)/1000;
            return output;
        }

        static double EquivalentDiameter(this object b)
        {
            return 0;
        }

        /// <summary>
        /// Scales the section's Depth, Roll and Spread by the pair's segment length and returns
        /// them as First, Second and Third. The length is computed before Section is checked. With
        /// length 10 and Depth 2, Roll 3, Spread 1, the result is (20, 30, 10).
        /// </summary>
        public static TripleHolder<double, double, double> ToCoefficients(this ComplexPipe b)
        {
            double factor = b.GetSegmentValue();

            if (b.Section == null)
            {
                Logger.Error(StringTable.NullFrameMessage());
                return null;
            }

            double output_length = b.Section.Depth * factor;
            double output_width = b.Section.Roll * factor;
            double output_height = b.Section.Spread * factor;

            // These checks only log. A negative Spread produces both the warning and the
            // non-positive message, and the scaled values are returned regardless.
            if (b.Section.Spread < 0) Logger.Warning(StringTable.NegativeHeightMessage());
            if (b.Section.Depth <= 0) Logger.Info(StringTable.NonPositiveLengthMessage());
            if (b.Section.Spread <= 0) Logger.Info(StringTable.NonPositiveHeightMessage());
            if (b.Section.Roll <= 0) Logger.Info(StringTable.NonPositiveWidthMessage());

            return new TripleHolder<double, double, double>() { First = output_length, Second = output_width, Third = output_height };
        }

        /// <summary>
        /// Same as the ComplexPipe overload, reading Frame.Length, Width and Height.
        /// </summary>
        public static TripleHolder<double, double, double> ToCoefficients(this Segment b)
        {
            double factor = b.GetSegmentValue();

            if (b.Frame == null)
            {
                Logger.Error(StringTable.NullFrameMessage());
                return null;
            }

            double output_length = b.Frame.Length * factor;
            double output_width = b.Frame.Width * factor;
            double output_height = b.Frame.Height * factor;

            if (b.Frame.Height < 0) Logger.Warning(StringTable.NegativeHeightMessage());
            if (b.Frame.Length <= 0) Logger.Info(StringTable.NonPositiveLengthMessage());
            if (b.Frame.Height <= 0) Logger.Info(StringTable.NonPositiveHeightMessage());
            if (b.Frame.Width <= 0) Logger.Info(StringTable.NonPositiveWidthMessage());

            return new TripleHolder<double, double, double>() { First = output_length, Second = output_width, Third = output_height };
        }

        /// <summary>
        /// Identical to the Segment overload, applied to an Anchor's Frame.
        /// </summary>
        public static TripleHolder<double, double, double> ToCoefficients(this Anchor b)
        {
            double factor = b.GetSegmentValue();

            if (b.Frame == null)
            {
                Logger.Error(StringTable.NullFrameMessage());
                return null;
            }

            double output_length = b.Frame.Length * factor;
            double output_width = b.Frame.Width * factor;
            double output_height = b.Frame.Height * factor;

            if (b.Frame.Height < 0) Logger.Warning(StringTable.NegativeHeightMessage());
            if (b.Frame.Length <= 0) Logger.Info(StringTable.NonPositiveLengthMessage());
            if (b.Frame.Height <= 0) Logger.Info(StringTable.NonPositiveHeightMessage());
            if (b.Frame.Width <= 0) Logger.Info(StringTable.NonPositiveWidthMessage());

            return new TripleHolder<double, double, double>() { First = output_length, Second = output_width, Third = output_height };
        }

        /// <summary>
        /// Square root of Score/Offset, so Score 18 and Offset 2 give 3. A negative ratio makes
        /// Math.Sqrt return NaN.
        /// </summary>
        public static double ComputeSqrtRatio(this ProfileRecord b)
        {
            if (b == null)
            {
                Logger.Error(StringTable.NullProfileMessage());
                return -1;
            }
            return Math.Sqrt(b.Score / b.Offset);
        }

        /// <summary>
        /// Returns null when b or either end is null, unlike ToNodePair.
        /// </summary>
        public static Component GetNodePair(this ILinkedPair b)
        {
            if (b?.Primary==null || b?.Secondary == null) return null;
            return new LineSegment() { First = b.Primary, Second = b.Secondary };
        }

        /// <summary>
        /// Exactly two Secondary points give one segment between them, ignoring Primary. Any other
        /// count fans out from Primary to each point, so three points give three segments and none
        /// gives an empty list. Secondary must be non-null, since Count is read unguarded.
        /// </summary>
        public static List<LineSegment> GetNodePairs(this RuleSet b)
        {
            if (b == null) return null;
            List<LineSegment> r = new List<LineSegment>();

            if (b.Secondary.Count == 2)
                r.Add(GeometryFactory.CreateSegment(b.Secondary[0], b.Secondary[1]));
            else foreach (Vector3D l in b.Secondary)
                r.Add(GeometryFactory.CreateSegment(b.Primary, l));

            return r;
        }

        /// <summary>
        /// Length of the straight line between the two ends, used as the scale factor by
        /// ToCoefficients and ComputeVolume. The as cast passes null on when GetNodePair returns
        /// null.
        /// </summary>
        public static double GetSegmentValue(this ILinkedPair b)
        {
            return GeometryExtensions3.LengthDynamic(b.GetNodePair() as Geometry.Curve2);
        }

        /// <summary>
        /// Pairs each section node with a dimension by list position: Origin17 with Depth, Anchor
        /// with Spread, Pivot with Roll. This Spread-before-Roll order differs from ToCoefficients,
        /// so the two lists must be edited together.
        /// </summary>
        public static NodeSet ToPolynomial(this ComplexPipe b)
        {
            List<Node> orders = null;
            List<double> dimensions = null;

            if (b == null)
            {
                Logger.Error(StringTable.NullComplexPipeMessage());
                return null;
            }
            if (b.Section == null)
            {
                Logger.Error(StringTable.NullSectionMessage());
                return null;
            }

            orders = new List<Node> { b.Section.Origin17, b.Section.Anchor, b.Section.Pivot };
            dimensions = new List<double> { b.Section.Depth, b.Section.Spread, b.Section.Roll };
            return SeriesConversions.ToWeighted(orders, dimensions);
        }

        /// <summary>
        /// Only length and width take part here; Frame.Height is left out.
        /// </summary>
        public static NodeSet ToPolynomial(this Segment b)
        {
            List<Node> orders = null;
            List<double> dimensions = null;

            if (b == null)
            {
                Logger.Error(StringTable.NullSegmentMessage());
                return null;
            }
            if (b.Frame == null)
            {
                Logger.Error(StringTable.NullSectionMessage());
                return null;
            }

            orders = new List<Node> { b.Frame.LengthNode, b.Frame.WidthNode };
            dimensions = new List<double> { b.Frame.Length, b.Frame.Width };
            return SeriesConversions.ToWeighted(orders, dimensions);
        }

        public static NodeSet ToPolynomial(this Anchor b)
        {
            List<Node> orders = null;
            List<double> dimensions = null;

            if (b == null)
            {
                Logger.Error(StringTable.NullAnchorMessage());
                return null;
            }
            if (b.Frame == null)
            {
                Logger.Error(StringTable.NullSectionMessage());
                return null;
            }

            orders = new List<Node> { b.Frame.LengthNode, b.Frame.WidthNode };
            dimensions = new List<double> { b.Frame.Length, b.Frame.Width };
            return SeriesConversions.ToWeighted(orders, dimensions);
        }

        /// <summary>
        /// A single node, Section.Origin16, weighted by Section.Width.
        /// </summary>
        public static NodeSet ToPolynomial(this SimplePipe b)
        {
            List<Node> orders = null;
            List<double> dimensions = null;

            if (b == null)
            {
                Logger.Error(StringTable.NullSimplePipeMessage());
                return null;
            }
            if (b.Section == null)
            {
                Logger.Error(StringTable.NullSectionMessage());
                return null;
            }

            orders = new List<Node> { b.Section.Origin16 };
            dimensions = new List<double> { b.Section.Width };
            return SeriesConversions.ToWeighted(orders, dimensions);
        }

        /// <summary>
        /// Merges b.Links into chains within 1E-6 and groups them. It then sums the lengths of
        /// every curve after the first in each group and divides 4·quantity by that sum. With
        /// quantity 2 and those curves totalling 8, the result is 1. When no group has a second
        /// curve, the sum is 0 and double division yields infinity, or NaN when quantity is also 0.
        /// </summary>
        public static double ComputeDiameterFactor(this INodeInfo b, double quantity)
        {
            if (b == null)
            {
                Logger.Error(StringTable.NullNodeInfoForDiameterMessage());
                return -1;
            }

            var l = App.Geometry.GeometryExtensions.GroupWithHoles(App.Geometry.GeometryExtensions.MergeCloseChains(b.Links.ToList<Curve2>(), 1E-6).Cast<Curve2>().ToList(), 1E-06);

            List<Curve2> holeCurves = new List<Curve2>();

            foreach (List<Curve2> ll in l) holeCurves.AddRange(ll.Skip(1));

            return 4 * quantity / holeCurves.Sum(p => GeometryExtensions3.LengthDynamic(p));
        }

        /// <summary>
        /// Returns factor·(Depth + Roll + Spread), so length 10 with 2, 3 and 1 gives 60. Section
        /// and Section.Frame must be non-null, as they are read before any check.
        /// </summary>
        public static double ComputeVolume(this ComplexPipe b)
        {
            double factor = b.GetSegmentValue();
            double output_length = b.Section.Depth;
            double output_width = b.Section.Roll;
            double output_height = b.Section.Spread;

            // A NaN factor is not caught by this test and flows into the result. Only a
            // non-positive length stops the method. Missing tags and non-positive dimensions are
            // only logged, tags with the record's UniqueId appended, and the sum is still
            // returned.
            if (factor <= 0)
            {
                Logger.Error(StringTable.NonPositiveScaleMessage());
                return double.NaN;
            }
            if (b.Section.Frame.LengthTag == null) Logger.Warning(StringTable.MissingLengthTagMessage() + b.UniqueId.ToString());
            if (b.Section.Frame.WidthTag == null) Logger.Warning(StringTable.MissingWidthTagMessage() + b.UniqueId.ToString());
            if (b.Section.Frame.HeightTag == null) Logger.Warning(StringTable.MissingHeightTagMessage() + b.UniqueId.ToString());
            if (output_length <= 0) Logger.Info(StringTable.NonPositiveLengthMessage());
            if (output_width <= 0) Logger.Info(StringTable.WidthNotPositiveMessage());
            if (output_height <= 0) Logger.Info(StringTable.HeightNotPositiveMessage());

            double output = factor * output_length + factor * output_width + factor * output_height;

            return output;
        }

        /// <summary>
        /// Same as the ComplexPipe overload over Frame.Length, Width and Height, but the tags are
        /// read from Frame.Tags, so Frame and Frame.Tags must be non-null.
        /// </summary>
        public static double ComputeVolume(this Segment b)
        {
            double factor = b.GetSegmentValue();
            double output_length = b.Frame.Length;
            double output_width = b.Frame.Width;
            double output_height = b.Frame.Height;

            if (factor <= 0)
            {
                Logger.Error(StringTable.NonPositiveScaleMessage());
                return double.NaN;
            }
            if (b.Frame.Tags.LengthTag == null) Logger.Warning(StringTable.MissingLengthTagMessage() + b.UniqueId.ToString());
            if (b.Frame.Tags.WidthTag == null) Logger.Warning(StringTable.MissingWidthTagMessage() + b.UniqueId.ToString());
            if (b.Frame.Tags.HeightTag == null) Logger.Warning(StringTable.MissingHeightTagMessage() + b.UniqueId.ToString());
            if (output_length <= 0) Logger.Info(StringTable.NonPositiveLengthMessage());
            if (output_width <= 0) Logger.Info(StringTable.WidthNotPositiveMessage());
            if (output_height <= 0) Logger.Info(StringTable.HeightNotPositiveMessage());

            double output = factor * output_length + factor * output_width + factor * output_height;

            return output;
        }

        /// <summary>
        /// Identical to the Segment overload, applied to an Anchor.
        /// </summary>
        public static double ComputeVolume(this Anchor b)
        {
            double factor = b.GetSegmentValue();
            double output_length = b.Frame.Length;
            double output_width = b.Frame.Width;
            double output_height = b.Frame.Height;

            if (factor <= 0)
            {
                Logger.Error(StringTable.NonPositiveScaleMessage());
                return double.NaN;
            }
            if (b.Frame.Tags.LengthTag == null) Logger.Warning(StringTable.MissingLengthTagMessage() + b.UniqueId.ToString());
            if (b.Frame.Tags.WidthTag == null) Logger.Warning(StringTable.MissingWidthTagMessage() + b.UniqueId.ToString());
            if (b.Frame.Tags.HeightTag == null) Logger.Warning(StringTable.MissingHeightTagMessage() + b.UniqueId.ToString());
            if (output_length <= 0) Logger.Info(StringTable.NonPositiveLengthMessage());
            if (output_width <= 0) Logger.Info(StringTable.WidthNotPositiveMessage());
            if (output_height <= 0) Logger.Info(StringTable.HeightNotPositiveMessage());

            double output = factor * output_length + factor * output_width + factor * output_height;

            return output;
        }

        /// <summary>
        /// Returns factor·Section.Width, so length 10 and Width 0.5 give 5. Only the length tag is
        /// checked, and Section.Frame must be non-null.
        /// </summary>
        public static double ComputeVolume(this SimplePipe b)
        {
            double factor = b.GetSegmentValue();
            double output_length = b.Section.Width;

            if (factor <= 0)
            {
                Logger.Error(StringTable.NonPositiveScaleMessage());
                return double.NaN;
            }
            if (b.Section.Frame.LengthTag == null) Logger.Warning(StringTable.MissingLengthTagMessage() + b.UniqueId.ToString());
            if (output_length <= 0) Logger.Info(StringTable.NonPositiveLengthMessage());

            double output = factor * output_length;

            return output;
        }
    }
}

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
using Layout.Rules;
using Measurement.Aggregation;
using Metrics.Profiles;
using Resources;

namespace Extensions
{
    public static partial class ModelExtensions
    {
        public static TripleHolder<double, double, double> ToCoefficients(this Segment b)
        {
            // Same rules as the ComplexPipe overload, but the dimensions come from Frame.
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

        public static TripleHolder<double, double, double> ToCoefficients(this Anchor b)
        {
            // Same rules as the Segment overload.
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

            // Only length and width are weighted; height is left out.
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

        public static double ComputeVolume(this ComplexPipe b)
        {
            // Section is not null-checked here, so a missing section throws instead of being
            // logged.
            double factor = b.GetSegmentValue();
            double output_length = b.Section.Depth;
            double output_width = b.Section.Roll;
            double output_height = b.Section.Spread;

            // A zero or negative length returns NaN, so callers must test with double.IsNaN and
            // not compare against -1.
            if (factor <= 0)
            {
                Logger.Error(StringTable.NonPositiveScaleMessage());
                return double.NaN;
            }
            // Missing tags only log a warning that includes the pipe id; the calculation still
            // goes ahead.
            if (b.Section.Frame.LengthTag == null) Logger.Warning(StringTable.MissingLengthTagMessage() + b.UniqueId.ToString());
            if (b.Section.Frame.WidthTag == null) Logger.Warning(StringTable.MissingWidthTagMessage() + b.UniqueId.ToString());
            if (b.Section.Frame.HeightTag == null) Logger.Warning(StringTable.MissingHeightTagMessage() + b.UniqueId.ToString());
            if (output_length <= 0) Logger.Info(StringTable.NonPositiveLengthMessage());
            if (output_width <= 0) Logger.Info(StringTable.WidthNotPositiveMessage());
            if (output_height <= 0) Logger.Info(StringTable.HeightNotPositiveMessage());

            // Returns the length times the sum of the three dimensions. Example: length 2 with
            // sides 0.3, 0.2 and 0.1 gives 1.2.
            double output = factor * output_length + factor * output_width + factor * output_height;

            return output;
        }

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
            // Tags are read from Frame.Tags here, while ComplexPipe reads them from Section.Frame.
            if (b.Frame.Tags.LengthTag == null) Logger.Warning(StringTable.MissingLengthTagMessage() + b.UniqueId.ToString());
            if (b.Frame.Tags.WidthTag == null) Logger.Warning(StringTable.MissingWidthTagMessage() + b.UniqueId.ToString());
            if (b.Frame.Tags.HeightTag == null) Logger.Warning(StringTable.MissingHeightTagMessage() + b.UniqueId.ToString());
            if (output_length <= 0) Logger.Info(StringTable.NonPositiveLengthMessage());
            if (output_width <= 0) Logger.Info(StringTable.WidthNotPositiveMessage());
            if (output_height <= 0) Logger.Info(StringTable.HeightNotPositiveMessage());

            double output = factor * output_length + factor * output_width + factor * output_height;

            return output;
        }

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

        public static double ComputeVolume(this SimplePipe b)
        {
            // For a simple pipe the result is the length times the section width.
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

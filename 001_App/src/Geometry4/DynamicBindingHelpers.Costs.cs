using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using App.Geometry;
using Ledger.Scaling;
using Geometry;
using Valuation;
using Measurement.Aggregation;
using App.Quoting;
using Pricing;
using Drawing;
using App.Graph2;
using App.Models3;
using App.Styling;
using Diagnostics;
using Geometry.Sections;
using Resources;
using FillStyle = Pricing.FillStyle;
using ShapeExtensions = Geometry.Sections.ShapeExtensions;

namespace Geometry4
{
    public static partial class DynamicBindingHelpers
    {
        /// <summary>
        /// Returns true when the region, its primary, or any secondary fails its own check. Any
        /// stops at the first failing secondary, so later ones are neither checked nor logged.
        /// </summary>
        public static bool Validate(this Region ad, [CallerMemberName] string methodName = "Method", string indent = "")
        {
            if (ad == null)
            {
                LogError(methodName, StringTable.RegionTypeName(), indent);
                return true;
            }
            if (Validate(ad.Primary, StringTable.NestedCheckName(), StringTable.Text010()))
                return true;
            if (ad.Secondaries.Any(s => Validate(s)))
                return true;
            return false;
        }

        /// <summary>
        /// A sensor is usable only when it exists and has an Anchor; IsAligned reads the anchor's
        /// points, so this check must run first.
        /// </summary>
        public static bool Validate(this Sensor ad, [CallerMemberName] string methodName = "Method", string indent = "")
        {
            if (ad == null)
            {
                LogError(methodName, StringTable.SensorTypeName(), indent);
                return true;
            }
            if (ad.Anchor == null)
            {
                LogError(methodName, StringTable.MissingAnchorText(), indent);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks the sensor and then the reading; a null sensor returns before the reading is
        /// looked at, so only one error is logged.
        /// </summary>
        public static bool Validate(this Profile ad, [CallerMemberName] string methodName = "Method", string indent = "")
        {
            if (ad == null)
            {
                LogError(methodName, StringTable.ProfileTypeName(), indent);
                return true;
            }
            if (Validate(ad.Sensor, StringTable.NestedCheckName(), StringTable.Text010()))
                return true;
            if (Validate(ad.Reading, StringTable.NestedCheckName(), StringTable.Text010()))
                return true;

            return false;
        }

        /// <summary>
        /// Dispatches on the runtime type: Catalog2 and RecordCollection go to their own checks.
        /// Any other non-null implementation passes with no further check.
        /// </summary>
        public static bool IsMissingAndReport(this IFilled ad, string indent = "", [CallerMemberName] string methodName = "Method")
        {
            if (ad == null)
            {
                LogError(methodName, StringTable.FilledTypeName(), indent);
                return true;
            }
            if (ad is Catalog2)
                return Validate(ad as Catalog2, indent, methodName);
            if (ad is RecordCollection)
                return Validate(ad as RecordCollection, true, true, null, indent, methodName);
            return false;
        }

        /// <summary>
        /// Builds one error line from table-provided labels around the member name, type name and
        /// message. An empty message leaves just the labels.
        /// </summary>
        private static void LogError(string methodName = "Method", string type = "type", string message = "")
        {
            Logger.Error(StringTable.Text383() + methodName + StringTable.TypeLabel() + type + StringTable.MessageLabel() + message);
        }

        /// <summary>
        /// Pure null check for an IFilled, with no dispatch on subtype, unlike IsMissingAndReport.
        /// </summary>
        private static bool Validate(this IFilled ad, string indent = "", [CallerMemberName] string methodName = "Method")
        {
            if (ad == null)
            {
                LogError(methodName, StringTable.FilledTypeName(), indent);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Zero on a numeric property means "not set", so any non-zero value or any overridden
        /// sub-style counts as an override. A missing panel reports false rather than true.
        /// </summary>
        public static bool IsOverridden(this Panel2 ad)
        {
            if (ad.Validate(StringTable.Text010(), StringTable.OverrideCheckName()))
                return false;
            if (ad.Top.IsOverridden())
                return true;
            if (ad.Bottom.IsOverridden())
                return true;
            if (ad.Side.IsOverridden())
                return true;
            if (ad.Opacity != 0)
                return true;
            if (ad.Padding != 0)
                return true;
            if (ad.Margin != 0)
                return true;
            return false;

        }

        /// <summary>
        /// Checks each side's style, then each side's width. The first hit returns, so the order
        /// matters only for cost, not for the result.
        /// </summary>
        public static bool IsOverridden(this BorderStyle2 ad)
        {
            if (ad.Validate(StringTable.Text010(), StringTable.OverrideCheckName()))
                return false;
            if (ad.TopStyle.IsOverridden())
                return true;
            if (ad.RightStyle.IsOverridden())
                return true;
            if (ad.BottomStyle.IsOverridden())
                return true;
            if (ad.LeftStyle.IsOverridden())
                return true;
            if (ad.TopWidth != 0)
                return true;
            if (ad.RightWidth != 0)
                return true;
            if (ad.BottomWidth != 0)
                return true;
            if (ad.LeftWidth != 0)
                return true;
            return false;
        }

        /// <summary>
        /// Same rule as the panel check: nested styles first, then any non-zero axis range,
        /// interval or spacing marks the axis as overridden.
        /// </summary>
        public static bool IsOverridden(this AxisStyle ad)
        {
            if (ad.Validate(StringTable.Text010(), StringTable.OverrideCheckName()))
                return false;
            if (ad.LineStyle.IsOverridden())
                return true;
            if (ad.TickStyle.IsOverridden())
                return true;
            if (ad.GridStyle.IsOverridden())
                return true;
            if (ad.LabelStyle.IsOverridden())
                return true;
            if (ad.BorderStyle.IsOverridden())
                return true;
            if (ad.FillStyle.IsOverridden())
                return true;

            if (ad.Minimum != 0)
                return true;
            if (ad.Maximum != 0)
                return true;

            if (ad.Interval != 0)
                return true;
            if (ad.MinorInterval != 0)
                return true;

            if (ad.MajorInterval != 0)
                return true;
            if (ad.Spacing != 0)
                return true;

            return false;
        }

        /// <summary>
        /// None, Default, Inherit and Auto mean the value comes from elsewhere. Every other value,
        /// including undefined numeric enum values, counts as an explicit override.
        /// </summary>
        public static bool IsOverridden(this KeyCode ad)
        {
            switch (ad)
            {
                case KeyCode.None:
                case KeyCode.Default:
                case KeyCode.Inherit:
                case KeyCode.Auto:
                    return false;

                default:
                    return true;
            }
        }

        /// <summary>
        /// Both parts are checked inside the sensor overload, so a null reading or sensor gives
        /// false.
        /// </summary>
        public static bool IsAligned(this Profile ad)
        {
            return ad.Sensor.IsAligned(ad.Reading);
        }

        /// <summary>
        /// Compares the lowest Z of the track's origin points with the lowest Z of the sensor's
        /// anchor. The track must not sit above the anchor by more than 1e-9.
        /// </summary>
        public static bool IsAligned(this Sensor ad, Track s)
        {
            if (s.Validate(StringTable.AlignmentCheckName(), StringTable.Text010()) || ad.Validate(StringTable.AlignmentCheckName(), StringTable.Text010()))
                return false;

            // Example: track lowest Z 2.0 and anchor lowest Z 1.5 give x = 0.5, so this is
            // misaligned. A track lowest Z of 1.0 gives x = -0.5 and passes. First throws if
            // either point list is empty.
            double x =
                GeometryExtensions3.AsPointList(s.Origin20).OrderBy(p => p.Z).First().Z -
                GeometryExtensions3.AsPointList(ad.Anchor).OrderBy(p => p.Z).First().Z;
            if (x > 1E-09)
            {
                Logger.Error(StringTable.MisalignedText());
                return false;
            }
            return true;

        }

        /// <summary>
        /// A null node logs and gives false. Otherwise true only when exactly one link makes
        /// Validate return true.
        /// </summary>
        public static bool HasSingleEntry(this Node p)
        {
            if (p == null)
            {
                Logger.Error(StringTable.NullNodeText());
                return false;
            }
            return p.Links.Where(q => q.Validate()).Count() == 1;

        }

        /// <summary>
        /// True only for a record that passes its check and whose endpoint pair has coincident
        /// ends.
        /// </summary>
        public static bool IsConsistent(this DataRecord ad)
        {
            return !ad.Validate(StringTable.Text010(), StringTable.ConsistencyCheckName()) && GeometryExtensions3.HasCoincidentEnds(GetEndpointPair(ad));
        }

        /// <summary>
        /// The catalog's Scale is passed as the rotation angle about the direction. A failed check
        /// or a null direction gives null.
        /// </summary>
        public static AxisSet ToAxisSet(this Catalog2 ad)
        {
            Vector3 direction = ad.Validate(StringTable.Text010(), StringTable.AxisCheckName()) ? null : ShapeExtensions.GetDirection(ad);
            return direction != null ? direction.ToAxisSet(ad.Scale) : null;
        }

        /// <summary>
        /// Same as the catalog version, but the track's Length is used as the rotation angle.
        /// </summary>
        public static AxisSet ToAxisSet(this Track ad)
        {
            Vector3 direction = ad.Validate(StringTable.AxisCheckName(), StringTable.Text010()) ? null : ShapeExtensions.GetDirection(ad);
            return direction != null ? direction.ToAxisSet(ad.Length) : null;
        }

        /// <summary>
        /// Builds a right-handed frame whose Z axis is the given direction, rotated about that axis
        /// by the angle. The reference axis is normally world X. When the direction matches X
        /// (CompareDirection returns 1 or -1), X would project to zero length on the plane, so
        /// world Y is projected instead and X is derived from it.
        /// </summary>
        private static AxisSet ToAxisSet(this Vector3 ad, double angle)
        {
            Vector3 xAxis, yAxis;
            // Zero means the direction is not along world X, so X can be projected onto the plane
            // normal to it.
            if (GeometryExtensions3.CompareDirection(ad, Vector3.UnitX, 1e-06) == 0)
            {
                xAxis = GeometryExtensions2.Normalize(GeometryExtensions2.ProjectVectorOntoPlane(Vector3.UnitX, new Pose { Normal = ad }));
                xAxis = GeometryExtensions2.RotateAroundAxis(xAxis, angle, ad);
                // Z cross X gives Y, keeping the frame right-handed with Z equal to the direction.
                yAxis = GeometryExtensions3.Cross(ad, xAxis);
            }
            else
            {
                yAxis = GeometryExtensions2.Normalize(GeometryExtensions2.ProjectVectorOntoPlane(Vector3.UnitY, new Pose { Normal = ad }));
                yAxis = GeometryExtensions2.RotateAroundAxis(yAxis, angle, ad);
                // Y cross Z gives X, so the frame stays right-handed when Y was the reference.
                xAxis = GeometryExtensions3.Cross(yAxis, ad);
            }
            return new AxisSet(xAxis, yAxis, ad);
        }

        /// <summary>
        /// Cost for a level record is always zero, so a dynamic dispatch that lands here
        /// contributes nothing.
        /// </summary>
        public static double ComputeCost(this LevelRecord c)
        {
            return 0;
        }

        public static double ToDouble(this IEdgeReference ad)
        {
            // The cast to dynamic makes overload resolution happen at run time, so the ComputeCost
            // overload matching the reference's actual type runs. A type with no matching overload
            // throws at run time.
            return Validate(ad, StringTable.Text010(), "ToDouble") ? 0 : ComputeCost((dynamic)ad);
        }


        /// <summary>
        /// Stops when the filled item or its outline is missing. An ElementGroup attribute only
        /// triggers a warning and is not used. A ScalarFactors attribute, which may be absent, goes
        /// to the outline's weighting.
        /// </summary>
        public static NodeSet ToWeighted(this IFilled ad)
        {
            if (ad.IsMissingAndReport(StringTable.Text010(), StringTable.WeightingCheckName()) || ad.Outline.Validate(StringTable.Text010(), StringTable.WeightingCheckName()))
                return null;
            if (Cloner.FindAttribute<ElementGroup>(ad, null) != null)
                Logger.Warning(StringTable.GroupIgnoredText());
            ScalarFactors ws = Cloner.FindAttribute<ScalarFactors>(ad, null);
            return ad.Outline.ToWeighted(ws);
        }

        /// <summary>
        /// Starts from Factor01 and subtracts each child element's share. The remainder is weighted
        /// on the curve node and each share on that child's node.
        /// </summary>
        public static NodeSet ToWeighted(this ParameterSet ad)
        {
            if (ad.Validate(StringTable.Text010(), StringTable.WeightingCheckName()))
                return null;

            var radius = ad.Factor01;
            var radii = new List<double>();
            var centers = new List<Node>();
            if (ad?.Source?.Children != null)
            {
                foreach (ElementNode r in ad.Source.Children.OfType<ElementNode>())
                {
                    double subtract = r.GetCylinderVolume();
                    // The share fraction is capped at 1 but has no lower bound. A child whose
                    // ScaleX is below its OffsetX gives a negative share and raises the remaining
                    // weight.
                    double fraction = Math.Min(r.ScaleX - r.OffsetX, 1);
                    subtract *= fraction;
                    radius -= subtract;
                    radii.Add(subtract);
                    Node center;
                    // A child without Bounds still gets an empty node, so centers and radii stay
                    // the same length for the weighted average.
                    if (r.Bounds != null)
                        center = ShapeFactory.CreateNode(r.Bounds);
                    else
                        center = new Node();
                    centers.Add(center);
                }
            }

            // With no element children there is nothing to subtract, so the curve node alone is
            // returned as the set.
            if (centers.Count == 0)
            {
                return (NodeSet)ShapeFactory.CreateNode(ad.Curve);
            }

            // Example: Factor01 10 and one child with volume 4 and fraction 0.5 give radii [8, 2],
            // matched with centers [curve node, child node].
            radii.Insert(0, radius);
            centers.Insert(0, ShapeFactory.CreateNode(ad.Curve));

            return PortfolioAggregator.WeightedAverage(centers.Select(s => s.ToNodeSet()), radii);
        }

        /// <summary>
        /// Gives null when every item is null. Logs an error and gives null when no item has a
        /// Pivot. Otherwise weights each priced item's Pivot by its Bias and drops the rest after a
        /// warning. Any ScalarFactors passed in are not applied.
        /// </summary>
        public static NodeSet ToWeighted(this GroupRecord ad, ScalarFactors ws = null)
        {
            if (Validate((IEdgeReference)ad, StringTable.Text010(), StringTable.WeightingCheckName()) || ad.Items.All(s => s == null))
                return null;
            if (ad.Items.All(s => s?.Pivot == null))
            {
                Logger.Error(StringTable.NoRatesText());
                return null;
            }
            if (ws != null)
                Logger.Warning(StringTable.ScaleIgnoredText());
            if (ad.Items.Any(s => s?.Pivot == null))
                Logger.Warning(StringTable.SomeRatesMissingText());
            IEnumerable<ScaleRecord> g = ad.Items.Where(d => d?.Pivot != null);
            return SeriesConversions.ToWeighted(g.Select(s => s.Pivot), g.Select(s => s.Bias));
        }

        /// <summary>
        /// Cost is Size times the position's Threshold, or 0 when the marker or its position is
        /// missing.
        /// </summary>
        public static double ComputeCost(this MarkerStyle c)
        {
            if (Validate((IEdgeReference)c, StringTable.Text010(), StringTable.CostCheckName()))
                return 0;
            return Validate(c.Position, StringTable.Text010(), StringTable.CostCheckName()) ? 0 : c.Size * c.Position.Threshold;
        }

        public static double ComputeCost(this ExtentRecord c)
        {
            if (Validate((IEdgeReference)c, StringTable.Text010(), StringTable.CostCheckName()))
                return 0;
            // The pair-derived capacity is priced at the Bounds threshold. A missing Bounds gives
            // 0 instead of an error.
            return Validate(c.Bounds, StringTable.Text010(), StringTable.CostCheckName()) ? 0 : GetCapacityValueFromPair(c) * c.Bounds.Threshold;
        }

        public static double ComputeCost(this Position2 c)
        {
            if (Validate((IEdgeReference)c, StringTable.Text010(), StringTable.CostCheckName()))
                return 0;
            // The linear offset is priced at the settings threshold, with 0 when the settings are
            // missing.
            return Validate(c.Settings, StringTable.Text010(), StringTable.CostCheckName()) ? 0 : ComputeLinearOffset(c) * c.Settings.Threshold;
        }

        /// <summary>
        /// Sums Bias times Pivot threshold over the items. Items without a Pivot are skipped and
        /// reported once. Example: (2, threshold 3) and (1, no pivot) give 6 plus one warning.
        /// </summary>
        public static double ComputeCost(this GroupRecord c)
        {
            if (Validate((IEdgeReference)c, StringTable.Text010(), StringTable.CostCheckName()))
                return 0;
            double result = 0;
            bool hasError = false;
            foreach (ScaleRecord dur in c.Items)
            {
                if (dur.Pivot == null)
                    hasError = true;
                else
                    result += dur.Bias * dur.Pivot.Threshold;
            }

            if (hasError)
                Logger.Warning(StringTable.MissingRateText());
            return result;
        }

        /// <summary>
        /// Splits the trapezoid area into Gain times Loss, priced at End, and the rest, priced at
        /// Start. Example: Gain 2, Loss 3, area 10, End 0.5, Start 1 give 3 + 4 = 7. A missing end
        /// only drops its own part.
        /// </summary>
        public static double ComputeCost(this SegmentRecord c)
        {
            if (Validate((IEdgeReference)c, StringTable.Text010(), StringTable.CostCheckName()))
                return 0;
            double e = c.Gain * c.Loss;
            double e1 = ComputeTrapezoidArea(c) - e;
            double t = Validate(c.End, StringTable.Text010(), StringTable.CostCheckName()) ? 0 : e * c.End.Threshold;
            double t1 = Validate(c.Start, StringTable.Text010(), StringTable.CostCheckName()) ? 0 : e1 * c.Start.Threshold;
            return t1 + t;
        }

        public static double ComputeCost(this ProfileRecord c)
        {
            if (Validate((IEdgeReference)c, StringTable.Text010(), StringTable.CostCheckName()))
                return 0;
            return Validate(c.Origin4, StringTable.Text010(), StringTable.CostCheckName()) ? 0 : c.Scale * c.Ratio * c.Origin4.Threshold;
        }

        /// <summary>
        /// Failures give NaN rather than 0, so they propagate through any sum. Saturation must be
        /// positive and not above Exposure, which keeps the ratio in (0, 1].
        /// </summary>
        public static double ComputeCost(this FillStyle c)
        {
            if (Validate((IEdgeReference)c, StringTable.Text010(), StringTable.CostCheckName()) || Validate(c.Primary, StringTable.Text010(), StringTable.CostCheckName()))
                return double.NaN;
            if (c.Saturation <= 0 || c.Exposure < c.Saturation)
            {
                Logger.Error(StringTable.InvalidFillRatioText());
                return double.NaN;
            }
            // Example: Gamma 2, Saturation 1 and Exposure 4 give t = 0.5. Tertiary and Secondary
            // fall back to the Primary threshold when null.
            double t = c.Gamma * (c.Saturation / c.Exposure);
            return c.Brightness * c.Primary.Threshold + c.Contrast * (c.Tertiary ?? c.Primary).Threshold +
                   t * (c.Secondary ?? c.Primary).Threshold;
        }

        /// <summary>
        /// Same pattern as the fill cost. Elevation must be positive and not above Yaw, and a
        /// missing Target is priced at the Origin3 threshold.
        /// </summary>
        public static double ComputeCost(this LineStyle c)
        {
            if (Validate((IEdgeReference)c, StringTable.Text010(), StringTable.CostCheckName()) || Validate(c.Origin3, StringTable.Text010(), StringTable.CostCheckName()))
                return double.NaN;
            if (c.Elevation <= 0 || c.Yaw < c.Elevation)
            {
                Logger.Error(StringTable.InvalidLineRatioText());
                return double.NaN;
            }
            double t = c.Pitch * (c.Elevation / c.Yaw);
            return c.Depth * c.Origin3.Threshold + t * (c.Target ?? c.Origin3).Threshold;
        }

        /// <summary>
        /// The ratio here is 2 times Top over Bottom, so Bottom must be at least twice Top.
        /// Example: Top 1 and Bottom 4 give ratio 0.5, times Right.
        /// </summary>
        public static double ComputeCost(this ShapeStyle c)
        {
            if (Validate((IEdgeReference)c, StringTable.Text010(), StringTable.CostCheckName()) || Validate(c.Start, StringTable.Text010(), StringTable.CostCheckName()))
                return double.NaN;
            if (c.Top <= 0 || c.Bottom < c.Top * 2)
            {
                Logger.Error(StringTable.InvalidShapeRatioText());
                return double.NaN;
            }
            double t = c.Right * (c.Top * 2 / c.Bottom);
            return c.Left * c.Start.Threshold + t * (c.End ?? c.Start).Threshold;
        }

        /// <summary>
        /// Value is Factor01 priced at the curve's threshold, or 0 when the set fails its check.
        /// </summary>
        public static double ComputeValue(this ParameterSet ad)
        {
            return Validate((IAnalysisMetrics)ad, StringTable.Text010(), StringTable.ValueCheckName()) ? 0 : Validate((IAnalysisMetrics)ad, StringTable.Text010(), StringTable.ValueCheckName()) ? 0 : ad.Factor01 * ad.Curve.Threshold;
        }

        /// <summary>
        /// Value is the leg's Premium priced at its Parameters threshold.
        /// </summary>
        public static double ComputeValue(this Leg ad)
        {
            return Validate((IAnalysisMetrics)ad, StringTable.Text010(), StringTable.ValueCheckName()) ? 0 : ad.Premium * ad.Parameters.Threshold;
        }
            /// <summary>
            /// Builds a frame from the ToAngle result for this batch and records, with the batch's
            /// Weight as the rotation angle.
            /// </summary>
            public static AxisSet ToAxisSet(this SampleBatch ad, RecordCollection records)
        {
            return Validate(ad, records, StringTable.Text010(), StringTable.AxisCheckName()) ? null : ToAxisSet(ToAngle(ad, records), ad.Weight);
        }
        /// <summary>
        /// One frame per line, in line order, all against the same record collection. A null
        /// collection result means the collection failed its check.
        /// </summary>
        public static List<AxisSet> ToCashFlowList(this RecordCollection ad)
        {
            return Validate(ad, true, true, null, StringTable.Text010(), StringTable.CashFlowCheckName())
                ? null
                : ad.Lines.Select(s => s.ToAxisSet(ad)).ToList();
        }

        public static double ToRiskTerm(this IAnalysisMetrics ad)
        {
            return Validate(ad, StringTable.Text010(), "ToRiskTerm") ? 0 : ComputeValue((dynamic)ad);
        }

        /// <summary>
        /// Integral is set on the context before weighting so that Weigh can use it. Zip pairs
        /// elements with weights and stops at the shorter sequence, and the weighted terms are
        /// summed.
        /// </summary>
        public static double ComputeTotal(this DataRecord ad)
        {
            var context = new ValueContext();
            if (ad.Validate(StringTable.Text010(), StringTable.TotalCheckName()))
                return 0;
            context.Integral = Integrate(ad);
            NodeSet weighted = ToWeighted(ad);
            if (weighted == null)
                return 0;
            return weighted.Elements.Zip(weighted.Weights, context.Weigh).Sum();
        }

        /// <summary>
        /// Same flow as the record total, but with a PvContext and the IFilled weighting path.
        /// </summary>
        public static double ComputeTotal(this Catalog2 ad)
        {
            var context = new PvContext();
            if (ad.Validate(StringTable.Text010(), StringTable.TotalCheckName()))
                return 0;
            context.Integral = Integrate((IFilled)ad);
            NodeSet weighted = ToWeighted((IFilled)ad);
            if (weighted == null)
                return 0;
            return weighted.Elements.Zip(weighted.Weights, context.Weigh).Sum();
        }

        /// <summary>
        /// Base value: converted balance priced at the Baseline threshold. Both casts to
        /// IAnalysisMetrics and the dynamic call reach this overload.
        /// </summary>
        private static double ComputeValue(this IAnalysisMetrics ad)
        {
            return Validate(ad, StringTable.Text010(), StringTable.ValueCheckName()) ? 0 : ConvertBalanceToDouble(ad) * ad.Baseline.Threshold;
        }

        /// <summary>
        /// Requires a schedule with a Baseline. The ScalarFactors attribute, when present, selects
        /// the weighted overload, and otherwise the baseline weights itself by default.
        /// </summary>
        public static NodeSet ToWeighted(this DataRecord ad)
        {
            if (ad.Validate(StringTable.Text010(), StringTable.WeightingCheckName()))
                return null;
            if (ad?.Schedule?.Baseline == null)
            {
                Logger.Error(StringTable.MissingBaselineText());
                return null;
            }
            ScalarFactors ws = Cloner.FindAttribute<ScalarFactors>(ad, null);
            if (ws == null)
                return ad.Schedule.Baseline.ToWeighted();
            return ad.Schedule.Baseline.ToWeighted(ws);
        }

        /// <summary>
        /// Value is the pricing model's value plus the contract's base value. The cast to
        /// IAnalysisMetrics selects the base overload for the contract.
        /// </summary>
        public static double ComputeValue(this PricedPosition ad)
        {
            return Validate((IAnalysisMetrics)ad, StringTable.Text010(), StringTable.ValueCheckName()) ? 0 : ad.PricingModel.ComputeValue() + ((IAnalysisMetrics)ad.Contract).ComputeValue();
        }
    }
}

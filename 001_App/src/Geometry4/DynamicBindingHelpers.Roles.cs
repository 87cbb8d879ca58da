/*
 * Converts analysis objects into weighted node sets, assigns each record type a CoreRole, and
 * derives unit normals and offset curves from sample geometry. Public entry points validate their
 * input and return null, or Role8 for roles, when a Validate check reports a problem. The Dispatch
 * methods cast to dynamic, so the overload is chosen by the runtime type, and private catch-all
 * overloads handle any other type. Composite styles build one weighted set per part, and
 * PortfolioAggregator.WeightedAverage combines them. Optional ScalarFactors blend a source node
 * into a part, and weights taken from that blend can feed back into a caller's split.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Geometry;
using Measurement.Aggregation;
using Valuation;
using Resources;
using App.Contracts3;
using Records4;
using App.Quoting;
using Pricing;
using Annotations3;
using App.Graph2;
using App.Models3;
using Ledger.Scaling;
using Diagnostics;
using FillStyle = Pricing.FillStyle;

namespace Geometry4
{
    public static partial class DynamicBindingHelpers
    {

        public static NodeSet ToWeighted(this Plan ad)
        {
            // The plan, its Config and the Config's Baseline are each checked before the Config is
            // dispatched on its runtime type.
            if (ad.Validate(StringTable.ToWeightedName(), StringTable.Text010()))
                return null;

            if (ad.Config.Validate(StringTable.Text010(), StringTable.ToWeightedName()) || ad.Config.Baseline.Validate(StringTable.Text010(), StringTable.ToWeightedName()))
                return null;

            return ad.Config.DispatchToWeighted();
        }

        /// <summary>
        /// Runtime dispatch picks the most specific ToWeighted overload; types with no overload of
        /// their own fall to the private IAnalysisMetrics version, which builds a node from the
        /// Baseline.
        /// </summary>
        public static NodeSet DispatchToWeighted(this IAnalysisMetrics ad) =>
            ad.Validate(StringTable.Text010(), nameof(DispatchToWeighted)) ? null : ToWeighted((dynamic)ad);

        public static CoreRole GetRole(this ShapeSummary ad) =>
            ad.Validate(StringTable.Text010(), StringTable.GetRoleName()) ? CoreRole.Role8 : CoreRole.Role1;

        public static CoreRole GetRole(this ScoreRecord ad) =>
            ad.Validate(StringTable.Text010(), StringTable.GetRoleName()) ? CoreRole.Role8 : CoreRole.Role2;

        public static CoreRole GetRole(this ShapeDetail ad) =>
            ad.Validate(false, StringTable.GetRoleName(), StringTable.Text010()) ? CoreRole.Role8 : CoreRole.Role3;
        public static CoreRole GetRole(this Annotation ad) =>
            ad.Validate(StringTable.Text010(), StringTable.GetRoleName()) ? CoreRole.Role8 : CoreRole.Role0;
        /// <summary>
        /// SummaryRecord and ItemRecord get Role8 whether or not validation fails.
        /// </summary>
        public static CoreRole GetRole(this SummaryRecord ad) =>
            ad.Validate(StringTable.Text010(), StringTable.GetRoleName()) ? CoreRole.Role8 : CoreRole.Role8;
        public static CoreRole GetRole(this ItemRecord ad) =>
            ad.Validate(StringTable.Text010(), StringTable.GetRoleName()) ? CoreRole.Role8 : CoreRole.Role8;

        /// <summary>
        /// Record types without a GetRole overload resolve to the private fallback below and get
        /// Role8.
        /// </summary>
        public static CoreRole DispatchGetRole(this IAnalysisBase ad) =>
            ad.Validate(StringTable.Text010(), nameof(DispatchGetRole)) ? CoreRole.Role8 : GetRole((dynamic)ad);

        private static CoreRole GetRole(this IAnalysisBase ad) => CoreRole.Role8;

        public static NodeSet ToWeighted(this ProfileRecord ad, ScalarFactors ae = null)
        {
            if (ad.Validate(StringTable.Text010(), StringTable.ToWeightedName()) || ad.Origin4.Validate(StringTable.Text010(), StringTable.ToWeightedName()))
                return null;

            // Scaling factors are not applied to profile records; passing them only logs a
            // warning.
            if (ae != null)
                Logger.Warning(StringTable.ProfileScalingIgnored());

            return (NodeSet)ShapeFactory.CreateNode(ad.Origin4);
        }


        public static NodeSet ToWeighted(this SegmentRecord ad, ScalarFactors ae = null)
        {


            if (ad.Validate(StringTable.Text010(), StringTable.ToWeightedName()) ||
                ad.Start.Validate(StringTable.Text010(), StringTable.ToWeightedName()) || ad.End.Validate(StringTable.Text010(), StringTable.ToWeightedName()))
                return null;

            // tempA goes to the End node, and h, the trapezoid area less tempA, goes to the Start
            // node. For example, area 10 with Gain 2 and Loss 1.5 gives tempA 3 and h 7.
            double tempA = ad.Gain * ad.Loss;
            double h = ComputeTrapezoidArea(ad) - tempA;
            if (ae != null && ae.Source != null)
            {
                var steel = ad.Start.ToWeighted(ae);

                // The share of h carried by the source is taken from the second weight of the
                // start element's own blend. When the start element does not blend with the
                // source, that blend holds a single entry and the source share is zero.
                var concA = h * steel.Weights.ElementAtOrDefault(1);
                // Moving concA out of h keeps the three weights summing to the trapezoid area:
                // with a source share of 0.25, the weights for h 7 and tempA 3 become 5.25, 3 and
                // 1.75.
                h -= concA;

                return SeriesConversions.ToWeighted(
                    new List<Node>() {
                        (Node)ShapeFactory.CreateNode(ad.Start),
                        (Node)ShapeFactory.CreateNode(ad.End),
                        (Node)ShapeFactory.CreateNode(ae.Source) },
                    new List<double>() { h, tempA, concA });
            }
            else
            {
                return SeriesConversions.ToWeighted(
                    new List<Node>() {
                        (Node)ShapeFactory.CreateNode(ad.Start),
                        (Node)ShapeFactory.CreateNode(ad.End) },
                    new List<double>() { h, tempA });
            }
        }


        public static NodeSet ToWeighted(this FillStyle ad, ScalarFactors ae = null)
        {
            if (ad.Validate(StringTable.Text010(), StringTable.ToWeightedName()) || ad.Primary.Validate(StringTable.Text010(), StringTable.ToWeightedName()))
                return null;

            // With neither optional part set, the style reduces to the Primary's own weighted set.
            if (ad.Secondary == null && ad.Tertiary == null)
                return ad.Primary.ToWeighted(ae);

            // A missing Secondary or Tertiary falls back to the Primary, so all three slots always
            // hold a part, and that part's weight still counts toward the Primary.
            IAnalysisBase f_w = ad.Primary;
            IAnalysisBase f_fr = ad.Tertiary ?? ad.Primary;
            IAnalysisBase w_fr = ad.Secondary ?? ad.Primary;

            // The third weight is Gamma scaled by the ratio Saturation / Exposure. The first two
            // weights come straight from Brightness and Contrast.
            var tempA = ad.Gamma * (ad.Saturation / ad.Exposure);

            return PortfolioAggregator.WeightedAverage(
                new List<NodeSet>() { f_w.ToWeighted(ae), f_fr.ToWeighted(ae), w_fr.ToWeighted(ae) },
                new List<double>() { ad.Brightness, ad.Contrast, tempA });
        }


        public static NodeSet ToWeighted(this LineStyle ad, ScalarFactors ae = null)
        {
            if (ad.Validate(StringTable.Text010(), StringTable.ToWeightedName()) || ad.Origin3.Validate(StringTable.Text010(), StringTable.ToWeightedName()))
                return null;

            // Without a Target, only Origin3 contributes, and the Depth and pitch-derived weights
            // are not used.
            if (ad.Target == null)
                return ad.Origin3.ToWeighted(ae);

            IAnalysisBase f_w = ad.Origin3;
            IAnalysisBase f_fr = ad.Target ?? ad.Origin3;

            // Second weight example: Pitch 2, Elevation 3 and Yaw 6 give 2 * 0.5 = 1.
            var tempA = ad.Pitch * (ad.Elevation / ad.Yaw);

            return PortfolioAggregator.WeightedAverage(
                new List<NodeSet>() { f_w.ToWeighted(ae), f_fr.ToWeighted(ae) },
                new List<double>() { ad.Depth, tempA });
        }


        public static NodeSet ToWeighted(this ShapeStyle ad, ScalarFactors ae = null)
        {
            if (ad.Validate(StringTable.Text010(), StringTable.ToWeightedName()) || ad.Start.Validate(StringTable.Text010(), StringTable.ToWeightedName()))
                return null;

            IAnalysisBase f_w = ad.Start;
            IAnalysisBase f_fr = ad.End ?? ad.Start;

            var isWeqSpécialisé = false;
            var isProvSpecialisé = false;

            // Factors go to both sides when both or neither side is a ScoreRecord. When only one
            // side is, the factors go to that side only.
            if (ae != null)
            {
                // m tests the end side, using Start when End is null; n tests the start side.
                var m = f_fr is ScoreRecord;
                var n = f_w is ScoreRecord;
                var cond = m && n;
                if (cond) { isWeqSpécialisé = isProvSpecialisé = true; }
                else if (m) { isProvSpecialisé = true; Logger.Info(StringTable.EndOnlyScoreRecord()); }
                else if (n) { isWeqSpécialisé = true; Logger.Info(StringTable.StartOnlyScoreRecord()); }
                else { isWeqSpécialisé = isProvSpecialisé = true; Logger.Info(StringTable.NoScoreRecord()); }
            }

            // This return comes after the factor routing, so a style with no End passes the full
            // ae to Start and the flags above have no effect.
            if (ad.End == null)
                return ad.Start.ToWeighted(ae);

            // Example: Right 0.5, Top 3 and Bottom 2 give 0.5 * (6 / 2) = 1.5 as the End weight,
            // against Left for the Start.
            var tempA = ad.Right * ((ad.Top * 2) / ad.Bottom);

            return PortfolioAggregator.WeightedAverage(
                new List<NodeSet>() { f_w.ToWeighted(isWeqSpécialisé ? ae: null), f_fr.ToWeighted(isProvSpecialisé ? ae: null) },
                new List<double>() { ad.Left, tempA });
        }


        public static NodeSet ToWeighted(this Region ad)
        {
            if (ad.Validate(StringTable.ToWeightedName(), StringTable.Text010()))
                return null;

            var rootPart = ad.Primary.ToWeighted();
            var childParts = ad.Secondaries.Select(x => x.ToWeighted()).ToList();


            // The aggregate is computed from the Primary followed by every Secondary, passed as
            // editable parts, with Primary first.
            var parts = new List<IEditable>();
            parts.Add(ad.Primary);
            parts.AddRange(ad.Secondaries);
            return PortfolioAggregator.WeightedAverage(parts);
        }


        private static NodeSet ToWeighted(this IAnalysisMetrics ad)
        {
            if (ad.Validate(StringTable.Text010(), StringTable.ToWeightedName()))
                return null;

            // Reached through runtime dispatch when no more specific overload matches; the node is
            // built from the Baseline only.
            return (NodeSet)ShapeFactory.CreateNode(ad.Baseline);
        }


        private static NodeSet ToWeighted(this IEdgeReference ad, ScalarFactors ae = null)
        {
            if (ad.Validate(StringTable.Text010(), StringTable.ToWeightedName()) ||
                ad.Reference.Validate(StringTable.Text010(), StringTable.ToWeightedName()))
                return null;

            // Without factors the reference becomes a plain node; with factors it goes through the
            // blending overload below.
            return ae == null ?
                (NodeSet)ShapeFactory.CreateNode(ad.Reference) :
                ad.Reference.ToWeighted(ae);
        }


        private static NodeSet ToWeighted(this IAnalysisBase ad, ScalarFactors ae)
        {
            // An absent source, zero strength or zero factor returns the unblended node, which
            // also keeps Strength out of a division by zero.
            if (ae?.Source == null || ae.Source.Strength == 0 || ae.Factor == 0)
                return (NodeSet)ShapeFactory.CreateNode(ad);


            // Negative or oversized values are only logged; the blend still runs, so a ratio above
            // 1 gives the element a negative weight.
            if (ae.Source.Strength < 0)
                Logger.Warning(StringTable.NegativeStrength());

            if (ae.Factor < 0)
                Logger.Warning(StringTable.NegativeFactor());


            // Example: Factor 2 over Strength 8 gives 0.25, so the result weights the element 0.75
            // and the source 0.25. The source's weight sits at index 1, which the segment
            // conversion reads.
            var tempA = ae.Factor / ae.Source.Strength;
            if (tempA > 1)
            {
                Logger.Warning(StringTable.FactorExceedsStrength());
            }

            var trueStl = 1 - tempA;

            return new NodeSet(
                new List<Node>() {
                    (Node)ShapeFactory.CreateNode(ad),
                    (Node)ShapeFactory.CreateNode(ae.Source)
                },
                new List<double>() { trueStl, tempA });
        }

            /// <summary>
            /// Same runtime dispatch as the metrics version, with the optional factors passed along
            /// to the chosen overload.
            /// </summary>
            public static NodeSet DispatchToWeighted(this IEdgeReference ad, ScalarFactors ae = null) =>
            ad.Validate(StringTable.Text010(), nameof(DispatchToWeighted)) ? null : ToWeighted((dynamic)ad, ae);
        

        public static Vector3 ToAngle(this SampleBatch ad, RecordCollection ae)
        {
            if (ad.Validate(ae, StringTable.Text010(), StringTable.CachedString928()))
                return null;

            // Only three or four samples describe a face; other counts log an error and return
            // null.
            if (ad.Samples.Count < 3)
            {
                Logger.Error(StringTable.TooFewSamples());
                return null;
            }
            else if (ad.Samples.Count > 4)
            {
                Logger.Error(StringTable.TooManySamples());
                return null;
            }

            // Each sample is an index into the collection's Entries, and its Source supplies the
            // point.
            var w1 = ae.Entries[ad.Samples[0]].Source;
            var w2 = ae.Entries[ad.Samples[1]].Source;
            var w3 = ae.Entries[ad.Samples[2]].Source;

            Vector3 a;

            if (ad.Samples.Count == 3)
                a = GeometryExtensions3.Cross(w2 - w1, w3 - w2);
            else
            {
                var w4 = ae.Entries[ad.Samples[3]].Source;
                // Four points: the cross products at corner w1, of edges w4 to w1 and w1 to w2,
                // and at corner w3, of edges w2 to w3 and w3 to w4, are summed. Normalizing
                // afterwards gives a unit vector.
                a = GeometryExtensions3.Cross(w1 - w4, w2 - w1) + GeometryExtensions3.Cross(w3 - w2, w4 - w3);
            }

            return GeometryExtensions2.Normalize(a);
        }
        

        /// <summary>
        /// Each line is turned into an angle against this same collection, so sample indices must
        /// be valid for its Entries. The result keeps the order of Lines.
        /// </summary>
        public static List<Vector3> SelectAngles(this RecordCollection ad) =>
            ad.Validate(true, true, null, StringTable.Text010(), StringTable.SelectAnglesName()) ?
                null : ad.Lines.Select(x => x.ToAngle(ad)).ToList();


        /// <summary>
        /// The record's endpoint pair is offset by its Weight.
        /// </summary>
        public static Vector3 ToAngle(this DataRecord ad) =>
            ad.Validate(StringTable.Text010(), StringTable.CachedString928()) ?
                null : GeometryExtensions3.OffsetCurve(ad.GetEndpointPair(), ad.Weight);

        public static NodeSet ToWeighted(this Sensor ad)
        {
            if (ad.Validate(StringTable.ToWeightedName(), StringTable.Text010()) || ad.Shape.Validate(StringTable.Text010(), StringTable.ToWeightedName()))
                return null;

            // The factors come from a component on the sensor itself and are handed to its shape.
            // They may be null, which gives the unscaled result.
            var ae = ad.GetComponent<ScalarFactors>();
            return ad.Shape.ToWeighted(ae);
        }

        public static NodeSet ToWeighted(this Profile ad)
        {
            if (ad.Validate(StringTable.ToWeightedName(), StringTable.Text010())
                || ad.Sensor.Validate(StringTable.ToWeightedName(), StringTable.Text010()) || ad.Reading.Validate(StringTable.ToWeightedName(), StringTable.Text010()))
                return null;

            var parts = new List<IEditable>() { ad.Sensor, ad.Reading };

            // When the children and the profile both carry factors, the children's own factors win
            // and the profile's are dropped with a warning.
            if ((ad.Sensor.GetComponent<ScalarFactors>() != null || ad.Reading.GetComponent<ScalarFactors>() != null)
                && ad.GetComponent<ScalarFactors>() != null)
            {
                Logger.Warning(StringTable.ProfileScalingConflict());
                return PortfolioAggregator.WeightedAverage(parts);
            }
            else if (ad.Sensor.GetComponent<ScalarFactors>() != null || ad.Reading.GetComponent<ScalarFactors>() != null)
                return PortfolioAggregator.WeightedAverage(parts);
            else if (ad.GetComponent<ScalarFactors>() != null)
            {
                // Only the profile carries factors, so they are attached to both the sensor and
                // the reading before averaging, and both parts are scaled alike.
                var b = ad.GetComponent<ScalarFactors>();
                var intRegarnished = new List<IEditable>()
                {
                    (IEditable)ObjectExtensions.AddComponent(ad.Sensor, b, false),
                    (IEditable)ObjectExtensions.AddComponent(ad.Reading, b, false)
                };
                return PortfolioAggregator.WeightedAverage(intRegarnished);
            }
            else
                return PortfolioAggregator.WeightedAverage(parts);
        }

        public static double[] ToValueArray(this IEdgeReference ad)
        {
            if (ad.Validate(StringTable.Text010(), StringTable.ToValueArrayName()))
                return null;
            // A missing TenFactors component gives null rather than an array. The ten values
            // always come in the fixed order Eta through Pi.
            var stiff = ad.GetComponent<TenFactors>();
            if (stiff == null) return null;
            return new double[] { stiff.Eta, stiff.Iota, stiff.Theta, stiff.Kappa, stiff.Mu, stiff.Lambda, stiff.Nu, stiff.Xi, stiff.Omicron, stiff.Pi };
        }

        public static double[] ToValueArray(this IAnalysisMetrics ad)
        {
            if (ad.Validate(StringTable.Text010(), StringTable.ToValueArrayName()))
                return null;
            // Same rule with SixFactors: null when the component is absent, otherwise six values
            // from Alpha to Zeta.
            var stiff = ad.GetComponent<SixFactors>();
            if (stiff == null) return null;
            return new double[] { stiff.Alpha, stiff.Beta, stiff.Gamma, stiff.Delta, stiff.Epsilon, stiff.Zeta };
        }
    }
}

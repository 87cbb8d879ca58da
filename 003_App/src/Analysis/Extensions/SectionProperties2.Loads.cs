using System;
using System.Collections.Generic;
using System.Linq;
using Annotations5;
using App.Contracts;
using App.Parameters;
using App.Portfolio;
using App.Portfolios;
using App.Schedules;
using Chains;
using Contouring.Text;
using Diagnostics2;
using Finance.Model;
using Geometry;
using Geometry.Model;
using GeometryExtensions;
using Layout;
using Meshing;
using Portfolio2;
using Shapes;

namespace Analysis.Extensions
{
    public static partial class SectionProperties2
    {
        public static List<Curve3> BuildContours(this Unit af, double ag, List<Curve3> ah, List<Curve3> ai, double aj, Transform2 ak)
        {
            // Any visible curve in the first-curve list makes the whole call return null, the same
            // result as a missing unit or transform.
            if (ReportIfNull(af, StringTable.GetString1(), nameof(BuildContours)) || ah.Any(f => f.IsVisible) || GeometryExtensions3.ReportIfNull(ak, StringTable.GetString1(), nameof(BuildContours)))
            {
                return null;
            }
            // The length must be positive beyond 1e-9; zero or a negative value is logged and
            // yields null instead of a list.
            if (aj <= 1e-9)
            {
                Logger.LogError(StringTable.SpacingTooSmallMessage());
                return null;
            }
            switch (af)
            {
                case ScaleNode scaleNode:
                    return BuildPolygonContours(scaleNode, ag, ah, ai, aj, ak);
                case ProjectionNode projectionNode:
                    return BuildLineContours(projectionNode, ag, ah, ai, aj, ak);
                default:
                    // Only scale and projection nodes have contour builders; any other unit type
                    // throws rather than returning null.
                    throw new NotSupportedException(af.GetType().Name);
            }
        }

        private static bool TryGetSectionParts(this InstrumentTerms af,
            out List<Curve3> ag, out List<Curve3> ah,
            out List<ScaleNode> ai, out List<ProjectionNode> aj,
            out double ak, out double al)
        {
            ag = [];
            ah = [];
            ai = [];
            aj = [];
            if (af == null || af.Model == null)
            {
                ak = 0d;
                al = 0d;
                return false;
            }
            
            ak = af.Model.Width;
            al = af.Model.Width;
            
            ai = af.GetConcentratedLoads();
            aj = af.GetDistributedLoads();
            if (aj.Any(f => f.Style != null))
            {
                // The offset starts from the larger of the model width and the largest fixed
                // quantity among the styles, so a style never shrinks it below the width.
                double pipeExtendDiameter = Math.Max(af.Model.Width, aj.Select(f => f.Style).OfType<FixedAmount>().Select(f => (double)f.Quantity).DefaultIfEmpty(af.Model.Width).Max());
                ak = pipeExtendDiameter;
                al = pipeExtendDiameter;
            }
            // No load records can be built without at least one concentrated or distributed load,
            // so the out lists stay empty and the caller skips the element.
            if (ai.Count == 0 && aj.Count == 0) return false;

            SplitFirstAndRest(af, out ag, out ah);
            
            // Contour building needs at least one leading curve; an empty proximity grouping ends
            // here with false.
            if (ag.Count == 0) return false;
            if (aj.Count > 0)
            {
                // With distributed loads present, the scale offset grows by the largest end value
                // and the projection offset by half of it. For a width of 0.2 and a largest end of
                // 0.6, the offsets become 0.8 and 0.5.
                double rq = aj.Select(rp => rp.End).Max();
                ak += rq;
                al += rq / 2;
            }
            return true;
        }

        private static void SplitFirstAndRest(InstrumentTerms af,
            out List<Curve3> ag, out List<Curve3> ah)
        {
            ag = [];
            ah = [];
            if (af == null || af.Conventions == null || Cloner.IsNullOrEmpty(af.Conventions.Curves, StringTable.GetString1(), StringTable.SplitFirstAndRestName())) return;
            
            // Curves are chained and grouped with a 1e-6 tolerance; the first curve of each group
            // goes to the first list and the remaining curves of that group go to the rest list,
            // so both lists keep group order.
            foreach (var rp in GeometryExtensions2.GroupByProximity3(GeometryExtensions2.MergeChains(af.Conventions.Curves.ToList(), 1e-6).Cast<Curve3>().ToList(), 1e-6)) 
            {
                ag.Add(rp.First());
                ah.AddRange(rp.Skip(1));
            }
        }
        
        private static List<ScaleNode> GetConcentratedLoads(this InstrumentTerms af)
        {
            if (af == null || af.Model == null || Cloner.IsNullOrEmpty(af.Model.Parts, StringTable.GetString1(), StringTable.GetConcentratedLoadsName())) return new List<ScaleNode>();
            
            return [.. af.Model.Parts
                .Where(f => f is ScaleNode)
                .Cast<ScaleNode>()];
        }
        
        private static List<ProjectionNode> GetDistributedLoads(this InstrumentTerms af)
        {
            if (af == null || af.Model == null || Cloner.IsNullOrEmpty(af.Model.Parts, StringTable.GetString1(), StringTable.GetDistributedLoadsName())) return new List<ProjectionNode>();
            
            return [.. af.Model.Parts
                .Where(f => f is ProjectionNode)
                .Cast<ProjectionNode>()];
        }
        
        public static List<double> GetDiscretizedPositions(this InstrumentTerms af, double ag = 1e-06)
        {
            var ah = ag;

            if (af == null || af.Model == null || Cloner.IsNullOrEmpty(af.Model.Parts, StringTable.GetString1(), StringTable.GetDiscretizedPositionsName())) return new List<double>();
            
            HashSet<int> ai = [];

            foreach (var ak in af.Model.Parts)
            {
                // Positions are snapped to integer multiples of the step before deduplication, so
                // values closer than half a step merge. With step 1e-6, starts of 0.0000004 and
                // 0.0000006 become 0 and 1 and stay apart, while 2.0000001 and 2.0000002 both
                // become 2000000. A step so small that a position divided by it exceeds int range
                // overflows the cast.
                ai.Add((int)System.Math.Round(ak.Start / ah));
                ai.Add((int)System.Math.Round(ak.End / ah));
            }
            
            // Each kept multiple is scaled back by the same step, so returned values are grid
            // points rather than the original starts and ends; the list is sorted ascending and
            // holds no duplicates.
            List<double> al = ai.Select(f => (double)(f * ah)).ToList();
            al.Sort();
            
            return al;
        }

        public static int GetAnchorValue(this ScaleNode af)
        {
            if (ReportIfNull((Unit)af, StringTable.GetString1(), nameof(GetAnchorValue))) return 0;
            // The dynamic call picks the GetCount overload from the runtime anchor type; a type
            // matching none of them throws at run time.
            return (int)GetCount((dynamic)af.Anchor);
        }
        
        private static int GetCount(SampleList sampleList) => sampleList.Samples.Count;

        private static int GetCount(TradeLeg tradeLeg) => tradeLeg.Quantity;

        private static int GetCount(TradeRecord tradeRecord) => tradeRecord.Quantity;

        private static int GetCount(Progress progress) => progress.Level;

        private static int GetCount(StyleSpec styleSpec)
        {
            Logger.LogError(StringTable.UnsupportedStyleMessage() + styleSpec.GetType().Name);
            return 0;
        }

        public static List<ILeg> BuildLoadRecords(this Asset af)
        {
            if (ReportIfNull(af, StringTable.GetString1(), StringTable.BuildLoadRecordsName())) return null;

            var records = new List<ILeg>();
            if (TryGetSectionParts(af.Placement as InstrumentTerms, out var firstCurves, out var restCurves, out var scaleNodes, out var projectionNodes, out var scaleOffset, out var projectionOffset))
            {
                Transform2 transform = BuildTransformationMatrix(af);
                double length = NodeAccess.GetLength(af);

                var units = new List<Unit>();
                units.AddRange(scaleNodes);
                units.AddRange(projectionNodes);

                foreach (var unit in units)
                {
                    // A unit without an element still gets an empty holding, so every record
                    // carries one.
                    Holding holding = unit.Element != null ? GeometryFactory.CreatePdFromElement((Candidate)unit.Element) : new Holding();

                    if (unit is ScaleNode)
                    {
                        // A null contour list is treated as empty, so a unit that fails validation
                        // adds no records instead of stopping the loop.
                        foreach (var curve in unit.BuildContours(scaleOffset, firstCurves, restCurves, length, transform) ?? new List<Curve3>())
                        {
                            records.Add(GeometryFactory.CreateOJ(curve, unit.Magnitude, holding));
                        }
                        // A scale node is handled once and skips the projection branch.
                        continue;
                    }

                    if (unit is ProjectionNode)
                    {
                        foreach (var curve in unit.BuildContours(projectionOffset, firstCurves, restCurves, length, transform) ?? new List<Curve3>())
                        {
                            records.Add(GeometryFactory.CreateOK(curve, unit.Magnitude, holding));
                        }
                    }
                }
            }
            // An element whose placement yields no section parts returns an empty list; only a
            // null element returns null.
            return records;
        }

        public static List<A> FilterByName<A>(this List<A> af, object ag) where A : IDescribed
        {
            if (Cloner.IsNullOrEmpty(af, StringTable.GetString1(), StringTable.FilterByNameName())) return null;
            
            if (ag != null)
            {
                string ah = null;
                // Strings are used as given, tags through their string form, and int or double
                // through ToString; any other type leaves the filter unset and the full list is
                // returned after a warning.
                if (ag is string) ah = ag as string;
                else if (ag is Tagged) ah = (ag as Tagged).Tag.ToString();
                else if (ag is int || ag is double) ah = ag.ToString();
                
                // A whitespace-only filter counts as unrecognised and leaves the list unfiltered.
                if (!string.IsNullOrWhiteSpace(ah)) return af.Where(f => f.MatchesName(ah)).ToList();

                Logger.LogWarning(StringTable.FilterNotRecognizedMessage());
            }
            else Logger.LogWarning(StringTable.NoFilterMessage());

            return af;
        }

        public static double CalculateCumulativeRatio(this List<IntersectionResult2> af, double ag, double ah)
        {
            double ai = 0, aj = 0;
            double ak = 0;

            foreach (var al in af)
            {
                // The first sum accumulates over all previous items, so each term squares a
                // running total rather than the item's own contribution.
                ai += al.Area * al.Strength * (ah - al.Depth);
                aj = al.Area;
                if (aj > 0) ak += Math.Pow(ai, 2) / aj * al.Strength;
            }
            
            // If no item has positive area, the divisor stays zero and the result is infinite or
            // NaN.
            return Math.Pow(ag, 2) / ak;
        }

        /// <summary>
        /// Shear modulus from elastic modulus and Poisson ratio: E / (2(1 + ν)). For E = 210000 and
        /// ν = 0.3 this gives about 80769.
        /// </summary>
        public static double CalculateReducedStiffness(this IValueSet af) => (!ReportIfNull((BaseShape)af, StringTable.GetString1(), StringTable.CalculateReducedStiffnessName())) ? af.Modulus / (2 * (1 + af.PoissonRatio)) : 0;

        public static double ComputeTotalLoad(this Asset af)
        {
            if (ReportIfNull(af, StringTable.GetString1(), StringTable.ComputeTotalLoadName())) return 0;
            if (af.Placement == null)
            {
                Logger.LogError(StringTable.MissingPlacementMessage());
                return 0;
            }
            return EvaluateAt(af.Placement, NodeAccess.GetLength(af));
        }

        public static double ComputeTotalLoad(this ContractPosition af)
        {
            if (ReportIfInvalid(af, StringTable.GetString1(), StringTable.ComputeTotalLoadName())) return 0;
            if (af.Terms == null)
            {
                Logger.LogError(StringTable.MissingTermsMessage());
                return 0;
            }
            var a = ToDoubleValue(af);
            var d = x89fce4b51ab15071(af.Terms);
            return a * d;
        }

        public static double ComputeTotalLoad(this Segment af)
        {
            if (ReportIfNull(af, StringTable.ComputeTotalLoadName(), StringTable.GetString1())) return 0;
            if (ReportIfNull(af.Timing, StringTable.GetString1(), StringTable.ComputeTotalLoadName())) return 0;
            return EvaluateAt(af.Timing, NodeAccess.GetLength(af));
        }

        public static double ComputeTotalLoad(this Frame af)
        {
            if (!ReportIfNull(af, StringTable.ComputeTotalLoadName(), StringTable.GetString1())) return ComputeTotalLoad((ContractPosition)af.Header) + af.Segments.Select(f => ComputeTotalLoad(f)).Sum();
            return 0;
        }

        public static double ComputeTotalLoad(this Pin af)
        {
            // Only pins whose radius equals their spread within 1e-6, or whose extent is zero, are
            // evaluated; anything else is logged and gives 0.
            if (Math.Abs(af.Radius - af.Spread) < 1e-6 || GeometryExtensions3.IsZero(NodeAccess.GetExtent((Shape)af)))
            {
                // The perimeter is scaled by the mean of spread and radius.
                if (!ReportIfNull(af, StringTable.ComputeTotalLoadName(), StringTable.GetString1())) return GeometryExtensions3.Perimeter(af.Origin, 1e-6) * (af.Spread + af.Radius) / 2;
                return 0;
            }
            Logger.LogError(StringTable.InvalidPinMessage());
            return 0;
        }

        public static double ComputeTotalLoad(this Container af)
        {
            if (!HasPriceMismatch(af)) return 0;
            return ComputeTotalLoad((ContractPosition)af.Connector) + ComputeTotalLoad(af.Panel);
        }

        /// <summary>
        /// Dispatch is by runtime type across the private ComputeTotalLoad overloads taking a
        /// length.
        /// </summary>
        private static double EvaluateAt(this Placement af, double ag) => (double)ComputeTotalLoad((dynamic)af, ag);

        private static double ComputeTotalLoad(Placement af, double ag) => af.Rate * ag;

        private static double ComputeTotalLoad(IBondLike af, double ag)
        {
            double hk;
            if (af.Source is MarketSnapshot snapshot) hk = NodeAccess.Area((Config2)snapshot); else hk = af.Rate;
            return hk * ag;
        }

        private static double ComputeTotalLoad(ScheduleRecord af, double ag)
        {
            double n = NodeAccess.Area((Config2)af.DayCount);
            // Counts whole steps beyond the threshold. With threshold 2, step 3 and length 10 this
            // is floor(8 / 3) = 2; below the threshold it goes negative and adds to the result.
            double ah = Math.Floor((ag - af.Compounding.Threshold) / af.Compounding.Step);
            return n * ag - ah * NodeAccess.GetIncrement(af.Compounding) * af.DayCount.Factor;
        }
        
        /// <summary>
        /// The total is the sum of the details and the schedule, each dispatched by its own runtime
        /// type.
        /// </summary>
        private static double ComputeTotalLoad(PricedInstrument af, double ag) => EvaluateAt(af.Details, ag) + EvaluateAt(af.Schedule, ag);

        public static BaseShape FindFirstMatchingSection(this Holding af)
        {
            if (af == null)
            {
                Logger.LogError(StringTable.NullHoldingMessage());
                return null;
            }
            if (!HasSingleMatchingLeg(af))
            {
                Logger.LogWarning(StringTable.HoldingPrefix() + af.Name + StringTable.HoldingSuffix());
                return null;
            }
            return af.Entries.Where(f => f is BaseShape).Cast<BaseShape>().FirstOrDefault();
        }

        public static Vector GetSpanLength(this Asset af, bool ag = false)
        {
            // With the flag set, the span is returned normalised; a null element gives null in
            // both cases.
            Vector span = ReportIfNull(af, StringTable.GetString1(), StringTable.GetSpanLengthName()) ? null : af.Parent.Position - af.Root.Position;
            if (!ag) return span;
            if (span is null) return null;
            return CurveExtensions2.Normalize(span);
        }
        
        public static double CalculatePolarMoment(this SingleValueSeries af)
        {
            // Solid circular polar moment: πd⁴/32. For d = 2 this is π/2, about 1.571.
            if (!NodeAccess.ReportIfNull((Config2)af, StringTable.GetString1(), StringTable.CalculatePolarMomentName())) return Math.PI * Math.Pow(af.Value1, 4) / 32;
            return 0;
        }

        public static double CalculatePolarMoment(this SimpleOption af)
        {
            // Hollow circle with wall thickness subtracted twice from the outer diameter. For an
            // outer diameter of 10 and a wall of 1, this is π(10⁴ − 8⁴)/32, about 579.6.
            if (!NodeAccess.ReportIfNull((Config2)af, StringTable.GetString1(), StringTable.CalculatePolarMomentName())) return Math.PI * (Math.Pow(af.Strike, 4) - Math.Pow(af.Strike - 2 * af.Spot, 4)) / 32;
            return 0;
        }

        public static double CalculatePolarMoment(this SixValueSeries af)
        {
            if (!NodeAccess.ReportIfNull((Config2)af, StringTable.GetString1(), StringTable.CalculatePolarMomentName()))
            {
                double ah = af.Value4, ai = af.Value3, aj = af.Value2, ak = af.Value1;
                // The denominator can reach zero for degenerate dimensions, giving an infinite or
                // NaN result.
                return 2 * ah * ai * Math.Pow(aj - ai, 2) * Math.Pow(ak - ah, 2) / (aj * ai + ak * ah - Math.Pow(ai, 2) - Math.Pow(ah, 2));
            }
            return 0;
        }

        public static double CalculatePolarMoment(this FivePointSeries af)
        {
            if (!NodeAccess.ReportIfNull((Config2)af, StringTable.GetString1(), StringTable.CalculatePolarMomentName()))
            {
                double depth = af.Value3;
                double first = af.Value2;
                double second = af.Value1;
                // The corner radius is the mean of the two given radii.
                double radius = (af.Value4 + af.Value5) / 2;
                double perimeterTerm = 2 * (first - depth + (second - depth)) - 2 * radius * (4 - Math.PI);
                double areaTerm = (first - depth) * (second - depth) - Math.Pow(radius, 2) * (4 - Math.PI);
                double shape = 2 * areaTerm * depth / perimeterTerm;
                return Math.Pow(depth, 3) * perimeterTerm / 3 + 2 * shape * areaTerm;
            }
            return 0;
        }

        public static double CalculatePolarMoment(this SevenValueSeries af)
        {
            if (!NodeAccess.ReportIfNull((Config2)af, StringTable.GetString1(), StringTable.CalculatePolarMomentName()))
            {
                double g6 = af.Value2, h2 = af.Value1, k2 = af.Value5, l4 = af.Value4;
                double m9 = af.Value3, o = af.Value6;
                // Sum of b·t³/3 for the plates, with the middle plate length reduced by half of
                // the two end-plate thicknesses.
                return (g6 * Math.Pow(k2, 3) + m9 * Math.Pow(o, 3) + (h2 - (k2 + o) / 2) * Math.Pow(l4, 3)) / 3;
            }
            return 0;
        }
    }
}

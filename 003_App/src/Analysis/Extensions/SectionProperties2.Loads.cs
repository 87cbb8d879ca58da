/*
 * Turns a section model's point and distributed loads into load records along contour curves, and
 * computes scalar section quantities: total loads, grid positions, stiffness, span vectors and
 * polar moments. BuildLoadRecords drives the load path: TryGetSectionParts gathers the two load
 * kinds, their offsets and the split curves, then BuildContours produces curves per load for the
 * record factories. The ComputeTotalLoad overloads for placements and GetAnchorValue for anchors
 * pick private overloads through dynamic dispatch on the runtime type. Guard helpers log and
 * return 0 or null instead of throwing, apart from the NotSupportedException for an unknown unit
 * kind.
 */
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
        public static List<Curve3> BuildContours(this Unit unit, double offset, List<Curve3> firstCurves, List<Curve3> restCurves, double length, Transform2 transform)
        {
            // Any curve in the first-curve list that is not visible makes the whole call return
            // null, the same result as a missing unit or transform.
            if (ReportIfNull(unit, StringTable.GetString1(), nameof(BuildContours)) || firstCurves.Any(f => !f.IsVisible) || GeometryExtensions3.ReportIfNull(transform, StringTable.GetString1(), nameof(BuildContours)))
            {
                return null;
            }
            // Spacing at or below 1e-9 is logged and treated like the other invalid inputs,
            // returning null rather than an empty list.
            if (length <= 1e-9)
            {
                Logger.LogError(StringTable.SpacingTooSmallMessage());
                return null;
            }
            // Only the two node kinds are handled, and each one goes to its own contour builder.
            switch (unit)
            {
                case ScaleNode scaleNode:
                    return BuildPolygonContours(scaleNode, offset, firstCurves, restCurves, length, transform);
                case ProjectionNode projectionNode:
                    return BuildLineContours(projectionNode, offset, firstCurves, restCurves, length, transform);
                default:
                    throw new NotSupportedException(unit.GetType().Name);
            }
        }

        /// <summary>
        /// Returns false with zero offsets when terms or the model is missing, and false when there
        /// are no loads or no first curves; on true, every out list is filled and both offsets
        /// include the distributed-load extension.
        /// </summary>
        private static bool TryGetSectionParts(this InstrumentTerms terms,
            out List<Curve3> firstCurves, out List<Curve3> restCurves,
            out List<ScaleNode> scaleNodes, out List<ProjectionNode> projectionNodes,
            out double scaleOffset, out double projectionOffset)
        {
            firstCurves = [];
            restCurves = [];
            scaleNodes = [];
            projectionNodes = [];
            if (terms == null || terms.Model == null)
            {
                scaleOffset = 0d;
                projectionOffset = 0d;
                return false;
            }
            
            // Both offsets start at the model width and may be widened below.
            scaleOffset = terms.Model.Width;
            projectionOffset = terms.Model.Width;
            
            scaleNodes = terms.GetConcentratedLoads();
            projectionNodes = terms.GetDistributedLoads();
            if (projectionNodes.Any(f => f.Style != null))
            {
                // The widened offset is the largest FixedAmount quantity among the projection
                // styles, but never less than the width. With width 10 and quantities 12 and 8 it
                // becomes 12; with no FixedAmount styles, DefaultIfEmpty keeps it at 10.
                double pipeExtendDiameter = Math.Max(terms.Model.Width, projectionNodes.Select(f => f.Style).OfType<FixedAmount>().Select(f => (double)f.Quantity).DefaultIfEmpty(terms.Model.Width).Max());
                scaleOffset = pipeExtendDiameter;
                projectionOffset = pipeExtendDiameter;
            }
            if (scaleNodes.Count == 0 && projectionNodes.Count == 0) return false;

            SplitFirstAndRest(terms, out firstCurves, out restCurves);
            
            if (firstCurves.Count == 0) return false;
            if (projectionNodes.Count > 0)
            {
                // The largest End among distributed loads is added in full to the scale offset and
                // half of it to the projection offset. With offset 12 and largest End 4, that
                // gives 16 and 14.
                double largestEnd = projectionNodes.Select(node => node.End).Max();
                scaleOffset += largestEnd;
                projectionOffset += largestEnd / 2;
            }
            return true;
        }

        /// <summary>
        /// Merges the convention curves into chains, then groups them by proximity, both at 1e-6.
        /// The first curve of each group goes to firstCurves and the rest to restCurves, so
        /// firstCurves has one curve per group.
        /// </summary>
        private static void SplitFirstAndRest(InstrumentTerms terms,
            out List<Curve3> firstCurves, out List<Curve3> restCurves)
        {
            firstCurves = [];
            restCurves = [];
            if (terms == null || terms.Conventions == null || Cloner.IsNullOrEmpty(terms.Conventions.Curves, StringTable.GetString1(), StringTable.SplitFirstAndRestName())) return;
            
            foreach (var group in GeometryExtensions2.GroupByProximity3(GeometryExtensions2.MergeChains(terms.Conventions.Curves.ToList(), 1e-6).Cast<Curve3>().ToList(), 1e-6)) 
            {
                firstCurves.Add(group.First());
                restCurves.AddRange(group.Skip(1));
            }
        }
        
        /// <summary>
        /// Picks out the parts whose runtime type is ScaleNode, in model order; an empty list is
        /// returned when the model or its parts are missing.
        /// </summary>
        private static List<ScaleNode> GetConcentratedLoads(this InstrumentTerms terms)
        {
            if (terms == null || terms.Model == null || Cloner.IsNullOrEmpty(terms.Model.Parts, StringTable.GetString1(), StringTable.GetConcentratedLoadsName())) return new List<ScaleNode>();
            
            return [.. terms.Model.Parts
                .Where(f => f is ScaleNode)
                .Cast<ScaleNode>()];
        }
        
        /// <summary>
        /// Same filter as GetConcentratedLoads, for ProjectionNode parts.
        /// </summary>
        private static List<ProjectionNode> GetDistributedLoads(this InstrumentTerms terms)
        {
            if (terms == null || terms.Model == null || Cloner.IsNullOrEmpty(terms.Model.Parts, StringTable.GetString1(), StringTable.GetDistributedLoadsName())) return new List<ProjectionNode>();
            
            return [.. terms.Model.Parts
                .Where(f => f is ProjectionNode)
                .Cast<ProjectionNode>()];
        }
        
        /// <summary>
        /// Snaps every part's Start and End to the nearest multiple of tolerance and drops
        /// duplicates through the set, then returns the distinct positions in ascending order.
        /// </summary>
        public static List<double> GetDiscretizedPositions(this InstrumentTerms terms, double tolerance = 1e-06)
        {
            var step = tolerance;

            if (terms == null || terms.Model == null || Cloner.IsNullOrEmpty(terms.Model.Parts, StringTable.GetString1(), StringTable.GetDiscretizedPositionsName())) return new List<double>();
            
            HashSet<int> multiples = [];

            foreach (var part in terms.Model.Parts)
            {
                // Math.Round rounds midpoints to even here. With step 0.5 and parts (0, 1.2) and
                // (1.0, 2.0), the multiples are 0, 2, 2 and 4, so the result is 0, 1, 2.
                multiples.Add((int)System.Math.Round(part.Start / step));
                multiples.Add((int)System.Math.Round(part.End / step));
            }
            
            List<double> positions = multiples.Select(f => (double)(f * step)).ToList();
            positions.Sort();
            
            return positions;
        }

        public static int GetAnchorValue(this ScaleNode node)
        {
            if (ReportIfNull((Unit)node, StringTable.GetString1(), nameof(GetAnchorValue))) return 0;
            // The dynamic cast picks the GetCount overload that matches the anchor's runtime type
            // at call time. A null node gives 0.
            return (int)GetCount((dynamic)node.Anchor);
        }
        
        private static int GetCount(SampleList sampleList) => sampleList.Samples.Count;

        private static int GetCount(TradeLeg tradeLeg) => tradeLeg.Quantity;

        private static int GetCount(TradeRecord tradeRecord) => tradeRecord.Quantity;

        private static int GetCount(Progress progress) => progress.Level;

        /// <summary>
        /// Overload for anchors that are StyleSpec: it logs the type name and counts as 0.
        /// </summary>
        private static int GetCount(StyleSpec styleSpec)
        {
            Logger.LogError(StringTable.UnsupportedStyleMessage() + styleSpec.GetType().Name);
            return 0;
        }

        /// <summary>
        /// A null asset yields null. Otherwise the result is a list, empty when the placement is
        /// not InstrumentTerms or TryGetSectionParts fails.
        /// </summary>
        public static List<ILeg> BuildLoadRecords(this Asset asset)
        {
            if (ReportIfNull(asset, StringTable.GetString1(), StringTable.BuildLoadRecordsName())) return null;

            var records = new List<ILeg>();
            if (TryGetSectionParts(asset.Placement as InstrumentTerms, out var firstCurves, out var restCurves, out var scaleNodes, out var projectionNodes, out var scaleOffset, out var projectionOffset))
            {
                Transform2 transform = BuildTransformationMatrix(asset);
                double length = NodeAccess.GetLength(asset);

                // Scale nodes are added before projection nodes, so all of their records come
                // first.
                var units = new List<Unit>();
                units.AddRange(scaleNodes);
                units.AddRange(projectionNodes);

                foreach (var unit in units)
                {
                    // A unit without an element gets a new empty Holding, so the factories always
                    // receive one.
                    Holding holding = unit.Element != null ? GeometryFactory.CreatePdFromElement((Candidate)unit.Element) : new Holding();

                    if (unit is ScaleNode)
                    {
                        // Null contour results, such as from an invisible first curve, are treated
                        // as no curves, so that unit adds nothing.
                        foreach (var curve in unit.BuildContours(scaleOffset, firstCurves, restCurves, length, transform) ?? new List<Curve3>())
                        {
                            records.Add(GeometryFactory.CreateOJ(curve, unit.Magnitude, holding));
                        }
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
            return records;
        }

        /// <summary>
        /// Null or empty input returns null. A filter that gives no usable name (null, whitespace,
        /// or a type other than string, Tagged, int or double) is logged as a warning and the full
        /// list is returned unchanged.
        /// </summary>
        public static List<A> FilterByName<A>(this List<A> items, object filter) where A : IDescribed
        {
            if (Cloner.IsNullOrEmpty(items, StringTable.GetString1(), StringTable.FilterByNameName())) return null;
            
            if (filter != null)
            {
                string name = null;
                if (filter is string) name = filter as string;
                else if (filter is Tagged) name = (filter as Tagged).Tag.ToString();
                else if (filter is int || filter is double) name = filter.ToString();
                
                if (!string.IsNullOrWhiteSpace(name)) return items.Where(f => f.MatchesName(name)).ToList();

                Logger.LogWarning(StringTable.FilterNotRecognizedMessage());
            }
            else Logger.LogWarning(StringTable.NoFilterMessage());

            return items;
        }

        /// <summary>
        /// Each item adds Area*Strength*(ah-Depth) to a running sum. Items with positive area then
        /// add runningSum²/Area*Strength to the total, and the result is ag²/total. One item with
        /// area 2, strength 3, depth 1 and ah 5 gives runningSum 24, total 864, and for ag 12 a
        /// result of 144/864 ≈ 0.167.
        /// </summary>
        public static double CalculateCumulativeRatio(this List<IntersectionResult2> results, double ag, double ah)
        {
            double runningSum = 0, area = 0;
            double total = 0;

            foreach (var item in results)
            {
                runningSum += item.Area * item.Strength * (ah - item.Depth);
                area = item.Area;
                // Items with zero or negative area still feed the running sum but add nothing to
                // the total.
                if (area > 0) total += Math.Pow(runningSum, 2) / area * item.Strength;
            }
            
            return Math.Pow(ag, 2) / total;
        }

        /// <summary>
        /// Computes E/(2(1+ν)) from Modulus and PoissonRatio, e.g. 200 and 0.25 give 80; a null
        /// material gives 0.
        /// </summary>
        public static double CalculateReducedStiffness(this IValueSet material) => (!ReportIfNull((BaseShape)material, StringTable.GetString1(), StringTable.CalculateReducedStiffnessName())) ? material.Modulus / (2 * (1 + material.PoissonRatio)) : 0;

        public static double ComputeTotalLoad(this Asset asset)
        {
            if (ReportIfNull(asset, StringTable.GetString1(), StringTable.ComputeTotalLoadName())) return 0;
            if (asset.Placement == null)
            {
                Logger.LogError(StringTable.MissingPlacementMessage());
                return 0;
            }
            // The placement is multiplied by the asset length through the runtime-type dispatch in
            // EvaluateAt.
            return EvaluateAt(asset.Placement, NodeAccess.GetLength(asset));
        }

        public static double ComputeTotalLoad(this ContractPosition position)
        {
            if (ReportIfInvalid(position, StringTable.GetString1(), StringTable.ComputeTotalLoadName())) return 0;
            if (position.Terms == null)
            {
                Logger.LogError(StringTable.MissingTermsMessage());
                return 0;
            }
            // The result is the product of these two values.
            var a = ToDoubleValue(position);
            var d = x89fce4b51ab15071(position.Terms);
            return a * d;
        }

        public static double ComputeTotalLoad(this Segment segment)
        {
            if (ReportIfNull(segment, StringTable.ComputeTotalLoadName(), StringTable.GetString1())) return 0;
            if (ReportIfNull(segment.Timing, StringTable.GetString1(), StringTable.ComputeTotalLoadName())) return 0;
            return EvaluateAt(segment.Timing, NodeAccess.GetLength(segment));
        }

        public static double ComputeTotalLoad(this Frame frame)
        {
            // Adds the header's total to the sum of all segment totals.
            if (!ReportIfNull(frame, StringTable.ComputeTotalLoadName(), StringTable.GetString1())) return ComputeTotalLoad((ContractPosition)frame.Header) + frame.Segments.Select(f => ComputeTotalLoad(f)).Sum();
            return 0;
        }

        public static double ComputeTotalLoad(this Pin pin)
        {
            // A pin is accepted only when Radius and Spread agree within 1e-6 or its extent is
            // zero. Its load is the origin perimeter times the mean of Spread and Radius.
            if (Math.Abs(pin.Radius - pin.Spread) < 1e-6 || GeometryExtensions3.IsZero(NodeAccess.GetExtent((Shape)pin)))
            {
                if (!ReportIfNull(pin, StringTable.ComputeTotalLoadName(), StringTable.GetString1())) return GeometryExtensions3.Perimeter(pin.Origin, 1e-6) * (pin.Spread + pin.Radius) / 2;
                return 0;
            }
            Logger.LogError(StringTable.InvalidPinMessage());
            return 0;
        }

        public static double ComputeTotalLoad(this Container container)
        {
            // Returns 0 unless HasPriceMismatch holds; otherwise it adds the connector and panel
            // totals.
            if (!HasPriceMismatch(container)) return 0;
            return ComputeTotalLoad((ContractPosition)container.Connector) + ComputeTotalLoad(container.Panel);
        }

        /// <summary>
        /// Dynamic dispatch picks the most specific private ComputeTotalLoad overload for the
        /// placement's runtime type, falling back to Rate*length.
        /// </summary>
        private static double EvaluateAt(this Placement placement, double length) => (double)ComputeTotalLoad((dynamic)placement, length);

        private static double ComputeTotalLoad(Placement placement, double length) => placement.Rate * length;

        private static double ComputeTotalLoad(IBondLike bond, double length)
        {
            double rate;
            // A MarketSnapshot source supplies the rate from its area, and any other source uses
            // the bond's own Rate.
            if (bond.Source is MarketSnapshot snapshot) rate = NodeAccess.Area((Config2)snapshot); else rate = bond.Rate;
            return rate * length;
        }

        private static double ComputeTotalLoad(ScheduleRecord record, double length)
        {
            double n = NodeAccess.Area((Config2)record.DayCount);
            // Counts whole steps past the threshold. With length 10, Threshold 2 and Step 3 that
            // is floor(8/3) = 2; a length below Threshold gives a negative count.
            double steps = Math.Floor((length - record.Compounding.Threshold) / record.Compounding.Step);
            return n * length - steps * NodeAccess.GetIncrement(record.Compounding) * record.DayCount.Factor;
        }
        
        /// <summary>
        /// Sums the details and the schedule, each going through EvaluateAt again.
        /// </summary>
        private static double ComputeTotalLoad(PricedInstrument instrument, double length) => EvaluateAt(instrument.Details, length) + EvaluateAt(instrument.Schedule, length);

        public static BaseShape FindFirstMatchingSection(this Holding holding)
        {
            if (holding == null)
            {
                Logger.LogError(StringTable.NullHoldingMessage());
                return null;
            }
            if (!HasSingleMatchingLeg(holding))
            {
                Logger.LogWarning(StringTable.HoldingPrefix() + holding.Name + StringTable.HoldingSuffix());
                return null;
            }
            // Returns the first entry that is a BaseShape, or null if no entry is one.
            return holding.Entries.Where(f => f is BaseShape).Cast<BaseShape>().FirstOrDefault();
        }

        public static Vector GetSpanLength(this Asset asset, bool normalize = false)
        {
            // The span runs from Root to Parent position; a null asset gives null, whatever
            // normalize is.
            Vector span = ReportIfNull(asset, StringTable.GetString1(), StringTable.GetSpanLengthName()) ? null : asset.Parent.Position - asset.Root.Position;
            if (!normalize) return span;
            if (span is null) return null;
            return CurveExtensions2.Normalize(span);
        }
        
        public static double CalculatePolarMoment(this SingleValueSeries section)
        {
            // Computes the solid circle value πd⁴/32 with Value1 as d; d = 2 gives π/2 ≈ 1.571.
            if (!NodeAccess.ReportIfNull((Config2)section, StringTable.GetString1(), StringTable.CalculatePolarMomentName())) return Math.PI * Math.Pow(section.Value1, 4) / 32;
            return 0;
        }

        public static double CalculatePolarMoment(this SimpleOption section)
        {
            // Computes the hollow circle value π(D⁴ − (D − 2t)⁴)/32 with Strike as D and Spot as
            // t; D = 4 and t = 1 give 7.5π ≈ 23.56.
            if (!NodeAccess.ReportIfNull((Config2)section, StringTable.GetString1(), StringTable.CalculatePolarMomentName())) return Math.PI * (Math.Pow(section.Strike, 4) - Math.Pow(section.Strike - 2 * section.Spot, 4)) / 32;
            return 0;
        }

        public static double CalculatePolarMoment(this SixValueSeries section)
        {
            if (!NodeAccess.ReportIfNull((Config2)section, StringTable.GetString1(), StringTable.CalculatePolarMomentName()))
            {
                double ah = section.Value4, ai = section.Value3, aj = section.Value2, ak = section.Value1;
                // Value1 = 10, Value2 = 6, Value3 = 1 and Value4 = 1 give 2·1·1·25·81/(6 + 10 − 1
                // − 1) = 4050/14 ≈ 289.3.
                return 2 * ah * ai * Math.Pow(aj - ai, 2) * Math.Pow(ak - ah, 2) / (aj * ai + ak * ah - Math.Pow(ai, 2) - Math.Pow(ah, 2));
            }
            return 0;
        }

        public static double CalculatePolarMoment(this FivePointSeries section)
        {
            if (!NodeAccess.ReportIfNull((Config2)section, StringTable.GetString1(), StringTable.CalculatePolarMomentName()))
            {
                double depth = section.Value3;
                double first = section.Value2;
                double second = section.Value1;
                // The corner radius is the mean of Value4 and Value5. The perimeter and area terms
                // subtract the (4 − π) corner allowance from the square-cornered values, and both
                // are measured inside by depth.
                double radius = (section.Value4 + section.Value5) / 2;
                double perimeterTerm = 2 * (first - depth + (second - depth)) - 2 * radius * (4 - Math.PI);
                double areaTerm = (first - depth) * (second - depth) - Math.Pow(radius, 2) * (4 - Math.PI);
                double shape = 2 * areaTerm * depth / perimeterTerm;
                return Math.Pow(depth, 3) * perimeterTerm / 3 + 2 * shape * areaTerm;
            }
            return 0;
        }

        public static double CalculatePolarMoment(this SevenValueSeries section)
        {
            if (!NodeAccess.ReportIfNull((Config2)section, StringTable.GetString1(), StringTable.CalculatePolarMomentName()))
            {
                double g6 = section.Value2, h2 = section.Value1, k2 = section.Value5, l4 = section.Value4;
                double m9 = section.Value3, o = section.Value6;
                // Adds three b·t³ terms and divides by 3: Value2·Value5³, Value3·Value6³, and a
                // middle term whose length is Value1 less half of Value5 + Value6, with thickness
                // Value4.
                return (g6 * Math.Pow(k2, 3) + m9 * Math.Pow(o, 3) + (h2 - (k2 + o) / 2) * Math.Pow(l4, 3)) / 3;
            }
            return 0;
        }
    }
}

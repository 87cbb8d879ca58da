/*
 * Extension methods over the instrument, geometry and holding models. They test objects for
 * non-default state, build three-vector Bounds from an axis and an angle, compute per-type weights
 * and costs, and build weighted HoldingSets. Each public entry point first passes its inputs to
 * ReportIfNull and, on a null, returns a fallback (false, null, 0 or NaN) instead of throwing.
 * GetWeight and GetCost pick the ComputeWeight or ComputeCost overload from the runtime type
 * through dynamic. SumWeightedCashflows joins GetValuation to BuildLegSchedule by zipping schedule
 * items with their weights.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aggregation;
using App.Core;
using App.Instruments2;
using App.Model2;
using App.Portfolio;
using App.Schedules;
using Chains;
using Contouring.Text;
using Diagnostics2;
using Finance.Core;
using Geometry;
using Geometry.Model;
using GeometryExtensions;
using Layout;
using Meshing;

namespace Analysis.Extensions
{
    public static partial class SectionProperties2
    {
        /// <summary>
        /// Returns true as soon as any of the six direction members passes IsActiveTradeStatus or
        /// any of the six numeric members is non-zero. The numeric tests are exact, so even 1e-12
        /// counts. A null transform is reported and gives false.
        /// </summary>
        public static bool HasOpenExposure(this Transform3D transform)
        {
            if (ReportIfNull(transform, StringTable.GetString1(), StringTable.TransformName())) return false;
            if (IsActiveTradeStatus(transform.Origin)) return true;
            if (IsActiveTradeStatus(transform.Target)) return true;
            if (IsActiveTradeStatus(transform.Up)) return true;
            if (IsActiveTradeStatus(transform.Left)) return true;
            if (IsActiveTradeStatus(transform.Right)) return true;
            if (IsActiveTradeStatus(transform.Forward)) return true;
            if (transform.X != 0d) return true;
            if (transform.Y != 0d) return true;
            if (transform.Z != 0d) return true;
            if (transform.Pitch != 0d) return true;
            if (transform.Yaw != 0d) return true;
            if (transform.Roll != 0d) return true;
            return false;
        }

        /// <summary>
        /// Values 0 to 3 count as inactive and anything above 3 as active. In an unchecked context
        /// a negative underlying value casts to a large unsigned number, so it counts as active.
        /// </summary>
        public static bool IsActiveTradeStatus(this TradeStatus status)
        {
            return (uint)status > 3u;
        }

        /// <summary>
        /// Forwards the container's Panel and Connector; the null checks happen in the overload
        /// below.
        /// </summary>
        public static bool HasPriceMismatch(this Container container) => HasPriceMismatch(container.Panel, container.Connector);

        public static bool HasPriceMismatch(this Pin pin, Connector2 connector)
        {
            // If either argument is null it is reported and the result is false.
            if (ReportIfNull(connector, StringTable.ConnectorName(), StringTable.GetString1()) || ReportIfNull(pin, StringTable.ConnectorName(), StringTable.GetString1())) return false;
            // Each side's sample points are ordered by a cached key selector, and the first
            // point's Z is taken. The `??` assignment creates each delegate on first use and
            // reuses it later. The test is one-sided: connector Z 2.0 against pin Z 1.5 gives 0.5
            // > 1e-9 and returns false, while the reverse gives -0.5 and returns true. First
            // throws if a sample sequence is empty.
            if (GeometryExtensions3.SamplePoints(connector.Offset).OrderBy(DelegateCache.GetMagnitudeA ?? (DelegateCache.GetMagnitudeA = DelegateCache.Instance.GetMagnitudeX)).First().Z - GeometryExtensions3.SamplePoints(pin.Origin).OrderBy(DelegateCache.GetMagnitudeB ?? (DelegateCache.GetMagnitudeB = DelegateCache.Instance.GetMagnitudeY)).First().Z > 1e-09)
            {
                Logger.LogError(StringTable.PriceMismatchError());
                return false;
            }
            return true;
        }

        public static bool HasSingleMatchingLeg(this Holding holding)
        {
            if (holding == null)
            {
                Logger.LogError(StringTable.MissingHoldingError());
                return false;
            }
            // True only when exactly one entry matches the cached predicate; zero or two matches
            // both give false.
            return holding.Entries.Where(DelegateCache.IsShellItem ?? (DelegateCache.IsShellItem = DelegateCache.Instance.IsShellBody)).Count() == 1;
        }

        public static bool IsUnresolvable(this Asset asset)
        {
            // A non-null asset is unresolvable when its member range is empty; a null asset is
            // reported and gives false.
            if (!ReportIfNull(asset, StringTable.GetString1(), StringTable.AssetName())) return GeometryExtensions3.IsEmptyRange(GetMemberRange(asset));
            return false;
        }

        public static Bounds ResolveRateBracket(this Section section)
        {
            // The section's Weight becomes the rotation angle in BracketRoots. Either a null
            // section or a null direction leads to a null result.
            Vector direction = ReportIfNull(section, StringTable.GetString1(), StringTable.BracketName()) ? null : NodeAccess.GetDirection(section);
            if (!(direction != null)) return null;
            return BracketRoots(direction, section.Weight);
        }

        public static List<Bounds> CollectRiskPoints(this Meshing.Group group)
        {
            var closure = new PositionClosure();
            closure.position = group;
            // The closure carries the group into ToBounds, so each sample maps to one Bounds in
            // sample order. A null group gives null rather than an empty list.
            if (!ReportIfNull(closure.position, true, true, (List<int>)null, StringTable.GetString1(), StringTable.RiskPointsName())) return closure.position.Samples.Select(new Func<Sample, Bounds>(closure.ToBounds)).ToList();
            return null;
        }

        public static Bounds ResolveRateBracket(this Connector2 connector)
        {
            Vector direction = ReportIfNull(connector, StringTable.BracketName(), StringTable.GetString1()) ? null : NodeAccess.GetDirection(connector);
            if (!(direction != null)) return null;
            return BracketRoots(direction, connector.Weight);
        }

        /// <summary>
        /// The angle passed on is sample.Value, and the axis comes from MeasureAngleAt for this
        /// sample within the group. A null sample or group gives null.
        /// </summary>
        public static Bounds ResolveRateBracket(this Sample sample, Meshing.Group group)
        {
            if (!ReportIfNull(sample, group, StringTable.GetString1(), StringTable.BracketName())) return BracketRoots(MeasureAngleAt(sample, group), sample.Value);
            return null;
        }

        /// <summary>
        /// Builds a frame around the axis. A reference vector is taken relative to a line along the
        /// axis, normalized and rotated by the angle about the axis. The remaining vector comes
        /// from a cross product. The returned order is always first, second, axis.
        /// </summary>
        private static Bounds BracketRoots(this Vector axis, double angle)
        {
            Vector first, second;
            // Compare returning 0 means the axis matches BasisZ within 1e-6. In that case BasisZ
            // is the reference and fills first; otherwise BasisX is the reference and fills
            // second.
            if (GeometryExtensions3.Compare(axis, Vector.BasisZ, 1e-06) == 0)
            {
                first = CurveExtensions2.Normalize(CurveExtensions2.ProjectVectorOntoLine(Vector.BasisZ, new Line2 { Direction = axis }));
                first = CurveExtensions2.RotateAbout(first, angle, axis);
                // Both branches keep second = axis × first and first = second × axis, so for unit
                // vectors perpendicular to the axis the two branches give the same handedness.
                second = GeometryExtensions3.Cross(axis, first);
            }
            else
            {
                second = CurveExtensions2.Normalize(CurveExtensions2.ProjectVectorOntoLine(Vector.BasisX, new Line2 { Direction = axis }));
                second = CurveExtensions2.RotateAbout(second, angle, axis);
                first = GeometryExtensions3.Cross(second, axis);
            }
            return new Bounds(first, second, axis);
        }

        public static double SumWeightedCashflows(this Asset asset)
        {
            var closure = new WeightClosure();
            if (ReportIfNull(asset, StringTable.GetString1(), StringTable.CashflowName())) return 0d;
            // The valuation is captured before the schedule is built, so Weigh can apply it to
            // each item and weight pair.
            closure.weights = GetValuation(asset);
            HoldingSet set = BuildLegSchedule(asset);
            if (set == null) return 0d;
            // Zip stops at the shorter of Items and Weights, so extra entries on either side are
            // ignored. A null schedule yields 0.
            return set.Items.Zip(set.Weights, new Func<Holding, double, double>(closure.Weigh)).Sum();
        }

        public static double SumWeightedCashflows(this Section section)
        {
            var closure = new LegClosure();
            if (ReportIfNull(section, StringTable.GetString1(), StringTable.CashflowName())) return 0d;
            // The explicit casts throw InvalidCastException if the section is not a
            // ContractPosition.
            closure.leg = GetValuation((ContractPosition)section);
            HoldingSet set = BuildLegSchedule((ContractPosition)section);
            if (set == null) return 0d;
            return set.Items.Zip(set.Weights, new Func<Holding, double, double>(closure.Weigh)).Sum();
        }

        /// <summary>
        /// Each ComputeWeight overload multiplies a quantity by the Density of a related object. A
        /// null element, or a null density owner, is reported and gives 0.
        /// </summary>
        public static double ComputeWeight(this Customer customer)
        {
            if (ReportIfNull((Element2)customer, StringTable.GetString1(), StringTable.WeightName())) return 0d;
            if (!ReportIfNull(customer.Address, StringTable.GetString1(), StringTable.WeightName())) return customer.LoyaltyScore * customer.Address.Density;
            return 0d;
        }

        public static double ComputeWeight(this Route route)
        {
            if (ReportIfNull((Element2)route, StringTable.GetString1(), StringTable.WeightName())) return 0d;
            if (!ReportIfNull(route.Origin, StringTable.GetString1(), StringTable.WeightName())) return ComputeFlowArea(route) * route.Origin.Density;
            return 0d;
        }

        public static double ComputeWeight(this InstrumentDetail detail)
        {
            if (ReportIfNull((Element2)detail, StringTable.GetString1(), StringTable.WeightName())) return 0d;
            if (!ReportIfNull(detail.Maturity, StringTable.GetString1(), StringTable.WeightName())) return ComputeFlowArea(detail) * detail.Maturity.Density;
            return 0d;
        }

        public static double ComputeWeight(this App.Instruments2.Group group)
        {
            if (ReportIfNull((Element2)group, StringTable.GetString1(), StringTable.WeightName())) return 0d;
            double total = 0d;
            bool missing = false;
            // Segments with a null Start are skipped and one warning is logged after the loop, not
            // one per segment. Example: offsets 2 and 3 with densities 1.5 and null give 3.0 and a
            // single warning.
            foreach (Segment segment in group.Segments)
            {
                if (segment.Start == null)
                    missing = true;
                else
                    total += segment.Offset * segment.Start.Density;
            }
            if (missing) Logger.LogWarning(StringTable.MissingSegmentWarning());
            return total;
        }

        public static double ComputeWeight(this Instrument instrument)
        {
            if (ReportIfNull((Element2)instrument, StringTable.GetString1(), StringTable.WeightName())) return 0d;
            // The flow area splits into an accrued part, weighted by EndDate density, and the
            // rest, weighted by StartDate density. Example: area 10, Accrued 0.2, Notional 5 give
            // accrued 1 and remaining 9. Start density 2 and end density 3 then give 9×2 + 1×3 =
            // 21. A missing date zeroes only its own part. BuildLegSchedule(Instrument) uses the
            // same split.
            double accrued = instrument.Accrued * instrument.Notional;
            double remaining = ComputeFlowArea(instrument) - accrued;
            double endPart = ReportIfNull(instrument.EndDate, StringTable.GetString1(), StringTable.WeightName()) ? 0d : accrued * instrument.EndDate.Density;
            return (ReportIfNull(instrument.StartDate, StringTable.GetString1(), StringTable.WeightName()) ? 0d : remaining * instrument.StartDate.Density) + endPart;
        }

        public static double ComputeWeight(this Shipment shipment)
        {
            if (ReportIfNull((Element2)shipment, StringTable.GetString1(), StringTable.WeightName())) return 0d;
            if (!ReportIfNull(shipment.Origin, StringTable.GetString1(), StringTable.WeightName())) return shipment.Volume * shipment.Insurance * shipment.Origin.Density;
            return 0d;
        }

        /// <summary>
        /// A tier always weighs 0, without any null check.
        /// </summary>
        public static double ComputeWeight(this Tier tier) => 0d;

        public static double ComputeWeight(this Order order)
        {
            // Unlike the overloads above, invalid input here gives NaN, which carries through any
            // sum that includes it.
            if (ReportIfNull((Element2)order, StringTable.GetString1(), StringTable.WeightName()) || ReportIfNull(order.PlacedBy, StringTable.GetString1(), StringTable.WeightName())) return double.NaN;
            // LineTotal must be positive and no larger than GrandTotal, which keeps the ratio
            // below in (0, 1] and rules out division by zero.
            if (order.LineTotal <= 0d || order.GrandTotal < order.LineTotal)
            {
                Logger.LogError(StringTable.InvalidOrderError());
                return double.NaN;
            }
            double share = order.Tax * (order.LineTotal / order.GrandTotal);
            // BillTo and ShipTo fall back to PlacedBy. Example: LineTotal 50, GrandTotal 200 and
            // Tax 8 give share 2. Quantity 4 and UnitPrice 3 with PlacedBy density 1, a null
            // BillTo and ShipTo density 5 then give 4 + 3 + 10 = 17.
            return order.Quantity * order.PlacedBy.Density + order.UnitPrice * (order.BillTo ?? order.PlacedBy).Density + share * (order.ShipTo ?? order.PlacedBy).Density;
        }

        public static double ComputeWeight(this Invoice invoice)
        {
            if (ReportIfNull((Element2)invoice, StringTable.GetString1(), StringTable.WeightName()) || ReportIfNull(invoice.Billing, StringTable.GetString1(), StringTable.WeightName())) return double.NaN;
            // Tax must be positive and no larger than Total, so the Discount share is scaled by a
            // ratio in (0, 1]. Shipping falls back to Billing.
            if (invoice.Tax <= 0d || invoice.Total < invoice.Tax)
            {
                Logger.LogError(StringTable.InvalidInvoiceError());
                return double.NaN;
            }
            double share = invoice.Discount * (invoice.Tax / invoice.Total);
            return invoice.Subtotal * invoice.Billing.Density + share * (invoice.Shipping ?? invoice.Billing).Density;
        }

        public static double ComputeWeight(this Product product)
        {
            if (ReportIfNull((Element2)product, StringTable.GetString1(), StringTable.WeightName()) || ReportIfNull(product.Origin, StringTable.GetString1(), StringTable.WeightName())) return double.NaN;
            // Height must be positive and Weight at least twice Height, so the ratio
            // 2·Height/Weight is in (0, 1]. Example: Height 1, Weight 4 and Depth 6 give share 3,
            // which is weighted by Anchor's density, or by Origin's when Anchor is null.
            if (product.Height <= 0d || product.Weight < product.Height * 2d)
            {
                Logger.LogError(StringTable.InvalidProductError());
                return double.NaN;
            }
            double share = product.Depth * (product.Height * 2d / product.Weight);
            return product.Width * product.Origin.Density + share * (product.Anchor ?? product.Origin).Density;
        }

        public static double GetWeight(this Element2 element)
        {
            // The dynamic argument makes the runtime binder choose the ComputeWeight overload for
            // the element's actual type. A type with no matching overload throws at run time.
            return ReportIfNull(element, StringTable.GetString1(), "GetWeight") ? 0 : ComputeWeight((dynamic)element);
        }

        public static double ComputeCost(this InstrumentTerms terms)
        {
            if (!ReportIfNull((Placement)terms, StringTable.GetString1(), StringTable.CostName()))
            {
                // Cost is Rate times Calendar density; a null terms or Calendar gives 0.
                if (!ReportIfNull(terms.Calendar, StringTable.GetString1(), StringTable.CostName())) return terms.Rate * terms.Calendar.Density;
                return 0d;
            }
            return 0d;
        }

        public static double ComputeCost(this PricedInstrument instrument)
        {
            // Details is bound by its declared type at compile time. The cast on Schedule binds
            // the private Placement overload, so the Step-based PaymentSchedule formula is not
            // used for it.
            if (!ReportIfNull((Placement)instrument, StringTable.GetString1(), StringTable.CostName())) return ComputeCost(instrument.Details) + ComputeCost((Placement)instrument.Schedule);
            return 0d;
        }

        public static double ComputeCost(this PaymentSchedule schedule)
        {
            // Cost is Step times ValueDate density.
            if (!ReportIfNull((Placement)schedule, StringTable.GetString1(), StringTable.CostName())) return schedule.Step * schedule.ValueDate.Density;
            return 0d;
        }

        public static double GetCost(this Placement placement)
        {
            // Binding happens at run time from inside this class, so the private Placement
            // overload is reachable and serves any placement without a more specific overload.
            return ReportIfNull(placement, StringTable.GetString1(), "GetCost") ? 0 : ComputeCost((dynamic)placement);
        }

        private static double ComputeCost(this Placement placement)
        {
            // The result is xd5d78d1d8b79e12f of the placement times Material density.
            if (!ReportIfNull(placement, StringTable.GetString1(), StringTable.CostName())) return xd5d78d1d8b79e12f(placement) * placement.Material.Density;
            return 0d;
        }

        public static HoldingSet BuildLegSchedule(this Asset asset)
        {
            if (ReportIfNull(asset, StringTable.GetString1(), StringTable.ResolveName())) return null;
            // Both the placement and its material must be present, otherwise an error is logged
            // and null returned.
            if (asset.Placement == null || asset.Placement.Material == null)
            {
                Logger.LogError(StringTable.MissingPlacementError());
                return null;
            }
            Payment payment = Cloner.GetAttached<Payment>(asset, null);
            // Without an attached Payment the placement is resolved by type. With one, the
            // material is resolved against that payment.
            if (payment == null) return DispatchResolve(asset.Placement);
            return ResolveByNode(asset.Placement.Material, payment);
        }

        public static HoldingSet BuildLegSchedule(this ContractPosition position)
        {
            if (ReportIfInvalid(position, StringTable.GetString1(), StringTable.ResolveName()) || ReportIfNull(position.Element, StringTable.GetString1(), StringTable.ResolveName())) return null;
            // An attached ElementCollection only triggers a warning; resolution continues and any
            // attached payment, possibly null, is passed on.
            if (Cloner.GetAttached<ElementCollection>(position, null) != null) Logger.LogWarning(StringTable.UnexpectedCollectionWarning());
            Payment payment = Cloner.GetAttached<Payment>(position, null);
            return DispatchResolveWithContext(position.Element, payment);
        }

        public static HoldingSet BuildLegSchedule(this InstrumentTerms terms)
        {
            if (ReportIfNull((Placement)terms, StringTable.GetString1(), StringTable.ResolveName())) return null;
            // Rate is the starting budget, and each ScaleNode's scaled area is subtracted from it.
            double remaining = terms.Rate;
            var weights = new List<double>();
            var holdings = new List<Holding>();
            if (terms?.Model?.Nodes != null)
            {
                foreach (var node in terms.Model.Nodes.OfType<ScaleNode>())
                {
                    double area = ComputeArea(node);
                    // The factor is capped at 1 but not floored, so a Margin at or above Zoom
                    // gives a zero or negative weight. Example: Zoom 1.5 and Margin 1 give 0.5, so
                    // an area of 4 becomes 2.
                    double factor = Math.Min(node.Zoom - node.Margin, 1d);
                    area *= factor;
                    remaining -= area;
                    weights.Add(area);
                    Holding holding;
                    if (node.Region != null)
                        holding = GeometryFactory.CreatePdFromElement((Candidate)node.Region);
                    else holding = new Holding();
                    holdings.Add(holding);
                }
            }
            // With no ScaleNodes, the calendar's own set is returned unweighted.
            if (holdings.Count == 0) return (HoldingSet)GeometryFactory.CreatePdFromElement((Candidate)terms.Calendar);
            // The calendar goes to index 0 with the leftover weight, and both inserts keep weights
            // aligned with holdings. Example: Rate 10 and one node of weight 2 give weights [8,
            // 2].
            weights.Insert(0, remaining);
            holdings.Insert(0, GeometryFactory.CreatePdFromElement((Candidate)terms.Calendar));
            return Aggregator.CombineWeighted(holdings.Select(DelegateCache.ToPointItem ?? (DelegateCache.ToPointItem = DelegateCache.Instance.AsPoint)), weights, (QueryOptions)null);
        }

        public static HoldingSet BuildLegSchedule(this App.Instruments2.Group group, Payment payment = null)
        {
            // All returns true on an empty sequence, so a group with no segments returns null here
            // without logging anything.
            if (ReportIfNull((Element2)group, StringTable.GetString1(), StringTable.ResolveName()) || group.Segments.All(DelegateCache.HasStartTag ?? (DelegateCache.HasStartTag = DelegateCache.Instance.HasLoadCode))) return null;
            // When every segment matches the IsEmpty predicate, an error is logged and null
            // returned.
            if (group.Segments.All(DelegateCache.HasEndTag ?? (DelegateCache.HasEndTag = DelegateCache.Instance.IsEmpty)))
            {
                Logger.LogError(StringTable.EmptySegmentsError());
                return null;
            }
            // The payment is not used for groups; passing one only triggers a warning.
            if (payment != null) Logger.LogWarning(StringTable.IgnoredContextWarning());
            if (group.Segments.Any(DelegateCache.HasMidTag ?? (DelegateCache.HasMidTag = DelegateCache.Instance.IsMissing))) Logger.LogWarning(StringTable.MissingSegmentDataWarning());
            IEnumerable<Segment> present = group.Segments.Where(DelegateCache.HasEdgeTag ?? (DelegateCache.HasEdgeTag = DelegateCache.Instance.HasBase));
            // Only segments matching HasBase contribute. Each one supplies its base point as the
            // holding and its width as the weight, in the same order.
            return WeightedConversions.CombineHoldings(present.Select(DelegateCache.GetPointFromBase ?? (DelegateCache.GetPointFromBase = DelegateCache.Instance.GetBasePoint)), present.Select(DelegateCache.GetWidthValue ?? (DelegateCache.GetWidthValue = DelegateCache.Instance.GetWidth)));
        }

        public static HoldingSet BuildLegSchedule(this Shipment shipment, Payment payment = null)
        {
            if (ReportIfNull((Element2)shipment, StringTable.GetString1(), StringTable.ResolveName()) || ReportIfNull(shipment.Origin, StringTable.GetString1(), StringTable.ResolveName())) return null;
            if (payment != null) Logger.LogWarning(StringTable.ShipmentContextWarning());
            // As with groups, a payment is ignored with a warning; the result is the origin's set.
            return (HoldingSet)GeometryFactory.CreatePdFromElement((Candidate)shipment.Origin);
        }

        public static HoldingSet BuildLegSchedule(this InstrumentSummary summary, Payment payment = null)
        {
            if (ReportIfNull((Element2)summary, StringTable.GetString1(), StringTable.ResolveName()) || ReportIfNull(summary.Leg, StringTable.GetString1(), StringTable.ResolveName()) || ReportIfNull(summary.Date, StringTable.GetString1(), StringTable.ResolveName())) return null;
            // The leg is weighted by x89fce4b51ab15071 of the leg, and the date by Rate.
            double legWeight = x89fce4b51ab15071(summary.Leg);
            double rate = summary.Rate;
            HoldingSet legSet = DispatchResolveWithContext(summary.Leg, payment);
            HoldingSet dateSet;
            // The date is resolved against the payment when one is given, otherwise from the date
            // element alone.
            if (payment == null) dateSet = (HoldingSet)GeometryFactory.CreatePdFromElement((Candidate)summary.Date); else dateSet = ResolveByNode(summary.Date, payment);
            return Aggregator.CombineWeighted(new List<HoldingSet>() { legSet, dateSet }, new List<double>() { legWeight, rate }, (QueryOptions)null);
        }

        public static HoldingSet BuildLegSchedule(this Instrument instrument, Payment payment = null)
        {
            if (ReportIfNull((Element2)instrument, StringTable.GetString1(), StringTable.ResolveName()) || ReportIfNull(instrument.StartDate, StringTable.GetString1(), StringTable.ResolveName()) || ReportIfNull(instrument.EndDate, StringTable.GetString1(), StringTable.ResolveName())) return null;
            double accrued = instrument.Accrued * instrument.Notional;
            double remaining = ComputeFlowArea(instrument) - accrued;
            // A payment without a Discount takes the two-way path below, the same as having no
            // payment.
            if (payment != null && payment.Discount != null)
            {
                HoldingSet startSet = ResolveByNode(instrument.StartDate, payment);
                // Index 1 of the resolved start weights sets the share of remaining moved to the
                // discount. When the start does not blend with the discount, its set holds a
                // single weight and the discount share is zero.
                double discounted = remaining * startSet.Weights.ElementAtOrDefault(1);
                remaining -= discounted;
                // Weights stay [remaining, accrued, discounted] and still sum to the flow area.
                // Example: remaining 9 with start weights [0.7, 0.3] gives discounted 2.7, and
                // with accrued 1 the weights are [6.3, 1, 2.7].
                return WeightedConversions.CombineHoldings(new List<Holding>() { GeometryFactory.CreatePdFromElement((Candidate)instrument.StartDate), GeometryFactory.CreatePdFromElement((Candidate)instrument.EndDate), GeometryFactory.CreatePdFromElement((Candidate)payment.Discount) }, new List<double>() { remaining, accrued, discounted });
            }
            return WeightedConversions.CombineHoldings(new List<Holding>() { GeometryFactory.CreatePdFromElement((Candidate)instrument.StartDate), GeometryFactory.CreatePdFromElement((Candidate)instrument.EndDate) }, new List<double>() { remaining, accrued });
        }
    }
}

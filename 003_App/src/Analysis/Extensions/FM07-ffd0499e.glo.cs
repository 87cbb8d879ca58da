/*
 * Extension methods that turn orders, invoices, products, segments, frames, pins and containers
 * into a HoldingSet, plus helpers that classify shapes, read scale factors and compute surface
 * normals. Each entry point guards its inputs with ReportIfNull and returns null, or
 * ShapeKind.Unknown, when that reports a missing value. Per-shape sets come from ComputeRatio,
 * which blends a shape with a payment's discount shape, and composite inputs merge those sets with
 * Aggregator.CombineWeighted using weights taken from the input's own numeric fields.
 * Type-dispatch methods such as DispatchResolveWithContext, ClassifyDynamic and MeasureDynamic
 * pick the specific handler from the runtime type and fall back to a generic path.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Contouring.Text;
using Geometry;

namespace Analysis.Extensions
{
    public static partial class SectionProperties2
    {
        /// <summary>
        /// Combines up to three shapes (PlacedBy, BillTo, ShipTo) into one weighted HoldingSet,
        /// with each shape blended with the optional payment first.
        /// </summary>
        public static App.Portfolio.HoldingSet ResolveCompound(this App.Instruments2.Order order, Finance.Core.Payment payment = null)
        {
            // PlacedBy is required because it is both the sole source and the substitute for
            // missing BillTo or ShipTo.
            if (((App.Instruments2.Element2)order).ReportIfNull(StringTable.GetString1(), StringTable.CallerContext())||order.PlacedBy.ReportIfNull(StringTable.GetString1(), StringTable.CallerContext())) return null;

            // With neither optional shape present, no weighting is needed and the PlacedBy result
            // is returned as is.
            if (order.ShipTo==null&&order.BillTo==null) return order.PlacedBy.ComputeRatio(payment);

            App.Parameters.BaseShape placedBy = order.PlacedBy;
            // A missing BillTo or ShipTo is replaced by PlacedBy, so the list still has three
            // entries and stays aligned with the three weights.
            App.Parameters.BaseShape billTo = order.BillTo ?? order.PlacedBy;
            App.Parameters.BaseShape shipTo = order.ShipTo ?? order.PlacedBy;


            // Scales the tax by the share of line total in grand total; for example, Tax 10,
            // LineTotal 50 and GrandTotal 200 give 10 × 0.25 = 2.5.
            double taxWeight = order.Tax * (order.LineTotal / order.GrandTotal);

            // Holding sets and weights are paired by position: PlacedBy with Quantity, BillTo with
            // UnitPrice and ShipTo with taxWeight.
            return Aggregation.Aggregator.CombineWeighted(
            new List<App.Portfolio.HoldingSet> {
                placedBy.ComputeRatio(payment),
                billTo.ComputeRatio(payment),
                shipTo.ComputeRatio(payment)
                 },
            new List<double> {
                    order.Quantity,
                    order.UnitPrice,
                    taxWeight
                 }, null);

        }

        /// <summary>
        /// Blends the Billing shape with the optional Shipping shape into a weighted HoldingSet,
        /// each first passed through ComputeRatio with the same payment.
        /// </summary>
        public static App.Portfolio.HoldingSet ResolvePair(this App.Instruments2.Invoice invoice, Finance.Core.Payment payment = null)
        {
            if (((App.Instruments2.Element2)invoice).ReportIfNull(StringTable.GetString1(), StringTable.CallerContext()) || invoice.Billing.ReportIfNull(StringTable.GetString1(), StringTable.CallerContext())) return null;

            // When Shipping is absent, the Billing result alone is returned and no weights are
            // computed.
            if (invoice.Shipping==null) return invoice.Billing.ComputeRatio(payment);

            App.Parameters.BaseShape billing = invoice.Billing;
            App.Parameters.BaseShape shipping = invoice.Shipping ?? invoice.Billing;

            // For example, Discount 4, Tax 5 and Total 20 give a weight of 4 × 0.25 = 1.0, paired
            // with the shipping set while Subtotal weights the billing set.
            double shippingWeight = invoice.Discount * (invoice.Tax / invoice.Total);

            return Aggregation.Aggregator.CombineWeighted(
            new List<App.Portfolio.HoldingSet> {
                billing.ComputeRatio(payment),
                shipping.ComputeRatio(payment)
                 },
            new List<double> {
                    invoice.Subtotal,
                    shippingWeight
                 }, null);
        }

        /// <summary>
        /// Combines Origin and an optional Anchor shape, deciding per shape whether the payment is
        /// applied based on which of the two are ValueSetB.
        /// </summary>
        public static App.Portfolio.HoldingSet ResolveWithAngle(this App.Instruments2.Product product, Finance.Core.Payment payment = null)
        {
            if (((App.Instruments2.Element2)product).ReportIfNull(StringTable.GetString1(), StringTable.CallerContext()) || product.Origin.ReportIfNull(StringTable.GetString1(), StringTable.CallerContext())) return null;
            App.Parameters.BaseShape origin = product.Origin;
            App.Parameters.BaseShape anchor = product.Anchor ?? product.Origin;


            bool originTakesPayment = false;
            bool anchorTakesPayment = false;

            // The flags stay false without a payment, which makes no difference because both
            // shapes would get a null payment anyway.
            if (payment != null)
            {
                bool anchorIsSetB = anchor is App.Parameters.ValueSetB;
                bool originIsSetB = origin is App.Parameters.ValueSetB;

                // Both ValueSetB shapes take the payment; when only the anchor is ValueSetB, only
                // the anchor takes it; when only the origin is ValueSetB, only the anchor takes
                // it; when neither is, both do. The last three cases each log a notice.
                if (anchorIsSetB && originIsSetB)
                {
                    originTakesPayment = true;
                    anchorTakesPayment = true;
                }
                else if (anchorIsSetB)
                {
                    anchorTakesPayment = true;
                    Diagnostics.Logger.LogInfo(StringTable.AnchorOnlyNotice());
                }
                else if (originIsSetB)
                {
                    anchorTakesPayment = true;
                    Diagnostics.Logger.LogInfo(StringTable.OriginOnlyNotice());
                }
                else
                {
                    originTakesPayment = true;
                    anchorTakesPayment = true;
                    Diagnostics.Logger.LogInfo(StringTable.NeitherNotice());
                }
            }

            // Without an Anchor, the Origin result is returned with the full payment, and the
            // flags computed above are not consulted.
            if (product.Anchor==null) return product.Origin.ComputeRatio(payment);

            // Because of 2d the ratio is computed in floating point; for example, Depth 3, Height
            // 4 and Weight 8 give 3 × (8 / 8) = 3, paired with the anchor set while Width weights
            // the origin set.
            double anchorWeight = product.Depth * (product.Height * 2d / product.Weight);

            return Aggregation.Aggregator.CombineWeighted(
            new List<App.Portfolio.HoldingSet> {
                origin.ComputeRatio(originTakesPayment ? payment : null),
                anchor.ComputeRatio(anchorTakesPayment ? payment : null)
                 },
            new List<double> {
                    product.Width,
                    anchorWeight
                 }, null);
        }

        /// <summary>
        /// Resolves a segment through its Timing, which must be non-null and have a Source, since
        /// the final result is built from that Source.
        /// </summary>
        public static App.Portfolio.HoldingSet ResolveSingle(this Models.Segment segment)
        {
            if (segment.ReportIfNull(StringTable.CallerContext(), StringTable.GetString1())) return null;
            if (segment.Timing.ReportIfNull(StringTable.GetString1(), StringTable.CallerContext())||segment.Timing.Source.ReportIfNull(StringTable.GetString1(), StringTable.CallerContext())) return null;
            // The cast throws InvalidCastException if Timing is not a Placement.
            return ((App.Schedules.Placement)segment.Timing).DispatchResolve();
        }

        /// <summary>
        /// Prepares the header's leg schedule, resolves every segment, and then aggregates the
        /// header together with all segments as data sources.
        /// </summary>
        public static App.Portfolio.HoldingSet ResolveGroup(this Models.Frame frame)
        {
            if (frame.ReportIfNull(StringTable.CallerContext(), StringTable.GetString1())) return null;
            BuildLegSchedule((Models.ContractPosition)frame.Header);
            // ToList forces the lazy Select so that ResolveSingle actually runs on every segment.
            frame.Segments.Select(segment => segment.ResolveSingle()).ToList();

            // The header comes first, followed by segments in their existing order.
            List<Primitives.DataSource> sources = new List<Primitives.DataSource>() { frame.Header};
            sources.AddRange(frame.Segments);

            return Aggregation.Aggregator.CombineWeighted(sources, null);

        }

        /// <summary>
        /// Reads any Payment attached to the pin through Cloner.GetData and resolves the pin's
        /// Bounds with it, so a pin without attached payment resolves Bounds unblended.
        /// </summary>
        public static App.Portfolio.HoldingSet ResolveWithContext(this Models.Pin pin)
        {
            if (pin.ReportIfNull(StringTable.CallerContext(), StringTable.GetString1()) ||pin.Bounds.ReportIfNull(StringTable.GetString1(), StringTable.CallerContext())) return null;
            Finance.Core.Payment payment= Diagnostics2.Cloner.GetData<Finance.Core.Payment>(pin, null);
            return pin.Bounds.ResolveByNode(payment);
        }

        /// <summary>
        /// Aggregates a container's Panel and Connector, using a Payment attached to the container
        /// only when neither part carries its own.
        /// </summary>
        public static App.Portfolio.HoldingSet ResolveJoint(this Models.Container container)
        {
            if (container.ReportIfNull(StringTable.CallerContext(), StringTable.GetString1())|| container.Panel.ReportIfNull(StringTable.CallerContext(), StringTable.GetString1())|| container.Connector.ReportIfNull(StringTable.CallerContext(), StringTable.GetString1())) return null;

            List<Primitives.DataSource> parts = new List<Primitives.DataSource>() { container.Panel, container.Connector };

            // If a part carries a payment and the container does as well, the parts are aggregated
            // unchanged, the container's payment is ignored, and a conflict warning is logged.
            if (Diagnostics2.Cloner.GetData<Finance.Core.Payment>(container.Panel, null) != null|| Diagnostics2.Cloner.GetData<Finance.Core.Payment>(container.Connector, null) != null)
                if (Diagnostics2.Cloner.GetData<Finance.Core.Payment>(container, null) != null) { 
                    Diagnostics.Logger.LogWarning(StringTable.ConflictingDataWarning());

                    return Aggregation.Aggregator.CombineWeighted(parts, null);
                }    
                    
            
            // If a part carries its own payment and the container has none, the parts are
            // aggregated unchanged without a warning.
            if(Diagnostics2.Cloner.GetData<Finance.Core.Payment>(container.Panel, null) != null|| Diagnostics2.Cloner.GetData<Finance.Core.Payment>(container.Connector, null) != null) return Aggregation.Aggregator.CombineWeighted(parts, null);

            // In this branch only the container has a payment, so each part is wrapped by
            // ElementFactory.Create together with that payment before aggregation.
            if (Diagnostics2.Cloner.GetData<Finance.Core.Payment>(container, null) != null) {
                Finance.Core.Payment payment =Diagnostics2.Cloner.GetData<Finance.Core.Payment>(container, null);

                return Aggregation.Aggregator.CombineWeighted(new List<Primitives.DataSource>() {
                Diagnostics2.ElementFactory.Create(container.Panel,payment,false),
                Diagnostics2.ElementFactory.Create(container.Connector,payment,false),
                }, null);
            
            }

            
            return Aggregation.Aggregator.CombineWeighted(parts, null);
        }

        /// <summary>
        /// Public entry for placements that only adds a null check with a named context before
        /// delegating to ResolveFallback.
        /// </summary>
        public static App.Portfolio.HoldingSet DispatchResolve(this App.Schedules.Placement placement)
        {
            if (placement.ReportIfNull(StringTable.GetString1(), nameof(DispatchResolve))) return null;
            return placement.ResolveFallback();
        }

        /// <summary>
        /// Routes an element to the resolver for its runtime type, trying Order, Invoice and
        /// Product in that order, and sends any other element through ResolveByNode.
        /// </summary>
        public static App.Portfolio.HoldingSet DispatchResolveWithContext(this App.Instruments2.Element2 element, Finance.Core.Payment payment = null)
        {
            if (element.ReportIfNull(StringTable.GetString1(), nameof(DispatchResolveWithContext))) return null;

            if (element is App.Instruments2.Order order) return order.ResolveCompound(payment);
            if (element is App.Instruments2.Invoice invoice) return invoice.ResolvePair(payment);
            if (element is App.Instruments2.Product product) return product.ResolveWithAngle(payment);

            return element.ResolveByNode(payment);
        }

        /// <summary>
        /// Builds the HoldingSet directly from the placement's Source cast to Candidate, with no
        /// payment blending.
        /// </summary>
        private static App.Portfolio.HoldingSet ResolveFallback(this App.Schedules.Placement placement)
        {
            if (!placement.ReportIfNull(StringTable.GetString1(), StringTable.CallerContext()))
                return (App.Portfolio.HoldingSet)GeometryExtensions.GeometryFactory.CreatePdFromElement((App.Portfolio.Candidate)placement.Source);
            return null;
        }

        /// <summary>
        /// Resolves an element through its Profile shape, so a missing Profile yields null.
        /// </summary>
        private static App.Portfolio.HoldingSet ResolveByNode(this App.Instruments2.Element2 element, Finance.Core.Payment payment = null)
        {
            if (element.ReportIfNull(StringTable.GetString1(), StringTable.CallerContext()) || element.Profile.ReportIfNull(StringTable.GetString1(), StringTable.CallerContext())) return null;


            // Without a payment, the Profile is converted directly instead of going through
            // ComputeRatio.
            if (payment == null) return (App.Portfolio.HoldingSet)GeometryExtensions.GeometryFactory.CreatePdFromElement((App.Portfolio.Candidate)element.Profile);

            return element.Profile.ComputeRatio(payment);
        }

        /// <summary>
        /// Blends the shape with the payment's Discount shape using ratio = Amount /
        /// Discount.Length as the discount weight and 1 − ratio as the shape weight.
        /// </summary>
        private static App.Portfolio.HoldingSet ComputeRatio(this App.Parameters.BaseShape shape,Finance.Core.Payment payment)
        {
            // A null payment, a null Discount, a zero Length or a zero Amount returns the shape
            // alone; the Length check also prevents a division by zero below.
            if (payment?.Discount == null||payment.Discount.Length==0||payment.Amount==0) { return (App.Portfolio.HoldingSet)GeometryExtensions.GeometryFactory.CreatePdFromElement((App.Portfolio.Candidate)shape); }


            if (payment.Discount.Length < 0) 
                            Diagnostics.Logger.LogWarning(StringTable.NegativeLengthWarning());
            if (payment.Amount < 0) Diagnostics.Logger.LogWarning(StringTable.NegativeAmountWarning());

            // Negative or out-of-range values only log warnings and are not clamped; for example,
            // Amount 2 and Length 8 give weights 0.75 and 0.25, while Amount 10 and Length 4 give
            // 2.5 and a shape weight of −1.5.
            double ratio = payment.Amount / payment.Discount.Length;
            if (ratio > 1) Diagnostics.Logger.LogWarning(StringTable.RatioAboveOneWarning());
            // The two weights always sum to 1.
            double shapeWeight = 1 - ratio;
            return new App.Portfolio.HoldingSet(new List<App.Portfolio.Holding>() {
                GeometryExtensions.GeometryFactory.CreatePdFromElement((App.Portfolio.Candidate)shape),
                GeometryExtensions.GeometryFactory.CreatePdFromElement((App.Portfolio.Candidate)payment.Discount) 
        },
            new List<double>() { shapeWeight, ratio });
        }

        /// <summary>
        /// Maps ValueSetE to ShapeKind.SetE, or to Unknown when the shape is reported null; the
        /// ClassifyKind methods below follow the same pattern for their own types.
        /// </summary>
        public static App.Parameters.ShapeKind ClassifyKindN(this App.Parameters.ValueSetE shape)
        {

            App.Parameters.ShapeKind kind = ((App.Parameters.BaseShape)shape).ReportIfNull(StringTable.GetString1(), StringTable.KindContext()) ? App.Parameters.ShapeKind.Unknown : App.Parameters.ShapeKind.SetE;
            return kind;
        }

        public static App.Parameters.ShapeKind ClassifyKindL(this App.Parameters.ValueSetB shape)
        {

            App.Parameters.ShapeKind kind = ((App.Parameters.BaseShape)shape).ReportIfNull(StringTable.GetString1(), StringTable.KindContext()) ? App.Parameters.ShapeKind.Unknown : App.Parameters.ShapeKind.SetB;
            return kind;
        }

        public static App.Parameters.ShapeKind ClassifyKindS(this App.Parameters.ValueSetF shape)
        {

            // Unlike its siblings, this one calls a ReportIfNull overload that takes a leading
            // false argument and passes its two context strings in the reverse order.
            App.Parameters.ShapeKind kind = shape.ReportIfNull(false, StringTable.KindContext(), StringTable.GetString1()) ? App.Parameters.ShapeKind.Unknown : App.Parameters.ShapeKind.SetF;
            return kind;
        }

        public static App.Parameters.ShapeKind ClassifyKindK(this App.Parameters.ValueSetA shape)
        {

            App.Parameters.ShapeKind kind = ((App.Parameters.BaseShape)shape).ReportIfNull(StringTable.GetString1(), StringTable.KindContext()) ? App.Parameters.ShapeKind.Unknown : App.Parameters.ShapeKind.SetA;
            return kind;
        }

        public static App.Parameters.ShapeKind ClassifyKindl(this App.Parameters.ValueSetC shape)
        {

            // Both outcomes are Unknown, so ValueSetC never maps to a specific kind; ClassifyKindM
            // treats ValueSetD the same way.
            App.Parameters.ShapeKind kind = ((App.Parameters.BaseShape)shape).ReportIfNull(StringTable.GetString1(), StringTable.KindContext()) ? App.Parameters.ShapeKind.Unknown : App.Parameters.ShapeKind.Unknown;
            return kind;
        }

        public static App.Parameters.ShapeKind ClassifyKindM(this App.Parameters.ValueSetD shape)
        {

            App.Parameters.ShapeKind kind = ((App.Parameters.BaseShape)shape).ReportIfNull(StringTable.GetString1(), StringTable.KindContext()) ? App.Parameters.ShapeKind.Unknown : App.Parameters.ShapeKind.Unknown;
            return kind;
        }

        /// <summary>
        /// Picks the type-specific classifier from the runtime type and returns Unknown for null
        /// shapes or any type not listed.
        /// </summary>
        public static App.Parameters.ShapeKind ClassifyDynamic(this App.Parameters.BaseShape shape)
        {
            if (shape.ReportIfNull(StringTable.GetString1(), nameof(ClassifyDynamic)))
                return App.Parameters.ShapeKind.Unknown;

            // Type tests run in this order, and the first match returns.
            if (shape is App.Parameters.ValueSetE valueSetE) return valueSetE.ClassifyKindN();
            if (shape is App.Parameters.ValueSetB valueSetB) return valueSetB.ClassifyKindL();
            if (shape is App.Parameters.ValueSetF valueSetF) return valueSetF.ClassifyKindS();
            if (shape is App.Parameters.ValueSetA valueSetA) return valueSetA.ClassifyKindK();
            if (shape is App.Parameters.ValueSetC valueSetC) return valueSetC.ClassifyKindl();
            if (shape is App.Parameters.ValueSetD valueSetD) return valueSetD.ClassifyKindM();

            App.Parameters.ShapeKind kind = shape.ClassifyDefault();
            return kind;
        }

        private static App.Parameters.ShapeKind ClassifyDefault(this App.Parameters.BaseShape shape)
        {
            return App.Parameters.ShapeKind.Unknown;
        }

        /// <summary>
        /// Returns the element's attached ScaleFactors2 as a fixed array of ten values, or null
        /// when the element is null or has no such data attached.
        /// </summary>
        public static double[] GetNodeValues(this App.Instruments2.Element2 element)
        {
            if (element.ReportIfNull(StringTable.GetString1(), StringTable.SeriesContext())) return null; ;
            Finance.Core.ScaleFactors2 factors = Diagnostics2.Cloner.GetData<Finance.Core.ScaleFactors2>(element, null);

            if(factors==null)
            return null;
            // Consumers depend on this index order, which is not grouped by pairs: 0–1 are GainA
            // and GainB, 2–4 are the inverses of A, B and C, 5 is GainC, and 6–9 are D, D inverse,
            // E and E inverse.
            return new double[10]
            {  factors.GainA,
                factors.GainB,
                factors.GainAInverse,
                factors.GainBInverse,
                factors.GainCInverse,
                factors.GainC,
                factors.GainD,
                factors.GainDInverse,
                factors.GainE,
                factors.GainEInverse
            };
        }

        /// <summary>
        /// Returns the placement's attached ScaleFactors1 as six values, or null when nothing is
        /// attached.
        /// </summary>
        public static double[] GetNodeValuesAlt(this App.Schedules.Placement placement)
        {
            if (placement.ReportIfNull(StringTable.GetString1(), StringTable.SeriesContext())) return null; ;
            Finance.Core.ScaleFactors1 factors = Diagnostics2.Cloner.GetData<Finance.Core.ScaleFactors1>(placement, null);

            if (factors == null)
                return null;

            // Each axis value is followed by its mirror: X at 0–1, Y at 2–3 and Z at 4–5.
            return new double[6] { factors.ScaleX, factors.ScaleXMirror, factors.ScaleY, factors.ScaleYMirror, factors.ScaleZ, factors.ScaleZMirror };
        }

 

        /// <summary>
        /// Computes an offset point from the asset's member range and its Weight, and returns null
        /// when the asset is reported null.
        /// </summary>
        public static Geometry.Model.Vector MeasureAngle(this Models.Asset asset)
        {
            if(!asset.ReportIfNull(StringTable.GetString1(), StringTable.StringAt877()))
            return Geometry.GeometryExtensions3.ComputeOffsetPoint(GetMemberRange(asset), asset.Weight);
            return null;
        }
        #region 面

        /// <summary>
        /// 【核心方法09】向量外積
        /// </summary>
        /// 
        public static List<Geometry.Model.Vector> MeasureAllAngles(this Models.Group group)
        {
            // Produces one normal per sample in Samples order; a sample that fails validation
            // contributes a null entry instead of stopping the loop.
            if (!group.ReportIfNull(true, true, null, StringTable.GetString1(), StringTable.SamplesContext()))
                return group.Samples.Select(sample => sample.MeasureAngleAt(group)).ToList();
            return null;
        }

        /// <summary>
        /// 【核心方法09】向量外積
        /// </summary>
        public static Geometry.Model.Vector MeasureAngleAt(this Models.Sample sample, Models.Group group)
        {
            if (sample.ReportIfNull(group, StringTable.GetString1(), StringTable.StringAt877()))
            {
                return null;
            }

            // Only triangles (3 indices) and quadrilaterals (4 indices) are supported, and any
            // other count logs an error and returns null.
            if (sample.Indices.Count<3)
            {
                Diagnostics.Logger.LogError(StringTable.TooFewIndicesError());
                return null;
            }
            else if (sample.Indices.Count > 4)
            {
                Diagnostics.Logger.LogError(StringTable.TooManyIndicesError());
                return null;
            }

            // Indices refer to positions in group.Nodes, not to node Ids.
            Geometry.Model.Point2 a = group.Nodes[sample.Indices[0]].Point;
            Geometry.Model.Point2 b = group.Nodes[sample.Indices[1]].Point;
            Geometry.Model.Point2 c = group.Nodes[sample.Indices[2]].Point;
            Geometry.Model.Vector normal; 
            if (sample.Indices.Count == 3)
            {
                // Triangle normal from two consecutive edges; reversing the index order flips the
                // sign of the result, because the cross product is anticommutative.
                normal = Geometry.GeometryExtensions3.CrossProduct(b - a, c - b);
            }
            else
            {
                Geometry.Model.Point2 d = group.Nodes[sample.Indices[3]].Point;
                // For a quadrilateral, the cross products at corners a and c are summed, which
                // averages the normals of a non-planar quad before normalizing.
                normal = Geometry.GeometryExtensions3.CrossProduct(a - d, b - a) + Geometry.GeometryExtensions3.CrossProduct(c - b, d - c);        
            }

            // Normalizing to unit length makes the triangle and quad results comparable even
            // though the quad sums two products.
            return Geometry.CurveExtensions2.Normalize(normal);
        }
        #endregion
        #region 體

        /// <summary>
        /// Dispatches by runtime type, sending Section to NodeAccess.Measure and Asset to
        /// MeasureAngle, while any other position gets a warning and a null result.
        /// </summary>
        public static Geometry.Model.Vector MeasureDynamic(this Models.ContractPosition position)
        {
            if (position.ReportIfNull(StringTable.GetString1(), nameof(MeasureDynamic))) return null;

            if (position is Models.Section section) return section.MeasureRedirect();
            if (position is Models.Asset asset) return asset.MeasureAngle();

            return position.MeasureFallback();
        }

        private static Geometry.Model.Vector MeasureFallback(this Models.ContractPosition position)
        {
            // The runtime type name is appended to the warning so that the unsupported type can be
            // identified from the log.
            Diagnostics.Logger.LogWarning(StringTable.UnsupportedTypeWarning() + position.GetType().Name);
            return null;
        }

        private static Geometry.Model.Vector MeasureRedirect(this Models.Section section)
        {
            return Chains.NodeAccess.Measure(section);
        }
        #endregion

        /// <summary>
        /// Given one end node of an asset, returns the other end by comparing Ids with Parent and
        /// Root.
        /// </summary>
        public static Models.Node PickOpposite(this Models.Asset asset, Models.Node node)
        {
            if (asset.ReportIfNull(StringTable.GetString1(), StringTable.OppositeContext()) || node.ReportIfNull(StringTable.GetString1(), StringTable.OppositeContext())) return null;
            // Parent is checked first, so if Parent and Root share an Id, the Root is returned.
            if (asset.Parent.Id == node.Id)
                return asset.Root;
            else if (asset.Root.Id == node.Id)
                return asset.Parent;
            else
            {
                Diagnostics.Logger.LogError(StringTable.NotConnectedError());
                return null;
            }
        }


        /// <summary>
        /// Samples points along the connector's Offset and materializes them into a new list, or
        /// returns null when the connector is reported null.
        /// </summary>
        public static List<Primitives.Coordinate> CollectElements(this Models.Connector2 connector)
        {
            if (!connector.ReportIfNull(StringTable.OffsetContext(), StringTable.GetString1()))
                return Geometry.GeometryExtensions3.SamplePoints(connector.Offset).ToList();

            return null;
        }
    }
}

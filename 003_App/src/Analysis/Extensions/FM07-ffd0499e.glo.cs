using System;
using System.Linq;
using System.Collections.Generic;
using Contouring.Text;
using Geometry;

namespace Analysis.Extensions
{
    public static partial class SectionProperties2
    {
        public static App.Portfolio.HoldingSet ResolveCompound(this App.Instruments2.Order af, Finance.Core.Payment ag = null)
        {
            if (((App.Instruments2.Element2)af).ReportIfNull(StringTable.GetString1(), StringTable.CallerContext())||af.PlacedBy.ReportIfNull(StringTable.GetString1(), StringTable.CallerContext())) return null;

            // With neither ShipTo nor BillTo set, only PlacedBy is resolved and no weighted merge
            // happens.
            if (af.ShipTo==null&&af.BillTo==null) return af.PlacedBy.ComputeRatio(ag);

            App.Parameters.BaseShape ah = af.PlacedBy;
            // A missing BillTo or ShipTo falls back to PlacedBy, so PlacedBy can appear more than
            // once in the merge.
            App.Parameters.BaseShape ai = af.BillTo ?? af.PlacedBy;
            App.Parameters.BaseShape aj = af.ShipTo ?? af.PlacedBy;


            // Third weight is Tax scaled by LineTotal over GrandTotal, e.g. Tax 10, LineTotal 50,
            // GrandTotal 200 gives 2.5. A GrandTotal of zero gives infinity or NaN, not an
            // exception.
            double ak = af.Tax * (af.LineTotal / af.GrandTotal);

            // Holdings and weights pair by position: PlacedBy with Quantity, BillTo with
            // UnitPrice, ShipTo with the derived tax weight.
            return Aggregation.Aggregator.CombineWeighted(
            new List<App.Portfolio.HoldingSet> {
                ah.ComputeRatio(ag),
                ai.ComputeRatio(ag),
                aj.ComputeRatio(ag)
                 },
            new List<double> {
                    af.Quantity,
                    af.UnitPrice,
                    ak
                 }, null);

        }

        public static App.Portfolio.HoldingSet ResolvePair(this App.Instruments2.Invoice af, Finance.Core.Payment ag = null)
        {
            if (((App.Instruments2.Element2)af).ReportIfNull(StringTable.GetString1(), StringTable.CallerContext()) || af.Billing.ReportIfNull(StringTable.GetString1(), StringTable.CallerContext())) return null;

            if (af.Shipping==null) return af.Billing.ComputeRatio(ag);

            App.Parameters.BaseShape ah = af.Billing;
            App.Parameters.BaseShape ai = af.Shipping ?? af.Billing;

            // Second weight is Discount times Tax over Total, e.g. 4 * (6 / 120) = 0.2; a zero
            // Total gives infinity or NaN.
            double aj = af.Discount * (af.Tax / af.Total);

            // Billing is weighted by Subtotal and Shipping by the derived weight.
            return Aggregation.Aggregator.CombineWeighted(
            new List<App.Portfolio.HoldingSet> {
                ah.ComputeRatio(ag),
                ai.ComputeRatio(ag)
                 },
            new List<double> {
                    af.Subtotal,
                    aj
                 }, null);
        }

        public static App.Portfolio.HoldingSet ResolveWithAngle(this App.Instruments2.Product af, Finance.Core.Payment ag = null)
        {
            if (((App.Instruments2.Element2)af).ReportIfNull(StringTable.GetString1(), StringTable.CallerContext()) || af.Origin.ReportIfNull(StringTable.GetString1(), StringTable.CallerContext())) return null;
            App.Parameters.BaseShape ah = af.Origin;
            App.Parameters.BaseShape ai = af.Anchor ?? af.Origin;


            bool aj = false;
            bool ak = false;

            // These flags decide which side receives the payment. Without a payment both stay
            // false and both sides resolve plainly.
            if (ag != null)
            {
                bool al = ai is App.Parameters.ValueSetB;
                bool am = ah is App.Parameters.ValueSetB;

                // Anchor and Origin both ValueSetB: both sides take the payment. Only one is
                // ValueSetB: only the anchor side takes it, with a notice. Neither is ValueSetB:
                // both take it, with a notice.
                if (al && am)
                {
                    aj = true;
                    ak = true;
                }
                else if (al)
                {
                    ak = true;
                    Diagnostics.Logger.LogInfo(StringTable.AnchorOnlyNotice());
                }
                else if (am)
                {
                    ak = true;
                    Diagnostics.Logger.LogInfo(StringTable.OriginOnlyNotice());
                }
                else
                {
                    aj = true;
                    ak = true;
                    Diagnostics.Logger.LogInfo(StringTable.NeitherNotice());
                }
            }

            // The flags are computed before this check, so the notices are logged even when the
            // result comes from Origin alone.
            if (af.Anchor==null) return af.Origin.ComputeRatio(ag);

            // Anchor weight is Depth times twice Height over Weight, e.g. 3 * (2 * 5 / 10) = 3;
            // Origin is weighted by Width.
            double an = af.Depth * (af.Height * 2d / af.Weight);

            return Aggregation.Aggregator.CombineWeighted(
            new List<App.Portfolio.HoldingSet> {
                ah.ComputeRatio(aj ? ag : null),
                ai.ComputeRatio(ak ? ag : null)
                 },
            new List<double> {
                    af.Width,
                    an
                 }, null);
        }

        public static App.Portfolio.HoldingSet ResolveSingle(this Models.Segment af)
        {
            if (af.ReportIfNull(StringTable.CallerContext(), StringTable.GetString1())) return null;
            if (af.Timing.ReportIfNull(StringTable.GetString1(), StringTable.CallerContext())||af.Timing.Source.ReportIfNull(StringTable.GetString1(), StringTable.CallerContext())) return null;
            return ((App.Schedules.Placement)af.Timing).DispatchResolve();
        }

        public static App.Portfolio.HoldingSet ResolveGroup(this Models.Frame af)
        {
            if (af.ReportIfNull(StringTable.CallerContext(), StringTable.GetString1())) return null;
            BuildLegSchedule((Models.ContractPosition)af.Header);
            // Each segment is resolved for its effect only, and the list that is built is thrown
            // away. The merge below uses the segments as data sources.
            af.Segments.Select(aj => aj.ResolveSingle()).ToList();

            // The header is placed first, ahead of the segments, in the merge order.
            List<Primitives.DataSource> ak = new List<Primitives.DataSource>() { af.Header};
            ak.AddRange(af.Segments);

            return Aggregation.Aggregator.CombineWeighted(ak, null);

        }

        public static App.Portfolio.HoldingSet ResolveWithContext(this Models.Pin af)
        {
            if (af.ReportIfNull(StringTable.CallerContext(), StringTable.GetString1()) ||af.Bounds.ReportIfNull(StringTable.GetString1(), StringTable.CallerContext())) return null;
            // The payment attached to the pin, which may be null, decides between a plain resolve
            // and a ratio resolve of Bounds.
            Finance.Core.Payment ag= Diagnostics2.Cloner.GetData<Finance.Core.Payment>(af, null);
            return af.Bounds.ResolveByNode(ag);
        }

        public static App.Portfolio.HoldingSet ResolveJoint(this Models.Container af)
        {
            if (af.ReportIfNull(StringTable.CallerContext(), StringTable.GetString1())|| af.Panel.ReportIfNull(StringTable.CallerContext(), StringTable.GetString1())|| af.Connector.ReportIfNull(StringTable.CallerContext(), StringTable.GetString1())) return null;

            List<Primitives.DataSource> ag = new List<Primitives.DataSource>() { af.Panel, af.Connector };

            // Payment data on the panel or connector and on the container together is a conflict.
            // It is logged, and the parts are merged as they are.
            if (Diagnostics2.Cloner.GetData<Finance.Core.Payment>(af.Panel, null) != null|| Diagnostics2.Cloner.GetData<Finance.Core.Payment>(af.Connector, null) != null)
                if (Diagnostics2.Cloner.GetData<Finance.Core.Payment>(af, null) != null) { 
                    Diagnostics.Logger.LogWarning(StringTable.ConflictingDataWarning());

                    return Aggregation.Aggregator.CombineWeighted(ag, null);
                }    
                    
            
            // When only the parts carry payment data, they are merged unchanged.
            if(Diagnostics2.Cloner.GetData<Finance.Core.Payment>(af.Panel, null) != null|| Diagnostics2.Cloner.GetData<Finance.Core.Payment>(af.Connector, null) != null) return Aggregation.Aggregator.CombineWeighted(ag, null);

            // When only the container carries a payment, copies of both parts are built with that
            // payment before merging.
            if (Diagnostics2.Cloner.GetData<Finance.Core.Payment>(af, null) != null) {
                Finance.Core.Payment ah =Diagnostics2.Cloner.GetData<Finance.Core.Payment>(af, null);

                return Aggregation.Aggregator.CombineWeighted(new List<Primitives.DataSource>() {
                Diagnostics2.ElementFactory.Create(af.Panel,ah,false),
                Diagnostics2.ElementFactory.Create(af.Connector,ah,false),
                }, null);
            
            }

            
            return Aggregation.Aggregator.CombineWeighted(ag, null);
        }

        public static App.Portfolio.HoldingSet DispatchResolve(this App.Schedules.Placement af)
        {
            if (af.ReportIfNull(StringTable.GetString1(), nameof(DispatchResolve))) return null;
            return af.ResolveFallback();
        }

        public static App.Portfolio.HoldingSet DispatchResolveWithContext(this App.Instruments2.Element2 af, Finance.Core.Payment ag = null)
        {
            if (af.ReportIfNull(StringTable.GetString1(), nameof(DispatchResolveWithContext))) return null;

            // The order of the type checks matters if these types derive from one another;
            // anything else resolves through its Profile.
            if (af is App.Instruments2.Order order) return order.ResolveCompound(ag);
            if (af is App.Instruments2.Invoice invoice) return invoice.ResolvePair(ag);
            if (af is App.Instruments2.Product product) return product.ResolveWithAngle(ag);

            return af.ResolveByNode(ag);
        }

        private static App.Portfolio.HoldingSet ResolveFallback(this App.Schedules.Placement af)
        {
            if (!af.ReportIfNull(StringTable.GetString1(), StringTable.CallerContext()))
                return (App.Portfolio.HoldingSet)GeometryExtensions.GeometryFactory.CreatePdFromElement((App.Portfolio.Candidate)af.Source);
            return null;
        }

        private static App.Portfolio.HoldingSet ResolveByNode(this App.Instruments2.Element2 af, Finance.Core.Payment ag = null)
        {
            if (af.ReportIfNull(StringTable.GetString1(), StringTable.CallerContext()) || af.Profile.ReportIfNull(StringTable.GetString1(), StringTable.CallerContext())) return null;


            // Without a payment the profile resolves directly and ComputeRatio is skipped.
            if (ag == null) return (App.Portfolio.HoldingSet)GeometryExtensions.GeometryFactory.CreatePdFromElement((App.Portfolio.Candidate)af.Profile);

            return af.Profile.ComputeRatio(ag);
        }

        private static App.Portfolio.HoldingSet ComputeRatio(this App.Parameters.BaseShape af,Finance.Core.Payment ag)
        {
            // Null payment, null or empty Discount, or zero Amount all yield a plain holding from
            // the shape alone, with no blend.
            if (ag?.Discount == null||ag.Discount.Length==0||ag.Amount==0) { return (App.Portfolio.HoldingSet)GeometryExtensions.GeometryFactory.CreatePdFromElement((App.Portfolio.Candidate)af); }


            if (ag.Discount.Length < 0) 
                            Diagnostics.Logger.LogWarning(StringTable.NegativeLengthWarning());
            if (ag.Amount < 0) Diagnostics.Logger.LogWarning(StringTable.NegativeAmountWarning());

            // Ratio is Amount over Discount.Length, e.g. Amount 2 and Length 8 give 0.25, so the
            // shape gets 0.75 and the discount 0.25. A ratio above 1 is only logged, so the shape
            // weight can go negative.
            double ah = ag.Amount / ag.Discount.Length;
            if (ah > 1) Diagnostics.Logger.LogWarning(StringTable.RatioAboveOneWarning());
            double ai = 1 - ah;
            // Weights follow list order: the shape takes 1 - ratio, the Discount element takes the
            // ratio.
            return new App.Portfolio.HoldingSet(new List<App.Portfolio.Holding>() {
                GeometryExtensions.GeometryFactory.CreatePdFromElement((App.Portfolio.Candidate)af),
                GeometryExtensions.GeometryFactory.CreatePdFromElement((App.Portfolio.Candidate)ag.Discount) 
        },
            new List<double>() { ai, ah });
        }

        public static App.Parameters.ShapeKind ClassifyKindN(this App.Parameters.ValueSetE af)
        {

            App.Parameters.ShapeKind ag = ((App.Parameters.BaseShape)af).ReportIfNull(StringTable.GetString1(), StringTable.KindContext()) ? App.Parameters.ShapeKind.Unknown : App.Parameters.ShapeKind.SetE;
            return ag;
        }

        public static App.Parameters.ShapeKind ClassifyKindL(this App.Parameters.ValueSetB af)
        {

            App.Parameters.ShapeKind ag = ((App.Parameters.BaseShape)af).ReportIfNull(StringTable.GetString1(), StringTable.KindContext()) ? App.Parameters.ShapeKind.Unknown : App.Parameters.ShapeKind.SetB;
            return ag;
        }

        public static App.Parameters.ShapeKind ClassifyKindS(this App.Parameters.ValueSetF af)
        {

            App.Parameters.ShapeKind ag = af.ReportIfNull(false, StringTable.KindContext(), StringTable.GetString1()) ? App.Parameters.ShapeKind.Unknown : App.Parameters.ShapeKind.SetF;
            return ag;
        }

        public static App.Parameters.ShapeKind ClassifyKindK(this App.Parameters.ValueSetA af)
        {

            App.Parameters.ShapeKind ag = ((App.Parameters.BaseShape)af).ReportIfNull(StringTable.GetString1(), StringTable.KindContext()) ? App.Parameters.ShapeKind.Unknown : App.Parameters.ShapeKind.SetA;
            return ag;
        }

        public static App.Parameters.ShapeKind ClassifyKindl(this App.Parameters.ValueSetC af)
        {

            // ValueSetC and ValueSetD map to Unknown whether or not the null check passes.
            App.Parameters.ShapeKind ag = ((App.Parameters.BaseShape)af).ReportIfNull(StringTable.GetString1(), StringTable.KindContext()) ? App.Parameters.ShapeKind.Unknown : App.Parameters.ShapeKind.Unknown;
            return ag;
        }

        public static App.Parameters.ShapeKind ClassifyKindM(this App.Parameters.ValueSetD af)
        {

            App.Parameters.ShapeKind ag = ((App.Parameters.BaseShape)af).ReportIfNull(StringTable.GetString1(), StringTable.KindContext()) ? App.Parameters.ShapeKind.Unknown : App.Parameters.ShapeKind.Unknown;
            return ag;
        }

        public static App.Parameters.ShapeKind ClassifyDynamic(this App.Parameters.BaseShape af)
        {
            if (af.ReportIfNull(StringTable.GetString1(), nameof(ClassifyDynamic)))
                return App.Parameters.ShapeKind.Unknown;

            // Each subtype goes to its own classifier. Any other shape goes to the default, which
            // returns Unknown.
            if (af is App.Parameters.ValueSetE valueSetE) return valueSetE.ClassifyKindN();
            if (af is App.Parameters.ValueSetB valueSetB) return valueSetB.ClassifyKindL();
            if (af is App.Parameters.ValueSetF valueSetF) return valueSetF.ClassifyKindS();
            if (af is App.Parameters.ValueSetA valueSetA) return valueSetA.ClassifyKindK();
            if (af is App.Parameters.ValueSetC valueSetC) return valueSetC.ClassifyKindl();
            if (af is App.Parameters.ValueSetD valueSetD) return valueSetD.ClassifyKindM();

            App.Parameters.ShapeKind ag = af.ClassifyDefault();
            return ag;
        }

        private static App.Parameters.ShapeKind ClassifyDefault(this App.Parameters.BaseShape af)
        {
            return App.Parameters.ShapeKind.Unknown;
        }

        public static double[] GetNodeValues(this App.Instruments2.Element2 af)
        {
            if (af.ReportIfNull(StringTable.GetString1(), StringTable.SeriesContext())) return null; ;
            Finance.Core.ScaleFactors2 ag = Diagnostics2.Cloner.GetData<Finance.Core.ScaleFactors2>(af, null);

            if(ag==null)
            return null;
            // The gains are returned in a fixed order, and callers depend on these positions: A,
            // B, then the inverses of A, B and C, then C, D, D inverse, E, E inverse.
            return new double[10]
            {  ag.GainA,
                ag.GainB,
                ag.GainAInverse,
                ag.GainBInverse,
                ag.GainCInverse,
                ag.GainC,
                ag.GainD,
                ag.GainDInverse,
                ag.GainE,
                ag.GainEInverse
            };
        }

        public static double[] GetNodeValuesAlt(this App.Schedules.Placement af)
        {
            if (af.ReportIfNull(StringTable.GetString1(), StringTable.SeriesContext())) return null; ;
            Finance.Core.ScaleFactors1 ag = Diagnostics2.Cloner.GetData<Finance.Core.ScaleFactors1>(af, null);

            if (ag == null)
                return null;

            // Each axis is given as a pair of scale and its mirror, in X, Y, Z order.
            return new double[6] { ag.ScaleX, ag.ScaleXMirror, ag.ScaleY, ag.ScaleYMirror, ag.ScaleZ, ag.ScaleZMirror };
        }

 

        public static Geometry.Model.Vector MeasureAngle(this Models.Asset af)
        {
            if(!af.ReportIfNull(StringTable.GetString1(), StringTable.StringAt877()))
            return Geometry.GeometryExtensions3.ComputeOffsetPoint(GetMemberRange(af), af.Weight);
            return null;
        }
        #region 面

        /// <summary>
        /// 【核心方法09】向量外積
        /// </summary>
        /// 
        public static List<Geometry.Model.Vector> MeasureAllAngles(this Models.Group af)
        {
            if (!af.ReportIfNull(true, true, null, StringTable.GetString1(), StringTable.SamplesContext()))
                return af.Samples.Select(aj => aj.MeasureAngleAt(af)).ToList();
            return null;
        }

        /// <summary>
        /// 【核心方法09】向量外積
        /// </summary>
        public static Geometry.Model.Vector MeasureAngleAt(this Models.Sample af, Models.Group ag)
        {
            if (af.ReportIfNull(ag, StringTable.GetString1(), StringTable.StringAt877()))
            {
                return null;
            }

            // Only triangles and quads are accepted. Other counts are logged and give null, so the
            // result list can hold nulls.
            if (af.Indices.Count<3)
            {
                Diagnostics.Logger.LogError(StringTable.TooFewIndicesError());
                return null;
            }
            else if (af.Indices.Count > 4)
            {
                Diagnostics.Logger.LogError(StringTable.TooManyIndicesError());
                return null;
            }

            // Indices are used directly into the group's Nodes, so an index out of range throws.
            Geometry.Model.Point2 ah = ag.Nodes[af.Indices[0]].Point;
            Geometry.Model.Point2 ai = ag.Nodes[af.Indices[1]].Point;
            Geometry.Model.Point2 aj = ag.Nodes[af.Indices[2]].Point;
            Geometry.Model.Vector ak; 
            if (af.Indices.Count == 3)
            {
                // For a triangle the normal is the cross product of edges AB and BC, which follows
                // the winding order.
                ak = Geometry.GeometryExtensions3.CrossProduct(ai - ah, aj - ai);
            }
            else
            {
                Geometry.Model.Point2 al = ag.Nodes[af.Indices[3]].Point;
                // For a quad the normal is the sum of cross products at two opposite corners, D
                // and C. This gives a combined normal even when the four points are not coplanar.
                ak = Geometry.GeometryExtensions3.CrossProduct(ah - al, ai - ah) + Geometry.GeometryExtensions3.CrossProduct(aj - ai, al - aj);        
            }

            // Normalization gives unit length; the result for three collinear points, with a zero
            // cross product, depends on Normalize.
            return Geometry.CurveExtensions2.Normalize(ak);
        }
        #endregion
        #region 體

        public static Geometry.Model.Vector MeasureDynamic(this Models.ContractPosition af)
        {
            if (af.ReportIfNull(StringTable.GetString1(), nameof(MeasureDynamic))) return null;

            // Sections and assets have their own routines. Any other type is logged with its type
            // name and gives null.
            if (af is Models.Section section) return section.MeasureRedirect();
            if (af is Models.Asset asset) return asset.MeasureAngle();

            return af.MeasureFallback();
        }

        private static Geometry.Model.Vector MeasureFallback(this Models.ContractPosition af)
        {
            Diagnostics.Logger.LogWarning(StringTable.UnsupportedTypeWarning() + af.GetType().Name);
            return null;
        }

        private static Geometry.Model.Vector MeasureRedirect(this Models.Section af)
        {
            return Chains.NodeAccess.Measure(af);
        }
        #endregion

        public static Models.Node PickOpposite(this Models.Asset af, Models.Node ag)
        {
            if (af.ReportIfNull(StringTable.GetString1(), StringTable.OppositeContext()) || ag.ReportIfNull(StringTable.GetString1(), StringTable.OppositeContext())) return null;
            // Parent is checked first, so a link whose Parent and Root share an Id always returns
            // Root.
            if (af.Parent.Id == ag.Id)
                return af.Root;
            else if (af.Root.Id == ag.Id)
                return af.Parent;
            else
            {
                // A node that is neither end of the link is logged as not connected and gives
                // null.
                Diagnostics.Logger.LogError(StringTable.NotConnectedError());
                return null;
            }
        }


        public static List<Primitives.Coordinate> CollectElements(this Models.Connector2 af)
        {
            if (!af.ReportIfNull(StringTable.OffsetContext(), StringTable.GetString1()))
                return Geometry.GeometryExtensions3.SamplePoints(af.Offset).ToList();

            return null;
        }
    }
}

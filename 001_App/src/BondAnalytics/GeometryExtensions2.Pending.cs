using Resources;
using Diagnostics;
using App.Geometry;
using Geometry;
using Measurement.Aggregation;
using Models;
using Geometry.Sections;
using App.Contracts3;
using App.Network;
using App.Operations;
using Model;
using App.Graph2;
using Records4;
using Loading;
using App.Values;
using Valuation;
using static Geometry.Sections.ShapeExtensions;
using Math = System.Math;
using Node = App.Network.Node;
using GraphNode = App.Graph2.Node;
using Sample = Models.Sample;
using System.Collections.Generic;
using System.Linq;
using System;
using Model.Nodes;

namespace BondAnalytics
{
    public static partial class GeometryExtensions2
    {
            public static Graph3 ToGraph(this Group2 d)
            {
                if (d == null)
                {
                    Logger.Error(StringTable.NullGroupForGraph());

                    return null;
                }

                if (d.Members == null)
                {
                    Logger.Error(StringTable.NullMembersForGraph());

                    return null;
                }

                if (d.Extent == null)
                {
                    Logger.Error(StringTable.NullExtentForGraph());

                    return null;
                }

                List<Graph3> ls = new List<Graph3>();

                foreach (var s in d.Links)
                {
                    Graph3 c = s.ToGraph();
                    if (c == null)
                        continue;

                    ls.Add(c);
                }

                foreach (var r in d.Members)
                {
                    ls.Add(r.ToGraph());
                }

                ls.Add(SectionExtensions.ToWeightedGraph(d.Extent, d.ComputeRegionArea()));

                return ls.MergeGroups(null);
            }

            public static Graph3 ToGraph(this Edge d)
            {
                if (d == null)
                {
                    Logger.Error(StringTable.NullEdgeForGraph());

                    return null;
                }

                if (d.Sources == null)
                {
                    Logger.Error(StringTable.NullSourcesForGraph());

                    return null;
                }

                if (!((object)d.Axis is EntryList))
                {
                    Logger.Error(StringTable.AxisNotEntryList());

                    return null;
                }

                List<Graph3> ls = new List<Graph3>();

                foreach (var p in d.Sources)
                {
                    ls.Add(p.ToGraph());
                }

                ls.Add(SectionExtensions.ToWeightedGraph(d.Axis, d.ExcessValueAndAccrued().First));

                return ls.MergeGroups(null);
            }

            public static NodeSet BuildAssemblyTree(this NetworkModel d)
            {
                if (d == null)
                {
                    Logger.Error(StringTable.NullModelForTree());

                    return null;
                }

                if (d.Edges == null || d.Edges.Count == 0)
                {
                    Logger.Error(StringTable.NoEdgesForTree());

                    return null;
                }

                List<NodeSet> ls = new List<NodeSet>();
                List<double> rs = new List<double>();

                foreach (Edge r in d.Edges)
                {
                    ls.Add(r.BuildNodeTree());
                    rs.Add(r.MeasureNode());
                }

                foreach (Node R in d.Nodes)
                {
                    NodeSet o = R.BuildRouteTree();

                    if (o != null)
                    {
                        ls.Add(o);

                        rs.Add(R.MeasureRoute());
                    }
                }

                return ls.Where(l => l != null).ToList().WeightedAverage(rs, null);
            }

            public static NodeSet BuildUnitTree(this Group2 d)
            {
                if (d == null)
                {
                    Logger.Error(StringTable.NullGroupForTree());

                    return null;
                }

                if (d.Extent == null)
                {
                    Logger.Error(StringTable.GroupMessagePrefix() + d.UniqueId + StringTable.MissingExtentSuffix());

                    return null;
                }

                if (d.Extent.ConvertKQToDouble() < 1e-06)
                {
                    Logger.Error(StringTable.GroupMessagePrefix() + d.UniqueId + StringTable.ZeroExtentSuffix());

                    return null;
                }

                // The sample list is read by member name, so this works for any extent type that
                // exposes such a member; a null list skips the details check.
                List<Sample> uUs = (List<Sample>)Cloner.GetMemberValue(d.Extent, StringTable.SamplesPropertyName());

                if (uUs != null && uUs.Any(i => i.Details == null))
                {
                    Logger.Error(StringTable.GroupMessagePrefix() + d.UniqueId + StringTable.GroupSampleDetailsMissingSuffix());

                    return null;
                }

                NodeSet s = d.Extent.ToCurveFromKQ();

                List<NodeSet> ss = new List<NodeSet>() { s };
                List<double> ds = new List<double>() { d.MeasureUnit() };

                if (d.Members != null)
                {
                    foreach (Node R in d.Members)
                    {
                        if (R.Operations != null)
                        {
                            NodeSet o = R.BuildRouteTree();

                            if (o != null)
                            {
                                ss.Add(o);

                                double p = R.MeasureRoute();
                                ds.Add(p);

                                // Each member measure is also taken off the group's own weight in
                                // slot 0, so the group's share covers only what the members do
                                // not. For a unit measure of 100 with members of 30 and 20, the
                                // weights become 50, 30 and 20.
                                ds[0] -= p;
                            }
                        }
                    }
                }

                if (d.Links != null && d.Links.Count != 0)
                {
                    foreach (Edge K in d.Links)
                    {
                        NodeSet o = K.BuildNodeTree();

                        if (o != null)
                        {
                            ss.Add(o);

                            double p = K.MeasureNode();
                            ds.Add(p);

                            ds[0] -= p;
                        }
                    }
                }

                return ss.WeightedAverage(ds, null);
            }

            public static NodeSet BuildNodeTree(this Edge d)
            {
                if (d == null)
                {
                    Logger.Error(StringTable.NullEdgeForTree());

                    return null;
                }

                if (d.Axis == null || d.Axis.ConvertKQToDouble() < 1e-06)
                {
                    if (!(d.Sources != null && d.Sources.Any(e => e.Operations != null) && d.Sources.Any(e => e.Operations != null && e.Operations.Operations.Count() != 0)))
                    {
                        Logger.Warning(StringTable.EdgeMessagePrefix() + d.UniqueId + StringTable.MissingAxisSuffix());

                        return null;
                    }

                    Logger.Warning(StringTable.EdgeMessagePrefix() + d.UniqueId + StringTable.AxisWithoutValueSuffix());
                }

                List<Sample> uUs = (List<Sample>)Cloner.GetMemberValue(d.Axis, StringTable.SamplesPropertyName());
                if (uUs != null && uUs.Any(i => i.Details == null))
                {
                    Logger.Error(StringTable.EdgeMessagePrefix() + d.UniqueId + StringTable.EdgeSampleDetailsMissingSuffix());
                    return null;

                }

                List<NodeSet> ls = new List<NodeSet>();
                List<double> ds = new List<double>();

                double dmax = 0;

                // The axis only adds its own tree when its value reaches the 1e-06 threshold and a
                // sample list was found; a zero weight would add nothing to the average, so it is
                // left out.
                if (d.Axis != null && d.Axis.ConvertKQToDouble() >= 1e-06 && uUs != null)
                {
                    if (d.Sources != null && d.Sources.Count != 0)
                    {
                        double E = d.ExcessValueAndAccrued().First;
                        dmax = E * d.Axis.ConvertKQToDouble();
                    }
                    else
                        dmax = d.ComputeRegionArea() * d.Axis.ConvertKQToDouble();

                    NodeSet o = d.Axis.ToCurveFromKQ();

                    if (o != null && dmax != 0)
                    {
                        ls.Add(o);
                        ds.Add(dmax);
                    }
                }

                foreach (Node R in d.Sources)
                {
                    if (R.Operations != null)
                    {
                        NodeSet o = R.BuildRouteTree();
                        double s = R.MeasureRoute();

                        if (o != null && s != 0)
                        {
                            ls.Add(o);
                            // MeasureRoute is called a second time here; the value equals s for
                            // the same node, so the stored weight matches the one tested above.
                            ds.Add(R.MeasureRoute());
                        }
                    }
                }

                // With no axis tree and no weighted source trees there is nothing to average, so
                // null is returned rather than an empty set.
                if (ls.Count == 0)
                {
                    Logger.Error(StringTable.NoTreesForEdge());

                    return null;
                }

                return ls.Where(l => l != null).ToList().WeightedAverage(ds, null);
            }

            public static NodeSet BuildRouteTree(this Node d)
            {
                if (d == null)
                {
                    Logger.Error(StringTable.NullNodeForTree());

                    return null;
                }

                List<NodeSet> ls = new List<NodeSet>();
                List<double> dmaxs = new List<double>();

                // Without operations an empty set is returned instead of null, so callers that
                // test for null still count the node as present.
                if (d.Operations == null || d.Operations.Operations.Count() == 0)
                {
                    Logger.Warning(StringTable.NodeMessagePrefix() + d.UniqueId + StringTable.NoOperationsSuffix());

                    return new NodeSet(new List<GraphNode>(), new List<double>());
                }


                if (d.Operations.Operations.Any(e => e.Unit == null))
                {
                    Logger.Error(StringTable.NodeMessagePrefix() + d.UniqueId + StringTable.MissingUnitSuffix());

                    return null;
                }

                List<PriceQuote> L = d.Operations.Operations;

                foreach (PriceQuote l in L)
                {
                    // Each quote is weighted by its quantity times the node length, and each unit
                    // set carries a single entry of weight 1. For quantities 2 and 3 on a length
                    // of 4, the weights are 8 and 12, so the units blend as 40% and 60%.
                    double dmax = l.GetQuantity() * d.GetLength();

                    dmaxs.Add(dmax);

                    List<GraphNode> XO = new List<GraphNode>() { l.Unit };
                    List<double> IC = new List<double>() { 1 };

                    NodeSet o = new NodeSet(XO, IC);

                    ls.Add(o);
                }

                return ls.Where(l => l != null).ToList().WeightedAverage(dmaxs, null);
            }

            public static double MeasureRoute(this Node d)
            {
                if (d == null)
                {
                    Logger.Error(StringTable.NullNodeForMeasure());

                    return 0;
                }

                double de = 0;

                if (d.Operations != null)
                {
                    double tX = 0;
                    double M = d.GetLength();

                    List<PriceQuote> dK = d.Operations.Operations;

                    foreach (PriceQuote h in dK)
                    {
                        double tx = h.GetQuantity();
                        tX += tx;
                    }

                    de = M * tX;
                }

                return de;
            }
    

            public static Graph3 ToGraph(this Node d)
            {
                if (d == null)
                {
                    Logger.Error(StringTable.NullNodeForGraph());

                    return null;
                }

                if (d.Measure == null)
                {
                    Logger.Error(StringTable.NullMeasureForGraph());

                    return null;
                }

                if (d.Operations == null)
                {
                    Logger.Warning(StringTable.NullOperationsForGraph());

                    // A node without operations still gives an empty table, so the merge in
                    // callers keeps a slot for it.
                    return new NodeSet(new List<GraphNode>(), new List<double>()).ToWeightings(0d).AsTable();
                }

                Series n = d.BuildRouteTree().ToWeightings(d.MeasureRoute());

                return n.AsTable();
            }

            public static double MeasureAssembly(this NetworkModel d)
            {
                if (d == null || d.Edges == null)
                {
                    Logger.Error(StringTable.NullModelForMeasure());

                    return 0;
                }

                double ds = 0;

                foreach (Edge h in d.Edges)
                    ds += h.MeasureNode();

                if (d.Nodes != null)
                {
                    foreach (Node R in d.Nodes)
                        ds += R.MeasureRoute();
                }

                return ds;
            }

            public static double MeasureUnit(this Group2 d)
            {
                if (d == null)
                {
                    Logger.Error(StringTable.NullGroupForMeasure());

                    return 0;
                }

                double de = 0;

                if (d.Extent != null)
                    de = d.Extent.ConvertKQToDouble();

                double dh = d.ComputeRegionArea() * de;

                // Links and Members are summed without a null check, unlike Extent above, so a
                // null collection throws here.
                return dh + d.Links.Sum(i => i.MeasureNode()) + d.Members.Sum(r => r.MeasureRoute());
            }

            public static double MeasureNode(this Edge d)
            {
                if (d == null)
                {
                    Logger.Error(StringTable.NullEdgeForMeasure());

                    return 0;
                }

                double dk = 0;

                double iB = 0;

                if (d.Sources != null && d.Sources.Count != 0)
                {
                    foreach (Node R in d.Sources)
                    {
                        iB += R.MeasureRoute();
                    }
                }

                if (d.Axis != null)
                {
                    // When the sources carry a positive measure, the axis value is applied to the
                    // first value of ExcessValueAndAccrued; otherwise it is applied to the region
                    // area. This keeps the same rule as BuildNodeTree, so weights and totals stay
                    // consistent.
                    if (iB > 0)
                    {
                        double E = d.ExcessValueAndAccrued().First;

                        dk = E * d.Axis.ConvertKQToDouble();
                    }
                    else
                        dk = d.ComputeRegionArea() * d.Axis.ConvertKQToDouble();
                }

                return dk + iB;
            }
    }
}

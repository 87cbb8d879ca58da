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
    }
}

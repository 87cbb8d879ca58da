/*
 * Turns closed 2D curves into network models: each closed curve becomes an Edge whose Sources are
 * Nodes built from the curve's expanded pieces, and the graph's Nodes come from the contacts
 * SelectSingleOccurrences picks across all edges. Both BuildEdge overloads accept input only when
 * MergeCloseChains joins it into exactly one chain that is closed within 1e-06; otherwise they log
 * an error and return null. Operation lists reach nodes either uniformly or by the turn direction
 * ClassifyTurnDirection reports. CreateCluster wraps a closed outer curve, its child curves or
 * prepared nodes into a Group2.
 */
using System.Collections.Generic;
using System.Linq;
using Diagnostics;
using App.Geometry;
using Geometry;
using Models;
using App.Network;
using App.Operations;
using Records4;
using Resources;

namespace BondAnalytics
{
    public static class GraphBuilder
    {
        /// <summary>
        /// d, e and f are the edge-level left, right and no-turn lists; g, h and i replace them on
        /// nodes that match the single-occurrence contacts.
        /// </summary>
        public static NetworkModel BuildGraph(IEnumerable<Curve2> b, IEnumerable<ConvertedValue> c = null, OperationList d = null, OperationList e = null, OperationList f = null, OperationList g = null, OperationList h = null, OperationList i = null, string j = "")
        {
            if (b == null) { Logger.Error(StringTable.CurveListNull()); return null; }
            if (c == null) { c = new List<ConvertedValue>(); }
            bool k = true;
            // Values pair with curves by index, so with 3 curves and 2 values none are used and
            // every edge gets a null Axis rather than misaligned ones.
            if (b.Count() != c.Count()) { Logger.Warning(StringTable.ValueCountMismatch()); k = false; }

            // An unset graph-level list falls back to its edge-level counterpart, so passing only
            // d gives left-turn contact nodes the same list as other left-turn nodes.
            g = g ?? d;
            h = h ?? e;
            i = i ?? f;

            List<Edge> l = new List<Edge>();
            List<Contact> m;
            List<Node> n;

            // Null curves are skipped silently and open ones with a logged index; s still
            // advances, so descriptions and value pairing keep input positions.
            for (int s = 0; s < b.Count(); s++)
            {
                Curve2 t = b.ElementAt(s);
                if (t == null) { continue; }
                if (!GeometryExtensions3.IsClosedLoop(t, 1e-06))
                {
                    Logger.Error(StringTable.CurveNotClosedPrefix() + s.ToString() + StringTable.CurveNotClosedSuffix());
                    continue;
                }
                ConvertedValue w = k ? c.ElementAt(s) : null;
                Edge x = BuildEdge(new List<Curve2>() { t }, d, e, f, w, j + StringTable.Text004() + s.ToString());
                l.Add(x);
            }

            // These contacts become the graph's nodes and decide which edge nodes receive the
            // graph-level lists.
            m = GeometryExtensions2.SelectSingleOccurrences(l);
            foreach (Edge edge in l)
            {
                foreach (Node ru in edge.Sources)
                {
                    // A direction other than the three known strings leaves the node's existing
                    // operations in place.
                    if (BondExtensions.MatchingPositions((Contact)ru, m).Count > 0)
                    {
                        string q = GeometryExtensions2.ClassifyTurnDirection(ru, edge, 0.7854);
                        if (q == StringTable.LeftTurn())
                        {
                            ru.Operations = g;
                        }
                        else if (q == StringTable.RightTurn())
                        {
                            ru.Operations = h;
                        }
                        else if (q == StringTable.NoTurn())
                        {
                            ru.Operations = i;
                        }
                    }
                }
            }

            // Only contacts that are Curve2 instances become graph nodes, each wrapped without
            // operations.
            n = m.OfType<Curve2>().Select(x => new Node() { Measure = x }).ToList();
            return new NetworkModel() { Nodes = n, Edges = l, Description = j };
        }

        /// <summary>
        /// One value and one list are shared by every edge and node, with no turn classification;
        /// null curves are not skipped before the closed-loop check.
        /// </summary>
        public static NetworkModel BuildGraph(IEnumerable<Curve2> b, ConvertedValue c = null, OperationList d = null, string e = "")
        {
            if (b == null) { Logger.Error(StringTable.CurveListNull()); return null; }

            List<Edge> f = new List<Edge>();
            List<Contact> g;
            List<Node> h;

            for (int i = 0; i < b.Count(); i++)
            {
                Curve2 j = b.ElementAt(i);
                if (!GeometryExtensions3.IsClosedLoop(j, 1e-06))
                {
                    Logger.Error(StringTable.CurveNotClosedPrefix() + i.ToString() + StringTable.CurveNotClosedSuffix());
                    continue;
                }
                Edge k = BuildEdge(new List<Curve2>() { j }, c, d, e + StringTable.Text004() + i.ToString());
                f.Add(k);
            }

            g = GeometryExtensions2.SelectSingleOccurrences(f);
            h = g.OfType<Curve2>().Select(x => new Node() { Measure = x }).ToList();
            return new NetworkModel() { Nodes = h, Edges = f, Description = e };
        }

        /// <summary>
        /// Expanded pieces become the nodes, while the closure check runs on the unexpanded input
        /// curves.
        /// </summary>
        public static Edge BuildEdge(IEnumerable<Curve2> b, ConvertedValue c = null, OperationList d = null, string e = "")
        {
            if (b == null) { Logger.Error(StringTable.EdgeCurvesNull()); return null; }

            List<Curve2> f = new List<Curve2>();
            foreach (Curve2 g in b)
            {
                f.AddRange(GeometryExtensions3.ExpandInstrument(g));
            }
            
            List<CompositeCurve> h = App.Geometry.GeometryExtensions.MergeCloseChains(b.ToList(), 1e-06);
            // Two disjoint loops, for example, yield two chains and are rejected, because an edge
            // must be a single closed chain.
            if (h.Count == 0) { Logger.Error(StringTable.NoChainFound()); return null; }
            if (h.Count > 1) { Logger.Error(StringTable.MultipleChainsFound()); return null; }
            if (GeometryExtensions3.IsClosedLoop(h[0], 1e-06)) { return new Edge() { Sources = f.Select(x => new Node() { Measure = x, Operations = d }).ToList(), Axis = c, Description = e }; }
            else { Logger.Error(StringTable.ChainNotClosed()); return null; }
        }

        /// <summary>
        /// Each node's operations follow its turn direction relative to the new edge: c for left, d
        /// for right, e for no turn.
        /// </summary>
        public static Edge BuildEdge(IEnumerable<Curve2> b, OperationList c = null, OperationList d = null, OperationList e = null, ConvertedValue f = null, string g = "")
        {
            if (b == null) { Logger.Error(StringTable.EdgeCurvesNull()); return null; }

            List<Curve2> h = b.SelectMany(x => GeometryExtensions3.ExpandInstrument(x)).ToList();

            List<CompositeCurve> i = App.Geometry.GeometryExtensions.MergeCloseChains(b.ToList(), 1e-06);
            if (i.Count == 0) { Logger.Error(StringTable.NoChainFormed()); return null; }
            if (i.Count > 1) { Logger.Error(StringTable.MultipleChainsFound()); return null; }
            if (GeometryExtensions3.IsClosedLoop(i[0], 1e-06))
            {
                Edge j = new Edge() { Sources = h.Select(x => new Node() { Measure = x }).ToList(), Axis = f, Description = g };
                // Classification needs the finished edge, so nodes start without operations; an
                // unrecognised direction leaves them null.
                foreach (Node k in j.Sources)
                {
                    string l = GeometryExtensions2.ClassifyTurnDirection(k, j, 0.7854);
                    if (l == StringTable.LeftTurn())
                    {
                        k.Operations = c;
                    }
                    else if (l == StringTable.RightTurn())
                    {
                        k.Operations = d;
                    }
                    else if (l == StringTable.NoTurn())
                    {
                        k.Operations = e;
                    }
                }
                return j;
            }
            else { Logger.Error(StringTable.ChainNotClosed()); return null; }
        }

        /// <summary>
        /// Links becomes an empty list when c is null; b is stored as given.
        /// </summary>
        public static Group2 CreateCluster(List<Node> b, List<Edge> c = null, ConvertedValue d = null, Mark e = Mark.None, string f = "")
        {
            Group2 g = new Group2() { Members = b, Links = c != null ? c : new List<Edge>(), Extent = d, Status = e, Description = f};
            return g;
        }

        public static Group2 CreateCluster(Curve2 b, List<Curve2> c = null, ConvertedValue d = null, OperationList e = null, Mark f = Mark.None, ConvertedValue g = null, OperationList h = null, string i = "")
        {
            if (b == null) { Logger.Error(StringTable.ClusterCurveNull()); return null; }
            if (!GeometryExtensions3.IsClosedLoop(b, 1e-06)) { Logger.Error(StringTable.ClusterCurveNotClosed()); return null; }

            // Children failing BuildEdge's chain checks are dropped instead of failing the whole
            // cluster.
            List<Edge> j = c != null ? c.Select(x => BuildEdge(new List<Curve2>() { x }, g, h, StringTable.Text010())).Where(x => x != null).ToList() : new List<Edge>();
            List<Node> k = GeometryExtensions3.ExpandInstrument(b).Select(x => new Node() { Measure = x, Operations = e }).ToList();
            return CreateCluster(k, j, d, f, i);
        }

        /// <summary>
        /// Parent serves as the outer curve and Children as the child curves for the curve-based
        /// overload.
        /// </summary>
        public static Group2 CreateCluster(ConstraintGroup b, EntryList c = null, OperationList d = null, Mark e = Mark.None, ConvertedValue f = null, OperationList g = null, string h = "")
        {
            if (b == null) { Logger.Error(StringTable.ConstraintGroupNull()); return null; }
            return CreateCluster(b.Parent, b.Children.ToList<Curve2>(), (ConvertedValue)c, d, e, f, g, h);
        }
    }
}

/*
 * Builds entity graphs, each an EntityRegistry holding entities keyed by Guid plus a list of
 * relation links, and exports them. GraphFactory assembles registries from loose entities and
 * links, from curves whose end points snap to components within a tolerance, from random points,
 * or from a 3D lattice. GraphExtensions2 turns the fragments attached to an entity into links,
 * builds a link for a range, and writes a registry out as parsed command items or Graphviz dot
 * text. BuildGraph feeds each node through NodeBonds, then merges, remaps and renames. Most
 * builders end with BondOps.MakeNamesUnique. GraphFactory keeps one static Random and a static
 * mergedNodes dictionary shared by all callers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using App.Contracts3;
using App.Geometry;
using App.Serialization;
using Diagnostics;
using Geometry;
using Geometry.Sections;
using GraphBuilding;
using Model.Nodes;
using Model.Tracks;
using Records3;
using Records4;
using Resources;

namespace Geometry6
{
    public static class GraphExtensions2
    {
        /// <summary>
        /// Emits one item per entity, then one per relation, each made by building a command string
        /// and parsing it with BsonExtensions.ParseJson. Relations are resolved through a.Entities
        /// by ParentId and ReferenceId, so each relation must point at ids present in Entities.
        /// </summary>
        public static List<DefaultEntity> ToSerializedItems(this EntityRegistry a)
        {
            if (a == null)
            {
                Logger.Error($"EntityRegistryが指定されていません");
                return new List<DefaultEntity>();
            }

            List<DefaultEntity> glist = new List<DefaultEntity>();

            var gos = a.Entities.Values.ToList();
            foreach (var go in gos)
            {
                string command = $"newGo -[{go.Name}]-";
                command += StringTable.NodeCommandTail();
                // The parsed result is cast to DefaultEntity, so a parse that yields another type
                // throws InvalidCastException here.
                glist.Add((DefaultEntity)BsonExtensions.ParseJson(command));
            }

            foreach (var r0 in a.Relations)
            {
                string command = $"newEdge -[{a.Entities[r0.ParentId].Name}]- -[{a.Entities[r0.ReferenceId].Name}]- -[{r0.Ratio}]-";
                command += StringTable.EdgeCommandTail();
                glist.Add((DefaultEntity)BsonExtensions.ParseJson(command));
            }
            return glist;
        }

        /// <summary>
        ///     <c>EntityRegistry.PrintGraph</c> メソッドは、指定された <c>EntityRegistry</c> オブジェクトから Graphviz のドット形式を生成します。
        /// </summary>
        /// <param name="a">Graphviz のドット形式を生成する元となる <c>EntityRegistry</c> オブジェクト</param>
        /// <param name="b">グラフのノードの形状、デフォルトは "box"</param>
        /// <param name="c">フォントサイズ、デフォルトは 12</param>
        public static string PrintGraph(this EntityRegistry a, string b = "box", int c = 12)
        {
            if (a == null)
            {
                Logger.Error($"EntityRegistryが指定されていません");
                return string.Empty;
            }
            // Every run of brackets, braces, angle brackets, =, +, -, _, ^, *, %, backslash, | or
            // comma becomes one underscore, so "A[1]-B" becomes "A_1_B". Names that differ only in
            // these characters collapse to the same dot node.
            var pattern = @"[\[\]\{\}\>\<\=\+\-_\^\*\%\\\|\,]+";
            var replacement = @"_";
            var regex = new Regex(pattern);

            var sb = new StringBuilder();
            sb.Append("digraph G {");
            sb.Append($"node [shape={b},fontsize={c.ToString()}];");
            foreach (var r0 in a.Relations)
            {
                // Relations with a zero Ratio are left out of the drawing.
                if (r0.Ratio == 0)
                {
                    continue;
                }
                // The second pass strips all whitespace, so "my node" ends up as "mynode".
                var from = Regex.Replace(regex.Replace(a.Entities[r0.ParentId].Name, replacement), @"^\s*(\-)+|\s", string.Empty);
                var to = Regex.Replace(regex.Replace(a.Entities[r0.ReferenceId].Name, replacement), @"^\s*(\-)+|\s", string.Empty);
                sb.Append(string.Format("\"{0}\" -> \"{1}\" [", from, to));
                // The label is the ratio rounded to two decimals with an "m" suffix, so 3.14159 is
                // drawn as "3.14m".
                sb.Append(string.Format("label=\"{0}m\"];", Math.Round(r0.Ratio, 2)));
            }
            sb.Append("}");
            // The dot text is written to the console as well as returned.
            Console.WriteLine(sb.ToString());
            return sb.ToString();
        }

        /// <summary>
        /// Dispatches on the runtime type of the fragment. A null fragment matches no type pattern
        /// and falls to the default branch, which, like any other fragment type, yields an empty
        /// list.
        /// </summary>
        public static List<ILinkedItem> ConvertFragment(this IFragment a, Guid b)
        {
            switch (a)
            {
                case NodeGroup nodeGroup:
                    return nodeGroup.ChainBonds(b);
                case EdgeGroup edgeGroup:
                    return edgeGroup.RingBonds(b);
                default:
                    return FragmentBonds(a, b);
            }
        }

        /// <summary>
        /// Each link runs from a child id (Id41) to the owner b, pairing ChildIds and Children by
        /// index. Curves in Children beyond the count of ChildIds are ignored.
        /// </summary>
        public static List<ILinkedItem> ChainBonds(this NodeGroup a, Guid b)
        {
            if (a == null)
            {
                Logger.Error($"NodeGroupが指定されていません");
                return new List<ILinkedItem>();
            }

            List<ILinkedItem> elist = new List<ILinkedItem>();

            // Ids past the last child get null geometry.
            for (int i = 0; i < a.ChildIds.Count; i++)
            {
                Curve2 jx2 = null;
                if (i < a.Children.Count)
                {
                    jx2 = a.Children[i];
                }

                elist.Add(new Entity2
                {
                    Id41 = a.ChildIds[i],
                    OwnerId = b,
                    Geometry = jx2,
                });
            }

            return elist;
        }

        /// <summary>
        /// Extra curves in Links beyond the count of LinkedIds are ignored.
        /// </summary>
        public static List<ILinkedItem> RingBonds(this EdgeGroup a, Guid b)
        {
            if (a == null)
            {
                Logger.Error($"EdgeGroupが指定されていません");
                return new List<ILinkedItem>();
            }

            List<ILinkedItem> elist = new List<ILinkedItem>();

            // Here the group id b is the Id41 of every link, and each linked id becomes the owner.
            // Ids past the last link get null geometry, as in ChainBonds.
            for (int i = 0; i < a.LinkedIds.Count; i++)
            {
                Curve2 jx2 = null;
                if (i < a.Links.Count)
                {
                    jx2 = a.Links[i];
                }

                elist.Add(new Entity2
                {
                    Id41 = b,
                    OwnerId = a.LinkedIds[i],
                    Geometry = jx2,
                });
            }

            return elist;
        }

        /// <summary>
        /// Collects the entity's attributes that Cloner.FindAttributes returns for IFragment and
        /// converts each one, with the entity's own Id as the group id.
        /// </summary>
        public static List<ILinkedItem> NodeBonds(this IEntity a)
        {

            if (a == null)
            {
                Logger.Error($"IEntityが指定されていません");
                return new List<ILinkedItem>();
            }

            List<ILinkedItem> elist = new List<ILinkedItem>();

            List<Attribute2> r1s = Cloner.FindAttributes(a, typeof(IFragment));

            // The foreach casts each Attribute2 to IFragment, so an element that is not one throws
            // InvalidCastException.
            foreach (IFragment r1 in r1s) elist.AddRange(ConvertFragment(r1, a.Id));

            return elist;
        }


        /// <summary>
        /// Wraps the single link from CreateLink according to the axis. For Inverse, only the
        /// reversed form from BondOps.Reversed is returned. For Both, the original and a reversed
        /// deep clone are returned, so two links come back. Any other Axis value gives an empty
        /// list.
        /// </summary>
        public static List<ILinkedItem> LinkBonds<A>(this IRange<A> a, Axis b = Axis.Direct) where A : ICursored
        {
            List<ILinkedItem> elist = new List<ILinkedItem>();
            ILinkedItem j = CreateLink<A>(a);

            switch (b)
            {
                case Axis.Direct:
                    elist.Add(j);
                    break;
                case Axis.Inverse:
                    elist.Add(BondOps.Reversed(j));
                    break;
                case Axis.Both:
                    elist.Add(j);
                    elist.Add(BondOps.Reverse(Cloner.DeepClone<ILinkedItem>(j)));
                    break;
            }
            return elist;
        }

        /// <summary>
        /// The link's own registry holds the start, the end and the range itself, with relations
        /// start to range and range to end.
        /// </summary>
        public static ILinkedItem CreateLink<A>(this IRange<A> a) where A : ICursored
        {

            // The link runs from Start to End, with geometry from ShapeExtensions.AsSegment. The
            // casts require the start, the end and the range itself to be IEntity.
            Entity2 j = new Entity2
            {
                Id41 = a.Start.Id,
                OwnerId = a.End.Id,
                Geometry = (Curve2)ShapeExtensions.AsSegment(a),
            };


            EntityRegistry graph = new EntityRegistry();
            graph.Entities.Add(a.Start.Id, (IEntity)a.Start);
            graph.Entities.Add(a.End.Id, (IEntity)a.End);
            graph.Entities.Add(a.Id, (IEntity)a);
            graph.Relations.Add(new Entity2
            {
                Id41 = a.Start.Id,
                OwnerId = a.Id,
            });
            graph.Relations.Add(new Entity2
            {
                Id41 = a.Id,
                OwnerId = a.End.Id,
            });
            j.Registry = graph;
            return j;
        }

        /// <summary>
        /// Returns an empty list whatever the input, so fragment types other than NodeGroup and
        /// EdgeGroup add no links.
        /// </summary>
        private static List<ILinkedItem> FragmentBonds(this IFragment a, Guid b)
        {
            List<ILinkedItem> elist = new List<ILinkedItem>();
            return elist;
        }
    }

    public static class GraphFactory
    {
        /// <summary>
        /// Unseeded and shared by BuildRandom and RandomNeighbours, so point positions and lattice
        /// links differ from run to run.
        /// </summary>
        private static Random random = new Random();
        /// <summary>
        /// Replaced on every BuildGraph call with that call's duplicate map, so it only reflects
        /// the latest build.
        /// </summary>
        private static Dictionary<Guid, IEntity> mergedNodes = new Dictionary<Guid, IEntity>();

        /// <summary>
        ///     マージングオプション作成
        /// </summary>
        public static DefaultQuery CreateOptions(double c = .000001, List<string> d = null)
        {
            DefaultQuery e = new DefaultQuery
            {
                Weight = c,
                ExcludedTags = d == null ? new List<string>() : d
            };
            return e;
        }

        /// <summary>
        /// Forwards with an empty link list.
        /// </summary>
        public static EntityRegistry BuildGraph(List<IEntity> c, DefaultQuery d = null)
        {
            return BuildGraph(c, new List<ILinkedItem>(), d);
        }

        /// <summary>
        /// Forwards with an empty entity list.
        /// </summary>
        public static EntityRegistry BuildGraph(List<ILinkedItem> c, DefaultQuery d = null)
        {
            return BuildGraph(new List<IEntity>(), c, d);
        }

        public static EntityRegistry BuildGraph(List<IEntity> c = null, List<ILinkedItem> d = null, DefaultQuery e = null)
        {
            EntityRegistry g = new EntityRegistry();
            // Inputs are deep-cloned via Cloner.DeepClone, and the merge and remap below work on
            // the copies.
            List<IEntity> nodes = Cloner.DeepClone<List<IEntity>>(c);
            List<ILinkedItem> edges = Cloner.DeepClone<List<ILinkedItem>>(d);
            // Entities carried in each link's Source2 registry are cloned into the node list, so
            // links alone can supply the graph's nodes.
            nodes.AddRange(edges.SelectMany(edge => Cloner.DeepClone(edge.Source2.Entities.Values)).ToList());
            // The emptiness check comes after adding link entities, so a call with only links
            // still builds a graph.
            if (nodes.Count == 0)
            {
                Logger.Warning(StringTable.EmptyGraphMessage());
                return g;
            }

            mergedNodes = GraphExtensions.FindDuplicateNodes(nodes, e);
            // Fragment links are collected from every node in the list, including nodes that
            // FindDuplicateNodes maps onto others; BondOps.Remap then gets the duplicate map.
            nodes.ForEach(node => edges.AddRange(GraphExtensions2.NodeBonds(node)));
            g.Relations.AddRange(edges);
            // Entities are taken from the values of mergedNodes. When several keys map to the same
            // entity, it is added once under its own Id.
            foreach (KeyValuePair<Guid, IEntity> pair in mergedNodes)
            {
                if (!g.Entities.ContainsKey(pair.Value.Id)) g.Entities.Add(pair.Value.Id, pair.Value);
            }
            g = BondOps.Remap(g, mergedNodes);
            BondOps.MakeNamesUnique(g);
            if (g.Relations.Count == 0) Logger.Warning(StringTable.NoRelationsMessage());
            return g;
        }

        /// <summary>
        /// Edgeの作成
        /// </summary>
        public static Entity2 CreateBond(IEntity a, IEntity d, EntityRegistry b = null, double c = 1, Curve2 e = null)
        {
            if (a == null || d == null)
            {
                Logger.Error($"IEntityが指定されていません");
                return null;
            }
            if (b == null) b = new EntityRegistry();

            Entity2 ef = new Entity2
            {
                Id41 = a.Id,
                OwnerId = d.Id,
                Registry = b,
                Weight21 = c,
                Geometry = e
            };
            return ef;
        }

        /// <summary>
        /// Each curve's start (GetValue) and end point are snapped to a component within d, or a
        /// clone of b is placed there. With the default tolerance, two curves meeting at (1,0,0)
        /// share one component, so their links meet at one node.
        /// </summary>
        public static EntityRegistry BuildFromBonds<A>(List<Curve2> a, A b, List<IComponent> c = null, double d = .000001, Axis e = Axis.Direct) where A : IComponent
        {
            if (c == null) c = new List<IComponent>();

            // Matching and additions happen on a deep copy, so the caller's list c is not
            // extended.
            List<IComponent> cCloned = Cloner.DeepClone<List<IComponent>>(c);
            List<ILinkedItem> elist = new List<ILinkedItem>();
            foreach (Curve2 j in a)
            {
                IComponent m = FindOrAddComponent(cCloned, GeometryExtensions3.GetValue(j), d, b);
                IComponent n = FindOrAddComponent(cCloned, GeometryExtensions3.EndPoint(j), d, b);
                Entity2 k = new Entity2
                {
                    Id41 = ((IEntity)m).Id,
                    OwnerId = ((IEntity)n).Id,
                    Geometry = j
                };
                elist.AddRange(ExpandBond(k, e));
            }
            EntityRegistry l = new EntityRegistry();
            cCloned.ForEach(component =>
            {
                IEntity node = (IEntity)component;
                // Null entries are skipped, and a component whose Id is already present is added
                // only once.
                if (node != null && !l.Entities.ContainsKey(node.Id))
                {
                    l.Entities.Add(node.Id, node);
                }
            });
            l.Relations = elist;
            BondOps.MakeNamesUnique(l);
            return l;
        }

        /// <summary>
        /// Draws c random points in box e and clones f at each. A point closer than g to an already
        /// kept one is dropped, so fewer than c nodes can result. Each kept node is then linked to
        /// up to d of its nearest others.
        /// </summary>
        public static EntityRegistry BuildRandom(int c, int d, BoundingBox e, IComponent f, double g = .000001, Axis h = Axis.Direct)
        {
            EntityRegistry l = new EntityRegistry();
            List<IComponent> m = new List<IComponent>();
            List<ILinkedItem> n;
            for (int i = 0; i < c; i++)
            {
                Vector3D p = GeometryFactory.RandomPointFrom(random, e);
                IComponent q = CloneAt(f, p);
                if (!ContainsNear(m, q, g)) m.Add(q);
            }

            n = new List<ILinkedItem>();
            foreach (IComponent r in m)
            {
                // Mutual nearest neighbours get a link in each direction, since every node adds
                // its own links.
                foreach (IComponent t in NearestNeighbours(m, r, d))
                {
                    Entity2 u = new Entity2()
                    {
                        Id41 = ((IEntity)r).Id,
                        OwnerId = ((IEntity)t).Id,
                    };
                    n.AddRange(ExpandBond(u, h));
                }
            }
            m.ForEach(component => l.Entities.Add(((IEntity)component).Id, (IEntity)component));
            l.Relations = n;
            BondOps.MakeNamesUnique(l);
            return l;
        }

        /// <summary>
        /// Builds a c by d by z grid of clones of e with spacing aa, stored as h[z][x][y] at (k*aa,
        /// m*aa, i*aa). For example, c=2, d=3, z=1, aa=1.5 gives 6 nodes with x in {0, 1.5} and y
        /// in {0, 1.5, 3}.
        /// </summary>
        public static EntityRegistry BuildLattice<A>(int c, int d, int z, double aa, A e, Axis f = Axis.Direct) where A : IComponent
        {
            EntityRegistry g = new EntityRegistry();
            List<List<List<IEntity>>> h = new List<List<List<IEntity>>>();
            for (int i = 0; i < z; i++)
            {
                List<List<IEntity>> j = new List<List<IEntity>>();
                for (int k = 0; k < c; k++)
                {
                    List<IEntity> l = new List<IEntity>();
                    for (int m = 0; m < d; m++)
                    {
                        Vector3D n = GeometryFactory.CreatePoint(k * aa, m * aa, i * aa);
                        IComponent node = Cloner.DeepClone<A>(e);
                        node = SeriesExtensions.WithGeometry(node, n);
                        ((IEntity)node).Id = Guid.NewGuid();
                        g.Entities.Add(((IEntity)node).Id, (IEntity)node);
                        l.Add((IEntity)node);
                    }
                    j.Add(l);
                }
                h.Add(j);
            }

            // Each node links to a random subset of its axis neighbours, so a pair may end up
            // linked in both directions, one, or none.
            for (int z1 = 0; z1 < z; z1++)
            {
                for (int x1 = 0; x1 < c; x1++)
                {
                    for (int y1 = 0; y1 < d; y1++)
                    {
                        List<IEntity> n = RandomNeighbours(h, x1, y1, z1);
                        foreach (var t in n)
                        {
                            Entity2 ao = new Entity2
                            {
                                Id41 = h[z1][x1][y1].Id,
                                OwnerId = t.Id
                            };
                            g.Relations.AddRange(ExpandBond(ao, f));
                        }
                    }
                }
            }
            BondOps.MakeNamesUnique(g);
            return g;
        }
        /// <summary>
        /// Reuses the nearest component when it lies at distance d or less. Otherwise it clones e
        /// at c and appends it to b, so later lookups in the same list find it.
        /// </summary>
        private static IComponent FindOrAddComponent(List<IComponent> b, Vector3D c, double d, IComponent e)
        {
            IComponent f = GraphExtensions.NearestTo<IComponent>(b, c);
            if (f == null || GeometryExtensions3.Distance(ShapeExtensions.AsPoint(f), c) > d)
            {
                f = CloneAt(e, c);
                b.Add(f);
            }
            return f;
        }
        /// <summary>
        /// A fresh Guid keeps each clone's Id distinct from the template and from other clones.
        /// </summary>
        private static IComponent CloneAt(this IComponent a, Vector3D b)
        {
            a = Cloner.DeepClone<IComponent>(a);
            a = SeriesExtensions.WithGeometry(a, b);
            ((IEntity)a).Id = Guid.NewGuid();
            return a;
        }
        /// <summary>
        /// Same axis expansion as LinkBonds, except Inverse reverses the given link through
        /// BondOps.Reverse rather than Reversed, and Both reverses a deep clone.
        /// </summary>
        private static List<ILinkedItem> ExpandBond(ILinkedItem a, Axis b)
        {

            List<ILinkedItem> jlist = new List<ILinkedItem>();

            if (b == Axis.Direct) jlist.Add(a);
            if (b == Axis.Inverse) jlist.Add(BondOps.Reverse(a));
            if (b == Axis.Both)
            {
                jlist.Add(a);
                ILinkedItem ns1 = Cloner.DeepClone<ILinkedItem>(a);
                jlist.Add(BondOps.Reverse(ns1));
            }

            return jlist;
        }
        /// <summary>
        /// Uses a strict comparison, so a point exactly c away counts as distinct. This differs
        /// from FindOrAddComponent, which reuses at distance d.
        /// </summary>
        private static bool ContainsNear(List<IComponent> a, IComponent b, double c)
        {
            foreach (var ac in a)
            {
                double ad = GeometryExtensions3.Distance(ShapeExtensions.AsPoint(ac), ShapeExtensions.AsPoint(b));
                if (ad < c)
                {
                    return true;
                }
            }
            return false;
        }

        private static List<IComponent> NearestNeighbours(List<IComponent> a, IComponent b, int c)
        {
            // Index 0 is skipped because the node itself sorts first at distance zero. With 5
            // nodes and c=3, indices 1 to 3 are returned; with c=10, Min(10, 4) keeps 4; a single
            // node yields none.
            var tsort = a.OrderBy(item => GeometryExtensions3.Distance(ShapeExtensions.AsPoint(item), ShapeExtensions.AsPoint(b))).ToList();
            return tsort.GetRange(1, Math.Max(0, Math.Min(c, tsort.Count - 1)));
        }

        private static List<IEntity> RandomNeighbours(List<List<List<IEntity>>> a, int b, int c, int d)
        {
            List<IEntity> elist = new List<IEntity>();

            // y is one above and yy one below c, the reverse of the x and z naming. Each index is
            // bounds-checked before use, so edge and corner nodes get fewer candidates.
            int x = b - 1;
            int xx = b + 1;
            int y = c + 1;
            int yy = c - 1;
            int z = d - 1;
            int zz = d + 1;
            if (x >= 0)
            {
                elist.Add(a[d][x][c]);
            }
            if (xx <= a[0].Count - 1)
            {
                elist.Add(a[d][xx][c]);
            }
            if (yy >= 0)
            {
                elist.Add(a[d][b][yy]);
            }
            if (y <= a[0][0].Count - 1)
            {
                elist.Add(a[d][b][y]);
            }
            if (z >= 0)
            {
                elist.Add(a[z][b][c]);
            }
            if (zz <= a.Count - 1)
            {
                elist.Add(a[zz][b][c]);
            }
            // With two or fewer candidates, all of them are returned without sampling.
            if (elist.Count <= 2) return elist;
            // The upper bound of Next is exclusive, so between 2 and n-1 neighbours are chosen. An
            // interior node with six candidates gets 2 to 5.
            var count = random.Next(2, elist.Count);
            List<IEntity> w = new List<IEntity>();
            // Draws until count distinct entries are taken. The candidates are distinct lattice
            // positions, so enough distinct picks always exist and the loop ends.
            while (w.Count < count)
            {
                var tempElement = elist[random.Next(0, elist.Count)];
                if (w.Contains(tempElement)) continue;
                w.Add(tempElement);
            }
            return w;
        }
    }
}

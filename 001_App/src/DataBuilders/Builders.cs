/*
 * Static factory helpers build the program's model objects, and several do real work along the
 * way. Ranges and bounding boxes are taken from numbers or corner points. A spatial tree is built
 * by recursive partitioning, which splits each group at the midpoint of its longest axis. Samples
 * are bucketed into grid cells by flooring their scaled positions. Entities become DataTables
 * through property reflection. Keyed trees are built from path lists, and two sequences are
 * matched with a comparer.
 */
using Analytics;
using App.Contracts3;
using Diagnostics;
using Geometry;
using Models5;
using Profiles3;
using Reflection.Documentation;
using Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace DataBuilders
{
    public static class Builders
    {

        #region Filters and non-basic functions
        public static ItemGroup CreateAllOf(ConfigBase e1, ConfigBase e2) => new ItemGroup() { Items = new List<ConfigBase> { e1, e2 } };
        /// <summary>
        /// The list is stored by reference, so later changes to the caller's list show up in the
        /// group; the same holds for the list overload of CreateAnyOf.
        /// </summary>
        public static ItemGroup CreateAllOf(List<ConfigBase> e) => new ItemGroup() { Items = e };
        public static NodeReference CreateNot(ConfigBase e) => new NodeReference() { Parent = e };
        public static ChildGroup CreateAnyOf(ConfigBase e1, ConfigBase e2) => new ChildGroup() { Entries = new List<ConfigBase> { e1, e2 } };
        public static ChildGroup CreateAnyOf(List<ConfigBase> e) => new ChildGroup() { Entries = e};
        #endregion

        // Input
        public static NodeGroup CreateInputList(IEnumerable<ConfigBase> e)
            => new NodeGroup() { Children = e.ToList() };
        // Prompt
        public static NamedNode CreateInputText(string e = "")
            => new NamedNode() { Label = e };
        // Group
        public static ProfileEntry CreateLoadResult(List<IEntity> e, ProfileDetails f, string g, DateTime? h = null)
            => new ProfileEntry() { Details = f, Records = e, Description = g, Timestamp = h == null ? DateTime.UtcNow : h.Value };
        // GlobalValue
        public static Analytics.ValueHolder<A> CreateValueBox<A>(A e, int f = 0, bool g = false) => new Analytics.ValueHolder<A>() { Value = e, Rank = f, IsActive = g };
        public static Point3D CreateGridKey(int e, int f, int g) => new Point3D() { X = e, Y = f, Z = g };
        /// <summary>
        /// Divides each coordinate by the cell size f and floors it, so negatives go to the lower
        /// cell: (2.5, -0.5, 3.9) with f = 1 gives (2, -1, 3). A null vector logs a warning and
        /// yields a null key.
        /// </summary>
        public static Point3D CreateGridKey(Vector3D e, double f = 1)
        {
            if (e == null)
            {
                Logger.LogWarning(StringTable.GetCachedText502());
                return null;
            }
            else
            {
                return new Point3D()
                {
                    X = (int)Math.Floor(e.X / f),
                    Y = (int)Math.Floor(e.Y / f),
                    Z = (int)Math.Floor(e.Z / f)
                };
            }
        }
        /// <summary>
        /// Passes the smaller value first, so (5, 2) and (2, 5) give the same interval.
        /// </summary>
        public static Interval CreateRange(double e, double f) => new Interval(Math.Min(e, f), Math.Max(e, f));
        /// <summary>
        /// Finds min and max in one pass after seeding both from the first value; for {3, 1, 5} the
        /// minimum drops to 1, then the maximum rises to 5, giving (1, 5). An empty sequence yields
        /// null.
        /// </summary>
        public static Interval CreateRange(IEnumerable<double> e)
        {
            if (!e.Any())
            {
                return null;
            }
            else
            {
                var f = e.First();
                var g = f;
                foreach (var k in e.Skip(1))
                {
                    if (k < f)
                    {
                        f = k;
                    }
                    else if (k > g)
                    {
                        g = k;
                    }
                }
                return new Interval(f, g);
            }
        }
        /// <summary>
        /// Treats e and f as two corner points and pairs them axis by axis: e = {0, 5}, f = {2, 1}
        /// gives [0, 2] and [1, 5]. Extra coordinates in the longer array are dropped by Zip.
        /// </summary>
        public static IntervalVector CreateBoundingBox(double[] e, double[] f) => CreateBoundingBox(e.Zip(f, (g, k) => new double[] { g, k }));
        public static IntervalVector CreateBoundingBox(IEnumerable<double[]> e)
        {
            if (!e.Any())
            {
                return null;
            }
            else
            {
                // Each array becomes the range of its values on one axis; an empty array gives a
                // null range, which turns the whole box into null below.
                var f = new IntervalVector() { Intervals = e.Select(g => CreateRange(g)).ToArray() };
                if (f.Intervals.Any(g => g == null))
                {
                    return null;
                }
                else
                {
                    return f;
                }
            }
        }
        // Node
        public static TreeNode<A> BuildTree<A>(IEnumerable<A> e, Func<A, IntervalVector> f, int g = 16, int h = 16, int i = 60)
        {
            // Input that is already a tree node is returned as is, without wrapping its items
            // again.
            if ((object)e is TreeNode<A>)
            {
                return (object)e as TreeNode<A>;
            }
            else
            {
                // Each item becomes a one-value leaf whose bounds come from f; the three ints pass
                // straight through to the node-based overload.
                var j = e.Select(k => new TreeNode<A>() { Values = new List<A> { k }, Totals = f(k) }).ToList();
                return BuildTree(j, g, h, i);
            }
        }
        public static TreeNode<A> BuildTree<A>(IEnumerable<TreeNode<A>> e, int f = 16, int g = 16, int h = 60)
        {
            h = Math.Max(2, h);
            // f is the number of groups each split aims for, g is the size above which a group is
            // split again, and h is how many nodes the axis choice samples (at least 2). The
            // combiner makes a parent from its children and adds their Totals with the + operator
            // of the bounds type. A null group gives a childless node with null Totals.
            return Partition<TreeNode<A>, A>(e, j => SplitAtLongestAxis(j as List<TreeNode<A>>, h), j => new TreeNode<A>() { Children = j != null ? j.ToList() : new List<TreeNode<A>>(), Totals = j != null ? j.Select(x => x != null ? x.Totals : null).Aggregate((x, y) => x + y) : null }, f, g);
        }
        /// <summary>
        /// Only reached from Partition with more than the threshold of nodes, so e is never empty
        /// here. Samples f nodes at stride Count / f and adds up their bounds: 120 nodes with f =
        /// 60 gives stride 2 and indices 0, 2, …, 118.
        /// </summary>
        private static PairHolder<List<TreeNode<A>>, List<TreeNode<A>>> SplitAtLongestAxis<A>(List<TreeNode<A>> e, int f = 60)
        {
            f = Math.Min(e.Count, f);
            var g = (int)Math.Floor((decimal)(e.Count / f));
            var h = e[0].Totals;
            for (int n = 1; n < f; n++)
                h += e[n * g].Totals;
            var i = -1;
            var j = double.MinValue;
            // Picks the axis with the largest High - Low; on a tie the first such axis is kept.
            for (int p = 0; p < h.Intervals.Length; p++)
            {
                var q = h.Intervals[p].High - h.Intervals[p].Low;
                if (q > j)
                {
                    j = q;
                    i = p;
                }
            }
            var k = (h.Intervals[i].Low + h.Intervals[i].High) / 2;

            var l = new List<TreeNode<A>>();
            var m = new List<TreeNode<A>>();
            foreach(var u in e)
            {
                // A node goes by the centre of its own bounds on the chosen axis; centres equal to
                // the midpoint go to the second list. If every centre lands on the same side, one
                // list is empty, and Partition then stops splitting.
                if ((u.Totals.Intervals[i].Low + u.Totals.Intervals[i].High) / 2 < k)
                {
                    l.Add(u);
                }
                else
                {
                    m.Add(u);
                }
            }
            return new PairHolder<List<TreeNode<A>>, List<TreeNode<A>>>() { First = l, Second= m };
        }
        public static TreeNode<A> CreateLeaf<A>(A e, IntervalVector f) => new TreeNode<A>() { Values = new List<A> { e }, Totals = f };
        public static TypedValueNode CreateRequest(Type e = null, string f = "") => new TypedValueNode() { ValueType = e, Name = f };
        public static TypedValueNode CreateRequest(Type e, Dictionary<string, object> f, string g = "") => new TypedValueNode() { ValueType = e, Name = g, Properties = f };
        public static TypedValueNode CreateRequest(Type e, IEnumerable<object> f = null, IEnumerable<object> g = null, string h = "")
        {
            var i = new Dictionary<string, object>();

            if (f != null)
            {
                i[StringTable.GetCachedText503()] = f.ToList();
            }

            if (g != null)
            {
                i[StringTable.GetCachedText504()] = g.ToList();
            }

            return CreateRequest(e, i, h);
        }
        // Graph
        public static Batch<A> CreateGroup<A>(List<Point2<A>> e = null, List<Segment<A>> f = null)
        {
            var g = new Batch<A>();
            if (e != null)
            {
                g.Points = e;
            }
            if (f != null)
            {
                g.Segments = f;
            }
            return g;
        }
        public static Segment<A> CreateLink<A>(Point2<A> e, Point2<A> f, double g = 1, Dictionary<string, object> h = null) => new Segment<A>() { Start = e, End = f, Weight = g, Attributes = h };
        public static Point2<A> CreateNode<A>(A e = default(A), Dictionary<string, object> f = null) => new Point2<A>() { Data = e, Metadata = f };
        public static Sample<A> CreateSample<A>(Vector3D e, A f) => new Sample<A>() { Position = e, Reading = f };
        // Partition
        public static A Partition<A, B>(IEnumerable<A> e, Func<IEnumerable<A>, PairHolder<List<A>, List<A>>> f, Func<IEnumerable<A>, A> g, int h = 16, int i = 16) where A : IBounded<B>
        {
            h = Math.Max(h, 2);
            Func<IEnumerable<A>, IEnumerable<IEnumerable<A>>> k = j =>
            {
                var l = new List<List<A>> { j.ToList() };
                while (l.Count < h)
                {
                    var m = IndexOfLargest(l);
                    var n = f(l[m]);
                    l.RemoveAt(m);
                    if (!n.First.Any())
                    {
                        l.Add(n.Second);
                        break;
                    }
                    if (!n.Second.Any())
                    {
                        l.Add(n.First);
                        break;
                    }
                    l.Add(n.First);
                    l.Add(n.Second);
                }
                return l;
            };
            return Partition<A, B>(e, k, g, i);
        }
        public static A Partition<A, B>(IEnumerable<A> e, Func<IEnumerable<A>, IEnumerable<IEnumerable<A>>> f, Func<IEnumerable<A>, A> g, int h = 16) where A : IBounded<B>
        {
            h = Math.Max(h, 2);
            // Only sequences with more than h items are grouped; smaller or null ones go straight
            // to the combiner as a leaf-level group.
            if (e != null && e.Skip(h).Any())
            {
                var k = f(e);
                // A grouping that returns a single group is combined directly instead of
                // recursing, which ends the recursion when the splitter cannot separate the items.
                if (!k.Skip(1).Any())
                {
                    return g(k.First());
                }
                else
                {
                    // Each group is partitioned recursively with the same threshold, and the
                    // resulting subtrees are handed to the combiner as its children.
                    var l = k.Select(m => Partition<A, B>(m, f, g, h));
                    return g(l);
                }
            }
            else
            {
                return g(e);
            }
        }
        /// <summary>
        /// Returns the first index with the most items, so ties go to the earliest group, and an
        /// empty outer list gives 0.
        /// </summary>
        private static int IndexOfLargest<A>(List<List<A>> e)
        {
            var f = 0;
            for (int g = 0; g < e.Count; g++)
            {
                if (e[g].Count > e[f].Count)
                {
                    f = g;
                }
            }
            return f;
        }
        // Grid
        public static Histogram<A> CreateGrid<A>(double e) => new Histogram<A>() { Bandwidth = e };
        public static Histogram<A> CreateGrid<A>(List<Sample<A>> e, double f = 1)
        {
            // Each sample is appended to the bucket for its floored cell; a bucket's list is
            // created the first time its key appears.
            Histogram<A> g = new Histogram<A>() { Bandwidth = f };
            var h = g.Buckets;
            foreach (var j in e)
            {
                var k = CreateGridKey(j.Position, f);
                if (!(h.ContainsKey(k)))
                {
                    h[k] = new List<Sample<A>>();
                }
                h[k].Add(j);
            }
            return g;
        }
        /// <summary>
        /// Sorts a copy, so the caller's list keeps its order; a null list leaves Entries as the
        /// new Ranking sets it.
        /// </summary>
        public static Ranking<A> CreateSortedList<A>(List<A> e = null) where A : IComparable<A>
        {
            var f = new Ranking<A>();
            if (e != null)
            {
                f.Entries = e.ToList ();
                f.Entries.Sort();
            }

            return f;
        }
        // Aggregation
        public static EmptyNode CreateEmptyQuery() => new EmptyNode() { };
        // Export
        public static TableHolder CreateDataTable(string e, List<IEntity> f, bool g = false, bool h = true, bool i = true)
        {
            var j = f.First ();
            var k = j.GetColumnTypes();

            var l = new List<DataColumn>();

            k.RemoveSystemKeys(g, h, i);
            foreach (var o in k)
            {
                l.Add(new DataColumn(o.Key, o.Value));
            }

            var m = new DataTable();
            m.Columns.AddRange(l.ToArray());
            foreach (var q in f)
            {
                var r = q.GetPropertyValues();
                r.RemoveSystemKeys(g, h, i);
                var s = m.NewRow();
                foreach (var u in r)
                {
                    s[u.Key] = u.Value;
                }
                m.Rows.Add(s);
            }
            return new TableHolder() { Table = m, Description = e };
        }
        /// <summary>
        /// Builds a long-format table with one row per (row label, column label) pair, holding
        /// g[o], i[p] and the cell j[o][p]. The label column types come from the first element of
        /// each label list. With 2 row labels and 3 column labels, a 2×3 j gives 6 rows.
        /// </summary>
        public static TableHolder CreateDataTable<A>(string e, string f, List<object> g, string h, List<object> i, List<List<A>> j, string k = "Values")
        {
            var l = new DataTable();

            var m = new DataColumn[] { new DataColumn(f, g.First().GetType()), new DataColumn(h, i.First().GetType()), new DataColumn(k, typeof(A)) };
            l.Columns.AddRange(m);
            // A size mismatch is only logged; the loops below are bounded by both the label counts
            // and j's actual shape, so extra cells or labels are skipped.
            if (!(i.Count * g.Count == j.SelectMany(x => x).Count()))
            {
                Logger.LogError(StringTable.GetCachedText505());
            }
            for (int o = 0; o < Math.Min(g.Count, j.Count); o++)
            {
                for (int p = 0; p < Math.Min(i.Count, j[o].Count); p++)
                {
                    var q = l.NewRow();
                    q[f] = g[o];
                    q[h] = i[p];
                    q[k] = j[o][p];
                    l.Rows.Add(q);
                }
            }
            return new TableHolder() { Table = l, Description = e };
        }
        /// <summary>
        /// Each flag removes one reserved key, and only if it is present.
        /// </summary>
        private static void RemoveSystemKeys<A>(this Dictionary<string, A> e, bool f, bool g, bool h)
        {
            if (f && e.ContainsKey(StringTable.Text117()))
            {
                e.Remove(StringTable.Text117());
            }
            if (g && e.ContainsKey(StringTable.Text255()))
            {
                e.Remove(StringTable.Text255());
            }
            if (h && e.ContainsKey(StringTable.Text260()))
            {
                e.Remove(StringTable.Text260());
            }
        }
        private static Dictionary<string, Type> GetColumnTypes(this IEntity e)
        {
            // The cast makes the DefaultEntity overload apply, since its schema lives in
            // Attributes2 rather than in properties.
            if (e is DefaultEntity)
            {
                return (e as DefaultEntity).GetColumnTypes();
            }
            else
            {
                var f = new Dictionary<string, Type> { };
                foreach (var j in e.GetType().GetProperties())
                {
                    if (!(j.CanRead))
                    {
                        continue;
                    }
                    else if (j.GetMethod.GetParameters().Count() > 0)
                    {
                        continue;
                    }
                    f[j.Name] = j.PropertyType;
                }
                return f;
            }
        }
        /// <summary>
        /// Column types are the runtime types of the attribute values. The three reserved keys are
        /// added with fixed types when absent, so the table always has columns for them unless the
        /// flags remove them.
        /// </summary>
        private static Dictionary<string, Type> GetColumnTypes(this DefaultEntity e)
        {
            var f = new Dictionary<string, Type> { };
            foreach (var h in e.Attributes2)
            {
                f[h.Key] = h.Value.GetType();
            }
            if(!(f.ContainsKey(StringTable.Text117())))
            {
                f[StringTable.Text117()] = typeof(string);
            }
            if (!(f.ContainsKey(StringTable.Text255())))
            {
                f[StringTable.Text255()] = typeof(Guid);
            }
            if (!(f.ContainsKey(StringTable.Text260())))
            {
                f[StringTable.Text260()] = e.Labels.GetType();
            }
            return f;
        }

        // Express
        public static KeyedNode<A> CreateTreeNode<A>(A e, string f = "") => new KeyedNode<A>() { Payload = e, Key = f };
        public static KeyedNode<A> CreateTreeNode<A>(Dictionary<string, KeyedNode<A>> e, string f = "") => new KeyedNode<A>() { ChildrenByKey = e, Key = f };
        /// <summary>
        /// Builds a keyed tree: payload e[k] is stored at the node reached by following the keys in
        /// f[k] from the root, creating missing nodes on the way. Paths ["a","b"] and ["a","c"]
        /// share node "a". Lists of different lengths yield an empty root. A repeated path keeps
        /// the last payload, and an empty path stores the payload on the root.
        /// </summary>
        public static KeyedNode<A> CreateTreeNode<A>(List<A> e, List<List<string>> f, string g = "")
        {
            var h = new KeyedNode<A>() { Key = g };

            if (e.Count != f.Count)
            {
                return h;
            }

            for (int k = 0; k < e.Count; k++)
            {
                var l = h;
                foreach (var o in f[k])
                {
                    if (!l.ChildrenByKey.ContainsKey(o))
                    {
                        l.ChildrenByKey.Add(o, new KeyedNode<A>() { Key = o });
                    }
                    l = l.ChildrenByKey[o];
                }
                l.Payload = e[k];
            }
            return h;
        }
        /// <summary>
        /// Pairs each item of e with the first item of f that g calls equal; an item of f can be
        /// paired with several items of e. Items of e with no partner go to Added.
        /// </summary>
        public static ChangeSet<A> MatchBy<A>(IEnumerable<A> e, IEnumerable<A> f, IEqualityComparer<A> g)
        {
            var h = new ChangeSet<A>();
            foreach (var j in e)
            {
                var k = false;
                foreach (var m in f)
                {
                    if (g.Equals(j, m))
                    {
                        h.Pairs.Add(new Tuple<A, A>(j, m));
                        k = true;
                        break;
                    }
                }
                if (!k)
                {
                    h.Added.Add(j);
                }
            }
            // Removed holds items of f that were never paired. Except compares them with the
            // default equality comparer, not g, and yields each distinct item once.
            h.Removed = f.Except(h.Pairs.Select(x => x.Item2)).ToList();
            return h;
        }
    }
}

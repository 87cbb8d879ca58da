using System;
using System.Collections.Generic;
using System.Linq;

namespace DataBuilders
{
    public static class GraphExtensions
    {
        /// <summary>
        /// Keeps Entries as a binary min-heap: the new item is appended and swapped upward while it
        /// is smaller than its parent at (index - 1) / 2. For example, pushing 2 onto [1,3,5] puts
        /// it at index 3, swaps it with 3 at index 1, then stops below 1. Equal items stop the
        /// climb, so ties keep no insertion order.
        /// </summary>
        public static void HeapPush<A>(this Analytics.Ranking<A> c, A d) where A : IComparable<A>
        {
            List<A> e = c.Entries; e.Add(d);
            for (int f = e.Count - 1, g; f > 0; f = g)
            {
                g = (f - 1) / 2;
                if (e[f].CompareTo(e[g]) >= 0) break;
                A h = e[f]; e[f] = e[g]; e[g] = h;
            }
        }
        public static void ScheduleEvent<A>(this Analytics.Histogram<A> c, Geometry.Vector3D d, A e = default(A))
        {
            // Samples whose positions give the same key from CreateGridKey with the histogram's
            // Bandwidth go into one list. The list is created the first time a key is seen.
            Dictionary<Analytics.Point3D, List<Analytics.Sample<A>>> f = c.Buckets; Analytics.Point3D g = Builders.CreateGridKey(d, c.Bandwidth);
            if (!f.ContainsKey(g)) f[g] = new List<Analytics.Sample<A>>();
            f[g].Add(new Analytics.Sample<A>() { Position = d, Reading = e });
        }
        public static A HeapPop<A>(this Analytics.Ranking<A> c) where A : IComparable<A>
        {
            // Takes the root (the smallest entry), moves the last entry to the root and sifts it
            // down, always toward the smaller child. For [1,2,5,3] it returns 1 and leaves
            // [2,3,5]. After RemoveAt, e is the last valid index. An empty heap throws on d[0].
            List<A> d = c.Entries; int e = d.Count - 1; A f = d[0]; d[0] = d[e]; d.RemoveAt(e--); for (int g = 0; ; ) { int h = g * 2 + 1; if (h > e) break; int i = h + 1; if (i <= e && d[i].CompareTo(d[h]) < 0) h = i; if (d[g].CompareTo(d[h]) <= 0) break; A j = d[g]; d[g] = d[h]; d[h] = j; g = h; }
            return f;
        }
        /// <summary>
        /// With g set, a second segment in the reverse direction is added with the same weight, so
        /// one call makes an undirected link.
        /// </summary>
        public static void AddEdge<A>(this Analytics.Batch<A> c, Analytics.Point2<A> d, Analytics.Point2<A> e, double f = 1, bool g = false)
        { c.Segments.Add(new Analytics.Segment<A>() { Start = d, End = e, Weight = f }); if (g) c.Segments.Add(new Analytics.Segment<A>() { Start = e, End = d, Weight = f }); }
        public static void AddEdge<A>(this Analytics.Batch<A> c, Analytics.Segment<A> d) => c.Segments.Add(d);
        /// <summary>
        /// Removes every segment whose ends match with ==, not just the first. With f set, the
        /// reverse direction is removed as well.
        /// </summary>
        public static void RemoveEdge<A>(this Analytics.Batch<A> c, Analytics.Point2<A> d, Analytics.Point2<A> e, bool f = false)
        { c.Segments.RemoveAll(s => s.Start == d && s.End == e); if (f) c.Segments.RemoveAll(s => s.Start == e && s.End == d); }
        /// <summary>
        /// List.Remove drops only the first equal segment.
        /// </summary>
        public static void RemoveEdge<A>(this Analytics.Batch<A> c, Analytics.Segment<A> d) => c.Segments.Remove(d);
        public static void AddNode<A>(this Analytics.Batch<A> c, Analytics.Point2<A> d) => c.Points.Add(d);
        public static Analytics.Point2<A> AddNode<A>(this Analytics.Batch<A> c, A d) { Analytics.Point2<A> e = Builders.CreateNode(d, null); c.Points.Add(e); return e; }
        /// <summary>
        /// Incident segments are removed before the point, so no segment is left pointing at a
        /// removed node.
        /// </summary>
        public static void RemoveNode<A>(this Analytics.Batch<A> c, Analytics.Point2<A> d)
        { c.Segments.RemoveAll(e => e.Start == d || e.End == d); c.Points.Remove(d); }
        /// <summary>
        /// Math.Round uses midpoint-to-even by default, so 2.5 becomes 2 and 3.5 becomes 4.
        /// </summary>
        public static double RoundTo(this double c, int d = 0) => Math.Round(c, d); 
        /// <summary>
        /// When any child has a payload, children are grouped by key text before the first '(':
        /// "Run(int)", "Run(string)" and "Stop" become groups "Run" and "Stop". Multi-member groups
        /// become a new node holding the originals. Otherwise the method recurses into the
        /// children. If everything falls into one group, the children are left unchanged.
        /// </summary>
        public static Analytics.KeyedNode<A> MergeOverloads<A>(this Analytics.KeyedNode<A> c)
        {
            if (c.ChildrenByKey.Count > 0)
            {
                if (c.ChildrenByKey.Values.Any(n => n.Payload != null))
                {
                    var d = c.ChildrenByKey.GroupBy(p => { int i = p.Key.IndexOf('('); if (i > 0) return p.Key.Substring(0, i); else return p.Key; });
                    if (d.Count() > 1)
                    {
                        Dictionary<string, Analytics.KeyedNode<A>> e = new Dictionary<string, Analytics.KeyedNode<A>>();
                        foreach (var f in d)
                        {
                            // The else binds to the inner if. A lone child with a payload becomes
                            // a new node keyed by the prefix that copies only the payload.
                            if (f.Count() == 1) if (f.First().Value.Payload == null) e.Add(f.Key, f.First().Value); else e.Add(f.Key, new Analytics.KeyedNode<A>() { Key = f.Key, Payload = f.First().Value.Payload });
                            else e.Add(f.Key, new Analytics.KeyedNode<A>() { Key = f.Key, ChildrenByKey = f.ToDictionary(p => p.Key, p => p.Value) });
                        }
                        c.ChildrenByKey = e;
                    }
                }
                else
                {
                    foreach (var e in c.ChildrenByKey.Values) MergeOverloads(e);
                }
            }
            return c;
        }
        public static Analytics.KeyedNode<A> FlattenChains<A>(this Analytics.KeyedNode<A> c)
        {
            // Works bottom-up. A node whose only child has children takes those grandchildren
            // directly, so A→B→{C,D} becomes A→{C,D}.
            foreach (var d in c.ChildrenByKey.Values) FlattenChains(d); if (c.ChildrenByKey.Count == 1 && c.ChildrenByKey.First().Value.ChildrenByKey.Count > 0) c.ChildrenByKey = c.ChildrenByKey.First().Value.ChildrenByKey;
            return c;
        }
        public static Models5.ConfigBase Simplify(this Models5.ConfigBase c)
        {
            // Works on a deep clone, so the caller's tree is untouched. The result is null for an
            // empty composite, or its sole child unless it is a NodeReference.
            var d = Diagnostics.Cloner.DeepClone<Models5.ConfigBase>(c);
            d.FlattenNested();
            if (d is Models5.CompositeFilterNode)
            {
                var e = SpatialExtensions.GetNestedChildren((Models5.CompositeFilterNode)d);
                if (e.Count == 0) return null;
                if (e.Count == 1 && !(d is Models5.NodeReference)) return e[0];
            }
            return d;
        }
        private static void FlattenNested(this Models5.ConfigBase c)
        {
            if (c is Models5.CompositeFilterNode)
            {
                List<Models5.ConfigBase> d = SpatialExtensions.GetNestedChildren((Models5.CompositeFilterNode)c); bool e = false;
                var f = c.GetType();
                // Children of the same concrete type are spliced in place of their parent. Walking
                // backward keeps the indices valid after InsertRange. A detected splice restarts
                // the pass, because the spliced children may be of that type too.
                for (int g = d.Count - 1; g >= 0; g--)
                    if (d[g]?.GetType() == f && f != typeof(Models5.NodeReference)) { Models5.CompositeFilterNode h = (Models5.CompositeFilterNode)d[g]; d.RemoveAt(g); d.InsertRange(g, SpatialExtensions.GetNestedChildren(h)); e = true; }
                if (e) c.FlattenNested();
                else
                    for (int g = d.Count - 1; g >= 0; g--)
                    {
                        // Each child is flattened first, then composites with no children are
                        // dropped. A composite with one child is replaced by that child, or the
                        // child becomes Parent when c is a NodeReference.
                        var h = d[g]; h.FlattenNested(); var i = h as Models5.CompositeFilterNode;
                        if (i != null)
                        {
                            List<Models5.ConfigBase> j = SpatialExtensions.GetNestedChildren(i);
                            if (j.Count == 0) d.RemoveAt(g);
                            else if (j.Count == 1 && !(i is Models5.NodeReference)) { if (c is Models5.NodeReference) ((Models5.NodeReference)c).Parent = (j[0]); else { d.RemoveAt(g); if (j[0].GetType() == c.GetType()) d.InsertRange(g, SpatialExtensions.GetNestedChildren((Models5.CompositeFilterNode)j[0])); else d.Insert(g, j[0]); } }
                        }
                    }
            }
        }
        public static List<List<A>> Transpose<A>(this List<List<A>> c)
        {
            // Rows in the result match the longest input row, and short rows are padded with
            // default(A): [[1,2,3],[4]] gives [[1,4],[2,0],[3,0]].
            var d = c.Any() ? c.Max(r => r.Count) : 0; var e = new List<List<A>>(d); for (var f = 0; f < d; f++) e.Add(new List<A>(c.Count))
            ; for (var h = 0; h < c.Count; h++) { for (var i = 0; i < d; i++) e[i].Add(c[h].Count <= i ? default(A) : c[h][i]); }
            return e;
        }
    }
    /// <summary>
    /// Ordered by Estimate (Cost + Heuristic), so HeapPop returns the state with the lowest
    /// estimate. Parent links allow the path to be traced back.
    /// </summary>
    public class SearchState<A> : IComparable<SearchState<A>>
    {
        public double Cost { get; set; }
        public double Heuristic { get; set; }
        public Analytics.Point2<A> Node { get; set; }
        public bool HasNode { get => Node != null; }
        public double Estimate { get => Cost + Heuristic; }
        public SearchState<A> Parent { get; set; }
        /// <summary>
        /// Leaves Node null, so HasNode is false.
        /// </summary>
        public SearchState() { Node = null; }
        public SearchState(Analytics.Point2<A> a, double b = 0, double c = 0) { Node = a; Cost = b; Heuristic = c; Parent = null; }
        int IComparable<SearchState<A>>.CompareTo(SearchState<A> a) => Estimate.CompareTo(a.Estimate);
    }
}

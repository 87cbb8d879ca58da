/*
 * Extension helpers that edit their targets in place: a binary min-heap kept in IHeap.Items, where
 * Push sifts up and Pop sifts down so that the smallest item stays at index 0, edits to the Nodes
 * and Edges lists of Graph2, grid bucketing of points into a Histogram, reshaping of TreeNode
 * child dictionaries, flattening of component trees, and transposing jagged lists. Push and Pop
 * both rely on the heap order of Items, so that list should only change through them. Simplify is
 * the one method that works on the result of a DeepClone call rather than on its argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Indexing;

namespace Factories
{
    public static class GraphExtensions
    {
        /// <summary>
        /// Sift-up step: the parent of index i is (i - 1) / 2. For example, pushing 2 onto [1, 5,
        /// 3] starts at index 3, swaps with 5 at index 1, then stops because 2 &gt;= 1. Equal items
        /// are not swapped, so an item goes below existing equal items.
        /// </summary>
        public static void Push<A>(this IHeap<A> heap, A item) where A : IComparable<A>
        {
            List<A> items = heap.Items;
            items.Add(item);
            int index;
            for (index = items.Count - 1; index > 0; index = (index - 1) / 2)
            {
                int parent = (index - 1) / 2;
                if (items[index].CompareTo(items[parent]) >= 0) break;
                A swap = items[index];
                items[index] = items[parent];
                items[parent] = swap;
            }
        }

        /// <summary>
        /// Points are grouped by the Cell that Builders2.CreateCell returns for the point and
        /// histogram.CellSize. A cell's list is created the first time a point lands in it.
        /// </summary>
        public static void AddToBucket<A>(this Histogram<A> histogram, Geometry.Model.Point2 point, A value = default(A))
        {
            Dictionary<Cell, List<IBucketEntry<A>>> buckets = histogram.Buckets;
            Cell cell = Builders2.CreateCell(point, histogram.CellSize);
            if (!buckets.ContainsKey(cell)) buckets[cell] = new List<IBucketEntry<A>>();
            buckets[cell].Add(new IBucketEntry<A> { Point = point, Value = value });
        }

        public static void AddEdge<A>(this Graph2<A> graph, INode<A> from, INode<A> to, double weight = 1.0, bool bothDirections = false)
        {
            graph.Edges.Add(new Edge<A> { From = from, To = to, Weight = weight });
            // A two-way link is stored as two separate directed edges with the same weight.
            if (bothDirections) graph.Edges.Add(new Edge<A> { From = to, To = from, Weight = weight });
        }

        public static void AddEdge<A>(this Graph2<A> graph, Edge<A> edge)
        {
            graph.Edges.Add(edge);
        }

        public static void AddNode<A>(this Graph2<A> graph, INode<A> node)
        {
            graph.Nodes.Add(node);
        }

        public static INode<A> CreateNode<A>(this Graph2<A> graph, A value)
        {
            INode<A> node = Builders2.CreateVertex<A>(value, null);
            graph.Nodes.Add(node);
            return node;
        }

        /// <summary>
        /// Only runs when some child has a non-null Value. Children are then grouped by the part of
        /// their key before the first '('. A key that starts with '(' or has no '(' forms its own
        /// group. For example, keys "f(int)", "f(string)" and "g" become "f", which holds both
        /// originals, and "g". If no child has a value, the method recurses instead, because that
        /// else belongs to the inner if.
        /// </summary>
        public static TreeNode<A> Compact<A>(this TreeNode<A> node)
        {
            if (node.Children.Count > 0) if (node.Children.Values.Any(child => child.Value != null))
                {
                    var groups = node.Children.GroupBy(pair =>
                    {
                        int bracket = pair.Key.IndexOf('(');
                        if (bracket > 0) return pair.Key.Substring(0, bracket);
                        return pair.Key;
                    });
                    // A single group would only rename things, so the children are replaced only
                    // when there are at least two groups.
                    if (groups.Count() > 1)
                    {
                        var children = new Dictionary<string, TreeNode<A>>();
                        // The group nodes built here are not compacted further.
                        foreach (var group in groups)
                            if (group.Count() == 1)
                                if (group.First().Value.Value == null)
                                    children.Add(group.Key, group.First().Value);
                                else
                                    children.Add(group.Key, new TreeNode<A> { Name = group.Key, Value = group.First().Value.Value });
                            else
                                children.Add(group.Key, new TreeNode<A> { Name = group.Key, Children = group.ToDictionary(pair => pair.Key, pair => pair.Value) });
                        node.Children = children;
                    }
                }
                else
                    foreach (var child in node.Children.Values)
                        Compact(child);
            return node;
        }

        /// <summary>
        /// Items must not be empty, because items[0] is read first. The last item moves to the root
        /// and sifts down toward the smaller child, with ties going to the left child. With one
        /// item, last becomes -1 and the loop exits at once.
        /// </summary>
        public static A Pop<A>(this IHeap<A> heap) where A : IComparable<A>
        {
            List<A> items = heap.Items;
            int last = items.Count - 1;
            A top = items[0];
            items[0] = items[last];
            items.RemoveAt(last);
            last--;
            int index = 0;
            while (true)
            {
                int child = index * 2 + 1;
                if (child > last) break;
                int right = child + 1;
                if (right <= last)
                    if (items[right].CompareTo(items[child]) < 0)
                        child = right;
                if (items[index].CompareTo(items[child]) <= 0) break;
                A swap = items[index];
                items[index] = items[child];
                items[child] = swap;
                index = child;
            }
            return top;
        }

        public static void RemoveEdgesBetween<A>(this Graph2<A> graph, INode<A> from, INode<A> to, bool bothDirections = false)
        {
            // The casts to object compare by reference, which bypasses any overloaded ==.
            // RemoveAll also deletes duplicate parallel edges.
            graph.Edges.RemoveAll(edge => (object)edge.From == (object)from && (object)edge.To == (object)to);
            if (bothDirections)
                graph.Edges.RemoveAll(edge => (object)edge.From == (object)to && (object)edge.To == (object)from);
        }

        public static void RemoveEdge<A>(this Graph2<A> graph, Edge<A> edge)
        {
            // List.Remove deletes only the first edge that Equals the argument.
            graph.Edges.Remove(edge);
        }

        public static void RemoveNode<A>(this Graph2<A> graph, INode<A> node)
        {
            // Incident edges in both directions are removed first, so no edge is left pointing at
            // the removed node.
            graph.Edges.RemoveAll(edge => (object)edge.From == (object)node || (object)edge.To == (object)node);
            graph.Nodes.Remove(node);
        }

        public static double RoundTo(this double value, int digits = 0)
        {
            // Math.Round with no MidpointRounding uses banker's rounding, so 2.5 gives 2 and 3.5
            // gives 4.
            return Math.Round(value, digits);
        }

        /// <summary>
        /// Post-order. When a node has exactly one child and that child has children of its own,
        /// the child itself is dropped and its children take its place. For example, A→B→{C, D}
        /// becomes A→{C, D}, and B's name and value are lost.
        /// </summary>
        public static TreeNode<A> Collapse<A>(this TreeNode<A> node)
        {
            foreach (TreeNode<A> child in node.Children.Values)
                Collapse(child);
            if (node.Children.Count == 1 && node.Children.Values.First<TreeNode<A>>().Children.Count > 0)
                node.Children = node.Children.Values.First<TreeNode<A>>().Children;
            return node;
        }

        public static Components.ComponentBase Simplify(this Components.ComponentBase component)
        {
            Components.ComponentBase copy = Diagnostics2.Cloner.DeepClone(component);
            Flatten(copy);
            if (copy is Components.CompositeNode)
            {
                List<Components.ComponentBase> children = NodeChildren.GetChildren((Components.CompositeNode)copy);
                // A composite with no children simplifies to null. A non-SingleNode composite with
                // one child is replaced by that child.
                if (children.Count == 0) return null;
                if (children.Count == 1 && !(copy is Components.SingleNode))
                    return children[0];
            }
            return copy;
        }

        /// <summary>
        /// The edits happen in the list that GetChildren returns. Loops run backward so that
        /// removing or splicing at an index does not shift the indices still to visit.
        /// </summary>
        private static void Flatten(this Components.ComponentBase component)
        {
            if (component is Components.CompositeNode)
            {
                List<Components.ComponentBase> children = NodeChildren.GetChildren((Components.CompositeNode)component);
                Type type = component.GetType();
                bool merged = false;
                for (int index = children.Count - 1; index >= 0; index--)
                    if (children[index]?.GetType() == type && type != typeof(Components.SingleNode))
                    {
                        Components.CompositeNode nested = (Components.CompositeNode)children[index];
                        children.RemoveAt(index);
                        children.InsertRange(index, NodeChildren.GetChildren(nested));
                        merged = true;
                    }
                if (merged)
                {
                    // The children spliced in may also have the parent's type, so the whole pass
                    // runs again until nothing merges.
                    Flatten(component);
                }
                else
                    for (int index = children.Count - 1; index >= 0; index--)
                    {
                        Flatten(children[index]);
                        Components.CompositeNode composite = children[index] as Components.CompositeNode;
                        if (composite != null)
                        {
                            List<Components.ComponentBase> grandChildren = NodeChildren.GetChildren(composite);
                            // After the recursive call, empty composites are dropped, and a
                            // non-SingleNode composite with one child is replaced by that child. A
                            // SingleNode parent takes the child through Child instead.
                            if (grandChildren.Count == 0) children.RemoveAt(index);
                            else if (grandChildren.Count == 1 && !(composite is Components.SingleNode))
                                if (component is Components.SingleNode)
                                    ((Components.SingleNode)component).Child = grandChildren[0];
                                else
                                {
                                    children.RemoveAt(index);
                                    // If the single grandchild has the parent's type, its children
                                    // are spliced in rather than the grandchild itself.
                                    if (grandChildren[0].GetType() == component.GetType())
                                        children.InsertRange(index, NodeChildren.GetChildren((Components.CompositeNode)grandChildren[0]));
                                    else
                                        children.Insert(index, grandChildren[0]);
                                }
                        }
                    }
            }
        }

        public static List<List<A>> Transpose<A>(this List<List<A>> rows)
        {
            // Rows may differ in length. The column count is that of the longest row, and shorter
            // rows are padded with default(A). For example, [[1, 2], [3]] gives [[1, 3], [2, 0]].
            // An empty input gives an empty result.
            int columnCount = rows.Any() ? rows.Max(row => row.Count) : 0;
            List<List<A>> columns = new List<List<A>>(columnCount);
            for (int column = 0; column < columnCount; column++)
                columns.Add(new List<A>(rows.Count));
            for (int row = 0; row < rows.Count; row++)
            {
                for (int column = 0; column < columnCount; column++)
                {
                    List<A> target = columns[column];
                    A cellValue = (rows[row].Count <= column) ? default(A) : rows[row][column];
                    target.Add(cellValue);
                }
            }
            return columns;
        }
    }
}

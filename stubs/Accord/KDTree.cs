// Stand-in for Accord.NET's KDTree (Accord.Collections), which the registry does not serve:
// a small working k-d tree with the members the parts call (FromData, Nearest by radius).
using System;
using System.Collections.Generic;

namespace Accord.Collections
{
    /// <summary>A node of the tree: a point, the value stored with it, and the split axis.</summary>
    public class KDTreeNode<T>
    {
        public double[] Position { get; set; }
        public T Value { get; set; }
        public int Axis { get; set; }
        public KDTreeNode<T> Left { get; set; }
        public KDTreeNode<T> Right { get; set; }
        public bool IsLeaf => Left == null && Right == null;
    }

    /// <summary>A node found by a search and its distance to the query point.</summary>
    public struct NodeDistance<TNode>
    {
        public NodeDistance(TNode node, double distance) { Node = node; Distance = distance; }
        public TNode Node { get; }
        public double Distance { get; }
    }

    public static class KDTree
    {
        /// <summary>Builds a balanced tree of the points, each carrying the value at the same index.
        /// With inPlace the given point arrays are used as the nodes' positions, else they are copied.</summary>
        public static KDTree<T> FromData<T>(double[][] points, T[] values, bool inPlace = false)
        {
            if (points == null) throw new ArgumentNullException(nameof(points));
            if (values == null) throw new ArgumentNullException(nameof(values));
            if (points.Length != values.Length) throw new ArgumentException("points and values differ in length");
            int dimensions = points.Length > 0 ? points[0].Length : 0;
            var nodes = new KDTreeNode<T>[points.Length];
            for (int i = 0; i < points.Length; i++)
                nodes[i] = new KDTreeNode<T> { Position = inPlace ? points[i] : (double[])points[i].Clone(), Value = values[i] };
            var tree = new KDTree<T>(dimensions);
            tree.Root = Build(nodes, 0, nodes.Length, 0, dimensions);
            tree.Count = nodes.Length;
            return tree;
        }

        static KDTreeNode<T> Build<T>(KDTreeNode<T>[] nodes, int start, int end, int depth, int dimensions)
        {
            if (start >= end) return null;
            int axis = dimensions == 0 ? 0 : depth % dimensions;
            Array.Sort(nodes, start, end - start, Comparer<KDTreeNode<T>>.Create((a, b) => a.Position[axis].CompareTo(b.Position[axis])));
            int mid = start + (end - start) / 2;
            var node = nodes[mid];
            node.Axis = axis;
            node.Left = Build(nodes, start, mid, depth + 1, dimensions);
            node.Right = Build(nodes, mid + 1, end, depth + 1, dimensions);
            return node;
        }
    }

    public class KDTree<T>
    {
        public KDTree(int dimensions) { Dimensions = dimensions; }

        public int Dimensions { get; }
        public int Count { get; internal set; }
        public KDTreeNode<T> Root { get; internal set; }

        /// <summary>All nodes whose Euclidean distance to position is at most radius, nearest first.</summary>
        public List<NodeDistance<KDTreeNode<T>>> Nearest(double[] position, double radius)
        {
            var result = new List<NodeDistance<KDTreeNode<T>>>();
            Search(Root, position, radius, result);
            result.Sort((a, b) => a.Distance.CompareTo(b.Distance));
            return result;
        }

        void Search(KDTreeNode<T> node, double[] position, double radius, List<NodeDistance<KDTreeNode<T>>> result)
        {
            if (node == null) return;
            double sum = 0;
            for (int i = 0; i < position.Length; i++)
            {
                double d = node.Position[i] - position[i];
                sum += d * d;
            }
            double distance = Math.Sqrt(sum);
            if (distance <= radius) result.Add(new NodeDistance<KDTreeNode<T>>(node, distance));
            double delta = position[node.Axis] - node.Position[node.Axis];
            var near = delta <= 0 ? node.Left : node.Right;
            var far = delta <= 0 ? node.Right : node.Left;
            Search(near, position, radius, result);
            if (Math.Abs(delta) <= radius) Search(far, position, radius, result);
        }
    }
}

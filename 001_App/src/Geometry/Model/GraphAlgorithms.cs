using System;
using System.Collections.Generic;
using System.Linq;
using Analytics;

namespace Geometry
{
    /// <summary>
    /// Grouping of items into connected clusters: two items belong to one cluster when a chain of
    /// connected pairs links them.
    /// </summary>
    public static class GraphAlgorithms
    {
        /// <summary>
        /// The connected groups of the items, in the order their first items appear. The search
        /// runs the given number of passes; one pass already joins every chain.
        /// </summary>
        public static List<List<T>> GroupConnected<T>(List<T> items, Func<T, T, bool> connected, int iterations = 1)
        {
            return Cluster(items, (i, j) => connected(items[i], items[j]));
        }

        /// <summary>
        /// As <see cref="GroupConnected{T}"/>, with a cheap test on each item's key (its box)
        /// before the exact test on the items.
        /// </summary>
        public static List<List<T>> ClusterByConnectivity<T>(List<T> items, Func<T, IntervalVector> key, Func<IntervalVector, IntervalVector, bool> near, Func<T, T, bool> accept, int iterations = 1)
        {
            var keys = items.Select(key).ToList();
            return Cluster(items, (i, j) => near(keys[i], keys[j]) && accept(items[i], items[j]));
        }

        private static List<List<T>> Cluster<T>(List<T> items, Func<int, int, bool> linked)
        {
            var parent = Enumerable.Range(0, items.Count).ToArray();
            int Find(int i) { while (parent[i] != i) i = parent[i] = parent[parent[i]]; return i; }
            for (int i = 0; i < items.Count; i++)
                for (int j = i + 1; j < items.Count; j++)
                    if (Find(i) != Find(j) && linked(i, j)) parent[Find(j)] = Find(i);
            var groups = new Dictionary<int, List<T>>();
            var order = new List<int>();
            for (int i = 0; i < items.Count; i++)
            {
                int root = Find(i);
                if (!groups.TryGetValue(root, out var group)) { groups[root] = group = new List<T>(); order.Add(root); }
                group.Add(items[i]);
            }
            return order.Select(root => groups[root]).ToList();
        }
    }
}

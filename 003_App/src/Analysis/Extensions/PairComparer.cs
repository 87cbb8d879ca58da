/*
 * Treats an asset as an unordered pair of nodes, Root and Parent, compared through a
 * VertexComparer, so an asset equals another whose two ends are swapped.
 */
using System;
using System.Collections.Generic;

namespace Analysis.Extensions
{
    public class PairComparer : IEqualityComparer<Models.Asset>
    {
        private VertexComparer vertexComparer;
        public PairComparer() => vertexComparer = new VertexComparer();
        /// <summary>
        /// The int is passed on as the number of decimal places the vertex comparer rounds to.
        /// </summary>
        public PairComparer(int a) => vertexComparer = new VertexComparer(a);
        public bool Equals(Models.Asset a, Models.Asset b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (a is null || b is null) return false;
            // If the roots match, the result rests on the parents alone and the swapped check is
            // not tried.
            if (vertexComparer.Equals(a.Root, b.Root)) return vertexComparer.Equals(a.Parent, b.Parent);
            if (vertexComparer.Equals(a.Root, b.Parent)) return vertexComparer.Equals(a.Parent, b.Root);
            return false;
        }
        public int GetHashCode(Models.Asset a)
        {
            if (a is null) return 0;
            // XOR is symmetric, so a pair and its swapped form get the same hash.
            return vertexComparer.GetHashCode(a.Root) ^ vertexComparer.GetHashCode(a.Parent);
        }
    }
}

// BondOps.WithVertices, which ModelFactory.CreateRegion(List<Curve2>) calls: a
// node's outline (its entries) set to a loop of contacts, the node handed back for chaining.
using System.Collections.Generic;
using System.Linq;
using Model.Nodes;
using Records4;

namespace GraphBuilding
{
    public static partial class BondOps
    {
        /// <summary>The banded node (a region) with its outline entries (Bands) set to the loop.</summary>
        public static IBandedNode<TOrigin, TEntry> WithVertices<TOrigin, TEntry>(this IBandedNode<TOrigin, TEntry> node, List<Contact> loop)
            where TOrigin : IOriginated
            where TEntry : IEntryNode<TOrigin>
        {
            if (node == null || loop == null) return node;
            node.Bands = loop.Cast<TOrigin>().ToList();
            return node;
        }

        /// <summary>The entry node (an opening) with its entries set to the loop.</summary>
        public static IEntryNode<TOrigin> WithVertices<TOrigin>(this IEntryNode<TOrigin> node, List<Contact> loop)
            where TOrigin : IOriginated
        {
            if (node == null || loop == null) return node;
            node.Entries = loop.Cast<TOrigin>().ToList();
            return node;
        }
    }
}

// The markers of the analytics records, and the builder of a name tree (one level per name segment,
// the item at its last segment) with its trimmer (drops branches that hold no item).
using System.Collections.Generic;
using System.Linq;

namespace Analytics2
{
    public interface Base { }

    public interface GenericBase<A> { }

    public static class NodeTreeBuilder
    {
        /// <summary>Places each item under the path of its segments (same index in <paramref name="paths"/>).</summary>
        public static NamedNode<A> Build<A>(List<A> items, List<List<string>> paths, string rootName)
        {
            var root = new NamedNode<A> { Name = rootName };
            for (int i = 0; i < items.Count && i < paths.Count; i++)
            {
                NamedNode<A> node = root;
                foreach (string segment in paths[i])
                {
                    if (!node.Children.TryGetValue(segment, out NamedNode<A> child))
                        node.Children[segment] = child = new NamedNode<A> { Name = segment };
                    node = child;
                }
                node.Payload = items[i];
            }
            return root;
        }
    }

    public static class NodeTreeTrimmer
    {
        /// <summary>Removes, below <paramref name="node"/>, every branch without an item.</summary>
        public static NamedNode<A> Trim<A>(NamedNode<A> node)
        {
            foreach (var pair in node.Children.ToList())
            {
                Trim(pair.Value);
                if (pair.Value.Children.Count == 0 && EqualityComparer<A>.Default.Equals(pair.Value.Payload, default(A)))
                    node.Children.Remove(pair.Key);
            }
            return node;
        }
    }
}

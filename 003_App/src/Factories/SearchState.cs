/*
 * A search record that holds a graph node, the cost spent so far (GCost), an estimate of the
 * remaining cost (HCost) and a link to the state it came from. States are ordered by GCost +
 * HCost, which fits the IComparable constraint of the Push and Pop heap extensions.
 */
using System;

namespace Factories
{
    public class SearchState<A> : IComparable<SearchState<A>>
    {
        private double gCost;
        private double hCost;
        private Indexing.INode<A> node;
        private SearchState<A> parent;

        public double GCost
        {
            get => gCost;
            set => gCost = value;
        }

        public double HCost
        {
            get => hCost;
            set => hCost = value;
        }

        public Indexing.INode<A> Node
        {
            get => node;
            set => node = value;
        }

        public SearchState<A> Parent
        {
            get => parent;
            set => parent = value;
        }

        public bool HasNode => Node != null;

        public double TotalCost => GCost + HCost;

        public SearchState()
        {
            Node = null;
        }

        public SearchState(Indexing.INode<A> startNode, double startGCost = 0.0, double startHCost = 0.0)
        {
            Node = startNode;
            GCost = startGCost;
            HCost = startHCost;
            Parent = null;
        }

        /// <summary>
        /// The interface is implemented explicitly, so this comparison is reached only through
        /// IComparable, as in generic heap code. Equal totals compare as 0, and a null other
        /// throws.
        /// </summary>
        int IComparable<SearchState<A>>.CompareTo(SearchState<A> other)
        {
            return TotalCost.CompareTo(other.TotalCost);
        }
    }
}

/*
 * Bundles one root Polyline, its child polylines, the ResultItem entries and a depth into an
 * EntityBase record whose values are fixed by the constructor. The getters return readonly fields,
 * and the constructor swaps null collections for empty read-only ones, so Children and Items are
 * never null while Root may be.
 */
namespace App.Results
{
using Resources;
using global::Geometry; // inside namespace App.Results a plain "Geometry" is App.Geometry
using App.Contracts3;
using System.Diagnostics;
using System.Collections.Generic;
using System.Collections.ObjectModel;

    public class ResultGroup :
        EntityBase,
        IDescribed,
        IRecord
    {
        public virtual Polyline Root
            => root;

        public virtual ReadOnlyCollection<Polyline> Children
            => children;

        public virtual ReadOnlyCollection<ResultItem> Items
            => items;

        public virtual int Depth
            => depth;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Polyline root = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ReadOnlyCollection<Polyline> children = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ReadOnlyCollection<ResultItem> items = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int depth = -1;

        /// <summary>
        /// Unlike the other members, Description can be reassigned after construction.
        /// </summary>
        public override string Description { get; set; } = StringTable.Text010();

        public ResultGroup(
            Polyline root = default(Polyline),
            ReadOnlyCollection<Polyline> children = default(ReadOnlyCollection<Polyline>),
            ReadOnlyCollection<ResultItem> items = default(ReadOnlyCollection<ResultItem>),
            int depth = -1
        ) : base()
        {
            this.root = root;
            // For example, new ResultGroup() gives zero children, zero items, a null Root and
            // Depth -1. A collection that is passed in is stored as given, and a
            // ReadOnlyCollection is a view over its list, so changes to that list still show
            // through.
            this.children = children ?? new ReadOnlyCollection<Polyline>(new List<Polyline>());
            this.items = items ?? new ReadOnlyCollection<ResultItem>(new List<ResultItem>());
            this.depth = depth;
        }
    }
}

/*
 * Carries no numeric values, only a read-only copy of a Curve3 sequence, reported under
 * Category2.Empty.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using App.Core;
using Geometry.Model;

namespace App.Contracts
{
    public class EmptySeries : EntityBase, Config2, IResettable, IValued, IAmount
    {
        public virtual Category2 Kind { get => m_Kind; }
        public virtual ReadOnlyCollection<Curve3> Items { get; }
        readonly Category2 m_Kind = Category2.Empty;
        public EmptySeries(IEnumerable<Curve3> items)
        {
            // The class name doesn't limit Items: a non-empty sequence is kept as given.
            Items = new ReadOnlyCollection<Curve3>(items.ToList());
        }
    }
}

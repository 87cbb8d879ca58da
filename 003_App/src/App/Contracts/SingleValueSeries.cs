/*
 * Holds one tagged value and a read-only copy of a Curve3 sequence under Category2.Single, both
 * fixed at construction.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Annotations4;
using App.Core;
using Geometry.Model;

namespace App.Contracts
{
    public class SingleValueSeries : EntityBase, Config2, IResettable, IValued, IAmount
    {
        public virtual Category2 Kind { get => m_Kind; }
        [IndexLabelTag]
        public virtual double Value1 { get; }
        public virtual ReadOnlyCollection<Curve3> Items { get; }
        readonly Category2 m_Kind = Category2.Single;
        public SingleValueSeries(double value1,
                                 IEnumerable<Curve3> items)
        {
            Value1 = value1;
            // An empty items sequence gives an empty Items; a null one throws from ToList.
            Items = new ReadOnlyCollection<Curve3>(items.ToList());
        }
    }
}

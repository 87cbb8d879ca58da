/*
 * Holds three values and a read-only copy of a Curve3 sequence under Category2.Triple, all set in
 * the constructor.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using App.Core;
using Geometry.Model;

namespace App.Contracts
{
    public class ThreeValueSeries : EntityBase, Config2, IResettable, IValued, IAmount
    {
        public virtual Category2 Kind { get => m_Kind; }
        /// <summary>
        /// These values carry no IndexLabelTag, unlike those of ThreeValueTaggedSeries, which holds
        /// the same three values but reports Standard.
        /// </summary>
        public virtual double Value1 { get; }
        public virtual double Value2 { get; }
        public virtual double Value3 { get; }
        public virtual ReadOnlyCollection<Curve3> Items { get; }
        readonly Category2 m_Kind = Category2.Triple;
        public ThreeValueSeries(double value1,
                                double value2,
                                double value3,
                                IEnumerable<Curve3> items)
        {
            Value1 = value1;
            Value2 = value2;
            Value3 = value3;
            Items = new ReadOnlyCollection<Curve3>(items.ToList());
        }
    }
}

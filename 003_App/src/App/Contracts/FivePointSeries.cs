/*
 * Holds five tagged values and a read-only copy of a Curve3 sequence under Category2.Standard,
 * with all state fixed in the constructor.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Annotations4;
using App.Core;
using Geometry.Model;

namespace App.Contracts
{
    public class FivePointSeries : EntityBase, Config2, IResettable, IValued, IAmount
    {
        public virtual Category2 Kind { get => m_Kind; }
        [IndexLabelTag]
        public virtual double Value1 { get; }
        [IndexLabelTag]
        public virtual double Value2 { get; }
        [IndexLabelTag]
        public virtual double Value3 { get; }
        [IndexLabelTag]
        public virtual double Value4 { get; }
        [IndexLabelTag]
        public virtual double Value5 { get; }
        public virtual ReadOnlyCollection<Curve3> Items { get; }
        /// <summary>
        /// Standard is shared with SixValueSeries, NineValueSeries and ThreeValueTaggedSeries, so
        /// Kind alone doesn't tell these classes apart; how many values an instance has must come
        /// from its type.
        /// </summary>
        readonly Category2 m_Kind = Category2.Standard;
        public FivePointSeries(double value1,
                               double value2,
                               double value3,
                               double value4,
                               double value5,
                               IEnumerable<Curve3> items)
        {
            Value1 = value1;
            Value2 = value2;
            Value3 = value3;
            Value4 = value4;
            Value5 = value5;
            // The list is copied first, so Items stays as it was at construction.
            Items = new ReadOnlyCollection<Curve3>(items.ToList());
        }
    }
}

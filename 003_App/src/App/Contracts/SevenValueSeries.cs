/*
 * Holds seven tagged values and a read-only copy of a Curve3 sequence under Category2.Extended,
 * all set in the constructor.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Annotations4;
using App.Core;
using Geometry.Model;

namespace App.Contracts
{
    public class SevenValueSeries : EntityBase, Config2, IResettable, IValued, IAmount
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
        [IndexLabelTag]
        public virtual double Value6 { get; }
        [IndexLabelTag]
        public virtual double Value7 { get; }
        public virtual ReadOnlyCollection<Curve3> Items { get; }
        public SevenValueSeries(double value1,
                                double value2,
                                double value3,
                                double value4,
                                double value5,
                                double value6,
                                double value7,
                                IEnumerable<Curve3> items)
        {
            Value1 = value1;
            Value2 = value2;
            Value3 = value3;
            Value4 = value4;
            // Value6 is set before Value5; each assignment is independent, so the order has no
            // effect.
            Value6 = value6;
            Value5 = value5;
            Value7 = value7;
            Items = new ReadOnlyCollection<Curve3>(items.ToList());
        }
        /// <summary>
        /// Extended is shared with SixValueOffsetSeries, so Kind groups this class with a six-value
        /// series; the initializer runs before the constructor body even though it sits after it.
        /// </summary>
        readonly Category2 m_Kind = Category2.Extended;
    }
}

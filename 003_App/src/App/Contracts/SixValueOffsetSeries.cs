/*
 * Holds six tagged values and a read-only copy of a Curve3 sequence under Category2.Extended. It
 * takes the same arguments as SixValueSeries; in the code shown the only difference is its Kind,
 * which groups it with SevenValueSeries instead of the Standard series.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Annotations4;
using App.Core;
using Geometry.Model;

namespace App.Contracts
{
    public class SixValueOffsetSeries : EntityBase, Config2, IResettable, IValued, IAmount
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
        public virtual ReadOnlyCollection<Curve3> Items { get; }
        /// <summary>
        /// Code that branches on Kind treats this class as Extended, not Standard, even though its
        /// values match those of SixValueSeries.
        /// </summary>
        readonly Category2 m_Kind = Category2.Extended;
        public SixValueOffsetSeries(double value1,
                                    double value2,
                                    double value3,
                                    double value4,
                                    double value5,
                                    double value6,
                                    IEnumerable<Curve3> items)
        {
            Value1 = value1;
            Value2 = value2;
            Value3 = value3;
            Value4 = value4;
            Value5 = value5;
            Value6 = value6;
            // Items is a copy of the sequence, so it stays as built.
            Items = new ReadOnlyCollection<Curve3>(items.ToList());
        }
    }
}

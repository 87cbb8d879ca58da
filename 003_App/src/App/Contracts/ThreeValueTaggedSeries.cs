/*
 * Holds three values marked with IndexLabelTag and a read-only copy of a Curve3 sequence; every
 * property is fixed by the constructor.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Annotations4;
using App.Core;
using Geometry.Model;

namespace App.Contracts
{
    /// <summary>
    /// Three tagged values. Kind is Category2.Standard, the same as the five-, six- and nine-value
    /// series.
    /// </summary>
    public class ThreeValueTaggedSeries : EntityBase, Config2, IResettable, IValued, IAmount
    {
        /// <summary>
        /// It is declared first here, but like any field initializer it runs before the constructor
        /// body wherever it sits, so moving it changes nothing.
        /// </summary>
        readonly Category2 m_Kind = Category2.Standard;
        public virtual Category2 Kind { get => m_Kind; }
        [IndexLabelTag]
        public virtual double Value1 { get; }
        [IndexLabelTag]
        public virtual double Value2 { get; }
        [IndexLabelTag]
        public virtual double Value3 { get; }
        public virtual ReadOnlyCollection<Curve3> Items { get; }
        public ThreeValueTaggedSeries(double value1,
                                      double value2,
                                      double value3,
                                      IEnumerable<Curve3> items)
        {
            Value1 = value1;
            Value2 = value2;
            Value3 = value3;
            // ToList copies the sequence, so Items doesn't follow later changes to the caller's
            // collection.
            Items = new ReadOnlyCollection<Curve3>(items.ToList());
        }
    }
}

/*
 * Holds nine tagged values and a read-only copy of a Curve3 sequence under Category2.Standard. The
 * constructor maps each argument to the property with the same number and copies the items, after
 * which nothing changes.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Annotations4;
using App.Core;
using Geometry.Model;

namespace App.Contracts
{
    public class NineValueSeries : EntityBase, Config2, IResettable, IValued, IAmount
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
        [IndexLabelTag]
        public virtual double Value8 { get; }
        [IndexLabelTag]
        public virtual double Value9 { get; }
        public virtual ReadOnlyCollection<Curve3> Items { get; }
        /// <summary>
        /// Standard is also the Kind of the five-value, six-value and three-value tagged series, so
        /// code switching on Kind reaches the same case for all of them and must tell them apart by
        /// type.
        /// </summary>
        readonly Category2 m_Kind = Category2.Standard;
        public NineValueSeries(double value1,
                               double value2,
                               double value3,
                               double value4,
                               double value5,
                               double value6,
                               double value7,
                               double value8,
                               double value9,
                               IEnumerable<Curve3> items)
        {
            Value1 = value1;
            Value2 = value2;
            Value3 = value3;
            Value4 = value4;
            Value5 = value5;
            Value6 = value6;
            Value7 = value7;
            Value8 = value8;
            Value9 = value9;
            // ToList takes a snapshot, so a lazily produced sequence is enumerated once here, and
            // any exception it throws surfaces from this constructor.
            Items = new ReadOnlyCollection<Curve3>(items.ToList());
        }
    }
}

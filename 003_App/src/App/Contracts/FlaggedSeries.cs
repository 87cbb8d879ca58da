/*
 * Holds six tagged values, an enabled flag and a read-only copy of a Curve3 sequence under
 * Category2.Flagged. The constructor sets each property once and the get-only properties keep them
 * fixed afterwards. AltFlaggedSeries takes the same constructor arguments but reports AltFlagged.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Annotations4;
using App.Core;
using Geometry.Model;

namespace App.Contracts
{
    public class FlaggedSeries : EntityBase, Config2, IResettable, IValued, IAmount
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
        /// <summary>
        /// IsEnabled is stored as given; nothing here ties it to the values or the items.
        /// </summary>
        public virtual bool IsEnabled { get; }
        public virtual ReadOnlyCollection<Curve3> Items { get; }
        public FlaggedSeries(double value1,
                             double value2,
                             double value3,
                             double value4,
                             double value5,
                             double value6,
                             bool isEnabled,
                             IEnumerable<Curve3> items)
        {
            Value1 = value1;
            Value2 = value2;
            Value3 = value3;
            Value4 = value4;
            Value5 = value5;
            Value6 = value6;
            IsEnabled = isEnabled;

            Items = new ReadOnlyCollection<Curve3>(items.ToList());
        }
        /// <summary>
        /// Declared after the constructor, yet its initializer still runs before the constructor
        /// body, so Kind is never unset.
        /// </summary>
        readonly Category2 m_Kind = Category2.Flagged;
    }
}

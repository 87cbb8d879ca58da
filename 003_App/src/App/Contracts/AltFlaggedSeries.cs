/*
 * Holds six numeric values, an enabled flag and a read-only copy of a Curve3 sequence, reported
 * under Category2.AltFlagged. Every property is get-only and set once in the constructor, so an
 * instance doesn't change after it is built unless a derived class overrides the virtual getters.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Annotations4;
using App.Core;
using Geometry.Model;

namespace App.Contracts
{
    public class AltFlaggedSeries : EntityBase, Config2, IResettable, IValued, IAmount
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
        /// <summary>
        /// Unlike Value1 to Value5, this value carries no IndexLabelTag, while FlaggedSeries, which
        /// takes the same arguments, tags its Value6.
        /// </summary>
        public virtual double Value6 { get; }
        public virtual bool IsEnabled { get; }
        public virtual ReadOnlyCollection<Curve3> Items { get; }
        public AltFlaggedSeries(double value1,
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

            // ToList copies the sequence, so later changes to the caller's collection don't show
            // in Items; a null items throws ArgumentNullException, and an empty one gives an empty
            // Items.
            Items = new ReadOnlyCollection<Curve3>(items.ToList());
        }
        /// <summary>
        /// Field initializers run before any constructor body, even before the base constructor, so
        /// Kind is already set while EntityBase's constructor runs.
        /// </summary>
        readonly Category2 m_Kind = Category2.AltFlagged;
    }
}

/*
 * Holds six tagged values, an enabled flag, a locked flag and a read-only copy of a Curve3
 * sequence, reported under Category2.Bounded. Each value is fixed by the constructor and exposed
 * through get-only virtual properties, so nothing changes after construction unless a derived
 * class overrides a getter.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Annotations4;
using App.Core;
using Geometry.Model;


namespace App.Contracts
{
    public class BoundedFlaggedSeries : EntityBase, Config2, IResettable, IValued, IAmount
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
        public virtual bool IsEnabled { get; }
        /// <summary>
        /// IsLocked appears only on this series; the other flagged series carry IsEnabled alone,
        /// and nothing here links the two flags.
        /// </summary>
        public virtual bool IsLocked { get; }
        public virtual ReadOnlyCollection<Curve3> Items { get; }
        readonly Category2 m_Kind = Category2.Bounded;
        public BoundedFlaggedSeries(double value1,
                                    double value2,
                                    double value3,
                                    double value4,
                                    double value5,
                                    double value6,
                                    bool isEnabled,
                                    bool isLocked,
                                    IEnumerable<Curve3> items)
        {
            Value1 = value1;
            Value2 = value2;
            Value3 = value3;
            Value4 = value4;
            Value5 = value5;
            Value6 = value6;
            IsEnabled = isEnabled;
            IsLocked = isLocked;
            // The sequence is copied with ToList before it is wrapped, so the caller's collection
            // can change afterwards without affecting Items; a null items throws.
            Items = new ReadOnlyCollection<Curve3>(items.ToList());
        }
    }
}

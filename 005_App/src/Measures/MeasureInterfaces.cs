/*
 * Declares the quantity facets that the measure interfaces combine. IMeasured and IScored carry
 * comparable values, and IRanked and IWeighted carry primary ones. ISequence exposes ordered
 * elements, and IBounded adds a Limit and a Steps count to IScored.
 */
using System;
using System.Collections.Generic;
using Core;

namespace Measures
{
    public interface IMeasured : IQuantity, IDescribable, IComparable<IQuantity>, IDescribed2
    {
        [Compared]
        IComparable Minimum { get; }

        [Compared]
        IComparable Maximum { get; }
    }

    /// <summary>
    /// The out parameter makes ISequence covariant. For example, an ISequence&lt;IMeasure&gt; can
    /// be passed where an ISequence&lt;IQuantity&gt; is expected, because Elements is read-only.
    /// </summary>
    public interface ISequence<out TElement> : IQuantity, IDescribable, IComparable<IQuantity>, IDescribed2
        where TElement : IQuantity
    {
        IReadOnlyList<TElement> Elements { get; }
    }

    public interface IRanked : IQuantity, IDescribable, IComparable<IQuantity>, IDescribed2
    {
        [Primary]
        IComparable Rank { get; }
    }

    public interface IScored : IQuantity, IDescribable, IComparable<IQuantity>, IDescribed2
    {
        [Compared]
        IComparable Score { get; }
    }

    public interface IWeighted : IQuantity, IDescribable, IComparable<IQuantity>, IDescribed2
    {
        [Primary]
        double Weight { get; }
    }

    /// <summary>
    /// Because IBounded extends IScored, a bounded quantity exposes both Score and Limit.
    /// </summary>
    public interface IBounded : IQuantity, IDescribable, IComparable<IQuantity>, IDescribed2, IScored
    {
        [Compared]
        double Limit { get; }

        int Steps { get; }
    }
}

/*
 * Wraps single numeric values in small model classes, each with one virtual double property that
 * starts at 0.0 and carries a descriptor attribute; two container classes follow them. Several
 * classes share one interface and one attribute, so code that checks only the interface cannot
 * tell, for example, a Timeout from a Bias. ItemGroup gathers IValueHolder instances of any of
 * these kinds, and RuleSet pairs a selection mode with a list of rules.
 */
using System.Collections.Generic;
using App.Descriptors;
using App.Models;

namespace App.Values
{
    ////////////////////////////////////////////
    /// <inheritdoc />
    ////////////////////////////////////////////
    public class ScoreValue : ModelBase, IScoreValue, ElementFilterItem, IEntity, IValueHolder
    {
        /// <summary>
        /// Score is the only property here marked Grounded, and Limit below is the only one marked
        /// Triple.
        /// </summary>
        [Grounded] public virtual double Score { get; set; } = 0.0;
    }

    ////////////////////////////////////////////
    /// <inheritdoc />
    ////////////////////////////////////////////
    public class LimitValue : ModelBase, ILimitValue, ElementFilterItem, IEntity, IValueHolder
    {
        [Triple] public virtual double Limit { get; set; } = 0.0;
    }

    ////////////////////////////////////////////
    /// <inheritdoc />
    ////////////////////////////////////////////
    public class RatioValue : ModelBase, IValueHolder, ElementFilterItem, IEntity
    {
        /// <summary>
        /// RatioValue implements no value-specific interface, only IValueHolder, and carries the
        /// same LevelStepDescriptor as PrioritizedItem.Priority.
        /// </summary>
        [LevelStepDescriptor] public virtual double Ratio { get; set; } = 0.0;
    }

    ////////////////////////////////////////////
    /// <inheritdoc />
    ////////////////////////////////////////////
    public class OffsetValue : ModelBase, IOffsetValue, ElementFilterItem, IEntity, IValueHolder
    {
        /// <summary>
        /// Offset carries RankLevelOffsetTextDescriptor, which is a different attribute from the
        /// LevelOffsetDescriptor on Delay below.
        /// </summary>
        [RankLevelOffsetTextDescriptor] public virtual double Offset { get; set; } = 0.0;
    }

    ////////////////////////////////////////////
    /// <inheritdoc />
    ////////////////////////////////////////////
    public class ThresholdValue : ModelBase, IThresholdValue, ElementFilterItem, IEntity, IValueHolder
    {
        [HeadingDescriptor] public virtual double Threshold { get; set; } = 0.0;
    }

    ////////////////////////////////////////////
    /// <inheritdoc />
    ////////////////////////////////////////////
    public class MarginValue : ModelBase, IThresholdValue, ElementFilterItem, IEntity, IValueHolder
    {
        /// <summary>
        /// MarginValue shares IThresholdValue and HeadingDescriptor with ThresholdValue, so only
        /// the class or property name tells the two apart.
        /// </summary>
        [HeadingDescriptor] public virtual double Margin { get; set; } = 0.0;
    }

    ////////////////////////////////////////////
    /// <inheritdoc />
    ////////////////////////////////////////////
    public class DelayValue : ModelBase, IDelayValue, ElementFilterItem, IEntity, IValueHolder
    {
        [LevelOffsetDescriptor] public virtual double Delay { get; set; } = 0.0;
    }

    ////////////////////////////////////////////
    /// <inheritdoc />
    ////////////////////////////////////////////
    public class TimeoutValue : ModelBase, ITimeoutValue, ElementFilterItem, IEntity, IValueHolder
    {
        /// <summary>
        /// From here through BiasValue, seven classes share ITimeoutValue and WeightDescriptor;
        /// only their class and property names differ.
        /// </summary>
        [WeightDescriptor] public virtual double Timeout { get; set; } = 0.0;
    }

    ////////////////////////////////////////////
    /// <inheritdoc />
    ////////////////////////////////////////////
    public class IntervalValue : ModelBase, ITimeoutValue, ElementFilterItem, IEntity, IValueHolder
    {
        [WeightDescriptor] public virtual double Interval { get; set; } = 0.0;
    }

    ////////////////////////////////////////////
    /// <inheritdoc />
    ////////////////////////////////////////////
    public class ScaleValue : ModelBase, ITimeoutValue, ElementFilterItem, IEntity, IValueHolder
    {
        [WeightDescriptor] public virtual double Scale { get; set; } = 0.0;
    }

    ////////////////////////////////////////////
    /// <inheritdoc />
    ////////////////////////////////////////////
    public class FactorValue : ModelBase, ITimeoutValue, ElementFilterItem, IEntity, IValueHolder
    {
        [WeightDescriptor] public virtual double Factor { get; set; } = 0.0;
    }

    ////////////////////////////////////////////
    /// <inheritdoc />
    ////////////////////////////////////////////
    public class WeightValue : ModelBase, ITimeoutValue, ElementFilterItem, IEntity, IValueHolder
    {
        [WeightDescriptor] public virtual double Weight { get; set; } = 0.0;
    }

    ////////////////////////////////////////////
    /// <inheritdoc />
    ////////////////////////////////////////////
    public class RateValue : ModelBase, ITimeoutValue, ElementFilterItem, IEntity, IValueHolder
    {
        [WeightDescriptor] public virtual double Rate { get; set; } = 0.0;
    }

    ////////////////////////////////////////////
    /// <inheritdoc />
    ////////////////////////////////////////////
    public class BiasValue : ModelBase, ITimeoutValue, ElementFilterItem, IEntity, IValueHolder
    {
        [WeightDescriptor] public virtual double Bias { get; set; } = 0.0;
    }

    ////////////////////////////////////////////
    /// <inheritdoc />
    ////////////////////////////////////////////
    public class ItemGroup : ModelBase
    {
        /// <summary>
        /// Items starts as an empty list for each instance, but the setter lets a caller replace
        /// it, including with null.
        /// </summary>
        public virtual List<IValueHolder> Items { get; set; } = new List<IValueHolder>();
        /// <summary>
        /// Count is a separate settable value; nothing in this class keeps it equal to Items.Count,
        /// so a new group still reports 0 after items are added.
        /// </summary>
        public virtual int                Count { get; set; } = 0;
    }

    ////////////////////////////////////////////
    /// <inheritdoc />
    ////////////////////////////////////////////
    public class PriceValue : ModelBase, IPriceValue, ElementFilterItem, IEntity, IValueHolder
    {
        /// <summary>
        /// PriceValue is the only class here that uses PriceDescriptor and IPriceValue.
        /// </summary>
        [PriceDescriptor] public virtual double Price { get; set; } = 0.0;
    }

    ////////////////////////////////////////////
    /// <inheritdoc />
    ////////////////////////////////////////////
    public class RuleSet : ModelBase
    {
        public virtual SelectionMode Mode  { get; set; } = SelectionMode.Default;
        /// <summary>
        /// Each RuleSet gets its own empty rule list, and Mode stays at SelectionMode.Default until
        /// set.
        /// </summary>
        public virtual List<IRule>   Rules { get; set; } = new List<IRule>();
    }
}

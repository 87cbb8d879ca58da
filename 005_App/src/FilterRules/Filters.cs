/*
 * Declares filter rule classes that each hold one setting for element filtering: a bounding
 * volume, some flags, or a hash set of ids, names, types or numbers. Each set-based class exposes
 * its backing field through a get/set property and creates an empty set in its constructor, so a
 * new instance holds no null set until a caller assigns one. Setters store the given set reference
 * as it is, so the caller and the rule share the same set.
 */
using System;
using System.Collections.Generic;
using Core;
using Geometry;
using Items;

namespace FilterRules
{
    public class ElementFilter2 : IFilterCondition, FilterRule, IDescribable
    {
        /// <summary>
        /// Source starts as null and IsEnabled as false, so a new filter has no volume and is
        /// switched off.
        /// </summary>
        public virtual BoundingVolume Source { get; set; } = null;

        public virtual bool IsEnabled { get; set; } = false;
    }

    public partial class IdSetFilter : SetFilterBase, IFilterCondition, FilterRule, IDescribable
    {
        /// <summary>
        /// Adding an id that is already present leaves the set unchanged, so each id counts once.
        /// </summary>
        public virtual HashSet<long> Ids
        {
            get => ids;
            set => ids = value;
        }

        public IdSetFilter() => Ids = new HashSet<long>();
    }

    public partial class NameSetFilter : SetFilterBase, IFilterCondition, FilterRule, IDescribable
    {
        /// <summary>
        /// The set created here uses the default ordinal string comparer, so names that differ only
        /// in case are separate entries.
        /// </summary>
        public HashSet<string> Names
        {
            get => names;
            set => names = value;
        }

        public NameSetFilter() => Names = new HashSet<string>();
    }

    public partial class IdSetRule : SetRuleBase, IFilterCondition, FilterRule, IDescribable
    {
        public virtual HashSet<long> Ids
        {
            get => ids;
            set => ids = value;
        }

        public IdSetRule() => Ids = new HashSet<long>();
    }

    public partial class IdSetExclusion : SetRuleBase, IFilterCondition, FilterRule, IDescribable
    {
        public virtual HashSet<long> Ids
        {
            get => ids;
            set => ids = value;
        }

        public IdSetExclusion() => Ids = new HashSet<long>();
    }

    public class FlagRule : IFilterCondition, FilterRule, IDescribable
    {
        /// <summary>
        /// By default the rule is visible, unlocked and not hidden.
        /// </summary>
        public virtual bool IsVisible { get; set; } = true;

        public virtual bool IsLocked { get; set; } = false;

        public virtual bool IsHidden { get; set; } = false;
    }

    public class ToggleRule : IFilterCondition, FilterRule, IDescribable
    {
        public virtual bool IsActive { get; set; } = true;
    }

    public partial class TypeSetFilter : IFilterCondition, FilterRule, IDescribable
    {
        /// <summary>
        /// Type objects compare by identity, so a base type and its subclass are distinct entries.
        /// </summary>
        public virtual HashSet<Type> Types
        {
            get => types;
            set => types = value;
        }

        public TypeSetFilter() => Types = new HashSet<Type>();
    }

    public partial class LongSetRule : IFilterCondition, FilterRule, IDescribable
    {
        public virtual HashSet<long> Ids
        {
            get => ids;
            set => ids = value;
        }

        public LongSetRule() => Ids = new HashSet<long>();
    }

    public partial class IntSetFilter : MatchRuleBase, IFilterCondition, FilterRule, IDescribable
    {
        public virtual HashSet<int> Numbers
        {
            get => numbers;
            set => numbers = value;
        }

        public IntSetFilter() => Numbers = new HashSet<int>();
    }

    public partial class NameSetRule : MatchRuleBase, IFilterCondition, FilterRule, IDescribable
    {
        public virtual HashSet<string> Names
        {
            get => names;
            set => names = value;
        }

        public NameSetRule() => Names = new HashSet<string>();
    }
}

// The bases of the element rules and the stored sets of the rule classes in Filters.cs (their other
// halves), which the filter converters (ElementFiltering/FilterConverters.cs) turn into host
// element filters.
using System;
using System.Collections.Generic;

namespace FilterRules
{
    /// <summary>A rule that keeps or drops elements by a set of ids.</summary>
    public abstract class SetRuleBase : mN { }

    /// <summary>A filter that keeps elements by a set of ids or names.</summary>
    public abstract class SetFilterBase : mm { }

    /// <summary>The rules a criteria set keeps elements by category (ids or names of categories).</summary>
    public interface mm : IFilterCondition { }

    /// <summary>The rules a criteria set keeps elements by family (kept or dropped ids).</summary>
    public interface mN : IFilterCondition { }

    /// <summary>A rule that matches elements by a set of numbers or names.</summary>
    public abstract class MatchRuleBase { }

    public partial class IdSetFilter { private HashSet<long> ids; }

    public partial class NameSetFilter { private HashSet<string> names; }

    public partial class IdSetRule { private HashSet<long> ids; }

    public partial class IdSetExclusion { private HashSet<long> ids; }

    public partial class TypeSetFilter { private HashSet<Type> types; }

    public partial class LongSetRule { private HashSet<long> ids; }

    public partial class IntSetFilter { private HashSet<int> numbers; }

    public partial class NameSetRule { private HashSet<string> names; }
}

namespace Items
{
    /// <summary>A rule of an element filter tree (conditions, parents, children).</summary>
    public interface FilterRule { }

    public interface IItemParent { }

    /// <summary>The base of the option items of a filter tree.</summary>
    public abstract class ElementItem { }
}

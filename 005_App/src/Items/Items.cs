/*
 * Declares three FilterRule contracts: a parent holding a FilterRule list, a child holding one
 * parent, and an item carrying ElementItem info.
 */
using System.Collections.Generic;
using Core;

namespace Items;

public interface IParentItem : IItemParent, FilterRule, IDescribable
{
	List<FilterRule> Items { get; set; }
}
public interface IChildItem : IItemParent, FilterRule, IDescribable
{
	FilterRule Parent { get; set; }
}
public interface IItemBase : FilterRule, IDescribable
{
	ElementItem Info { get; set; }
}

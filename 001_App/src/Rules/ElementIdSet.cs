/*
 * Category condition rule that holds a set of element ids, starting empty.
 */
using App.Graph;
using Rules;
using App.Contracts3;
using System.Collections.Generic;
namespace Rules;
public class ElementIdSet : CategoryCondition, FilterRule2, FilterItem, IRecord
{
    public virtual HashSet<long> Ids { get; set; } = new();
}

/*
 * Category rule that holds a set of 32-bit integer ids, empty at first.
 */
using App.Graph;
using Rules;
using App.Contracts3;
using System.Collections.Generic;
namespace Rules;
public class IntIdSet : CategoryRule, FilterRule2, FilterItem, IRecord
{
    public virtual HashSet<int> IntIds { get; set; } = new();
}

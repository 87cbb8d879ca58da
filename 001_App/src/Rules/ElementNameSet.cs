/*
 * Category condition rule that holds element names, and the default comparer treats names that
 * differ in case as distinct.
 */
using App.Graph;
using Rules;
using App.Contracts3;
using System.Collections.Generic;
namespace Rules;
public class ElementNameSet : CategoryCondition, FilterRule2, FilterItem, IRecord
{
    public HashSet<string> Names { get; set; } = new();
}

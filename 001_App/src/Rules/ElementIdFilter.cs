/*
 * Category filter rule with its own set of element ids, empty at first.
 */
using App.Graph;
using Rules;
using App.Contracts3;
using System.Collections.Generic;
namespace Rules;
public class ElementIdFilter : CategoryFilter, FilterRule2, FilterItem, IRecord
{
    public virtual HashSet<long> ElementIds { get; set; } = new();
}

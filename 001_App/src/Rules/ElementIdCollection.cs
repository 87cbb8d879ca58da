/*
 * Category filter rule that holds a set of 64-bit element ids, each kept once.
 */
using App.Graph;
using Rules;
using App.Contracts3;
using System.Collections.Generic;
namespace Rules;
public class ElementIdCollection : CategoryFilter, FilterRule2, FilterItem, IRecord
{
    public virtual HashSet<long> ElementIds { get; set; } = new();
}

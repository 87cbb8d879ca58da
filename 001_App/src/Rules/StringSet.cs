/*
 * Category rule that holds category names as strings, each kept once.
 */
using App.Graph;
using Rules;
using App.Contracts3;
using System.Collections.Generic;
namespace Rules;
public class StringSet : CategoryRule, FilterRule2, FilterItem, IRecord
{
    public virtual HashSet<string> Categories { get; set; } = new();
}

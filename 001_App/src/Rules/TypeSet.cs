/*
 * Filter rule that holds a set of CLR types, each kept once.
 */
using Rules;
using App.Graph;
using App.Contracts3;
using System.Collections.Generic;
namespace Rules;
public class TypeSet : FilterRule2, FilterItem, IRecord
{
    public virtual HashSet<System.Type> Types { get; set; } = new();
}

/*
 * Filter rule that holds a set of element ids, starting empty.
 */
using Rules;
using App.Graph;
using App.Contracts3;
using System.Collections.Generic;
namespace Rules;
public class IdSet : FilterRule2, FilterItem, IRecord
{
    public virtual HashSet<long> Elements { get; set; } = new();
}

/*
 * Holds a list of comparable entries; the constraint lets callers compare or sort them, but
 * nothing here keeps the list in order.
 */
using System;
using System.Collections.Generic;
using App.Contracts3;

namespace Analytics;

public class Ranking<A> : DataNode, IRecord where A : IComparable<A>
{
    private List<A> entries = new List<A>();

    public virtual List<A> Entries
    {
        get
        {
            return entries;
        }
        set
        {
            entries = value;
        }
    }
}

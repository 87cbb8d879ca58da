/*
 * Records changes over one element type as three separate lists: pairs of values, added values and
 * removed values. Each starts empty and each setter replaces its list outright; nothing here keeps
 * the three lists consistent with one another.
 */
using System;
using System.Collections.Generic;
using App.Contracts3;

namespace Analytics;

public class ChangeSet<A> : DataNode, IRecord
{
    /// <summary>
    /// Each tuple holds two values of the element type; nothing here fixes which item of the pair
    /// means what.
    /// </summary>
    private List<Tuple<A, A>> pairs = new List<Tuple<A, A>>();

    private List<A> added = new List<A>();

    private List<A> removed = new List<A>();

    public virtual List<Tuple<A, A>> Pairs
    {
        get
        {
            return pairs;
        }
        set
        {
            pairs = value;
        }
    }

    public virtual List<A> Added
    {
        get
        {
            return added;
        }
        set
        {
            added = value;
        }
    }

    public virtual List<A> Removed
    {
        get
        {
            return removed;
        }
        set
        {
            removed = value;
        }
    }
}

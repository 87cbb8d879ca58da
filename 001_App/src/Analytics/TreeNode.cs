/*
 * A tree node with a list of child nodes, an optional list of values and an optional
 * IntervalVector of totals. Children start as an empty list, while values and totals start null.
 */
using System.Collections.Generic;
using App.Contracts3;

namespace Analytics;

public class TreeNode<A> : IBounded<A>, DataNode, IRecord
{
    private List<TreeNode<A>> children = new List<TreeNode<A>>();

    private List<A> values = null;

    /// <summary>
    /// Combining totals with IntervalVector's + gives null when either side is null or their
    /// dimension counts differ.
    /// </summary>
    private IntervalVector totals = null;

    public virtual List<TreeNode<A>> Children
    {
        get
        {
            return children;
        }
        set
        {
            children = value;
        }
    }

    public virtual List<A> Values
    {
        get
        {
            return values;
        }
        set
        {
            values = value;
        }
    }

    public virtual IntervalVector Totals
    {
        get
        {
            return totals;
        }
        set
        {
            totals = value;
        }
    }
}

/*
 * Cluster holds a level number, a list of nodes and two separate lists of segments. All of them
 * are virtual properties whose backing fields are hidden from the debugger.
 */
using System.Diagnostics;
using System.Collections.Generic;

public class Cluster : ModelBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    int level = 0;
    public virtual int Level
    {
        get { return level; }
        set { level = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    List<Node> items = new List<Node>();
    /// <summary>
    /// Each list starts empty rather than null, but the setter stores whatever it is given,
    /// including null.
    /// </summary>
    public virtual List<Node> Items
    {
        get { return items; }
        set { items = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    List<Segment> links = new List<Segment>();
    public virtual List<Segment> Links
    {
        get { return links; }
        set { links = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    List<Segment> joins = new List<Segment>();
    public virtual List<Segment> Joins
    {
        get { return joins; }
        set { joins = value; }
    }
}

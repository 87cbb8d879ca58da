/*
 * Branch holds two node lists, a length and a root frame. Each is reached through a virtual
 * property over a backing field that the debugger hides, so only the properties appear while
 * debugging.
 */
using System.Diagnostics;
using System.Collections.Generic;

public class Branch : ModelBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    List<Node> nodes = new List<Node>();
    /// <summary>
    /// The getter returns the stored list itself, not a copy, so a caller that adds to it changes
    /// this branch.
    /// </summary>
    public virtual List<Node> Nodes
    {
        get { return nodes; }
        set { nodes = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    List<Node> children = new List<Node>();
    public virtual List<Node> Children
    {
        get { return children; }
        set { children = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    double length = 0.0;
    public virtual double Length
    {
        get { return length; }
        set { length = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    Frame root = new Frame();
    public virtual Frame Root
    {
        get { return root; }
        set { root = value; }
    }
}

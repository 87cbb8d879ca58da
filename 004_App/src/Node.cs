/*
 * Node is the most detailed record in the model: a rank, lists of vector and normal dimensions, a
 * center, tags, a base point, a parent frame and a radius. Branch, Cluster and Segment all hold
 * lists of Node, so one instance can sit in several lists at once, and a change made through any
 * of them is seen by all.
 */
using System.Diagnostics;
using System.Collections.Generic;

public class Node : ModelBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    int rank = 0;
    public virtual int Rank
    {
        get { return rank; }
        set { rank = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    List<Dimension> vectors = new List<Dimension>();
    /// <summary>
    /// Vectors and Normals are separate lists, and nothing here keeps their counts equal.
    /// </summary>
    public virtual List<Dimension> Vectors
    {
        get { return vectors; }
        set { vectors = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    List<Dimension> normals = new List<Dimension>();
    public virtual List<Dimension> Normals
    {
        get { return normals; }
        set { normals = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    Dimension center = new Dimension();
    public virtual Dimension Center
    {
        get { return center; }
        set { center = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    List<Annotation> tags = new List<Annotation>();
    public virtual List<Annotation> Tags
    {
        get { return tags; }
        set { tags = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    Point basePoint = new Point();
    public virtual Point Base
    {
        get { return basePoint; }
        set { basePoint = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    Frame parent = new Frame();
    /// <summary>
    /// Parent is a Frame, not another Node, and it starts as a new empty Frame rather than null.
    /// </summary>
    public virtual Frame Parent
    {
        get { return parent; }
        set { parent = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    double radius = 0.0;
    public virtual double Radius
    {
        get { return radius; }
        set { radius = value; }
    }
}

/*
 * Segment holds start, end and control frames, a list of nodes, an appearance, a label, a tag, a
 * weight, a scale and a kind. Cluster keeps two lists of these, Links and Joins, so the same
 * segment can be referenced from both.
 */
using System.Diagnostics;
using System.Collections.Generic;
using App.Simulation;

public class Segment : ModelBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    Frame start = new Frame();
    public virtual Frame Start
    {
        get { return start; }
        set { start = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    Frame end = new Frame();
    public virtual Frame End
    {
        get { return end; }
        set { end = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    Frame control = new Frame();
    public virtual Frame Control
    {
        get { return control; }
        set { control = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    List<Node> points = new List<Node>();
    /// <summary>
    /// Points holds Node objects, not Point values, and each node carries its own Base point and
    /// Center.
    /// </summary>
    public virtual List<Node> Points
    {
        get { return points; }
        set { points = value; }
    }
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    Appearance style = new Appearance();
    public virtual Appearance Style
    {
        get { return style; }
        set { style = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    ComponentList label = new ComponentList();
    /// <summary>
    /// Label is a ComponentList, the same type Group keeps in its Markers list.
    /// </summary>
    public virtual ComponentList Label
    {
        get { return label; }
        set { label = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    Annotation tag = new Annotation();
    public virtual Annotation Tag
    {
        get { return tag; }
        set { tag = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    double weight = 0.0;
    /// <summary>
    /// Weight and Scale both default to 0.0. Nothing here raises a scale of 0, so code that
    /// multiplies by it gets 0 unless a caller sets it.
    /// </summary>
    public virtual double Weight
    {
        get { return weight; }
        set { weight = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    double scale = 0.0;
    public virtual double Scale
    {
        get { return scale; }
        set { scale = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    Mode kind = Mode.UE;
    public virtual Mode Kind
    {
        get { return kind; }
        set { kind = value; }
    }
}

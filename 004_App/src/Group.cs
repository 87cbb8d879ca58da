/*
 * Group ties an index to a list of clusters and a list of marker component lists, using the same
 * pattern of hidden fields and virtual properties as the other model classes.
 */
using System.Diagnostics;
using System.Collections.Generic;
using App.Simulation;

public class Group : ModelBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    int index = 0;
    public virtual int Index
    {
        get { return index; }
        set { index = value; }
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    List<Cluster> members = new List<Cluster>();
    /// <summary>
    /// Members leads from a group to its clusters, and through their Items and Links to nodes and
    /// segments.
    /// </summary>
    public virtual List<Cluster> Members
    {
        get { return members; }
        set { members = value; }
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    List<ComponentList> markers = new List<ComponentList>();
    public virtual List<ComponentList> Markers
    {
        get { return markers; }
        set { markers = value; }
    }
}

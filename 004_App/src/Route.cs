/*
 * Route bundles a source point, a destination placement, frame lists for waypoints, candidates and
 * backups, a list of cuts, a pivot frame, a distance, a bearing, a range and a mode. Every list
 * starts empty and every object property starts as its own new instance, so a fresh route holds
 * defaults rather than nulls.
 */
using System.Diagnostics;
using System.Collections.Generic;

public class Route : ModelBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    List<Frame> waypoints = new List<Frame>();
    public virtual List<Frame> Waypoints
    {
        get { return waypoints; }
        set { waypoints = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    Placement destination = new Placement();
    public virtual Placement Destination
    {
        get { return destination; }
        set { destination = value; }
    }
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    Point source = new Point();
    public virtual Point Source
    {
        get { return source; }
        set { source = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    List<Frame> candidates = new List<Frame>();
    public virtual List<Frame> Candidates
    {
        get { return candidates; }
        set { candidates = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    List<Frame> backups = new List<Frame>();
    public virtual List<Frame> Backups
    {
        get { return backups; }
        set { backups = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    List<Cut> cuts = new List<Cut>();
    public virtual List<Cut> Cuts
    {
        get { return cuts; }
        set { cuts = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    Frame pivot = new Frame();
    public virtual Frame Pivot
    {
        get { return pivot; }
        set { pivot = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    double distance = 0.0;
    public virtual double Distance
    {
        get { return distance; }
        set { distance = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    Dimension bearing = new Dimension();
    public virtual Dimension Bearing
    {
        get { return bearing; }
        set { bearing = value; }
    }

    /// <summary>
    /// The field is declared as Sample but initialized with a new Point, so Point must be
    /// assignable to Sample, and reading Range gives that point through its Sample type.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    Sample range = new Point();
    public virtual Sample Range
    {
        get { return range; }
        set { range = value; }
    }

    /// <summary>
    /// A new route starts in Mode.UA, while a new Segment's Kind starts in Mode.UE, so the two
    /// classes use different defaults from the same Mode type.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    Mode mode = Mode.UA;
    public virtual Mode Mode
    {
        get { return mode; }
        set { mode = value; }
    }
}

/*
 * Placement combines an origin point with an orientation dimension, and Route uses it as the type
 * of its destination.
 */
using System.Diagnostics;

public class Placement : ModelBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    Point origin = new Point();
    public virtual Point Origin
    {
        get { return origin; }
        set { origin = value; }
    }


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    Dimension orientation = new Dimension();
    public virtual Dimension Orientation
    {
        get { return orientation; }
        set { orientation = value; }
    }
}

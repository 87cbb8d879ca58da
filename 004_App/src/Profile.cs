/*
 * Profile holds four bounds, a step count, a tolerance, an offset and a spread, along with
 * Contour, Finish and Insets objects. Each is behind a virtual property with a field hidden from
 * the debugger.
 */
using System.Diagnostics;
using App.Simulation;

public class Profile : ModelBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    double minX = 0;
    /// <summary>
    /// All four bounds start at 0, so a new profile's bounds collapse to the point (0, 0). Nothing
    /// here checks that MinX stays at or below MaxX, or that MinY stays at or below MaxY.
    /// </summary>
    public virtual double MinX
    {
        get { return minX; }
        set { minX = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    double minY = 0;
    public virtual double MinY
    {
        get { return minY; }
        set { minY = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    double maxX = 0;
    public virtual double MaxX
    {
        get { return maxX; }
        set { maxX = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    double maxY = 0;
    public virtual double MaxY
    {
        get { return maxY; }
        set { maxY = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    int steps = 0;
    /// <summary>
    /// Steps starts at 0, and the setter accepts zero or negative counts, so any caller that
    /// divides by Steps must handle 0 itself.
    /// </summary>
    public virtual int Steps
    {
        get { return steps; }
        set { steps = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    double tolerance = 0;
    public virtual double Tolerance
    {
        get { return tolerance; }
        set { tolerance = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    double offset = 0;
    public virtual double Offset
    {
        get { return offset; }
        set { offset = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    double spread = 0;
    public virtual double Spread
    {
        get { return spread; }
        set { spread = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    Contour contour = new Contour();
    public virtual Contour Contour
    {
        get { return contour; }
        set { contour = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    Finish finish = new Finish();
    public virtual Finish Finish
    {
        get { return finish; }
        set { finish = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    Insets options = new Insets();
    /// <summary>
    /// The property is named Options but typed Insets, and it starts as a new Insets instance, not
    /// null.
    /// </summary>
    public virtual Insets Options
    {
        get { return options; }
        set { options = value; }
    }
}

/*
 * Frame pairs an anchor dimension with an extent reference. Both start as fresh instances for each
 * frame, so two new frames never share them.
 */
using System.Diagnostics;

public class Frame : ModelBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    Dimension anchor = new Dimension();
    public virtual Dimension Anchor
    {
        get { return anchor; }
        set { anchor = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    InstrumentRef extent = new InstrumentRef();
    public virtual InstrumentRef Extent
    {
        get { return extent; }
        set { extent = value; }
    }
}

/*
 * Holds a prefix, a suffix and a separator string together with an AccessMode, on top of
 * TimestampedRecord.
 */
using System.Diagnostics;
using App.Attachments;
using Resources;

namespace App.Queries;

public class FormatOptions2 : TimestampedRecord
{
    /// <summary>
    /// All three strings start from StringTable.Text010() rather than null.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string prefix = StringTable.Text010();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string suffix = StringTable.Text010();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string separator = StringTable.Text010();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private AccessMode state = AccessMode.ReadWrite;

    public virtual string Prefix
    {
        get
        {
            return prefix;
        }
        set
        {
            prefix = value;
        }
    }

    public virtual string Suffix
    {
        get
        {
            return suffix;
        }
        set
        {
            suffix = value;
        }
    }

    public virtual string Separator
    {
        get
        {
            return separator;
        }
        set
        {
            separator = value;
        }
    }

    /// <summary>
    /// Overrides the base State with a field of its own, so reads and writes through State go to
    /// this class's field and not to whatever TimestampedRecord keeps. It starts as
    /// AccessMode.ReadWrite.
    /// </summary>
    public override AccessMode State
    {
        get
        {
            return state;
        }
        set
        {
            state = value;
        }
    }
}

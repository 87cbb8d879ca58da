/*
 * Holds a name in Name4, which starts null, and an Enabled flag, which starts true.
 */
using System.Diagnostics;
using App.Contracts3;

namespace App.Queries;

public class Option : EntityBase
{
    /// <summary>
    /// An option stays on until something sets Enabled to false.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool enabled = true;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string name;

    public virtual string Name4
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }

    public virtual bool Enabled
    {
        get
        {
            return enabled;
        }
        set
        {
            enabled = value;
        }
    }
}

/*
 * Holds a DefaultType that starts null and an IsEnabled flag that starts true, with no logic tying
 * the two together.
 */
using System;
using System.Diagnostics;
using App.Contracts3;

namespace App.Queries;

public class TypeFilter : EntityBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool isEnabled = true;

    /// <summary>
    /// IsEnabled can be true while DefaultType is still null, and nothing here rejects that state.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Type defaultType = null;

    public Type DefaultType
    {
        get
        {
            return defaultType;
        }
        set
        {
            defaultType = value;
        }
    }

    public bool IsEnabled
    {
        get
        {
            return isEnabled;
        }
        set
        {
            isEnabled = value;
        }
    }
}

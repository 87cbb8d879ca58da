/*
 * Two Attribute2 subclasses that implement IRecord: PageCounter stores an integer Limit and
 * NameList stores a list of strings.
 */
using System.Collections.Generic;
using System.Diagnostics;
using App.Contracts3;

namespace App.Queries;

public class PageCounter : Attribute2, IRecord
{
    /// <summary>
    /// Limit starts at 0 and accepts any value, including negatives.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int limit;

    public virtual int Limit
    {
        get
        {
            return limit;
        }
        set
        {
            limit = value;
        }
    }
}
public class NameList : Attribute2, IRecord
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<string> names = new List<string>();

    /// <summary>
    /// Names begins as an empty list and is shared by reference.
    /// </summary>
    public virtual List<string> Names
    {
        get
        {
            return names;
        }
        set
        {
            names = value;
        }
    }
}

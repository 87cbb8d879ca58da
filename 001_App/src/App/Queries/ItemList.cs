/*
 * A Command that also implements IRecord and carries a list of Option entries, exposed by
 * reference so callers edit it in place.
 */
using System.Collections.Generic;
using System.Diagnostics;
using App.Contracts3;

namespace App.Queries;

public class ItemList : Command, IRecord
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<Option> entries = new List<Option>();

    public virtual List<Option> Entries
    {
        get
        {
            return entries;
        }
        set
        {
            entries = value;
        }
    }
}

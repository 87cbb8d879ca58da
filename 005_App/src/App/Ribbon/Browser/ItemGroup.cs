/*
 * Holds a title, a description and an array of ScheduleSort entries, exposed through plain get/set
 * properties with no checks.
 */
using System.Diagnostics;
using App.Scheduling;


namespace App.Ribbon.Browser {

public class ItemGroup : BaseItem
{

/// <summary>
/// Hiding the fields keeps the debugger from showing each value twice, once as field and once as
/// property.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private string title;

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private string description;

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private ScheduleSort[] entries;

public string Title
{
    get
    {
        return title;
    }
    set
    {
        title = value;
    }
}

public string Description
{
    get
    {
        return description;
    }
    set
    {
        description = value;
    }
}

public ScheduleSort[] Entries
{
    get
    {
        return entries;
    }
    set
    {
        // Stores the caller's array reference, so later edits to its elements show through this
        // property.
        entries = value;
    }
}
}
}

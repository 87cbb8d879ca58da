/*
 * Pairs a reflected method with its list of ItemGroups.
 */
using System.Collections.Generic;
using System.Reflection;
using Core;

namespace App.Tracing;

public class CallTrace : RecordBase
{
    public virtual MethodBase Method { get; set; }

    /// <summary>
    /// Starts as an empty list, so callers can add traces without a null check.
    /// </summary>
    public virtual List<ItemGroups> Traces { get; set; } = new List<ItemGroups>();
}

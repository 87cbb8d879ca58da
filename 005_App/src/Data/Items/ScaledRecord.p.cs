/*
 * Backing fields for ScaledRecord; all start at zero, so a new record has Minimum equal to Maximum
 * and Steps at zero until set.
 */
using System.Diagnostics;
namespace Data.Items;
public partial class ScaledRecord
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _minimum = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _maximum = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _opening = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _closing = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _peak = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _trough = default;
    /// <summary>
    /// Steps is the only int field here; the rest are double.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _steps = default;
}

/*
 * Backing fields for LabelledRecord: six doubles start at zero, and Title and Note start from
 * Text9(). Nothing here ties Low, Mid and High together, so Mid is whatever was last set.
 */
using System.Diagnostics;
using static App.Strings.StringTable;
namespace Data.Items;
public partial class LabelledRecord
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _start = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _end = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _step = default;
    /// <summary>
    /// Each instance gets its own call to Text9().
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _title = Text9();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _note = Text9();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _low = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _high = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _mid = default;
}

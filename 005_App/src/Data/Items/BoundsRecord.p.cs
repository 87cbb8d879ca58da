/*
 * Holds the backing fields for the properties in the other part of BoundsRecord, which read and
 * write them directly with no checks. Every field starts at zero or false, so a new record has all
 * coordinates and sizes at zero and Visible and Enabled both false.
 */
using System.Diagnostics;
namespace Data.Items;
public partial class BoundsRecord
{
    /// <summary>
    /// Hidden from debugger variable views so each value shows once, under its property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _left = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _top = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _right = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _bottom = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _width = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _height = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _depth = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _visible = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _enabled = default;
}

/*
 * Holds nine doubles and two flags as plain settable state on a RecordBase-derived record. Each
 * public property reads and writes its own private field, with no checks, conversion or change
 * notification in this class. Every value starts at zero or false from the field initializers, and
 * the empty constructor adds nothing. The properties are virtual, so a derived type can override
 * any accessor. The backing fields are hidden from debugger variable windows, so only the
 * properties show there.
 */
using System.Diagnostics;
using Core;

namespace Data.Items;

public class ItemMetrics : RecordBase, IItem2, IProperties, IDescribable
{
    public virtual double Alpha { get => alpha; set => alpha = value; }
    public virtual double Beta { get => beta; set => beta = value; }
    public virtual double Gamma { get => gamma; set => gamma = value; }
    public virtual double Delta { get => delta; set => delta = value; }
    public virtual double Epsilon { get => epsilon; set => epsilon = value; }
    public virtual double Zeta { get => zeta; set => zeta = value; }
    public virtual double Eta { get => eta; set => eta = value; }
    public virtual double Theta { get => theta; set => theta = value; }
    public virtual double Iota { get => iota; set => iota = value; }
    /// <summary>
    /// Both flags start false, so a new instance is neither enabled nor visible until a caller sets
    /// them.
    /// </summary>
    public virtual bool IsEnabled { get => isEnabled; set => isEnabled = value; }
    public virtual bool IsVisible { get => isVisible; set => isVisible = value; }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double alpha = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double beta = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double gamma = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double delta = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double epsilon = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double zeta = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double eta = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double theta = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double iota = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool isEnabled = false;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool isVisible = false;

    public ItemMetrics() { }
}

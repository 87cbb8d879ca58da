/*
 * Stores readings and their paired base values as independent settable properties on a
 * RecordBase-derived record. Each virtual property passes straight through to a private field that
 * is hidden from debugger windows. Nothing here links a value to its base or validates either one,
 * so callers must keep them consistent. New instances start with every double and the count at
 * zero.
 */
using System.Diagnostics;
using Core;

namespace Data.Items;

public class ItemStats : RecordBase, IItem2, IProperties, IDescribable
{
    public virtual double Pressure { get => pressure; set => pressure = value; }
    public virtual double PressureBase { get => pressureBase; set => pressureBase = value; }
    public virtual double Flow { get => flow; set => flow = value; }
    public virtual double FlowBase { get => flowBase; set => flowBase = value; }
    public virtual double Temperature { get => temperature; set => temperature = value; }
    public virtual double TemperatureBase { get => temperatureBase; set => temperatureBase = value; }
    public virtual double Density { get => density; set => density = value; }
    public virtual double DensityBase { get => densityBase; set => densityBase = value; }
    public virtual double Viscosity { get => viscosity; set => viscosity = value; }
    /// <summary>
    /// Cycles is the only integer member, so callers assign whole counts to it; it starts at zero.
    /// </summary>
    public virtual int Cycles { get => cycles; set => cycles = value; }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double pressure = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double pressureBase = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double flow = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double flowBase = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double temperature = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double temperatureBase = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double density = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double densityBase = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double viscosity = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int cycles = 0;

    public ItemStats() { }
}

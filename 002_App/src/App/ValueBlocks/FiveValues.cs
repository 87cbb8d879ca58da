/*
 * Stores five double values fixed at construction and serves the fourth and fifth as thickness and
 * width through BaseTrackSpec.
 */
using Geometry.Metadata;
namespace App.ValueBlocks
{
public class FiveValues : DataEntityBase, BaseTrackSpec, IDescribed, IIdentified, IAttributed
{
/// <summary>
/// Kept out of debugger windows, and written only by the constructor.
/// </summary>
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _first;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _second;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _third;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _fourth;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _fifth;
/// <summary>
/// Virtual: overriding Fourth or Fifth also changes Thickness or Width, which read these
/// properties.
/// </summary>
[ValueSet05] public virtual double First { get => _first; }
[ValueSet05] public virtual double Second { get => _second; }
[ValueSet05] public virtual double Third { get => _third; }
[ValueSet05] public virtual double Fourth { get => _fourth; }
[ValueSet05] public virtual double Fifth { get => _fifth; }
/// <summary>The thickness and the bend radius the design checks read, as the profile builder uses them.</summary>
double ShapeSpecs.BaseTrackSpec.Thickness => Fourth;
/// <summary>
/// Reachable only through a BaseTrackSpec reference. For example, new FiveValues(1, 2, 3, 0.5, 12)
/// gives Thickness 0.5 and Width 12.
/// </summary>
double ShapeSpecs.BaseTrackSpec.Width => Fifth;
/// <summary>
/// Arguments are stored unchecked, including zero, negative and NaN values.
/// </summary>
public FiveValues(double first, double second, double third, double fourth, double fifth) { _first = first; _second = second; _third = third; _fourth = fourth; _fifth = fifth; }
}
}

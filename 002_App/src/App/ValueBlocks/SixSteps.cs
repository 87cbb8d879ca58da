/*
 * Stores six double values fixed at construction and serves the fifth and sixth as thickness and
 * width to code that reads it as a BaseTrackSpec, through the properties below.
 */
using Geometry.Metadata;
namespace App.ValueBlocks
{
public class SixSteps : DataEntityBase, BaseTrackSpec, IDescribed, IIdentified, IAttributed
{
/// <summary>
/// Kept out of debugger windows, and written only by the constructor.
/// </summary>
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _first;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _second;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _third;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _fourth;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _fifth;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _sixth;
/// <summary>
/// Virtual: overriding Fifth or Sixth also changes Thickness or Width, which read these properties.
/// </summary>
[ValueSet05] public virtual double First { get => _first; }
[ValueSet05] public virtual double Second { get => _second; }
[ValueSet05] public virtual double Third { get => _third; }
[ValueSet05] public virtual double Fourth { get => _fourth; }
[ValueSet05] public virtual double Fifth { get => _fifth; }
[ValueSet05] public virtual double Sixth { get => _sixth; }
/// <summary>The thickness and the bend radius the design checks read, as the profile builder uses them.</summary>
double ShapeSpecs.BaseTrackSpec.Thickness => Fifth;
/// <summary>
/// Reachable only through a BaseTrackSpec reference. For example, new SixSteps(1, 2, 3, 4, 0.5, 12)
/// gives Thickness 0.5 and Width 12.
/// </summary>
double ShapeSpecs.BaseTrackSpec.Width => Sixth;
/// <summary>
/// Every argument is a double and none is checked, so swapped, negative or NaN values are stored
/// unchanged.
/// </summary>
public SixSteps(double first, double second, double third, double fourth, double fifth, double sixth)
{ _first = first; _second = second; _third = third; _fourth = fourth; _fifth = fifth; _sixth = sixth; }
}
}

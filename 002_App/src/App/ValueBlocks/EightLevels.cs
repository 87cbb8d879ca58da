/*
 * Stores eight double values fixed at construction and serves the seventh and eighth as thickness
 * and width to code that reads the object as a BaseTrackSpec. The constructor copies its arguments
 * into readonly fields. The public properties return those fields, and the two interface members
 * read through the properties.
 */
using Geometry.Metadata;
namespace App.ValueBlocks
{
public class EightLevels : DataEntityBase, BaseTrackSpec, IDescribed, IIdentified, IAttributed
{
/// <summary>
/// Kept out of debugger variable windows so each value shows once, under its property. The
/// constructor is the only writer.
/// </summary>
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _first;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _second;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _third;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _fourth;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _fifth;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _sixth;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _seventh;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _eighth;
/// <summary>
/// Virtual: an override of Seventh or Eighth also changes what Thickness and Width return, because
/// they read the properties and not the fields.
/// </summary>
[ValueSet05] public virtual double First { get => _first; }
[ValueSet05] public virtual double Second { get => _second; }
[ValueSet05] public virtual double Third { get => _third; }
[ValueSet05] public virtual double Fourth { get => _fourth; }
[ValueSet05] public virtual double Fifth { get => _fifth; }
[ValueSet05] public virtual double Sixth { get => _sixth; }
[ValueSet05] public virtual double Seventh { get => _seventh; }
[ValueSet05] public virtual double Eighth { get => _eighth; }
/// <summary>
/// Every argument is a double, so swapped positions still compile; each lands in the property of
/// the same ordinal.
/// </summary>
/// <summary>The thickness and the bend radius the design checks read, as the profile builder uses them.</summary>
double ShapeSpecs.BaseTrackSpec.Thickness => Seventh;
/// <summary>
/// Reachable only through a BaseTrackSpec reference, because it is an explicit implementation. For
/// example, new EightLevels(1, 2, 3, 4, 5, 6, 0.5, 12) gives Thickness 0.5 and Width 12.
/// </summary>
double ShapeSpecs.BaseTrackSpec.Width => Eighth;
/// <summary>
/// No argument is checked, so zero, negative, NaN or infinite values are stored and returned
/// unchanged.
/// </summary>
public EightLevels(double first, double second, double third, double fourth, double fifth, double sixth, double seventh, double eighth)
{ _first = first; _second = second; _third = third; _fourth = fourth; _fifth = fifth; _sixth = sixth; _seventh = seventh; _eighth = eighth; }
}
}

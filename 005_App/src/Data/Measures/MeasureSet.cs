/*
 * Keeps five value-and-tolerance pairs as virtual pass-through properties over private
 * zero-initialized fields on a RecordBase-derived record. Each property carries a marker attribute
 * from PropertyTags, either Serialized or Computed. The class reads neither tag, and the setters
 * behave the same whichever tag is present, so any meaning of the tags lies in code that inspects
 * them. WidthValue, HeightValue and DepthTolerance are the ones tagged Computed.
 */
using System.Diagnostics;
using Core;
using PropertyTags;

namespace Data.Measures;

public class MeasureSet : RecordBase, IMeasureSet, IProperties, IDescribable
{
    [Serialized]
    public virtual double LengthValue { get => lengthValue; set => lengthValue = value; }

    [Serialized]
    public virtual double LengthTolerance { get => lengthTolerance; set => lengthTolerance = value; }

    /// <summary>
    /// Despite its Computed tag, WidthValue has an ordinary setter and backing field, so any caller
    /// can assign it directly.
    /// </summary>
    [Computed]
    public virtual double WidthValue { get => widthValue; set => widthValue = value; }

    [Serialized]
    public virtual double WidthTolerance { get => widthTolerance; set => widthTolerance = value; }

    [Computed]
    public virtual double HeightValue { get => heightValue; set => heightValue = value; }

    [Serialized]
    public virtual double HeightTolerance { get => heightTolerance; set => heightTolerance = value; }

    [Serialized]
    public virtual double DepthValue { get => depthValue; set => depthValue = value; }

    /// <summary>
    /// Depth is the one pair whose tolerance, rather than its value, is tagged Computed.
    /// </summary>
    [Computed]
    public virtual double DepthTolerance { get => depthTolerance; set => depthTolerance = value; }

    [Serialized]
    public virtual double WeightValue { get => weightValue; set => weightValue = value; }

    [Serialized]
    public virtual double WeightTolerance { get => weightTolerance; set => weightTolerance = value; }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double lengthValue = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double lengthTolerance = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double widthValue = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double widthTolerance = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double heightValue = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double heightTolerance = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double depthValue = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double depthTolerance = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double weightValue = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double weightTolerance = 0;

    public MeasureSet() { }
}

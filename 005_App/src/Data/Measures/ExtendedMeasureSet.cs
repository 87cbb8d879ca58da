/*
 * Carries thirteen geometric doubles as plain state on a RecordBase-derived record that also
 * implements IExtendedMeasureSet and IDescribed2. They cover start and end points, centre, radii,
 * offset, scale and rotation. Every property is virtual and maps one to one onto a private field
 * hidden from the debugger. No member derives one value from another, so the centre, for example,
 * is not recomputed when the start or end changes.
 */
using System.Diagnostics;
using Core;

namespace Data.Measures;

public class ExtendedMeasureSet : RecordBase, IExtendedMeasureSet, IProperties, IDescribable, IDescribed2
{
    public virtual double StartX { get => startX; set => startX = value; }
    public virtual double StartY { get => startY; set => startY = value; }
    public virtual double EndX { get => endX; set => endX = value; }
    public virtual double EndY { get => endY; set => endY = value; }
    public virtual double CenterX { get => centerX; set => centerX = value; }
    public virtual double CenterY { get => centerY; set => centerY = value; }
    public virtual double RadiusX { get => radiusX; set => radiusX = value; }
    public virtual double RadiusY { get => radiusY; set => radiusY = value; }
    public virtual double OffsetX { get => offsetX; set => offsetX = value; }
    public virtual double OffsetY { get => offsetY; set => offsetY = value; }
    /// <summary>
    /// ScaleX and ScaleY start at zero like every other field, not at one, so a caller that
    /// multiplies by them before setting them gets zero.
    /// </summary>
    public virtual double ScaleX { get => scaleX; set => scaleX = value; }
    public virtual double ScaleY { get => scaleY; set => scaleY = value; }
    /// <summary>
    /// Rotation is stored exactly as given, with no unit or range enforced here.
    /// </summary>
    public virtual double Rotation { get => rotation; set => rotation = value; }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double startX = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double startY = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double endX = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double endY = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double centerX = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double centerY = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double radiusX = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double radiusY = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double offsetX = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double offsetY = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double scaleX = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double scaleY = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double rotation = 0;

    public ExtendedMeasureSet() { }
}

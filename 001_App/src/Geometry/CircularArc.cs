namespace Geometry;

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using App.Geometry;
using App.Settings2;
using App.Contracts3;
using Mechanics;
using Records4;

/// <summary>
/// An arc lies in the XY plane of its frame, with the frame's Z axis as its normal and angles
/// measured in radians.
/// </summary>
public class CircularArc : Curve2, Component, IRecord, Contact, IDescribable
{
    /// <summary>
    /// The coordinate frame of the arc.
    /// </summary>
    public virtual Frame2 Frame
    {
        get => frame;
        set => frame = value;
    }

    /// <summary>
    /// The radius of the arc.
    /// </summary>
    [SettingProfile05]
    public virtual double Radius
    {
        get => radius;
        set => radius = value;
    }

    /// <summary>
    /// The start angle.
    /// </summary>
    [TitleEntry]
    public virtual double StartAngle
    {
        get => startAngle;
        set => startAngle = value;
    }

    /// <summary>
    /// The end angle.
    /// </summary>
    [TitleEntry]
    public virtual double EndAngle
    {
        get => endAngle;
        set => endAngle = value;
    }

    /// <summary>
    /// Performs an explicit conversion from <see cref="Circle"/> to <see cref="CircularArc"/>.
    /// </summary>
    /// <returns>
    /// The result of the conversion.
    /// </returns>
    public static explicit operator CircularArc(Circle circle)
    {
        // The axis is normalized first so the projection below removes exactly the normal
        // component; a zero-length axis divides by zero and yields NaN components.
        double length = Math.Sqrt((circle.Axis.X * circle.Axis.X) + (circle.Axis.Y * circle.Axis.Y) + (circle.Axis.Z * circle.Axis.Z));
        var normal = new Vector3 { X = circle.Axis.X / length, Y = circle.Axis.Y / length, Z = circle.Axis.Z / length };
        // Unit X is parallel to the normal only when the normal's Y and Z are both zero, so unit Y
        // is taken then to keep the projected reference from collapsing to zero length.
        var reference = normal.Y != 0d || normal.Z != 0d ? Vector3.UnitX : Vector3.UnitY;
        // Gram-Schmidt step: subtracts the reference's component along the normal. Example: normal
        // (0,0,1) and reference (1,0,0) give a dot of 0, so the reference stays (1,0,0).
        reference -= (((reference.X * normal.X) + (reference.Y * normal.Y)) + (reference.Z * normal.Z)) * normal;
        length = Math.Sqrt((reference.X * reference.X) + (reference.Y * reference.Y) + (reference.Z * reference.Z));
        reference /= length;
        // Normal cross reference gives the third axis, so reference, binormal and normal form a
        // right-handed orthonormal frame. Example: normal (0,0,1), reference (1,0,0) give binormal
        // (0,1,0).
        var binormal = new Vector3 { X = (normal.Y * reference.Z) - (normal.Z * reference.Y), Y = (normal.Z * reference.X) - (normal.X * reference.Z), Z = (normal.X * reference.Y) - (normal.Y * reference.X) };
        // Circle.Angle holds the circle's radius, so it becomes the arc radius; the arc spans 0 to
        // 2π to describe the whole circle.
        return new CircularArc { Frame = new Frame2(circle.Origin, reference, binormal, normal), Radius = circle.Angle, StartAngle = 0d, EndAngle = 6.2831853071795862d };
    }

    /// <summary>
    /// Performs an explicit conversion from <see cref="CompositeCurve"/> to <see cref="CircularArc"/>.
    /// </summary>
    /// <returns>
    /// The result of the conversion.
    /// </returns>
    public static explicit operator CircularArc(CompositeCurve composite)
    {
        // Only a composite with exactly one curve converts; empty or multi-curve composites return
        // null.
        if (composite.Curves.Count != 1) return null;
        var curve = composite.Curves[0];
        if (curve is CircularArc) return curve as CircularArc;
        if (curve is Circle) return (CircularArc)(curve as Circle);
        if (curve is Ellipse2) return (CircularArc)(curve as Ellipse2);
        // A nested composite is unwrapped by recursing into this same operator.
        if (curve is CompositeCurve) return (CircularArc)(curve as CompositeCurve);
        return null;
    }

    /// <summary>
    /// Performs an explicit conversion from <see cref="Ellipse2"/> to <see cref="CircularArc"/>.
    /// </summary>
    /// <returns>
    /// The result of the conversion.
    /// </returns>
    public static explicit operator CircularArc(Ellipse2 ellipse)
    {
        // An ellipse with unequal radii gives a null circle, and that null is passed on instead of
        // building an arc.
        var circle = (Circle)ellipse; // invokes an explicit conversion operator.
        if (circle == null) return null;
        return (CircularArc)circle; // invokes an explicit conversion operator.
    }

    #region Construction
    /// <summary>
    /// Constructs a new instance of the <see cref="CircularArc"/> class.
    /// </summary>
    public CircularArc()
    {
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Frame2 frame = new Frame2();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double radius = 0d;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double startAngle = 0d;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double endAngle = 0d;
    #endregion
}

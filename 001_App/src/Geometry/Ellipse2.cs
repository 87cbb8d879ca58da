namespace Geometry;

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using App.Geometry;
using App.Settings2;
using App.Contracts3;
using Records4;

public class Ellipse2 : Curve2, Component, IRecord, Contact, IDescribable, IPolylineSource
{
    /// <summary>
    /// The center point.
    /// </summary>
    public virtual Vector3D Center
    {
        get => center;
        set => center = value;
    }

    /// <summary>
    /// The primary unit vector.
    /// </summary>
    public virtual Vector3 MajorAxis
    {
        get => majorAxis;
        set => majorAxis = value;
    }

    /// <summary>
    /// The secondary unit vector.
    /// </summary>
    public virtual Vector3 MinorAxis
    {
        get => minorAxis;
        set => minorAxis = value;
    }

    /// <summary>
    /// The major radius.
    /// </summary>
    [SettingProfile05]
    public virtual double MajorRadius
    {
        get => majorRadius;
        set => majorRadius = value;
    }

    /// <summary>
    /// The minor radius.
    /// </summary>
    [SettingProfile05]
    public virtual double MinorRadius
    {
        get => minorRadius;
        set => minorRadius = value;
    }

    /// <summary>
    /// Performs an explicit conversion from <see cref="Circle"/> to <see cref="Ellipse2"/>.
    /// </summary>
    /// <returns>
    /// The result of the conversion.
    /// </returns>
    public static explicit operator Ellipse2(Circle circle)
    {
        var length = Math.Sqrt((circle.Axis.X * circle.Axis.X) + (circle.Axis.Y * circle.Axis.Y) + (circle.Axis.Z * circle.Axis.Z));
        var normal = new Vector3 { X = circle.Axis.X / length, Y = circle.Axis.Y / length, Z = circle.Axis.Z / length };
        // Unit X is swapped for unit Y when the normal is parallel to X, because projecting X onto
        // that plane would leave a zero vector.
        var reference = normal.Y != 0d || normal.Z != 0d ? Vector3.UnitX : Vector3.UnitY;
        // Removes the reference's component along the normal so the major axis lies in the
        // circle's plane.
        reference -= (((reference.X * normal.X) + (reference.Y * normal.Y)) + (reference.Z * normal.Z)) * normal;
        length = Math.Sqrt((reference.X * reference.X) + (reference.Y * reference.Y) + (reference.Z * reference.Z));
        reference /= length;
        var binormal = new Vector3 { X = (normal.Y * reference.Z) - (normal.Z * reference.Y), Y = (normal.Z * reference.X) - (normal.X * reference.Z), Z = (normal.X * reference.Y) - (normal.Y * reference.X) };
        // Both radii take the circle's radius, which Angle holds; the major and minor axes are the
        // in-plane orthonormal pair built above.
        return new Ellipse2 { Center = circle.Origin, MajorAxis = reference, MinorAxis = binormal, MajorRadius = circle.Angle, MinorRadius = circle.Angle };
    }
    
    /// <summary>
    /// Performs an explicit conversion from <see cref="CompositeCurve"/> to <see cref="Ellipse2"/>.
    /// </summary>
    /// <returns>
    /// The result of the conversion.
    /// </returns>
    public static explicit operator Ellipse2(CompositeCurve composite)
    {
        // Only a composite with exactly one curve converts; nested composites are unwrapped by
        // recursing into this operator.
        if (composite.Curves.Count != 1) return null;
        var curve = composite.Curves[0];
        if (curve is Ellipse2) return curve as Ellipse2;
        if (curve is Circle) return (Ellipse2)(curve as Circle);
        if (curve is CircularArc) return (Ellipse2)(curve as CircularArc);
        if (curve is CompositeCurve) return (Ellipse2)(curve as CompositeCurve);
        return null;
    }

    /// <summary>
    /// Performs an explicit conversion from <see cref="CircularArc"/> to <see cref="Ellipse2"/>.
    /// </summary>
    /// <returns>
    /// The result of the conversion.
    /// </returns>
    public static explicit operator Ellipse2(CircularArc arc)
    {
        // Goes through Circle, so only full-turn arcs convert and partial arcs return null.
        var circle = (Circle)arc; // invokes an explicit conversion operator.
        if (circle == null) return null;
        return (Ellipse2)circle; // invokes an explicit conversion operator.
    }

    #region Construction
    /// <summary>
    /// Constructs a new instance of the <see cref="Ellipse2"/> class.
    /// </summary>
    public Ellipse2()
    {
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Vector3D center = new Vector3D();

    /// <summary>
    /// The default axes are unit X and unit Y, which puts a new ellipse in the XY plane.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Vector3 majorAxis = new Vector3 { X = 1d, Y = 0d, Z = 0d };

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Vector3 minorAxis = new Vector3 { X = 0d, Y = 1d, Z = 0d };

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double majorRadius = 0d;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double minorRadius = 0d;
    #endregion
}

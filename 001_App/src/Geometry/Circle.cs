namespace Geometry;

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using App.Geometry;
using App.Settings2;
using App.Contracts3;
using Records4;

public class Circle : Curve2, Component, IRecord, Contact, IDescribable, IPolylineSource
{
    /// <summary>
    /// The origin coordinate.
    /// </summary>
    public virtual Vector3D Origin
    {
        get => origin;
        set => origin = value;
    }

    /// <summary>
    /// The normal vector.
    /// </summary>
    public virtual Vector3 Axis
    {
        get => axis;
        set => axis = value;
    }

    /// <summary>
    /// The radius of the circle.
    /// </summary>
    [SettingProfile05]
    public virtual double Angle
    {
        get => angle;
        set => angle = value;
    }

    /// <summary>
    /// Performs an explicit conversion from <see cref="CompositeCurve"/> to <see cref="Circle"/>.
    /// </summary>
    /// <returns>
    /// The result of the conversion.
    /// </returns>
    public static explicit operator Circle(CompositeCurve composite)
    {
        // Only a single-curve composite converts; empty or multi-curve composites return null, and
        // nested composites recurse.
        if (composite.Curves.Count != 1) return null;
        var curve = composite.Curves[0];
        if (curve is Circle) return curve as Circle;
        if (curve is CircularArc) return (Circle)(curve as CircularArc);
        if (curve is Ellipse2) return (Circle)(curve as Ellipse2);
        if (curve is CompositeCurve) return (Circle)(curve as CompositeCurve);
        return null;
    }

    /// <summary>
    /// Performs an explicit conversion from <see cref="Ellipse2"/> to <see cref="Circle"/>.
    /// </summary>
    /// <returns>
    /// The result of the conversion.
    /// </returns>
    public static explicit operator Circle(Ellipse2 ellipse)
    {
        // Only an ellipse whose radii differ by at most 1e-06 counts as a circle; otherwise the
        // result is null.
        if (Math.Abs(ellipse.MajorRadius - ellipse.MinorRadius) > 1e-06) return null;
        Vector3 major = ellipse.MajorAxis, minor = ellipse.MinorAxis;
        // The normal is major cross minor; it is unit length only when the two axes are unit
        // length and perpendicular, since it is not normalized here.
        var normal = new Vector3 { X = (major.Y * minor.Z) - (major.Z * minor.Y), Y = (major.Z * minor.X) - (major.X * minor.Z), Z = (major.X * minor.Y) - (major.Y * minor.X) };
        return new Circle { Origin = ellipse.Center, Angle = ellipse.MajorRadius, Axis = normal };
    }

    /// <summary>
    /// Performs an explicit conversion from <see cref="CircularArc"/> to <see cref="Circle"/>.
    /// </summary>
    /// <returns>
    /// The result of the conversion.
    /// </returns>
    public static explicit operator Circle(CircularArc arc)
    {
        // Only an arc spanning a full turn, 2π within 1e-06, converts. Example: 0 to π returns
        // null, and so does 2π to 0, because the difference is signed.
        if (Math.Abs(arc.EndAngle - arc.StartAngle - 6.2831853071795862d) > 1e-06) return null;
        // The arc's frame Z axis becomes the circle's normal, and the arc radius becomes Angle,
        // which holds the circle's radius.
        return new Circle { Origin = arc.Frame.Rotation, Axis = arc.Frame.AxisZ, Angle = arc.Radius };
    }

    #region Construction
    /// <summary>
    /// Constructs a new instance of the <see cref="Circle"/> class.
    /// </summary>
    public Circle()
    {
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Vector3D origin = new Vector3D();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Vector3 axis = new Vector3 { X = 0d, Y = 0d, Z = 1d };

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double angle = 0d;
    #endregion
}

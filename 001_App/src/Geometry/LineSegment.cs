namespace Geometry;

using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using App.Geometry;
using App.Settings2;
using App.Contracts3;
using Records4;

public partial class LineSegment : Curve2, Component, IRecord, Contact, IDescribable
{
    /// <summary>
    /// The first endpoint.
    /// </summary>
    public virtual Vector3D First
    {
        get => first;
        set => first = value;
    }

    /// <summary>
    /// The second endpoint.
    /// </summary>
    public virtual Vector3D Second
    {
        get => second;
        set => second = value;
    }

    /// <summary>
    /// Whether the segment is closed.
    /// </summary>
    public virtual bool IsClosed
    {
        get => isClosed;
        set => isClosed = value;
    }

    /// <summary>
    /// Performs an explicit conversion from <see cref="Polyline"/> to <see cref="LineSegment"/>.
    /// </summary>
    /// <returns>
    /// The result of the conversion.
    /// </returns>
    public static explicit operator LineSegment(Polyline polyline)
    {
        // Only a polyline of exactly two corners maps to a segment; any other count returns null.
        if (polyline.Corners.Count != 2) return null;
        return new LineSegment { First = polyline.Corners[0], Second = polyline.Corners[1] };
    }

    /// <summary>
    /// Performs an explicit conversion from <see cref="ParametricCurve"/> to <see cref="LineSegment"/>.
    /// </summary>
    /// <returns>
    /// The result of the conversion.
    /// </returns>
    public static explicit operator LineSegment(ParametricCurve curve)
    {
        // Only a curve of exactly two points maps to a segment; IsClosed is left false.
        if (curve.Points.Count != 2) return null;
        return new LineSegment { First = curve.Points[0], Second = curve.Points[1] };
    }

    /// <summary>
    /// Performs an explicit conversion from <see cref="CompositeCurve"/> to <see cref="LineSegment"/>.
    /// </summary>
    /// <returns>
    /// The result of the conversion.
    /// </returns>
    public static explicit operator LineSegment(CompositeCurve composite)
    {
        // Only a composite holding exactly one curve converts; an empty or multi-curve composite
        // returns null.
        if (composite.Curves.Count != 1) return null;
        var curve = composite.Curves[0];
        if (curve is LineSegment) return curve as LineSegment;
        if (curve is Polyline) return (LineSegment)(curve as Polyline);
        if (curve is ParametricCurve) return (LineSegment)(curve as ParametricCurve);
        // A nested composite is unwrapped by recursing into this operator until a convertible
        // curve or null is reached.
        if (curve is CompositeCurve) return (LineSegment)(curve as CompositeCurve);
        return null;
    }

    #region Construction
    /// <summary>
    /// Constructs a new instance of the <see cref="LineSegment"/> class.
    /// </summary>
    public LineSegment()
    {
    }

    /// <summary>
    /// Constructs a segment from its two endpoints.
    /// </summary>
    public LineSegment(Vector3D first, Vector3D second)
    {
        this.first = first;
        this.second = second;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Vector3D first = new Vector3D();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Vector3D second = new Vector3D();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool isClosed = false;
    #endregion
}

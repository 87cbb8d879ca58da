namespace Geometry
{
    /// <summary>
    /// Marker of every geometric value of the own model (points, vectors, curves, surfaces, solids).
    /// </summary>
    public interface Component
    {
    }

    /// <summary>
    /// Marker of the curves (LineSegment, CircularArc, Circle, Ellipse2, Polyline, ParametricCurve,
    /// CompositeCurve, Polycurve); the extension classes dispatch on the runtime type.
    /// </summary>
    public interface Curve2 : Component, Records4.Contact
    {
    }

    /// <summary>
    /// Marker of the surfaces and surface-like records (meshes, faces, curve loops).
    /// </summary>
    public interface Element2 : Component
    {
    }

    /// <summary>
    /// Marker of the solids and volume records.
    /// </summary>
    public interface Element3 : Component
    {
    }

    /// <summary>
    /// A curve that bounds a planar region (a chain of curves or a polyline).
    /// </summary>
    public interface Polygon : Curve2
    {
    }

    /// <summary>
    /// A curve that can be flattened to a polyline.
    /// </summary>
    public interface IPolylineSource
    {
    }
}

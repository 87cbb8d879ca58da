namespace Geometry.Spline
{
    /// <summary>
    /// Marker of the parts a spline section is made of (CurveBand, CurveEdge, CurveSegment); it
    /// declares no members of its own.
    /// </summary>
    public interface ISplinePart
    {
    }
}

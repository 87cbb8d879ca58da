using System.Collections.Generic;
using System.Linq;
using App.Contracts3;

namespace Geometry
{
    /// <summary>
    /// A polygonal curve (closed or open).
    /// </summary>
    public interface Contour : Curve2
    {
    }

    /// <summary>
    /// A polyline through its corners; a closed polyline repeats no corner, IsClosed joins the last
    /// corner to the first.
    /// </summary>
    public partial class Polyline : Contour, Polygon, IRecord, IPolylineSource
    {
        public Polyline()
        {
        }

        /// <summary>The polyline through a chain of segments: each start, then the last end.</summary>
        public Polyline(IEnumerable<LineSegment> segments)
        {
            foreach (var segment in segments)
            {
                if (Corners.Count == 0) Corners.Add(segment.First);
                Corners.Add(segment.Second);
            }
        }

        public virtual List<Vector3D> Corners { get; set; } = new List<Vector3D>();

        /// <summary>A chain of straight segments as a polyline; null when a part is not a segment.</summary>
        public static explicit operator Polyline(CompositeCurve composite)
        {
            if (composite.Curves.Any(curve => !(curve is LineSegment))) return null;
            return new Polyline(composite.Curves.Cast<LineSegment>());
        }
    }

    /// <summary>
    /// A chain of curves, each starting where the previous one ends.
    /// </summary>
    public partial class CompositeCurve : Contour, Polygon, IRecord, IPolylineSource
    {
        public virtual List<Curve2> Curves { get; set; } = new List<Curve2>();
    }

    /// <summary>
    /// A rational spline: control points, knot parameters and weights.
    /// </summary>
    public class ParametricCurve : Curve2, IRecord
    {
        public virtual List<Vector3D> Points { get; set; } = new List<Vector3D>();
        public virtual List<double> Parameters { get; set; } = new List<double>();
        public virtual List<double> Weights { get; set; } = new List<double>();
    }
}

using System.Collections.Generic;

namespace ShapeModels
{
    /// <summary>A closed or open outline made of pieces.</summary>
    public abstract class Polygon : CurveSegment { }

    /// <summary>An outline given as its pieces.</summary>
    public class CurveChain2 : Polygon
    {
        public virtual List<CurveSegment> Segments { get; set; } = new List<CurveSegment>();
    }

    /// <summary>An outline given as a set of curves.</summary>
    public class ShapeSet : Polygon
    {
        public virtual IEnumerable<CurveSegment> Curves { get; set; } = new List<CurveSegment>();
    }

    /// <summary>A polyline through its vertices.</summary>
    public class Polyline : CurveSegment
    {
        public virtual List<Caption> Vertices { get; set; } = new List<Caption>();
    }

    /// <summary>An arc of a circle in the XY plane, counter-clockwise from StartAngle to EndAngle (radians).</summary>
    public class Circle : CurveSegment
    {
        public virtual Caption Center { get; set; } = new Caption();
        public virtual double Radius { get; set; }
        public virtual double StartAngle { get; set; }
        public virtual double EndAngle { get; set; } = 2.0 * System.Math.PI;
    }

    /// <summary>An unbounded line through a point along a direction.</summary>
    public class Line2 : CurveSegment
    {
        public virtual Caption Origin { get; set; }
        public virtual DirectionVector Direction { get; set; }
    }

    /// <summary>A curve given by sample points.</summary>
    public class Curve2 : CurveSegment
    {
        public virtual List<Caption> Points { get; set; } = new List<Caption>();
    }

    /// <summary>A rational spline; the knots hold control points + degree - 1 values.</summary>
    public class Spline : CurveSegment
    {
        public virtual List<double> Knots { get; set; } = new List<double>();
        public virtual List<Caption> ControlPoints { get; set; } = new List<Caption>();
        public virtual List<double> Weights { get; set; } = new List<double>();
    }

    /// <summary>A rational spline surface; control points and weights run along v first.</summary>
    public class Surface : ModelBase
    {
        public virtual int DegreeU { get; set; }
        public virtual int DegreeV { get; set; }
        public virtual IEnumerable<double> KnotsU { get; set; } = new List<double>();
        public virtual IEnumerable<double> KnotsV { get; set; } = new List<double>();
        public virtual List<Caption> ControlPoints { get; set; } = new List<Caption>();
        public virtual List<double> Weights { get; set; } = new List<double>();
    }

    /// <summary>A square matrix.</summary>
    public class Matrix : ModelBase
    {
        public virtual double[,] Values { get; set; }
    }

    /// <summary>Maps a grid position (i, j) to a flat index, rows of Counts[1] entries.</summary>
    public class IndexMapper
    {
        public int[] Counts { get; set; }
        public int Map(int i, int j) => i * Counts[1] + j;
    }

    /// <summary>Two values.</summary>
    public class Pair<T1, T2>
    {
        public Pair(T1 first, T2 second) { First = first; Second = second; }
        public T1 First { get; }
        public T2 Second { get; }
    }
}

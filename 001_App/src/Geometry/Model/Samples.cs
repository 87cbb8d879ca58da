using System.Collections.Generic;
using App.Contracts3;

namespace Geometry
{
    /// <summary>
    /// A curve with a priority and an on/off switch.
    /// </summary>
    public class ToggleSample : Element2, IRecord
    {
        public virtual Curve2 Target { get; set; }
        public virtual double Priority { get; set; }
        public virtual bool Active { get; set; } = true;
    }

    /// <summary>
    /// An ordered run of points (open polygon).
    /// </summary>
    public class PointSequence : Contour, IRecord
    {
        public PointSequence(IEnumerable<Vector3D> points)
        {
            Points = new List<Vector3D>(points);
        }

        public virtual List<Vector3D> Points { get; }
        public virtual List<Vector3D> Vertices => Points;
    }

    /// <summary>
    /// Sampled profile band: tolerance, scale, offset and knot values.
    /// </summary>
    public class CurveSettings : IRecord
    {
        public virtual double Tolerance { get; set; }
        public virtual double Scale { get; set; }
        public virtual double Offset { get; set; }
        public virtual double[] Knots { get; set; }
    }

    /// <summary>
    /// A pair of curves.
    /// </summary>
    public class CurvePair : Component, IRecord
    {
        public virtual Curve2 First { get; set; }
        public virtual Curve2 Second { get; set; }
    }

    /// <summary>
    /// The two faces on either side of a mesh edge; -1 where the edge has no face on that side.
    /// </summary>
    public class IndexPair : IRecord
    {
        public virtual int LeftFace { get; set; } = -1;
        public virtual int RightFace { get; set; } = -1;
        public virtual int StartIndex => LeftFace;
        public virtual int EndIndex => RightFace;
    }

    /// <summary>
    /// Which parts of a shape are shown.
    /// </summary>
    public class VisibilityFlags : IRecord
    {
        public virtual bool ShowEdges { get; set; } = true;
        public virtual bool ShowFaces { get; set; } = true;
        public virtual bool ShowPoints { get; set; } = true;
        public virtual bool ShowLabels { get; set; }

        public virtual VisibilityFlags DeepCopy() => (VisibilityFlags)MemberwiseClone();
    }

    /// <summary>
    /// A mesh with face pairs.
    /// </summary>
    public class MeshData : Element2, IRecord
    {
        public MeshData(List<Vector3D> vertices, List<IndexRange> segments, List<IndexPair> faces)
        {
            Vertices = vertices;
            Segments = segments;
            Faces = faces;
        }

        public virtual List<Vector3D> Vertices { get; }

        /// <summary>The faces as vertex indices.</summary>
        public virtual List<IndexRange> Segments { get; }
        public virtual List<IndexRange> Ranges => Segments;

        /// <summary>For each entry of Segments, its neighbouring faces.</summary>
        public virtual List<IndexPair> Faces { get; }
    }

    /// <summary>
    /// A point with a direction, a size and a turn.
    /// </summary>
    public class Placement : Component, IRecord
    {
        public virtual Vector3D Origin { get; set; } = new Vector3D();
        public virtual Vector3 Direction { get; set; } = Vector3.UnitZ;
        public virtual double Scale { get; set; }
        public virtual double Rotation { get; set; }
    }
}

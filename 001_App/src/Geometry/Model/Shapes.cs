using System.Collections.Generic;
using System.Linq;
using App.Contracts3;

namespace Geometry
{
    /// <summary>
    /// Axis-aligned box from Min to Max.
    /// </summary>
    public partial class BoundingBox : Element3, IRecord
    {
        public virtual Vector3D Min { get; set; } = new Vector3D();
        public virtual Vector3D Max { get; set; } = new Vector3D();

        /// <summary>The smallest box holding both boxes; a null side gives the other box.</summary>
        public static BoundingBox operator +(BoundingBox a, BoundingBox b)
        {
            if (a == null) return b;
            if (b == null) return a;
            return new BoundingBox
            {
                Min = new Vector3D { X = System.Math.Min(a.Min.X, b.Min.X), Y = System.Math.Min(a.Min.Y, b.Min.Y), Z = System.Math.Min(a.Min.Z, b.Min.Z) },
                Max = new Vector3D { X = System.Math.Max(a.Max.X, b.Max.X), Y = System.Math.Max(a.Max.Y, b.Max.Y), Z = System.Math.Max(a.Max.Z, b.Max.Z) }
            };
        }

        /// <summary>The box moved by an offset.</summary>
        public static BoundingBox operator +(BoundingBox a, Vector3 offset) => a == null ? null : new BoundingBox { Min = a.Min + offset, Max = a.Max + offset };

        /// <summary>Boxes with equal corners are equal (callers compare loop bounds with Equals, as Vector3D does).</summary>
        public override bool Equals(object obj) => obj is BoundingBox other && other.GetType() == GetType() && Equals(Min, other.Min) && Equals(Max, other.Max);

        public override int GetHashCode() => ((Min?.GetHashCode() ?? 0) * 397) ^ (Max?.GetHashCode() ?? 0);
    }

    /// <summary>
    /// Row-major 4×4 transform; a point is transformed as a column vector, the translation stands in
    /// the last column.
    /// </summary>
    public class Matrix4x4 : Component, IRecord
    {
        public virtual double[,] Elements { get; set; } = { { 1, 0, 0, 0 }, { 0, 1, 0, 0 }, { 0, 0, 1, 0 }, { 0, 0, 0, 1 } };

        /// <summary>A new identity transform (each call gives its own instance).</summary>
        public static Matrix4x4 Identity => new Matrix4x4();

        /// <summary>Matrix product: (a * b) applied to a point applies b first, then a.</summary>
        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
        {
            var result = new double[4, 4];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++)
                        result[i, j] += a.Elements[i, k] * b.Elements[k, j];
            return new Matrix4x4 { Elements = result };
        }

        public static Matrix4x4 operator /(Matrix4x4 a, double b)
        {
            var result = new double[4, 4];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    result[i, j] = a.Elements[i, j] / b;
            return new Matrix4x4 { Elements = result };
        }
    }

    /// <summary>
    /// One face of a mesh: three vertex indices, or four when TargetOffset is not -1.
    /// </summary>
    public class IndexRange : IRecord
    {
        public virtual int SourceIndex { get; set; }
        public virtual int TargetIndex { get; set; }
        public virtual int SourceOffset { get; set; }
        public virtual int TargetOffset { get; set; } = -1;
    }

    /// <summary>
    /// A face-vertex mesh: vertex positions and faces of indices into them.
    /// </summary>
    public class PointIndexSet : Element2, IRecord
    {
        public virtual List<Vector3D> Positions { get; set; } = new List<Vector3D>();
        public virtual List<IndexRange> Ranges { get; set; } = new List<IndexRange>();
        /// <summary>No face (or segment) to draw (ElementExtensions.GetGeometryItems drops these: a curve tessellated to one point).</summary>
        public virtual bool IsEmpty => Ranges.Count == 0;
    }

    /// <summary>
    /// A closed shell of faces with its volume.
    /// </summary>
    public class SampledCurve : Element3, IRecord
    {
        public SampledCurve(IEnumerable<Element2> faces, double volume)
        {
            Knots = faces.ToList();
            Period = volume;
        }

        public virtual List<Element2> Knots { get; }
        public virtual double Period { get; }
    }

    /// <summary>
    /// A group of geometric values handled as one.
    /// </summary>
    public class ShapeGroup : Component, IRecord
    {
        public virtual List<Component> Members { get; set; } = new List<Component>();
    }

    /// <summary>
    /// Unit quaternion for rotations (W the scalar part).
    /// </summary>
    public class Quaternion : Component, IRecord
    {
        public virtual double X { get; set; }
        public virtual double Y { get; set; }
        public virtual double Z { get; set; }
        public virtual double W { get; set; } = 1;

        /// <summary>Hamilton product: the rotation b followed by a.</summary>
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion
        {
            W = a.W * b.W - a.X * b.X - a.Y * b.Y - a.Z * b.Z,
            X = a.W * b.X + a.X * b.W + a.Y * b.Z - a.Z * b.Y,
            Y = a.W * b.Y - a.X * b.Z + a.Y * b.W + a.Z * b.X,
            Z = a.W * b.Z + a.X * b.Y - a.Y * b.X + a.Z * b.W
        };
    }
}

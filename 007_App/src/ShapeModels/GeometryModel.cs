using System;
using System.Collections.Generic;
using System.Linq;

namespace ShapeModels
{
    /// <summary>A point in model space.</summary>
    public class Caption : ModelBase
    {
        public virtual double X { get; set; }
        public virtual double Y { get; set; }
        public virtual double Z { get; set; }

        public static DirectionVector operator -(Caption a, Caption b) => new DirectionVector { X = a.X - b.X, Y = a.Y - b.Y, Z = a.Z - b.Z };
        public static Caption operator +(Caption a, Caption b) => new Caption { X = a.X + b.X, Y = a.Y + b.Y, Z = a.Z + b.Z };
        public static Caption operator +(Caption a, DirectionVector v) => new Caption { X = a.X + v.X, Y = a.Y + v.Y, Z = a.Z + v.Z };
        public static Caption operator -(Caption a, DirectionVector v) => new Caption { X = a.X - v.X, Y = a.Y - v.Y, Z = a.Z - v.Z };
        public static Caption operator *(Caption a, double f) => new Caption { X = a.X * f, Y = a.Y * f, Z = a.Z * f };
        public static Caption operator *(double f, Caption a) => a * f;
        public static Caption operator /(Caption a, double f) => new Caption { X = a.X / f, Y = a.Y / f, Z = a.Z / f };
    }

    /// <summary>A vector in model space.</summary>
    public class DirectionVector : ModelBase
    {
        public virtual double X { get; set; }
        public virtual double Y { get; set; }
        public virtual double Z { get; set; }

        /// <summary>The unit vector along Z.</summary>
        public static DirectionVector UnitZ => new DirectionVector { Z = 1.0 };

        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);

        public static DirectionVector operator -(DirectionVector v) => new DirectionVector { X = -v.X, Y = -v.Y, Z = -v.Z };
        public static DirectionVector operator +(DirectionVector a, DirectionVector b) => new DirectionVector { X = a.X + b.X, Y = a.Y + b.Y, Z = a.Z + b.Z };
        public static DirectionVector operator -(DirectionVector a, DirectionVector b) => new DirectionVector { X = a.X - b.X, Y = a.Y - b.Y, Z = a.Z - b.Z };
        public static DirectionVector operator *(DirectionVector v, double f) => new DirectionVector { X = v.X * f, Y = v.Y * f, Z = v.Z * f };
        public static DirectionVector operator *(double f, DirectionVector v) => v * f;
        public static DirectionVector operator /(DirectionVector v, double f) => new DirectionVector { X = v.X / f, Y = v.Y / f, Z = v.Z / f };
    }

    /// <summary>An axis-aligned box between two corners.</summary>
    public class Anchor : ModelBase
    {
        public virtual Caption Min { get; set; }
        public virtual Caption Max { get; set; }

        /// <summary>The box around both boxes; a missing box adds nothing.</summary>
        public static Anchor operator +(Anchor a, Anchor b)
        {
            if (a == null) return b;
            if (b == null) return a;
            return new Anchor
            {
                Min = new Caption { X = Math.Min(a.Min.X, b.Min.X), Y = Math.Min(a.Min.Y, b.Min.Y), Z = Math.Min(a.Min.Z, b.Min.Z) },
                Max = new Caption { X = Math.Max(a.Max.X, b.Max.X), Y = Math.Max(a.Max.Y, b.Max.Y), Z = Math.Max(a.Max.Z, b.Max.Z) },
            };
        }
    }

    /// <summary>A plane through an origin with a normal.</summary>
    public class BoundingBox : ModelBase
    {
        public virtual Caption Origin { get; set; } = new Caption();
        public virtual DirectionVector Normal { get; set; } = DirectionVector.UnitZ;

        /// <summary>The XY plane through the origin.</summary>
        public static BoundingBox XyPlane => new BoundingBox();
    }

    /// <summary>Base of the curves.</summary>
    public abstract class CurveSegment : ModelBase { }

    /// <summary>A straight piece between two points.</summary>
    public class Segment : CurveSegment
    {
        public virtual Caption Start { get; set; }
        public virtual Caption End { get; set; }
    }

    /// <summary>A curve made of pieces joined end to end (a boundary when closed), then of the
    /// straight pieces through its points.</summary>
    public class Node : CurveSegment
    {
        public virtual List<CurveSegment> Segments { get; set; } = new List<CurveSegment>();
        public virtual List<Caption> Points { get; set; } = new List<Caption>();
    }

    /// <summary>A region: one outer boundary and its openings.</summary>
    public class CurveChain : ModelBase
    {
        public virtual Node Outer { get; set; }
        public virtual List<Node> Openings { get; set; } = new List<Node>();
    }

    /// <summary>A local frame: an origin and its three axes.</summary>
    public class FrameDefinition : ModelBase
    {
        public virtual Caption Origin { get; set; } = new Caption();
        public virtual DirectionVector XAxis { get; set; } = new DirectionVector { X = 1.0 };
        public virtual DirectionVector YAxis { get; set; } = new DirectionVector { Y = 1.0 };
        public virtual DirectionVector ZAxis { get; set; } = DirectionVector.UnitZ;
    }
}

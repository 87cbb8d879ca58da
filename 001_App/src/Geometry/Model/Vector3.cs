using System.Diagnostics;
using App.Contracts3;

namespace Geometry
{
    /// <summary>
    /// A direction or displacement in 3-D (a point is a <see cref="Vector3D"/>). Mutable reference
    /// type; equality follows the components.
    /// </summary>
    public partial class Vector3 : Component, IRecord, System.IComparable<Vector3>
    {
        public virtual double X { get => x; set => x = value; }
        public virtual double Y { get => y; set => y = value; }
        public virtual double Z { get => z; set => z = value; }

        public static Vector3 UnitX => new Vector3 { X = 1 };
        public static Vector3 UnitY => new Vector3 { Y = 1 };
        public static Vector3 UnitZ => new Vector3 { Z = 1 };

        /// <summary>Orders by X, then Y, then Z.</summary>
        public int CompareTo(Vector3 other)
        {
            if (X != other.X) return X.CompareTo(other.X);
            if (Y != other.Y) return Y.CompareTo(other.Y);
            return Z.CompareTo(other.Z);
        }

        public override bool Equals(object obj) => obj != null && obj.GetType() == typeof(Vector3) && this == (Vector3)obj;

        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                hash = hash * 23 + X.GetHashCode();
                hash = hash * 23 + Y.GetHashCode();
                hash = hash * 23 + Z.GetHashCode();
                return hash;
            }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3 { X = a.X + b.X, Y = a.Y + b.Y, Z = a.Z + b.Z };
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3 { X = a.X - b.X, Y = a.Y - b.Y, Z = a.Z - b.Z };
        public static Vector3 operator -(Vector3 a) => new Vector3 { X = -a.X, Y = -a.Y, Z = -a.Z };
        public static Vector3 operator *(Vector3 a, double b) => new Vector3 { X = a.X * b, Y = a.Y * b, Z = a.Z * b };
        public static Vector3 operator *(double a, Vector3 b) => new Vector3 { X = a * b.X, Y = a * b.Y, Z = a * b.Z };
        public static Vector3 operator /(Vector3 a, double b) => new Vector3 { X = a.X / b, Y = a.Y / b, Z = a.Z / b };

        /// <summary>Dot product.</summary>
        public static double operator *(Vector3 a, Vector3 b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;

        /// <summary>A direction used where a point is expected: the point at that offset from the origin.</summary>
        public static implicit operator Vector3D(Vector3 a) => a == null ? null : new Vector3D { X = a.X, Y = a.Y, Z = a.Z };

        public static bool operator ==(Vector3 a, Vector3 b) => a?.X == b?.X && a?.Y == b?.Y && a?.Z == b?.Z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double x;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double y;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double z;
    }
}

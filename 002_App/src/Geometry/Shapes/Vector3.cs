/*
 * Holds a mutable three-component vector with value equality, lexicographic ordering and the usual
 * arithmetic. Every operator builds a new instance, while equality, hashing and ordering read the
 * current X, Y and Z.
 */
using System;
using System.Diagnostics;
using Geometry.Metadata;
using ModelBases;

namespace Geometry.Shapes
{
    public class Vector3 : IGeometry, IIdentified, IComparable<Vector3>
    {
        [ValueSet05]
        public virtual double X { get => _x; set => _x = value; }
        [ValueSet05]
        public virtual double Y { get => _y; set => _y = value; }
        [ValueSet05]
        public virtual double Z { get => _z; set => _z = value; }
        public static readonly Vector3 UnitX = new Vector3() { X = 1, Y = 0, Z = 0 };
        public static readonly Vector3 UnitY = new Vector3() { X = 0, Y = 1, Z = 0 };
        public static readonly Vector3 UnitZ = new Vector3() { X = 0, Y = 0, Z = 1 };
        /// <summary>
        /// Orders by X, then Y, then Z, so (1,5,0) sorts before (2,0,0) and (1,2,3) before (1,2,4).
        /// A null other throws NullReferenceException.
        /// </summary>
        public int CompareTo(Vector3 other)
        {
            if (this.X != other.X) return this.X.CompareTo(other.X);
            else if (Y != other.Y) return this.Y.CompareTo(other.Y);
            else return this.Z.CompareTo(other.Z);
        }

        /// <summary>
        /// Only an object whose runtime type is exactly Vector3 can be equal, so a subclass
        /// instance never equals a Vector3 even when its components match.
        /// </summary>
        public override bool Equals(object a)
        {
            return a != null && a.GetType() == typeof(Vector3) && this == (Vector3)a;
        }


        /// <summary>
        /// Hashes the current components, so a vector whose X, Y or Z changes after it is used as a
        /// dictionary key or set member stays filed under its old hash.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 0x11;
            hash = 0x17 * hash + this.X.GetHashCode();
            hash = 0x17 * hash + this.Y.GetHashCode();
            hash = 0x17 * hash + this.Z.GetHashCode();

            return hash;
        }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3() { X = a.X + b.X, Y = a.Y + b.Y, Z = a.Z + b.Z };

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3() { X = a.X - b.X, Y = a.Y - b.Y, Z = a.Z - b.Z };

        public static Vector3 operator -(Vector3 a) => new Vector3() { X = -a.X, Y = -a.Y, Z = -a.Z };

        public static Vector3 operator /(Vector3 a, double b) => new Vector3() { X = a.X / b, Y = a.Y / b, Z = a.Z / b };

        public static Vector3 operator *(Vector3 a, double b) => new Vector3() { X = a.X * b, Y = a.Y * b, Z = a.Z * b };

        public static Vector3 operator *(double a, Vector3 b) => new Vector3() { X = b.X * a, Y = b.Y * a, Z = b.Z * a };

        /// <summary>
        /// Dot product, returning a scalar: (1,2,3)*(4,5,6) gives 4+10+18 = 32.
        /// </summary>
        public static double operator *(Vector3 a, Vector3 b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;

        public static double operator *(Vector3 a, Point2D b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;

        public static double operator *(Point2D a, Vector3 b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;


        /// <summary>
        /// Compares components exactly. Two nulls are equal, but a null against a vector is not,
        /// because the lifted double comparison with null yields false.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) => a?.X == b?.X && a?.Y == b?.Y && a?.Z == b?.Z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a?.X == b?.X && a?.Y == b?.Y && a?.Z == b?.Z);


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _x = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _y = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _z = 0;
    }
}

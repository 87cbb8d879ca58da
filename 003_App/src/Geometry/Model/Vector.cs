/*
 * Represents a three-component vector with ordering, component-wise equality and arithmetic
 * operators. Each arithmetic operator returns a new Vector built from its operands' components.
 * The dot product is defined between two vectors and between a vector and a Point2, in either
 * order.
 */
using System;

using App.Core;

using Annotations4;

namespace Geometry.Model
{
    public class Vector : Shape, IValued, IComparable<Vector>
    {
        private double _x;

        [IndexLabelTag]
        public virtual double X
        {
            get { return _x; }
            set { _x = value; }
        }

        private double _y;

        [IndexLabelTag]
        public virtual double Y
        {
            get { return _y; }
            set { _y = value; }
        }

        private double _z;

        [IndexLabelTag]
        public virtual double Z
        {
            get { return _z; }
            set { _z = value; }
        }

        /// <summary>
        /// Orders lexicographically: X decides first, then Y, then Z, so (1,5,0) sorts before
        /// (2,0,0). A null argument throws when its X is read.
        /// </summary>
        public int CompareTo(Vector a)
        {
            if (X != a.X)
                return X.CompareTo(a.X);
            else if (Y != a.Y)
                return Y.CompareTo(a.Y);
            return Z.CompareTo(a.Z);
        }

        /// <summary>
        /// The argument must be exactly of type Vector, not a subclass; matching is then done
        /// component by component through ==.
        /// </summary>
        public override bool Equals(object a) =>
            (a?.GetType() == typeof(Vector) && this == (Vector)a);

        /// <summary>
        /// Mixes the X, Y and Z hashes in that order, so vectors whose components compare equal
        /// produce the same hash.
        /// </summary>
        public override int GetHashCode() =>
            (((((unchecked(
                17 * 23)
            + X.GetHashCode()) * 23)
            + Y.GetHashCode()) * 23)
            + Z.GetHashCode());

        /************************************************************************
        * basic vector arithmetic
        *************************************************************************/

        public static Vector operator +(Vector a, Vector b) =>
            new Vector { X = a.X + b.X, Y = a.Y + b.Y, Z = a.Z + b.Z };

        public static Vector operator -(Vector a, Vector b) =>
            new Vector { X = a.X - b.X, Y = a.Y - b.Y, Z = a.Z - b.Z };

        public static Vector operator -(Vector a) => new Vector { X = -a.X, Y = -a.Y, Z = -a.Z };

        /// <summary>
        /// Dividing by zero follows IEEE double rules, giving infinities or NaN components rather
        /// than an exception.
        /// </summary>
        public static Vector operator /(Vector a, double b) =>
            new Vector { X = a.X / b, Y = a.Y / b, Z = a.Z / b };

        public static Vector operator *(Vector a, double b) =>
            new Vector { X = a.X * b, Y = a.Y * b, Z = a.Z * b };

        public static Vector operator *(double a, Vector b) =>
            new Vector() { X = b.X * a, Y = b.Y * a, Z = b.Z * a };

        /// <summary>
        /// Dot product: (1,2,3)*(4,5,6) is 4 + 10 + 18 = 32.
        /// </summary>
        public static double operator *(Vector a, Vector b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;

        public static double operator *(Vector a, Point2 b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;

        public static double operator *(Point2 a, Vector b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;

        /************************************************************************
        * check equality as defined by this[i] == a[i] for all i.
        *************************************************************************/

        public static bool operator ==(Vector a, Vector b)
        {
            // The null-conditional reads yield a null double? for a null operand, so two nulls
            // compare equal, while null against any vector compares unequal. A NaN component makes
            // a vector unequal even to itself.
            if (a?.X != b?.X) return false;
            if (a?.Y != b?.Y) return false;
            if (a?.Z != b?.Z) return false;
            return true;
        }

        /// <summary>
        /// Mirrors == exactly, returning true as soon as any component differs.
        /// </summary>
        public static bool operator !=(Vector a, Vector b)
        {
            if (a?.X != b?.X) return true;
            if (a?.Y != b?.Y) return true;
            if (a?.Z != b?.Z) return true;
            return false;
        }

        /// <summary>
        /// Used as the default axes of Frame.
        /// </summary>
        public static readonly Vector UnitX = new Vector { X = 1, Y = 0, Z = 0 };

        public static readonly Vector UnitY = new Vector { X = 0, Y = 1, Z = 0 };

        public static readonly Vector UnitZ = new Vector { X = 0, Y = 0, Z = 1 };
    }
}

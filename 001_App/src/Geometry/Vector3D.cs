using System;
using System.Linq;
using App.Contracts3;

namespace Geometry {
  /// <summary>
  /// A mathematical 3D vector defined by X, Y, and Z Cartesian coordinates.
  /// </summary>
  public partial class Vector3D : Component, IRecord, IComparable<Vector3D>, Records4.IComponent, Records4.IDescribable {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private double _x = 0;

    /// <summary>
    /// Gets or sets X component of this point.
    /// </summary>
    public virtual double X {
      get {
        #pragma warning disable CS0618
        return _x;
        #pragma warning restore CS0618
      }
      set {
        #pragma warning disable CS0618
        _x = value;
        #pragma warning restore CS0618
      }
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private double _y = 0;

    /// <summary>
    /// Gets or sets Y component of this point.
    /// </summary>
    public virtual double Y {
      get {
        #pragma warning disable CS0618
        return _y;
        #pragma warning restore CS0618
      }
      set {
        #pragma warning disable CS0618
        _y = value;
        #pragma warning restore CS0618
      }
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private double _z = 0;

    /// <summary>
    /// Gets or sets Z component of this point.
    /// </summary>
    public virtual double Z {
      get {
        #pragma warning disable CS0618
        return _z;
        #pragma warning restore CS0618
      }
      set {
        #pragma warning disable CS0618
        _z = value;
        #pragma warning restore CS0618
      }
    }

    /// <summary>
    /// Orders by X, then Y, then Z, so (1,5,0) sorts before (2,0,0); a null argument throws.
    /// </summary>
    public int CompareTo(Vector3D obj) {
      if (X != obj.X) return X.CompareTo(obj.X);
      if (Y != obj.Y) return Y.CompareTo(obj.Y);
      return Z.CompareTo(obj.Z);
    }

    /// <summary>
    /// Exact type check, so an instance of a derived type never equals a Vector3D.
    /// </summary>
    public override bool Equals(object obj) {
      if (obj == null || obj.GetType() != typeof(Vector3D))
        return false;

      return this == (Vector3D)obj;
    }

    /// <summary>
    /// Built from the same components as ==; both sides use exact values, so equal vectors get
    /// equal hashes.
    /// </summary>
    public override int GetHashCode() {
      unchecked { // allow overflow
        int hash = 17;
        hash = hash * 23 + X.GetHashCode();
        hash = hash * 23 + Y.GetHashCode();
        hash = hash * 23 + Z.GetHashCode();
        return hash;
      }
    }

    /// <summary>
    /// Subtract one vector from another.
    /// </summary>
    /// <param name="a"> Input vector from which originates result vector. </param>
    /// <param name="b"> Input vector defining result vector. </param>
    /// <returns> Output vector as a result of the subtraction operation. </returns>
    public static Vector3 operator-(Vector3D a, Vector3D b) {
      // Point minus point gives a direction, so the result is a Vector3, not a Vector3D.
      return new Vector3 {
        X = a.X - b.X,
        Y = a.Y - b.Y,
        Z = a.Z - b.Z
      };
    }

    /// <summary>
    /// Add one vector to another.
    /// </summary>
    /// <param name="a"> Input vector to which to add. </param>
    /// <param name="b"> Input vector to be added. </param>
    /// <returns> Output vector as a result of the addition operation. </returns>
    public static Vector3D operator+(Vector3D a, Vector3D b) {
      // Adding two points gives a point; for (1,2,3) plus (4,5,6) the result is (5,7,9).
      return new Vector3D {
        X = a.X + b.X,
        Y = a.Y + b.Y,
        Z = a.Z + b.Z
      };
    }

    /// <summary>
    /// Add size to the current point.
    /// </summary>
    /// <param name="a"> Input vector to which to add. </param>
    /// <param name="b"> Input vector to be added. </param>
    /// <returns> Output vector as a result of the addition operation. </returns>
    public static Vector3D operator+(Vector3D a, Vector3 b) {
      return new Vector3D {
        X = a.X + b.X,
        Y = a.Y + b.Y,
        Z = a.Z + b.Z
      };
    }

    /// <summary>
    /// Subtract size from the current point.
    /// </summary>
    /// <param name="a"> Input vector. </param>
    /// <param name="b"> Size to be subtracted. </param>
    /// <returns> Output vector as a result of the subtraction operation. </returns>
    public static Vector3D operator-(Vector3D a, Vector3 b) {
      return new Vector3D {
        X = a.X - b.X,
        Y = a.Y - b.Y,
        Z = a.Z - b.Z
      };
    }

    /// <summary>
    /// Multiple a vector by a scalar.
    /// </summary>
    /// <param name="a"> Input vector. </param>
    /// <param name="b"> A scalar. </param>
    /// <returns> Output vector as a result of the multiplying operation. </returns>
    public static Vector3D operator*(Vector3D a, double b) {
      // Every component is scaled; times 2, (1,-2,3) gives (2,-4,6).
      return new Vector3D {
        X = a.X * b,
        Y = a.Y * b,
        Z = a.Z * b
      };
    }

    /// <summary>
    /// Multiple a vector by a scalar.
    /// </summary>
    /// <param name="a"> A scalar. </param>
    /// <param name="b"> Input vector. </param>
    /// <returns> Output vector as a result of the multiplying operation. </returns>
    public static Vector3D operator*(double a, Vector3D b) {
      return new Vector3D {
        X = a * b.X,
        Y = a * b.Y,
        Z = a * b.Z
      };
    }

    /// <summary>
    /// Divide a vector by a scalar.
    /// </summary>
    /// <param name="a"> Input vector. </param>
    /// <param name="b"> A scalar. </param>
    /// <returns> Output vector as a result of the dividing operation. </returns>
    public static Vector3D operator/(Vector3D a, double b) {
      // Dividing by zero gives infinities or NaN, not an exception.
      return new Vector3D {
        X = a.X / b,
        Y = a.Y / b,
        Z = a.Z / b
      };
    }

    /// <summary>
    /// Divide a vector by a scalar.
    /// </summary>
    /// <param name="a"> A scalar. </param>
    /// <param name="b"> Input vector. </param>
    /// <returns> Output vector as a result of the dividing operation. </returns>
    public static Vector3D operator/(double a, Vector3D b) {
      // Divides the scalar by each component, so (2,4,0) under 8 gives (4,2,infinity).
      return new Vector3D {
        X = a / b.X,
        Y = a / b.Y,
        Z = a / b.Z
      };
    }

    /// <summary>
    /// Compare one vector to another to determine if has the same components.
    /// </summary>
    /// <param name="a"> Input vector to be compared. </param>
    /// <param name="b"> Input vector to be compared. </param>
    /// <returns> True if their components are equal. False otherwise. </returns>
    public static bool operator==(Vector3D a, Vector3D b) {
      // Exact floating comparison with no tolerance; two nulls compare equal, and null against a
      // vector does not.
      return (a?.X == b?.X)
        && (a?.Y == b?.Y)
        && (a?.Z == b?.Z);
    }

    /// <summary>
    /// Compare one vector to another to determine if components are NOT equal.
    /// </summary>
    /// <param name="a"> Input vector to be compared. </param>
    /// <param name="b"> Input vector to be compared. </param>
    /// <returns> True if their components are not equal. False otherwise. </returns>
    public static bool operator!=(Vector3D a, Vector3D b) {
      // Because NaN never equals NaN, a vector with a NaN component is unequal to itself.
      return !(a == b);
    }

    /// <summary>
    /// Shared, mutable instance; setting its components changes Zero for every user.
    /// </summary>
    public static readonly Vector3D Zero = new Vector3D { X = 0, Y = 0, Z = 0 };
  }
}

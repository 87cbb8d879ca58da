/*
 * Holds three axis vectors that are fixed once built: the constructor stores them, the getters
 * return them, and an explicit conversion builds one from a Mechanics.Frame2 by copying its AxisX,
 * AxisY and AxisZ. Three shared presets give the identity frame and two rotations of it.
 */
using App.Contracts3;

namespace Geometry {
  /// <summary>
  /// Right-handed Cartesian frame defined perpendicular X, Y, Z axes.
  /// </summary>
  public partial class AxisSet : Component, IRecord, IDescribed {
    /// <summary>
    /// Stores the vectors exactly as given; nothing here normalizes them or checks that they are
    /// perpendicular or right-handed.
    /// </summary>
    public AxisSet(Vector3 xAxis, Vector3 yAxis, Vector3 zAxis) {
      _xAxis = xAxis;
      _yAxis = yAxis;
      _zAxis = zAxis;
    }

    public static explicit operator AxisSet (Mechanics.Frame2 a) {
      return new AxisSet(a.AxisX, a.AxisY, a.AxisZ);
    }

    /// <summary>
    /// These unit-axis initializers run before the constructor body, which then overwrites all
    /// three.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly Vector3 _xAxis = Vector3.UnitX;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly Vector3 _yAxis = Vector3.UnitY;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly Vector3 _zAxis = Vector3.UnitZ;

    /// <summary>
    /// Gets X-Axis.
    /// Default: (1, 0, 0).
    /// </summary>
    public virtual Vector3 AxisX {
      get {
        #pragma warning disable CS0612
        return _xAxis;
        #pragma warning restore CS0612
      }
    }

    /// <summary>
    /// Gets Y-Axis.
    /// Default: (0, 1, 0).
    /// </summary>
    public virtual Vector3 AxisY {
      get {
        #pragma warning disable CS0612
        return _yAxis;
        #pragma warning restore CS0612
      }
    }

    /// <summary>
    /// Gets Z-Axis.
    /// Default: (0, 0, 1).
    /// </summary>
    public virtual Vector3 AxisZ {
      get {
        #pragma warning disable CS0612
        return _zAxis;
        #pragma warning restore CS0612
      }
    }

    public static readonly AxisSet Standard = new AxisSet(Vector3.UnitX, Vector3.UnitY, Vector3.UnitZ);

    /// <summary>
    /// A cyclic swap where local X lies along world Y, Y along Z and Z along X; UnitY × UnitZ =
    /// UnitX, so the frame stays right-handed.
    /// </summary>
    public static readonly AxisSet Rotated = new AxisSet(Vector3.UnitY, Vector3.UnitZ, Vector3.UnitX);

    /// <summary>
    /// A quarter turn about X where Y goes to world Z and Z to -Y; UnitX × UnitZ = -UnitY keeps it
    /// right-handed.
    /// </summary>
    public static readonly AxisSet Flipped = new AxisSet(Vector3.UnitX, Vector3.UnitZ, -Vector3.UnitY);
  }
}

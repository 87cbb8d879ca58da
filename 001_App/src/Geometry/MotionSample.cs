/*
 * Settable record of a position, a shift direction and two numbers, Speed and Limit, both marked
 * with SettingProfile05. The setters store values as given, so Speed is not compared with Limit
 * here and Shift is not normalized.
 */
using App.Contracts3;
using App.Settings2;

namespace Geometry {
  public class MotionSample : Element3, Component, IRecord {
    /// <summary>
    /// Defaults to a new Vector3D whose components start at 0, so an unset sample sits at the
    /// origin.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private Vector3D _position = new Vector3D();

    public virtual Vector3D Position {
      get {
        #pragma warning disable CS0618
        return _position;
        #pragma warning restore CS0618
      }
      // Stores the reference itself, so changing that vector's X, Y or Z afterwards also moves
      // this sample.
      set {
        #pragma warning disable CS0618
        _position = value;
        #pragma warning restore CS0618
      }
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private Vector3 _shift = new Vector3 { Y = 0, Z = 1, X = 0 };

    /// <summary>
    /// Defaults to along Z axis (0 0 1)
    /// </summary>
    public virtual Vector3 Shift {
      get {
        #pragma warning disable CS0618
        return _shift;
        #pragma warning restore CS0618
      }
      set {
        #pragma warning disable CS0618
        _shift = value;
        #pragma warning restore CS0618
      }
    }

    /// <summary>
    /// Speed starts at 0.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private double _speed = 0;

    [SettingProfile05]
    public virtual double Speed {
      get {
        #pragma warning disable CS0618
        return _speed;
        #pragma warning restore CS0618
      }
      set {
        #pragma warning disable CS0618
        _speed = value;
        #pragma warning restore CS0618
      }
    }

    /// <summary>
    /// Limit starts at 0, the same as Speed.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private double _limit = 0;

    [SettingProfile05]
    public virtual double Limit {
      get {
        #pragma warning disable CS0618
        return _limit;
        #pragma warning restore CS0618
      }
      set {
        #pragma warning disable CS0618
        _limit = value;
        #pragma warning restore CS0618
      }
    }
  }
}

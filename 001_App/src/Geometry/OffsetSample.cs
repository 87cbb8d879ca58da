/*
 * Settable record of an origin point, a displacement vector and two numbers, Tolerance and Gain,
 * both marked with SettingProfile05. Each setter stores its value unchecked, and no property is
 * derived from another.
 */
using App.Contracts3;
using App.Settings2;

namespace Geometry {
  public class OffsetSample : Element3, Component, IRecord {
    /// <summary>
    /// A new Vector3D per instance, with all components 0.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private Vector3D _origin = new Vector3D();

    public virtual Vector3D Origin {
      get {
        #pragma warning disable CS0618
        return _origin;
        #pragma warning restore CS0618
      }
      // Keeps the caller's Vector3D object, not a copy, so edits made to it later also change
      // Origin.
      set {
        #pragma warning disable CS0618
        _origin = value;
        #pragma warning restore CS0618
      }
    }

    /// <summary>
    /// Delta starts as (0, 0, 1); the Y, Z, X order of the initializer has no effect on the result.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private Vector3 _delta = new Vector3 { Y = 0, Z = 1, X = 0 };

    /// <summary>
    /// Defaults to along Z axis (0 0 1)
    /// </summary>
    public virtual Vector3 Delta {
      get {
        #pragma warning disable CS0618
        return _delta;
        #pragma warning restore CS0618
      }
      set {
        #pragma warning disable CS0618
        _delta = value;
        #pragma warning restore CS0618
      }
    }

    /// <summary>
    /// Tolerance starts at 0, and Gain below does too.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private double _tolerance = 0;

    [SettingProfile05]
    public virtual double Tolerance {
      get {
        #pragma warning disable CS0618
        return _tolerance;
        #pragma warning restore CS0618
      }
      set {
        #pragma warning disable CS0618
        _tolerance = value;
        #pragma warning restore CS0618
      }
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private double _gain = 0;

    [SettingProfile05]
    public virtual double Gain {
      get {
        #pragma warning disable CS0618
        return _gain;
        #pragma warning restore CS0618
      }
      set {
        #pragma warning disable CS0618
        _gain = value;
        #pragma warning restore CS0618
      }
    }
  }
}

/*
 * Settable record of one anchor point and a radius marked with SettingProfile05.
 */
using App.Contracts3;
using App.Settings2;

namespace Geometry {
  public class PointSample : Element3, Component, IRecord {
    /// <summary>
    /// Anchor starts at (0, 0, 0) as a new Vector3D per instance, and its setter keeps the caller's
    /// object rather than a copy.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private Vector3D _anchor = new Vector3D();

    public virtual Vector3D Anchor {
      get {
        #pragma warning disable CS0618
        return _anchor;
        #pragma warning restore CS0618
      }
      set {
        #pragma warning disable CS0618
        _anchor = value;
        #pragma warning restore CS0618
      }
    }

    /// <summary>
    /// Radius starts at 0 and its setter accepts any double, negatives included.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private double _radius = 0;

    [SettingProfile05]
    public virtual double Radius {
      get {
        #pragma warning disable CS0618
        return _radius;
        #pragma warning restore CS0618
      }
      set {
        #pragma warning disable CS0618
        _radius = value;
        #pragma warning restore CS0618
      }
    }
  }
}

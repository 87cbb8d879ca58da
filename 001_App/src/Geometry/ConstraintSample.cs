/*
 * Settable record of one constraint curve together with a bias vector and an on/off flag; the
 * three properties are independent and their setters store any value without checks.
 */
using App.Contracts3;
using App.Settings2;

namespace Geometry {
  public class ConstraintSample : Element2, Component, IRecord {
    /// <summary>
    /// Each instance gets its own LineSegment, so a new sample starts with a curve rather than
    /// null.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private Curve2 _constraint = new LineSegment();

    public virtual Curve2 Constraint {
      get {
        #pragma warning disable CS0618
        return _constraint;
        #pragma warning restore CS0618
      }
      set {
        #pragma warning disable CS0618
        _constraint = value;
        #pragma warning restore CS0618
      }
    }

    /// <summary>
    /// Bias starts as (0, 0, 1), pointing along Z; the Y, Z, X order of the initializer does not
    /// change the result.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private Vector3 _bias = new Vector3 { Y = 0, Z = 1, X = 0 };

    [SettingProfile05]
    public virtual Vector3 Bias {
      get {
        #pragma warning disable CS0618
        return _bias;
        #pragma warning restore CS0618
      }
      set {
        #pragma warning disable CS0618
        _bias = value;
        #pragma warning restore CS0618
      }
    }

    /// <summary>
    /// New samples start enabled.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool _enabled = true;

    public virtual bool Enabled {
      get {
        #pragma warning disable CS0618
        return _enabled;
        #pragma warning restore CS0618
      }
      set {
        #pragma warning disable CS0618
        _enabled = value;
        #pragma warning restore CS0618
      }
    }
  }
}

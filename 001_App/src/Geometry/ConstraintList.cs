/*
 * Mutable holder for a list of Curve2 constraints that starts empty rather than null.
 */
using System.Collections.Generic;
using App.Contracts3;

namespace Geometry {
  public class ConstraintList : Element2, Component, IRecord {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private System.Collections.Generic.List<Curve2> _constraints = new System.Collections.Generic.List<Curve2>();

    public virtual System.Collections.Generic.List<Curve2> Constraints {
      get {
        #pragma warning disable CS0618
        return _constraints;
        #pragma warning restore CS0618
      }
      // Replaces the whole list; any value, null included, is stored as given.
      set {
        #pragma warning disable CS0618
        _constraints = value;
        #pragma warning restore CS0618
      }
    }
  }
}

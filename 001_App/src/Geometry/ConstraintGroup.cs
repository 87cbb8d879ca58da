/*
 * Pairs one parent Curve2 with a list of child curves. Both references are fixed at construction
 * and exposed read-only, though the list itself can still be added to or removed from through
 * Children.
 */
using System.Collections.Generic;
using App.Contracts3;

namespace Geometry {
  public partial class ConstraintGroup : Element2, Component, IRecord, IDescribed, Records4.IPersistable, Records4.IDescribable {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly Curve2 _parent;

    public virtual Curve2 Parent {
      get {
        #pragma warning disable CS0612
        return _parent;
        #pragma warning restore CS0612
      }
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly System.Collections.Generic.List<Curve2> _children;

    public virtual System.Collections.Generic.List<Curve2> Children {
      get {
        #pragma warning disable CS0612
        return _children;
        #pragma warning restore CS0612
      }
    }

    /// <summary>
    /// Keeps the caller's list object rather than a copy, so later edits to that list show through
    /// Children; neither argument is checked for null.
    /// </summary>
    public ConstraintGroup(Curve2 parent, System.Collections.Generic.List<Curve2> children) {
      _parent = parent;
      _children = children;
    }
  }
}

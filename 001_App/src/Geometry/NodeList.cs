/*
 * Mutable holder for a list of Element2 nodes that starts empty. The getter hands out the list
 * itself, so callers can add or remove nodes directly, and the setter swaps in any list, null
 * included.
 */
using System.Collections.Generic;
using App.Contracts3;

namespace Geometry {
  public class NodeList : Element2, Component, IRecord {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private System.Collections.Generic.List<Element2> _nodes = new System.Collections.Generic.List<Element2>();

    public virtual System.Collections.Generic.List<Element2> Nodes {
      get {
        #pragma warning disable CS0618
        return _nodes;
        #pragma warning restore CS0618
      }
      set {
        #pragma warning disable CS0618
        _nodes = value;
        #pragma warning restore CS0618
      }
    }
  }
}

/*
 * Node kinds for a tree of ElementCriterion objects: containers hold lists of children,
 * SingleChild holds one reference, and Label2, TypedValue and Leaf carry data or nothing. Every
 * field is a plain mutable property; nothing here links a child back to its container or checks
 * for cycles.
 */
using System.Collections.Generic;
using System.Diagnostics;
using App.Strings;
using Core;

namespace DataModel
{
  /// <summary>
  /// Children starts empty and may hold any ElementCriterion, including other groups, so nesting
  /// has no set depth.
  /// </summary>
  public class NodeGroup : ElementCriterion, IDescribable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<ElementCriterion> children = new List<ElementCriterion>();

    public virtual List<ElementCriterion> Children
    {
      get => this.children;
      set => this.children = value;
    }
  }

  public class Label2 : ElementCriterion, IDescribable
  {
    /// <summary>
    /// Null until set; unlike the key field below it gets no StringTable default.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string text;

    public virtual string Text
    {
      get => this.text;
      set => this.text = value;
    }
  }

  public class TypedValue : ElementCriterion, IDescribable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string key = StringTable.Text9();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private System.Type valueType = (System.Type) null;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Dictionary<string, object> attributes = new Dictionary<string, object>();

    public virtual string Key
    {
      get => this.key;
      set => this.key = value;
    }

    public virtual System.Type ValueType
    {
      get => this.valueType;
      set => this.valueType = value;
    }

    public virtual Dictionary<string, object> Attributes
    {
      get => this.attributes;
      set => this.attributes = value;
    }
  }

  public class ChildCollection : AnnotatedBase, ElementCriterion, IDescribable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<ElementCriterion> items = new List<ElementCriterion>();

    public virtual List<ElementCriterion> Items
    {
      get => this.items;
      set => this.items = value;
    }
  }

  public class SingleChild : AnnotatedBase, ElementCriterion, IDescribable
  {
    /// <summary>
    /// Holds one reference, null by default; assigning it does not add this node to that
    /// criterion's children.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ElementCriterion owner = (ElementCriterion) null;

    public virtual ElementCriterion Owner
    {
      get => this.owner;
      set => this.owner = value;
    }
  }

  public class ChildList : AnnotatedBase, ElementCriterion, IDescribable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<ElementCriterion> entries = new List<ElementCriterion>();

    public virtual List<ElementCriterion> Entries
    {
      get => this.entries;
      set => this.entries = value;
    }
  }

  /// <summary>
  /// Adds no members; only its type tells it apart.
  /// </summary>
  public class Leaf : ElementCriterion, IDescribable
  {
  }
}

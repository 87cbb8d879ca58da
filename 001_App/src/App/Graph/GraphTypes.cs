/*
 * Defines plain record types for a graph of filter items. Several types keep a property under
 * their own name and also expose it under an interface name, such as Parent, Children, Next or
 * Layout, through an explicit implementation. That lets generic graph code read and write them
 * through that interface. Both names share one backing value, so a write through either one
 * changes the other.
 */
using System.Collections.Generic;
using Analytics;
using App.Contracts3;
using Model.Choices;

namespace App.Graph
{
  public class Option : IRecord
  {
    public virtual string Name { get; set; } = Resources.StringTable.Text010();

    /// <summary>
    /// The default is a boxed double, so code that reads Value as another type must convert it.
    /// </summary>
    public virtual object Value { get; set; } = 1e-06;

    /// <summary>The option's id, as the condition renderer reads it: its Name.</summary>
    public virtual string EntityId { get => Name; set => Name = value; }

    public Option()
    {
    }
  }

  public class OptionGroup : FilterItem, IRecord
  {
    public virtual Dictionary<string, DataItem> Fields { get; set; } = new Dictionary<string, DataItem>();

    public virtual Dictionary<string, Option> Options { get; set; } = new Dictionary<string, Option>();

    /// <summary>
    /// This starts null, so a group has no fallback option until one is assigned.
    /// </summary>
    public virtual Option Fallback { get; set; } = null;

    public OptionGroup()
    {
    }
  }

  public class ItemList : FilterItem, IRecord
  {
    public virtual List<object> Items { get; set; } = new List<object>();

    public ItemList()
    {
    }
  }

  public class ValueHolder : IGraphNode, FilterItem, IRecord
  {
    public virtual DataItem Target { get; set; } = null;

    /// <summary>
    /// Getting or setting Parent through IGraphNode goes straight to Target, so the two never
    /// diverge.
    /// </summary>
    DataItem IGraphNode.Parent { get => Target; set => Target = value; }

    public ValueHolder()
    {
    }
  }

  public class Positioning : IGraphNode, FilterItem, IRecord
  {
    public virtual DataItem Owner { get; set; } = null;

    DataItem IGraphNode.Parent { get => Owner; set => Owner = value; }

    public virtual Interval Anchor { get; set; }

    /// <summary>
    /// This has no initializer, so it starts at 0.0.
    /// </summary>
    public virtual double Ratio { get; set; }

    public Positioning()
    {
    }
  }

  public class Collection : IGraphNode, FilterItem, IRecord
  {
    public virtual DataItem Owner { get; set; } = null;

    DataItem IGraphNode.Parent { get => Owner; set => Owner = value; }

    /// <summary>
    /// This has no initializer, so it stays null until set, unlike the list in ItemList.
    /// </summary>
    public virtual List<object> Values { get; set; }

    /// <summary>
    /// This also starts null.
    /// </summary>
    public virtual DefaultQuery Handler { get; set; }

    public Collection()
    {
    }
  }

  public class Placeholder : FilterItem, IRecord
  {
    public Placeholder()
    {
    }
  }

  public class Wrapper : FilterItem, IRecord
  {
    public virtual object Payload { get; set; } = null;

    public Wrapper()
    {
    }
  }

  public class ContainerNode : IParentNode, IIdentifiable, FilterItem, IRecord
  {
    public virtual List<FilterItem> Children2 { get; set; } = new List<FilterItem>();

    /// <summary>
    /// Assigning Children through IParentNode replaces the Children2 list itself rather than
    /// copying items into it.
    /// </summary>
    List<FilterItem> IParentNode.Children { get => Children2; set => Children2 = value; }

    public ContainerNode()
    {
    }
  }

  public class SingleChildNode : ILinkedNode, IIdentifiable, FilterItem, IRecord
  {
    public virtual FilterItem Child { get; set; } = null;

    /// <summary>
    /// Next through ILinkedNode is the same slot as Child.
    /// </summary>
    FilterItem ILinkedNode.Next { get => Child; set => Child = value; }

    public SingleChildNode()
    {
    }
  }

  public class ListNode : IParentNode, IIdentifiable, FilterItem, IRecord
  {
    public virtual List<FilterItem> Nodes { get; set; } = new List<FilterItem>();

    /// <summary>
    /// Nodes is the list that IParentNode.Children returns and replaces.
    /// </summary>
    List<FilterItem> IParentNode.Children { get => Nodes; set => Nodes = value; }

    public ListNode()
    {
    }
  }

  public class TextNode : DataItem, IRecord
  {
    public virtual string Text { get; set; } = Resources.StringTable.Text010();

    public TextNode()
    {
    }
  }

  public class Binding2 : IGraphNode, FilterItem, IRecord
  {
    public virtual DataItem Owner { get; set; } = null;

    DataItem IGraphNode.Parent { get => Owner; set => Owner = value; }

    public virtual object Data { get; set; }

    /// <summary>
    /// This starts at ChoiceSlot.Default rather than at an unset value.
    /// </summary>
    public virtual ChoiceSlot Mode { get; set; } = ChoiceSlot.Default;

    public virtual object Extra { get; set; } = null;

    public Binding2()
    {
    }
  }
}

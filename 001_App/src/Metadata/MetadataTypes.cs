/*
 * Defines registry and link records in the Target2 family. EntryRegistry maps strings to labelled
 * entries, and ObjectRegistry maps filter items to targets. PrefixedItem exposes Prefix as
 * ILabelled.Name, and NumericLimits adds a title and bounds on top of it.
 */
using System.Collections.Generic;
using App.Graph;
using App.Contracts3;

namespace Metadata
{
  public class EntryRegistry : Target2, IRecord
  {
    public Dictionary<string, ILabelled> Entries { get; set; } = new Dictionary<string, ILabelled>();

    public EntryRegistry()
    {
    }
  }

  public class ObjectRegistry : Target2, IRecord
  {
    /// <summary>
    /// Keys are matched by FilterItem's equality, which is reference equality unless that type
    /// overrides it.
    /// </summary>
    public virtual Dictionary<FilterItem, Target2> Registry { get; set; } = new Dictionary<FilterItem, Target2>();

    public ObjectRegistry()
    {
    }
  }

  public class NumericLimits : PrefixedItem
  {
    public virtual string Title { get; set; } = Resources.StringTable.Text010();

    /// <summary>
    /// Bounds start as NaN, and every comparison with NaN is false, so unset bounds must be checked
    /// with double.IsNaN.
    /// </summary>
    public virtual double Minimum { get; set; } = double.NaN;

    public virtual double Maximum { get; set; } = double.NaN;

    public NumericLimits()
    {
    }
  }

  public class NodeLink : Target2, IRecord
  {
    public virtual Target2 Target { get; set; } = null;

    public NodeLink()
    {
    }
  }

  public class PrefixedItem : ILabelled, Target2, IRecord
  {
    public virtual string Prefix { get; set; } = Resources.StringTable.Text010();
    /// <summary>
    /// Name through ILabelled is the same value as Prefix.
    /// </summary>
    string ILabelled.Name { get => Prefix; set => Prefix = value; }

    public PrefixedItem()
    {
    }
  }
}

/*
 * Node bundles a root polyline, child polylines, entries and a depth, all fixed by the constructor
 * with no setters; only Name can change after construction, and it starts from a string-table
 * value.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using App.Core;
using Contouring.Text;
using Geometry.Model;

namespace App.Graph
{
  public class Node : EntityBase, IAmount, IValued
  {
    private readonly Polyline _root;
    private readonly ReadOnlyCollection<Polyline> _children;
    private readonly ReadOnlyCollection<Entry> _entries;
    private readonly int _depth = -1;
    private string _name = StringTable.GetString1();

    public virtual Polyline Root { get => _root; }

    public virtual ReadOnlyCollection<Polyline> Children { get => _children; }

    public virtual ReadOnlyCollection<Entry> Entries { get => _entries; }

    public virtual int Depth { get => _depth; }

    public override string Name { get => _name; set => _name = value; }

    public Node(Polyline root = null, ReadOnlyCollection<Polyline> children = null, ReadOnlyCollection<Entry> entries = null, int depth = -1)
    {
      _root = root;
      // Null collections become empty read-only wrappers, so Children and Entries are never null,
      // while Root may stay null.
      _children = children ?? new ReadOnlyCollection<Polyline>(new List<Polyline>());
      _entries = entries ?? new ReadOnlyCollection<Entry>(new List<Entry>());
      _depth = depth;
    }
  }
}

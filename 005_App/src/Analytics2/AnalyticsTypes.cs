/*
 * Plain data holders for analytics: a value wrapper, integer 3D coordinates, numeric intervals,
 * trees, graphs and a coordinate-keyed index, each exposing state through virtual get/set
 * properties over hidden backing fields. The few members that compute anything are Coordinate's
 * ordering and equality, the covering-union + operators of Interval and RangeSeries, and Vertex's
 * explicit cast. IndexMap ties these together by mapping Coordinate keys to lists of Slot entries.
 * No type here validates its contents or keeps related fields in step; callers own that.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using App.Strings;
using Core;
using Geometry;

namespace Analytics2
{
  /// <summary>
  /// Holds a value beside a revision counter and a frozen flag that are all independent: setting
  /// Value neither checks IsFrozen nor changes Revision.
  /// </summary>
  public class ValueBox<A> : IDescribable
  {
    /// <summary>
    /// Never hides the backing field in the debugger so only the property shows there.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private A value;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int revision = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool isFrozen = false;

    public virtual A Value
    {
      get => this.value;
      set => this.value = value;
    }

    public virtual int Revision
    {
      get => this.revision;
      set => this.revision = value;
    }

    public virtual bool IsFrozen
    {
      get => this.isFrozen;
      set => this.isFrozen = value;
    }
  }

  public class Coordinate : Base, IDescribable, IComparable<Coordinate>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int x = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int y = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int z = 0;

    public virtual int X
    {
      get => this.x;
      set => this.x = value;
    }

    public virtual int Y
    {
      get => this.y;
      set => this.y = value;
    }

    public virtual int Z
    {
      get => this.z;
      set => this.z = value;
    }

    /// <summary>
    /// Orders by X first, by Y only on equal X, and by Z only on equal X and Y, e.g. (1,5,0) sorts
    /// before (2,0,0) and (1,2,9) before (1,3,0). The argument must not be null, because a.X is
    /// read without a check.
    /// </summary>
    public int CompareTo(Coordinate a)
    {
      return this.X != a.X ? this.X.CompareTo(a.X) : (this.Y != a.Y ? this.Y.CompareTo(a.Y) : this.Z.CompareTo(a.Z));
    }

    /// <summary>
    /// XOR of the three component hashes, so equal coordinates always hash alike, which IndexMap's
    /// dictionary relies on. Changing X, Y or Z while a coordinate is a dictionary key leaves it
    /// under its old hash, where lookups no longer find it.
    /// </summary>
    public override int GetHashCode()
    {
      return this.X.GetHashCode() ^ this.Y.GetHashCode() ^ this.Z.GetHashCode();
    }

    public override bool Equals(object a)
    {
      if (a is Coordinate)
      {
        Coordinate other = (Coordinate) a;
        return this.X == other.X && this.Y == other.Y && this.Z == other.Z;
      }
      return false;
    }
  }

  /// <summary>
  /// Immutable pair of bounds; the constructor keeps a as Low and b as High as given, without
  /// swapping them.
  /// </summary>
  public class Interval : IDescribable, IDescribed2
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double low;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double high;

    public double Low => this.low;

    public double High => this.high;

    public Interval(double a, double b)
    {
      this.low = a;
      this.high = b;
    }

    /// <summary>
    /// Returns the smallest interval covering both, not their intersection: [1,3] + [5,8] gives
    /// [1,8], with the gap 3..5 inside. If either side is null the result is null, so a null
    /// carries through chained sums.
    /// </summary>
    public static Interval operator +(Interval a, Interval b)
    {
      return a == null || b == null ? (Interval) null : new Interval(Math.Min(a.Low, b.Low), Math.Max(a.High, b.High));
    }
  }

  public class RangeSeries : IDescribable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Interval[] ranges = (Interval[]) null;

    public Interval[] Ranges
    {
      get => this.ranges;
      set => this.ranges = value;
    }

    /// <summary>
    /// Combines two series position by position: {[0,1],[2,3]} + {[-1,0.5],[4,6]} gives
    /// {[-1,1],[2,6]}. Null operands, null arrays or arrays of different lengths give null rather
    /// than a partial result; two empty arrays give an empty series, and a null interval at one
    /// position gives null there. The result is a new array, so neither input changes.
    /// </summary>
    public static RangeSeries operator +(RangeSeries a, RangeSeries b)
    {
      return a == null || b == null || a.Ranges == null || b.Ranges == null || a.Ranges.Length != b.Ranges.Length ? (RangeSeries) null : new RangeSeries()
      {
        Ranges = ((IEnumerable<Interval>) a.Ranges).Zip<Interval, Interval, Interval>((IEnumerable<Interval>) b.Ranges, (Func<Interval, Interval, Interval>) ((x, y) => x + y)).ToArray<Interval>()
      };
    }
  }

  /// <summary>
  /// Children starts as an empty list, while Values and Ranges stay null until assigned, so readers
  /// must check them.
  /// </summary>
  public class TreeNode<A> : GenericBase<A>, Base, IDescribable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<TreeNode<A>> children = new List<TreeNode<A>>();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<A> values = (List<A>) null;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private RangeSeries ranges = (RangeSeries) null;

    public virtual List<TreeNode<A>> Children
    {
      get => this.children;
      set => this.children = value;
    }

    public virtual List<A> Values
    {
      get => this.values;
      set => this.values = value;
    }

    public virtual RangeSeries Ranges
    {
      get => this.ranges;
      set => this.ranges = value;
    }
  }

  /// <summary>
  /// Keeps vertices and edges in two separate lists; nothing here checks that an edge's From and To
  /// are in Nodes.
  /// </summary>
  public class Graph<A> : Base, IDescribable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<Vertex<A>> nodes = new List<Vertex<A>>();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<Edge<A>> edges = new List<Edge<A>>();

    public virtual List<Vertex<A>> Nodes
    {
      get => this.nodes;
      set => this.nodes = value;
    }

    public virtual List<Edge<A>> Edges
    {
      get => this.edges;
      set => this.edges = value;
    }
  }

  /// <summary>
  /// Weight defaults to 1.0, and From and To each start as a fresh empty Vertex rather than null.
  /// </summary>
  public class Edge<A> : Base, IDescribable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Dictionary<string, object> properties = new Dictionary<string, object>();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double weight = 1.0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Vertex<A> from = new Vertex<A>();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Vertex<A> to = new Vertex<A>();

    public virtual Dictionary<string, object> Properties
    {
      get => this.properties;
      set => this.properties = value;
    }

    public virtual double Weight
    {
      get => this.weight;
      set => this.weight = value;
    }

    public virtual Vertex<A> From
    {
      get => this.from;
      set => this.from = value;
    }

    public virtual Vertex<A> To
    {
      get => this.to;
      set => this.to = value;
    }
  }

  public class Vertex<A> : Base, IDescribable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private A value = default (A);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Dictionary<string, object> attributes = new Dictionary<string, object>();

    public virtual A Value
    {
      get => this.value;
      set => this.value = value;
    }

    public virtual Dictionary<string, object> Attributes
    {
      get => this.attributes;
      set => this.attributes = value;
    }

    /// <summary>
    /// Wraps a value in a new Vertex with empty attributes; casting the same value twice yields two
    /// separate instances.
    /// </summary>
    public static explicit operator Vertex<A>(A a) => new Vertex<A>() { Value = a };
  }

  public class Slot<A> : Base, IDescribable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Point2 metrics = new Point2();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private A data = default (A);

    public virtual Point2 Metrics
    {
      get => this.metrics;
      set => this.metrics = value;
    }

    public virtual A Data
    {
      get => this.data;
      set => this.data = value;
    }
  }

  public class IndexMap<A> : Base, IDescribable
  {
    /// <summary>
    /// Starts at 1.0 and is only stored; nothing in this class reads it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double threshold = 1.0;
    /// <summary>
    /// Buckets several slots per key; two distinct Coordinate objects with equal X, Y and Z reach
    /// the same bucket through Coordinate's Equals and GetHashCode.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Dictionary<Coordinate, List<Slot<A>>> index = new Dictionary<Coordinate, List<Slot<A>>>();

    public virtual double Threshold
    {
      get => this.threshold;
      set => this.threshold = value;
    }

    public virtual Dictionary<Coordinate, List<Slot<A>>> Index
    {
      get => this.index;
      set => this.index = value;
    }
  }

  /// <summary>
  /// Items is a plain list: despite the IComparable constraint, nothing here sorts it or drops
  /// duplicates.
  /// </summary>
  public class OrderedSet<A> : Base, IDescribable where A : IComparable<A>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<A> items = new List<A>();

    public virtual List<A> Items
    {
      get => this.items;
      set => this.items = value;
    }
  }

  public class TableSource : RecordBase
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private System.Data.DataTable table;

    public virtual System.Data.DataTable Table
    {
      get => this.table;
      set => this.table = value;
    }

    public virtual string Description { get; set; }
  }

  /// <summary>
  /// Children are keyed by string, but the key and a child's Name are set separately and not kept
  /// equal; Add with an existing key throws ArgumentException.
  /// </summary>
  public class NamedNode<A> : Base, IDescribable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Dictionary<string, NamedNode<A>> children = new Dictionary<string, NamedNode<A>>();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string name = StringTable.Text9();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private A payload = default (A);

    public virtual Dictionary<string, NamedNode<A>> Children
    {
      get => this.children;
      set => this.children = value;
    }

    public virtual string Name
    {
      get => this.name;
      set => this.name = value;
    }

    public virtual A Payload
    {
      get => this.payload;
      set => this.payload = value;
    }
  }

  /// <summary>
  /// Pairs, First and Second are independent lists, so nothing keeps First[i] and Second[i]
  /// matching Pairs[i].
  /// </summary>
  public class PairCollection<A> : Base, IDescribable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<Tuple<A, A>> pairs = new List<Tuple<A, A>>();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<A> first = new List<A>();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<A> second = new List<A>();

    public virtual List<Tuple<A, A>> Pairs
    {
      get => this.pairs;
      set => this.pairs = value;
    }

    public virtual List<A> First
    {
      get => this.first;
      set => this.first = value;
    }

    public virtual List<A> Second
    {
      get => this.second;
      set => this.second = value;
    }
  }
}

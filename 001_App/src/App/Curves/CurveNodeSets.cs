/*
 * Immutable records that pair a list of Geometry.Curve2 curves with the numbers that describe
 * them, each readable through INodeInfo as a curve list (Links) and a NodeKind (Kind). Each
 * constructor copies its arguments into get-only virtual properties and snapshots the curve
 * sequence into a new ReadOnlyCollection. The explicit INodeInfo members only forward to the
 * class's own Mode and curve property. IndexedLookupSet differs from the rest: it holds other
 * INodeInfo values keyed by double, exposes no curves of its own and takes its kind from the
 * caller.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using App.Contracts3;
using App.Settings2;
using Geometry;

namespace App.Curves
{
	#region Bounded
	/// <summary>
	/// Reports NodeKind.Bounded, the same kind ToleranceBandSet reports, so Kind alone does not
	/// tell these two classes apart.
	/// </summary>
	public class BoundedRateSet : EntityBase, INodeInfo, IEntity, IRecord, IDescribed
	{
		/// <summary>
		/// Explicit implementation: code holding an INodeInfo reads Items under the name Links,
		/// while code holding a BoundedRateSet sees only Items unless it casts.
		/// </summary>
		ReadOnlyCollection<global::Geometry.Curve2> INodeInfo.Links => Items;
		NodeKind INodeInfo.Kind => Mode;

		/// <summary>
		/// The initializer runs before the constructor body, and no constructor here assigns Mode,
		/// so the value is fixed unless a derived class overrides the virtual property.
		/// </summary>
		public virtual NodeKind Mode { get; } = NodeKind.Bounded;

		[SettingProfile05]
		public virtual double Minimum { get; }

		[SettingProfile05]
		public virtual double Maximum { get; }

		[SettingProfile05]
		public virtual double Lower { get; }

		[SettingProfile05]
		public virtual double Upper { get; }

		[SettingProfile05]
		public virtual double Floor { get; }

		/// <summary>
		/// Unlike the five bounds above, Cap carries no SettingProfile05 attribute, and neither
		/// does IsEnabled.
		/// </summary>
		public virtual double Cap { get; }

		public virtual bool IsEnabled { get; }

		public virtual ReadOnlyCollection<global::Geometry.Curve2> Items { get; }

		public BoundedRateSet(double minimum, double maximum, double lower, double upper, double floor, double cap, bool isEnabled, IEnumerable<global::Geometry.Curve2> items)
		{
			this.Minimum = minimum;
			this.Maximum = maximum;
			this.Lower = lower;
			this.Upper = upper;
			this.Floor = floor;
			this.Cap = cap;
			this.IsEnabled = isEnabled;
			// ToList enumerates the sequence once, at construction, into a new list. Later changes
			// to the source therefore do not reach Items. A null sequence throws
			// ArgumentNullException.
			this.Items = new ReadOnlyCollection<global::Geometry.Curve2>(items.ToList());
		}
	}
	#endregion
	#region StepBand
	/// <summary>
	/// Reports NodeKind.Banded, as WeightedRangeSet also does.
	/// </summary>
	public class StepBandSet : EntityBase, INodeInfo, IEntity, IRecord, IDescribed
	{
		ReadOnlyCollection<global::Geometry.Curve2> INodeInfo.Links => Points;
		NodeKind INodeInfo.Kind => Mode;

		public virtual NodeKind Mode { get; } = NodeKind.Banded;

		[SettingProfile05]
		public virtual double Floor { get; }

		[SettingProfile05]
		public virtual double Ceiling { get; }

		[SettingProfile05]
		public virtual double Start { get; }

		[SettingProfile05]
		public virtual double End { get; }

		[SettingProfile05]
		public virtual double Step { get; }

		[SettingProfile05]
		public virtual double Tolerance { get; }

		public virtual ReadOnlyCollection<global::Geometry.Curve2> Points { get; }

		public StepBandSet(double floor, double ceiling, double start, double end, double step, double tolerance, IEnumerable<global::Geometry.Curve2> points)
		{
			this.Floor = floor;
			this.Ceiling = ceiling;
			this.Start = start;
			this.End = end;
			this.Step = step;
			this.Tolerance = tolerance;
			this.Points = new ReadOnlyCollection<global::Geometry.Curve2>(points.ToList());
		}
	}
	#endregion
	#region ThreeValue
	/// <summary>
	/// Holds the same three values as ThreeValueIndexedSet, but none of its properties carry
	/// SettingProfile05, and it reports NodeKind.ThreeValue instead of ThreeValueIndexed.
	/// </summary>
	public class ThreeValueSet : EntityBase, INodeInfo, IEntity, IRecord, IDescribed
	{
		ReadOnlyCollection<global::Geometry.Curve2> INodeInfo.Links => Points;
		NodeKind INodeInfo.Kind => Mode;

		public virtual NodeKind Mode { get; } = NodeKind.ThreeValue;

		public virtual double Start { get; }

		public virtual double End { get; }

		public virtual double Step { get; }

		public virtual ReadOnlyCollection<global::Geometry.Curve2> Points { get; }

		public ThreeValueSet(double start, double end, double step, IEnumerable<global::Geometry.Curve2> points)
		{
			this.Start = start;
			this.End = end;
			this.Step = step;
			this.Points = new ReadOnlyCollection<global::Geometry.Curve2>(points.ToList());
		}
	}

	public partial class ThreeValueIndexedSet : EntityBase, INodeInfo, IEntity, IRecord, IDescribed
	{
		ReadOnlyCollection<global::Geometry.Curve2> INodeInfo.Links => Points;
		NodeKind INodeInfo.Kind => Mode;

		/// <summary>
		/// This default is what lets INodeInfo consumers separate this class from ThreeValueSet,
		/// since both have the same fields.
		/// </summary>
		public virtual NodeKind Mode { get; } = NodeKind.ThreeValueIndexed;

		[SettingProfile05]
		public virtual double Start { get; }

		[SettingProfile05]
		public virtual double End { get; }

		[SettingProfile05]
		public virtual double Step { get; }

		public virtual ReadOnlyCollection<global::Geometry.Curve2> Points { get; }

		public ThreeValueIndexedSet(double start, double end, double step, IEnumerable<global::Geometry.Curve2> points)
		{
			this.Start = start;
			this.End = end;
			this.Step = step;
			this.Points = new ReadOnlyCollection<global::Geometry.Curve2>(points.ToList());
		}
	}
	#endregion
	#region IndexedLookup
	/// <summary>
	/// A container node: its kind comes from the constructor, and its children are other INodeInfo
	/// values reached through Lookup rather than through Links.
	/// </summary>
	public class IndexedLookupSet : EntityBase, INodeInfo, IEntity, IRecord, IDescribed
	{
		ReadOnlyCollection<global::Geometry.Curve2> INodeInfo.Links => Points;
		NodeKind INodeInfo.Kind => Mode;

		/// <summary>
		/// There is no initializer here, so the value passed to the constructor is the only source
		/// of the kind.
		/// </summary>
		public virtual NodeKind Mode { get; }

		/// <summary>
		/// This is the only settable property in the file. The constructor stores the caller's list
		/// itself rather than a copy, so edits through either reference show in both, and a null
		/// list is accepted as is.
		/// </summary>
		public virtual List<int> Indices { get; set; }

		public virtual ReadOnlyDictionary<double, INodeInfo> Lookup { get; }

		public virtual ReadOnlyCollection<global::Geometry.Curve2> Points { get; }

		public IndexedLookupSet(IDictionary<double, INodeInfo> lookup, List<int> indices, NodeKind mode)
		{
			// ReadOnlyDictionary wraps the given dictionary without copying it. Entries the caller
			// adds or removes later appear in Lookup. A null argument throws
			// ArgumentNullException.
			this.Lookup = new ReadOnlyDictionary<double, INodeInfo>(lookup);
			// This is always a fresh empty list, so INodeInfo.Links on this class yields zero
			// curves.
			this.Points = new ReadOnlyCollection<global::Geometry.Curve2>(new List<global::Geometry.Curve2>());
			this.Indices = indices;
			this.Mode = mode;
		}
	}
	#endregion
	#region Weighted
	/// <summary>
	/// Weight is the one value marked SettingProfile25 rather than SettingProfile05; the other six
	/// doubles use SettingProfile05.
	/// </summary>
	public class WeightedBandSet : EntityBase, INodeInfo, IEntity, IRecord, IDescribed
	{
		ReadOnlyCollection<global::Geometry.Curve2> INodeInfo.Links => Points;
		NodeKind INodeInfo.Kind => Mode;

		public virtual NodeKind Mode { get; } = NodeKind.Weighted;

		[SettingProfile05]
		public virtual double Start { get; }

		[SettingProfile05]
		public virtual double End { get; }

		[SettingProfile05]
		public virtual double Step { get; }

		[SettingProfile05]
		public virtual double Tolerance { get; }

		[SettingProfile25]
		public virtual double Weight { get; }

		[SettingProfile05]
		public virtual double Ceiling { get; }

		[SettingProfile05]
		public virtual double Floor { get; }

		/// <summary>
		/// IsEnabled is what separates this class from WeightedRangeSet, which has the same seven
		/// doubles but no flag.
		/// </summary>
		public virtual bool IsEnabled { get; }

		public virtual ReadOnlyCollection<global::Geometry.Curve2> Points { get; }

		public WeightedBandSet(double start, double end, double step, double tolerance, double weight, double ceiling, double floor, bool isEnabled, IEnumerable<global::Geometry.Curve2> points)
		{
			this.Start = start;
			this.End = end;
			this.Step = step;
			this.Tolerance = tolerance;
			this.Weight = weight;
			this.Ceiling = ceiling;
			this.Floor = floor;
			this.IsEnabled = isEnabled;
			// The curves are snapshotted the same way as in the other sets. For example, a
			// three-element array passed in gives Points.Count == 3 even if the array is later
			// changed.
			this.Points = new ReadOnlyCollection<global::Geometry.Curve2>(points.ToList());
		}
	}

	/// <summary>
	/// Reports NodeKind.Banded, not Weighted, so through INodeInfo it shares a kind with
	/// StepBandSet.
	/// </summary>
	public class WeightedRangeSet : EntityBase, INodeInfo, IEntity, IRecord, IDescribed
	{
		ReadOnlyCollection<global::Geometry.Curve2> INodeInfo.Links => Points;
		NodeKind INodeInfo.Kind => Mode;

		public virtual NodeKind Mode { get; } = NodeKind.Banded;

		[SettingProfile05]
		public virtual double Start { get; }

		[SettingProfile05]
		public virtual double End { get; }

		[SettingProfile05]
		public virtual double Step { get; }

		[SettingProfile05]
		public virtual double Tolerance { get; }

		[SettingProfile25]
		public virtual double Weight { get; }

		[SettingProfile05]
		public virtual double Ceiling { get; }

		[SettingProfile05]
		public virtual double Floor { get; }

		public virtual ReadOnlyCollection<global::Geometry.Curve2> Points { get; }

		public WeightedRangeSet(double start, double end, double step, double tolerance, double weight, double ceiling, double floor, IEnumerable<global::Geometry.Curve2> points)
		{
			this.Start = start;
			this.End = end;
			this.Step = step;
			this.Tolerance = tolerance;
			this.Weight = weight;
			this.Ceiling = ceiling;
			this.Floor = floor;
			this.Points = new ReadOnlyCollection<global::Geometry.Curve2>(points.ToList());
		}
	}
	#endregion
	#region ToleranceBand
	/// <summary>
	/// Here Weight is marked SettingProfile05, whereas the weighted classes mark it
	/// SettingProfile25. Unlike those classes, this one has no Floor.
	/// </summary>
	public class ToleranceBandSet : EntityBase, INodeInfo, IEntity, IRecord, IDescribed
	{
		ReadOnlyCollection<global::Geometry.Curve2> INodeInfo.Links => Points;
		NodeKind INodeInfo.Kind => Mode;

		/// <summary>
		/// This is the same default as BoundedRateSet, although the two classes hold different
		/// values.
		/// </summary>
		public virtual NodeKind Mode { get; } = NodeKind.Bounded;

		[SettingProfile05]
		public virtual double Start { get; }

		[SettingProfile05]
		public virtual double End { get; }

		[SettingProfile05]
		public virtual double Step { get; }

		[SettingProfile05]
		public virtual double Tolerance { get; }

		[SettingProfile05]
		public virtual double Weight { get; }

		[SettingProfile05]
		public virtual double Ceiling { get; }

		public virtual bool IsEnabled { get; }

		public virtual ReadOnlyCollection<global::Geometry.Curve2> Points { get; }

		public ToleranceBandSet(double start, double end, double step, double tolerance, double weight, double ceiling, bool isEnabled, IEnumerable<global::Geometry.Curve2> points)
		{
			this.Start = start;
			this.End = end;
			this.Step = step;
			this.Tolerance = tolerance;
			this.Weight = weight;
			this.Ceiling = ceiling;
			this.IsEnabled = isEnabled;
			this.Points = new ReadOnlyCollection<global::Geometry.Curve2>(points.ToList());
		}
	}
	#endregion
	#region TwoValue
	/// <summary>
	/// This is the smallest set: two values and the curve list, reported as NodeKind.TwoValue.
	/// </summary>
	public class TwoValueSet : EntityBase, INodeInfo, IEntity, IRecord, IDescribed
	{
		ReadOnlyCollection<global::Geometry.Curve2> INodeInfo.Links => Points;
		NodeKind INodeInfo.Kind => Mode;

		public virtual NodeKind Mode { get; } = NodeKind.TwoValue;

		[SettingProfile05]
		public virtual double First { get; }

		[SettingProfile05]
		public virtual double Second { get; }

		public virtual ReadOnlyCollection<global::Geometry.Curve2> Points { get; }

		public TwoValueSet(double first, double second, IEnumerable<global::Geometry.Curve2> points)
		{
			this.First = first;
			this.Second = second;
			// As in every other set here, a null points argument makes ToList throw before the
			// object finishes construction.
			this.Points = new ReadOnlyCollection<global::Geometry.Curve2>(points.ToList());
		}
	}
	#endregion
}

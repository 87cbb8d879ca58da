/*
 * Records tracking status for a target item: a style code, a tracking flag, velocity,
 * acceleration, heading and bearing vectors, an optional segment filter and a history list. The
 * history holds ItemRecord entries rather than the TagRecord lists used by most other entity
 * classes here.
 */
using System.Diagnostics;
using Geometry.Metadata;
using ModelBases;
using RecordTypes;
namespace App.Series
{
	public class TrackingStatus : DataEntityBase, IEntityCollection<ItemRecord>, IDescribed, IIdentified, IPersistable
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private LabelledItem _target;

		public virtual LabelledItem Target { get => _target; set => _target = value; }

		/// <summary>
		/// Has no initializer, so a new status holds the type's default value, which need not equal
		/// the LineStyle.Default used by the sibling classes.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private LineStyle _code;

		public virtual LineStyle Code { get => _code; set => _code = value; }

		/// <summary>
		/// Starts false through the default for bool.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isTracking;

		public virtual bool IsTracking { get => _isTracking; set => _isTracking = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Geometry.Shapes.Vector3 _velocity = new Geometry.Shapes.Vector3();

		[ValueSet02]
		public virtual Geometry.Shapes.Vector3 Velocity { get => _velocity; set => _velocity = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Geometry.Shapes.Vector3 _acceleration = new Geometry.Shapes.Vector3();

		[ValueSet02]
		public virtual Geometry.Shapes.Vector3 Acceleration { get => _acceleration; set => _acceleration = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Geometry.Shapes.Vector3 _heading = new Geometry.Shapes.Vector3();

		[ValueSet15]
		public virtual Geometry.Shapes.Vector3 Heading { get => _heading; set => _heading = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Geometry.Shapes.Vector3 _bearing = new Geometry.Shapes.Vector3();

		[ValueSet15]
		public virtual Geometry.Shapes.Vector3 Bearing { get => _bearing; set => _bearing = value; }

		/// <summary>
		/// Null until assigned, so readers must handle a missing filter.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Geometry.Shapes.Segment _filter = null;

		public virtual Geometry.Shapes.Segment Filter { get => _filter; set => _filter = value; }

		/// <summary>
		/// Empty list at construction. Entries come only from callers, because this class never
		/// appends to it.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ModelBases.ObservableList<ItemRecord> _history = new ModelBases.ObservableList<ItemRecord>();

		public virtual ModelBases.ObservableList<ItemRecord> History { get => _history; set => _history = value; }
	}
}

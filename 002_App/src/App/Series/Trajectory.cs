/*
 * Describes a path: a curvature vector, a reference item, a list of waypoints, a direction style
 * and a closed flag.
 */
using System.Diagnostics;
using Geometry.Metadata;
using ModelBases;
using RecordTypes;
namespace App.Series
{
	public class Trajectory : DataEntityBase, IEntityCollection<DataEntityBase>, IDescribed, IIdentified, IPersistable
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Geometry.Shapes.Vector3 _curvature = new Geometry.Shapes.Vector3(){X = 0d, Y = 0d, Z = -1d};

		public virtual Geometry.Shapes.Vector3 Curvature { get => _curvature; set => _curvature = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private LabelledItem _reference;

		public virtual LabelledItem Reference { get => _reference; set => _reference = value; }

		/// <summary>
		/// Typed as DataEntityBase, so any entity can be stored as a waypoint, including one of a
		/// different class from the others.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ModelBases.ObservableList<DataEntityBase> _waypoints = new ModelBases.ObservableList<DataEntityBase>();

		public virtual ModelBases.ObservableList<DataEntityBase> Waypoints { get => _waypoints; set => _waypoints = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private LineStyle _direction = LineStyle.Default;

		public virtual LineStyle Direction { get => _direction; set => _direction = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isClosed = false;

		public virtual bool IsClosed { get => _isClosed; set => _isClosed = value; }
	}
}

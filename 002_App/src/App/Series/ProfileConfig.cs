/*
 * Holds a profile's settings: boundary and tolerance vectors, an owner item, a list of observer
 * tag records, a kind style and a locked flag. The setters store values directly. IsLocked is only
 * a stored flag: nothing in this class stops other properties from changing while it is true.
 */
using System.Diagnostics;
using Geometry.Metadata;
using ModelBases;
using RecordTypes;
namespace App.Series
{
	public class ProfileConfig : DataEntityBase, IEntityCollection<TagRecord>, IDescribed, IIdentified, IPersistable
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Geometry.Shapes.Vector3 _boundary = new Geometry.Shapes.Vector3();

		[ValueSet02]
		public virtual Geometry.Shapes.Vector3 Boundary { get => _boundary; set => _boundary = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Geometry.Shapes.Vector3 _tolerance = new Geometry.Shapes.Vector3();

		[ValueSet15]
		public virtual Geometry.Shapes.Vector3 Tolerance { get => _tolerance; set => _tolerance = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private LabelledItem _owner;

		public virtual LabelledItem Owner { get => _owner; set => _owner = value; }

		/// <summary>
		/// Empty list on construction. Assigning Observers replaces the instance, and anything
		/// still holding the old list keeps the old one.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ModelBases.ObservableList<TagRecord> _observers = new ModelBases.ObservableList<TagRecord>();

		public virtual ModelBases.ObservableList<TagRecord> Observers { get => _observers; set => _observers = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private LineStyle _kind = LineStyle.Default;

		public virtual LineStyle Kind { get => _kind; set => _kind = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isLocked = false;

		public virtual bool IsLocked { get => _isLocked; set => _isLocked = value; }
	}
}

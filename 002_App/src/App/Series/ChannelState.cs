/*
 * Holds a channel's current state: a level, an origin item, a list of tag records, a phase style
 * and an active flag. Each is a field-backed property with no validation.
 */
using System.Diagnostics;
using Geometry.Metadata;
using ModelBases;
using RecordTypes;
namespace App.Series
{
	public class ChannelState : DataEntityBase, IEntityCollection<TagRecord>, IDescribed, IIdentified, IPersistable
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _level = 0d;

		[ValueSet01]
		public virtual double Level { get => _level; set => _level = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private LabelledItem _origin;

		public virtual LabelledItem Origin { get => _origin; set => _origin = value; }

		/// <summary>
		/// Empty at construction, so Listeners can be enumerated without a null check until a
		/// caller assigns null.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ModelBases.ObservableList<TagRecord> _listeners = new ModelBases.ObservableList<TagRecord>();

		public virtual ModelBases.ObservableList<TagRecord> Listeners { get => _listeners; set => _listeners = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private LineStyle _phase = LineStyle.Default;

		public virtual LineStyle Phase { get => _phase; set => _phase = value; }

		/// <summary>
		/// A new state starts inactive.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isActive = false;

		public virtual bool IsActive { get => _isActive; set => _isActive = value; }
	}
}

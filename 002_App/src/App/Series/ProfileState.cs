/*
 * Holds a profile's runtime state: an offset, an anchor item, a list of subscribing tag records, a
 * stage style and a dirty flag.
 */
using System.Diagnostics;
using Geometry.Metadata;
using ModelBases;
using RecordTypes;
namespace App.Series
{
	public class ProfileState : DataEntityBase, IEntityCollection<TagRecord>, IDescribed, IIdentified, IPersistable
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _offset = 0d;

		[ValueSet33]
		public virtual double Offset { get => _offset; set => _offset = value; }

		/// <summary>
		/// Null until assigned, so readers of Anchor must allow for a missing item.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private LabelledItem _anchor;

		public virtual LabelledItem Anchor { get => _anchor; set => _anchor = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ModelBases.ObservableList<TagRecord> _subscribers = new ModelBases.ObservableList<TagRecord>();

		public virtual ModelBases.ObservableList<TagRecord> Subscribers { get => _subscribers; set => _subscribers = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private LineStyle _stage = LineStyle.Default;

		public virtual LineStyle Stage { get => _stage; set => _stage = value; }

		/// <summary>
		/// Starts false, and nothing in this class sets it, so it changes only when other code
		/// assigns IsDirty.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isDirty = false;

		public virtual bool IsDirty { get => _isDirty; set => _isDirty = value; }
	}
}

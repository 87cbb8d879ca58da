using System.Diagnostics;
using Geometry.Metadata;
using x6a2cd1f8a574f009;
using xd976920652bbdd67;
namespace App.Series
{
	/// <summary>
	/// Offset starts at 0; the ValueSet33 attribute is the only metadata it carries.
	/// </summary>
	public class ProfileState : DataEntityBase, IEntityCollection<TagRecord>, IDescribed, IIdentified, IPersistable
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _offset = 0d;

		[ValueSet33]
		public virtual double Offset { get => _offset; set => _offset = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private LabelledItem _anchor;

		public virtual LabelledItem Anchor { get => _anchor; set => _anchor = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private x6a2cd1f8a574f009.ObservableList<TagRecord> _subscribers = new x6a2cd1f8a574f009.ObservableList<TagRecord>();

		public virtual x6a2cd1f8a574f009.ObservableList<TagRecord> Subscribers { get => _subscribers; set => _subscribers = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private LineStyle _stage = LineStyle.Default;

		public virtual LineStyle Stage { get => _stage; set => _stage = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isDirty = false;

		public virtual bool IsDirty { get => _isDirty; set => _isDirty = value; }
	}
}

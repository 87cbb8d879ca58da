/*
 * Holds one channel's settings: a gain, input and output range vectors, a source item, a list of
 * tag records, a line style and an enabled flag. Each property reads and writes its private field
 * with no checks, so any value, including null, is stored exactly as given.
 */
using System.Diagnostics;
using Geometry.Metadata;
using ModelBases;
using RecordTypes;
namespace App.Series
{
	public class ChannelConfig : DataEntityBase, IEntityCollection<TagRecord>, IDescribed, IIdentified, IPersistable
	{
		/// <summary>
		/// This field and every other backing field in these classes is hidden from debugger
		/// windows, so the debugger shows only the property.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _gain = 0d;

		[ValueSet05]
		public virtual double Gain { get => _gain; set => _gain = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Geometry.Shapes.Vector3 _inputRange = new Geometry.Shapes.Vector3();

		[ValueSet01]
		public virtual Geometry.Shapes.Vector3 InputRange { get => _inputRange; set => _inputRange = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Geometry.Shapes.Vector3 _outputRange = new Geometry.Shapes.Vector3();

		[ValueSet01]
		public virtual Geometry.Shapes.Vector3 OutputRange { get => _outputRange; set => _outputRange = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private LabelledItem _source;

		public virtual LabelledItem Source { get => _source; set => _source = value; }

		/// <summary>
		/// Starts as an empty list, so Handlers is not null on a new object. Callers add to this
		/// same instance, and assigning Handlers swaps it out for every later reader.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ModelBases.ObservableList<TagRecord> _handlers = new ModelBases.ObservableList<TagRecord>();

		public virtual ModelBases.ObservableList<TagRecord> Handlers { get => _handlers; set => _handlers = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private LineStyle _mode = LineStyle.Default;

		public virtual LineStyle Mode { get => _mode; set => _mode = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isEnabled = false;

		public virtual bool IsEnabled { get => _isEnabled; set => _isEnabled = value; }
	}
}

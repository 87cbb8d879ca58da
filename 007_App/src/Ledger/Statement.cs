/*
 * Statement records one account period: an Opening and a Closing balance, with Credits, Debits,
 * Adjustments, Interest and Penalties between them, plus a Period band handler and a Status. All
 * doubles carry LevelLabelDescriptor, and every property stores exactly what it is given.
 */
using Model;
using App.Descriptors;
using Display;

using System.Diagnostics;

namespace Ledger
{
	public class Statement : ModelBase, IReceipt, ElementFilterItem, IEntity, IDisplayable
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _label;
		public override string Label
		{
			get => _label;
			set => _label = value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _opening;
		[LevelLabelDescriptor]
		public virtual double Opening
		{
			get => _opening;
			set => _opening = value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Measurements.IBandHandler _period;
		public virtual Measurements.IBandHandler Period
		{
			get => _period;
			set => _period = value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _credits;
		[LevelLabelDescriptor]
		public virtual double Credits
		{
			get => _credits;
			set => _credits = value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _debits;
		[LevelLabelDescriptor]
		public virtual double Debits
		{
			get => _debits;
			set => _debits = value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _adjustments;
		[LevelLabelDescriptor]
		public virtual double Adjustments
		{
			get => _adjustments;
			set => _adjustments = value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _interest;
		[LevelLabelDescriptor]
		public virtual double Interest
		{
			get => _interest;
			set => _interest = value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _penalties;
		[LevelLabelDescriptor]
		public virtual double Penalties
		{
			get => _penalties;
			set => _penalties = value;
		}
		/// <summary>
		/// Closing is stored, not derived. Nothing here checks it against Opening plus Credits,
		/// Interest and the other movements, so any balance rule rests with the code that sets
		/// these values.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _closing;
		[LevelLabelDescriptor]
		public virtual double Closing
		{
			get => _closing;
			set => _closing = value;
		}
		/// <summary>
		/// Starts at Status.None, as in Invoice, Order and Shipment, until a caller assigns a
		/// state.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Status _status = Status.None;
		public virtual Status Status
		{
			get => _status;
			set => _status = value;
		}
	}
}

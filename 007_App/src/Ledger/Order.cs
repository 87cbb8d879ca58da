/*
 * Order is a labelled record holding a Total, an Issued band handler, a Status and a link to a
 * related receipt. All properties store values as given.
 */
using Model;
using App.Descriptors;
using Display;

using System.Diagnostics;

namespace Ledger
{
	public class Order : ModelBase, IReceipt, ElementFilterItem, IEntity, IDisplayable
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _label;
		public override string Label
		{
			get => _label;
			set => _label = value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private IReceipt _receipt = null;
		public virtual IReceipt Receipt
		{
			get => _receipt;
			set => _receipt = value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _total;
		[LevelLabelDescriptor]
		public virtual double Total
		{
			get => _total;
			set => _total = value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Measurements.IBandHandler _issued;
		public virtual Measurements.IBandHandler Issued
		{
			get => _issued;
			set => _issued = value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Status _status = Status.None;
		public virtual Status Status
		{
			get => _status;
			set => _status = value;
		}
	}
}

/*
 * Invoice holds a label, a Period band handler, a Currency and a Status alongside four doubles:
 * Amount, Discount, Tax and Fee. Each property is a plain get/set over a private field, so no
 * total is derived here and nothing ties the four amounts together.
 */
using Model;
using App.Descriptors;
using Display;

using System.Diagnostics;

namespace Ledger
{
	public class Invoice : ModelBase, IReceipt, ElementFilterItem, IEntity, IDisplayable
	{
		/// <summary>
		/// Backing fields are hidden from the debugger's variable view, so only the virtual
		/// properties show when an Invoice is inspected.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _label;
		public override string Label
		{
			get => _label;
			set => _label = value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _amount;
		[LevelLabelDescriptor]
		public virtual double Amount
		{
			get => _amount;
			set => _amount = value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Measurements.IBandHandler _period;
		public virtual Measurements.IBandHandler Period
		{
			get => _period;
			set => _period = value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Currency _currency = Currency.None;
		public virtual Currency Currency
		{
			get => _currency;
			set => _currency = value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _discount;
		[LevelLabelDescriptor]
		public virtual double Discount
		{
			get => _discount;
			set => _discount = value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _tax;
		[LevelLabelDescriptor]
		public virtual double Tax
		{
			get => _tax;
			set => _tax = value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _fee;
		[LevelLabelDescriptor]
		public virtual double Fee
		{
			get => _fee;
			set => _fee = value;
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

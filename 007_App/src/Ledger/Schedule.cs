/*
 * Schedule is a labelled record holding a Period band handler, a Priority and a retry count, each
 * stored as set.
 */
using Model;
using Display;

using System.Diagnostics;

namespace Ledger
{
	public class Schedule : ModelBase, IReceipt, ElementFilterItem, IEntity, IDisplayable
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _label;
		public override string Label
		{
			get => _label;
			set => _label = value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Measurements.IBandHandler _period;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Priority _priority = Priority.Normal;
		public virtual Priority Priority
		{
			get => _priority;
			set => _priority = value;
		}
		/// <summary>
		/// Defaults to 1, while Priority defaults to Normal. No bound is enforced, so zero or
		/// negative counts are kept as given.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _retries = 1;
		public virtual int Retries
		{
			get => _retries;
			set => _retries = value;
		}
		public virtual Measurements.IBandHandler Period
		{
			get => _period;
			set => _period = value;
		}
	}
}

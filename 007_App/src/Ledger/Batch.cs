/*
 * Batch groups a list of Measurement2 records with a label, a Window band handler and a Status.
 * Each member is a plain field-backed property with no validation or side effects.
 */
using Model;
using Display;

using System.Collections.Generic;
using System.Diagnostics;

namespace Ledger
{
	public class Batch : ModelBase, IReceipt, ElementFilterItem, IEntity, IDisplayable
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _label;
		public override string Label
		{
			get => _label;
			set => _label = value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Measurements.IBandHandler _window;
		public virtual Measurements.IBandHandler Window
		{
			get => _window;
			set => _window = value;
		}
		/// <summary>
		/// The list starts empty, so readers need no null check unless null is assigned. The setter
		/// swaps the reference and does not copy the contents.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<Measurement2> _measurements = new List<Measurement2>();
		public virtual List<Measurement2> Measurements
		{
			get => _measurements;
			set => _measurements = value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Status _state = Status.None;
		public virtual Status State
		{
			get => _state;
			set => _state = value;
		}
	}
}

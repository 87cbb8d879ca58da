/*
 * Quote is a labelled record of a price range: Minimum and Maximum bounds, Low, Mid and High
 * points, a Span band handler, a Currency Unit and a Condition status. Every property simply
 * stores what it is given, so no ordering is checked or derived here, such as Minimum below
 * Maximum or Low below Mid below High.
 */
using Model;
using App.Descriptors;
using Display;

using System;
using System.Diagnostics;

namespace Ledger
{
	public class Quote : ModelBase, IReceipt, ElementFilterItem, IEntity, IDisplayable
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _label;
		public override string Label
		{
			get => _label;
			set => _label = value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _minimum;
		[LevelLabelDescriptor]
		public virtual double Minimum
		{
			get => _minimum;
			set => _minimum = value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _maximum;
		[LevelLabelDescriptor]
		public virtual double Maximum
		{
			get => _maximum;
			set => _maximum = value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Measurements.IBandHandler _span;
		public virtual Measurements.IBandHandler Span
		{
			get => _span;
			set => _span = value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Currency _unit = Currency.None;
		public virtual Currency Unit
		{
			get => _unit;
			set => _unit = value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _low;
		[LevelLabelDescriptor]
		public virtual double Low
		{
			get => _low;
			set => _low = value;
		}
		/// <summary>
		/// Mid is stored independently and is not computed from Low and High, so setting the ends
		/// leaves it unchanged.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _mid;
		[LevelLabelDescriptor]
		public virtual double Mid
		{
			get => _mid;
			set => _mid = value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _high;
		[LevelLabelDescriptor]
		public virtual double High
		{
			get => _high;
			set => _high = value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Status _condition = Status.None;
		public virtual Status Condition
		{
			get => _condition;
			set => _condition = value;
		}
	}
}

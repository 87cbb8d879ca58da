/*
 * Shipment describes one movement of goods through Origin and Destination band handlers, a carrier
 * name, a Mode, physical measures, cost components, a Duration and a Status. Each property is a
 * plain get/set over its private field, so no value is computed from another and no unit or range
 * is enforced.
 */
using Model;
using App.Descriptors;
using Display;

using System.Diagnostics;

namespace Ledger
{
	public class Shipment : ModelBase, IReceipt, ElementFilterItem, IEntity, IDisplayable
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _label;
		public override string Label
		{
			get => _label;
			set => _label = value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Measurements.IBandHandler _origin;
		public virtual Measurements.IBandHandler Origin
		{
			get => _origin;
			set => _origin = value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Measurements.IBandHandler _destination;
		public virtual Measurements.IBandHandler Destination
		{
			get => _destination;
			set => _destination = value;
		}
		/// <summary>
		/// Distance and the doubles below it carry LevelLabelDescriptor, except Duration, which has
		/// no attribute.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _distance;
		[LevelLabelDescriptor]
		public virtual double Distance
		{
			get => _distance;
			set => _distance = value;
		}
		/// <summary>
		/// Mode reuses the Currency type and, like Invoice.Currency, starts at Currency.None.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Currency _mode = Currency.None;
		public virtual Currency Mode
		{
			get => _mode;
			set => _mode = value;
		}
		/// <summary>
		/// Carrier starts as null because it has no initializer.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _carrier;
		public virtual string Carrier
		{
			get => _carrier;
			set => _carrier = value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _weight;
		[LevelLabelDescriptor]
		public virtual double Weight
		{
			get => _weight;
			set => _weight = value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _volume;
		[LevelLabelDescriptor]
		public virtual double Volume
		{
			get => _volume;
			set => _volume = value;
		}
		/// <summary>
		/// Cost, Insurance and Surcharge are kept separately, and no total of them is formed here,
		/// so code that needs one must add them itself.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _cost;
		[LevelLabelDescriptor]
		public virtual double Cost
		{
			get => _cost;
			set => _cost = value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _insurance;
		[LevelLabelDescriptor]
		public virtual double Insurance
		{
			get => _insurance;
			set => _insurance = value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _surcharge;
		[LevelLabelDescriptor]
		public virtual double Surcharge
		{
			get => _surcharge;
			set => _surcharge = value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _duration;
		public virtual double Duration
		{
			get => _duration;
			set => _duration = value;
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

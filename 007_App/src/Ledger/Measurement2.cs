/*
 * Measurement2 is a plain record pairing an Origin band handler with Weight and Height values,
 * each stored as set with no range check.
 */
using Model;
using App.Descriptors;
using System.Diagnostics;

namespace Ledger
{
	public class Measurement2 : ModelBase
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Measurements.IBandHandler _origin;
		public virtual Measurements.IBandHandler Origin
		{
			get => _origin;
			set => _origin = value;
		}
		/// <summary>
		/// Both numeric fields start at zero, and negative values are kept as given.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _weight = 0;
		[Named]
		public virtual double Weight
		{
			get => _weight;
			set => _weight = value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _height = 0;
		[LevelLabelDescriptor]
		public virtual double Height
		{
			get => _height;
			set => _height = value;
		}
	}
}

/*
 * Groups the tuning, budget and model settings with two numeric limits into one mutable RecordBase
 * record.
 */
using Attributes;
using Core;
namespace Configuration4
{
	public class Calibration : RecordBase
	{
		public virtual PortSettings Tuning
		{
			get
			{
				return tuning;
			}
			set
			{
				tuning = value;
			}
		}
		public virtual ListingSettings Budget
		{
			get
			{
				return budget;
			}
			set
			{
				budget = value;
			}
		}
		public virtual ModelConfig ModelSettings
		{
			get
			{
				return modelSettings;
			}
			set
			{
				modelSettings = value;
			}
		}
		/// <summary>
		/// Tolerance carries [Exposed] and Threshold carries [Monitored]; both start at 1e-06.
		/// </summary>
		[Exposed]
		public virtual double Tolerance
		{
			get
			{
				return tolerance;
			}
			set
			{
				tolerance = value;
			}
		}
		[Monitored]
		public virtual double Threshold
		{
			get
			{
				return threshold;
			}
			set
			{
				threshold = value;
			}
		}
		/// <summary>
		/// Each nested settings object is created eagerly, so a new Calibration returns null for
		/// none of them unless a setter assigns null.
		/// </summary>
		private PortSettings tuning = new PortSettings();
		private ListingSettings budget = new ListingSettings();
		private ModelConfig modelSettings = new ModelConfig();
		private double tolerance = 1e-06;
		private double threshold = 1e-06;
	}
}

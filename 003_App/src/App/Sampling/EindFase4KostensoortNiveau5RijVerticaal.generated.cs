/*
 * A resettable sample item holding a single Magnitude, which is marked with RuleOmega.
 */
namespace App.Sampling
{
    public class SampleReading : App.Core.EntityBase, IMagnitudeSample, global::App.Core.IResettable, App.Core.IValued, ISampleItem
    {
		private double magnitude;
		[Annotations4.RuleOmega]
		public virtual double Magnitude 
		{
			get => magnitude;
			set => magnitude = value;
		}
	}
}

/*
 * A resettable sample item holding a single Amount, which is marked with RuleTau.
 */
namespace App.Sampling
{
    public class SampleValue : App.Core.EntityBase, IAmountSample, global::App.Core.IResettable, App.Core.IValued, ISampleItem
    {
		private double amount;
		[Annotations4.RuleTau]
		public virtual double Amount 
		{
			get => amount;
			set => amount = value;
		}
	}
}

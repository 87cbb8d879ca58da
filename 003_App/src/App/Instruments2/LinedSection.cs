/*
 * Holds a named set of coupon, yield, price and risk figures with a schedule and convention kind,
 * as settable properties with no logic declared here.
 */
namespace App.Instruments2
{ 
    public partial class LinedSection : App.Core.EntityBase, IDescribable, App.Core.IResettable, App.Core.IValued, DataRecords.IRecord
    {
		public override string Name { get; set; }
		/// <summary>
		/// Every double property carries this tag, while Name, Schedule and Kind do not.
		/// </summary>
		[Annotations4.IndexLabelTag]
		public virtual double Coupon { get; set; }
		[Annotations4.IndexLabelTag]
		public virtual double Yield { get; set; }
		public virtual App.Parameters.BaseShape Schedule { get; set; }
		[Annotations4.IndexLabelTag]
		public virtual double Duration { get; set; }
		[Annotations4.IndexLabelTag]
		public virtual double Convexity { get; set; }
		[Annotations4.IndexLabelTag]
		public virtual double AccruedInterest { get; set; }
		[Annotations4.IndexLabelTag]
		public virtual double CleanPrice { get; set; }
		[Annotations4.IndexLabelTag]
		public virtual double DirtyPrice { get; set; }
		/// <summary>
		/// Starts as Convention.Unspecified until a caller assigns a kind.
		/// </summary>
		public virtual Convention Kind { get; set; } = Convention.Unspecified;
    }
}

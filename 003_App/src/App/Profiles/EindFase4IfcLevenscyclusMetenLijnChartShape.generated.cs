/*
 * Mutable settings for one profile: bounds, threshold, tolerance, offset, scale, a curve shape, a
 * mode and a title. Each is a private field behind a virtual get/set property, with no validation
 * and no coupling between the values.
 */
namespace App.Profiles
{
    public class ProfileParameters : App.Core.EntityBase, IProfileSettings, App.Core.IResettable, App.Core.IValued, App.Portfolio.Candidate, App.Core.AttributeInfo, App.Portfolio.ICopyable
    {
		private double lowerBound;
		private double upperBound;
		private double threshold;
		private double tolerance;
		private CurveShape curve;
		private double offset;
		private double scale;
		private ProfileMode mode;
		public virtual double LowerBound 
		{
			get => lowerBound;
			set => lowerBound = value;
		}
		public virtual double UpperBound 
		{
			get => upperBound;
			set => upperBound = value;
		}
		public virtual double Threshold 
		{
			get => threshold;
			set => threshold = value;
		}
		public virtual double Tolerance 
		{
			get => tolerance;
			set => tolerance = value;
		}
		/// <summary>
		/// Title is the only field with an initializer. The numeric fields start at zero and Mode
		/// starts at its enum default until a setter runs.
		/// </summary>
		private string title = Contouring.Text.StringTable.GetString1();
		public virtual string Title
		{
			get => title;
			set => title = value;
		}
		public virtual CurveShape Curve 
		{
			get => curve;
			set => curve = value;
		}
		public virtual double Offset 
		{
			get => offset;
			set => offset = value;
		}
		public virtual double Scale 
		{
			get => scale;
			set => scale = value;
		}
		public virtual ProfileMode Mode 
		{
			get => mode;
			set => mode = value;
		}
	}
}

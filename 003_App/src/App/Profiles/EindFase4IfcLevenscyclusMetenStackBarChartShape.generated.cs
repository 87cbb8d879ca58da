/*
 * Mutable settings for an extended profile: seventeen double parameters, a curve shape, a caption
 * and an Enabled flag. Every value is a private field behind a virtual get/set property, and no
 * property reads or changes another. The class implements the same interface set as
 * ProfileParameters but does not inherit from it, so code that works with one does not work with
 * the other through a shared base.
 */
namespace App.Profiles
{
    public class ExtendedProfileParameters : App.Core.EntityBase, IProfileSettings, App.Core.IResettable, App.Core.IValued, App.Portfolio.Candidate, App.Core.AttributeInfo, App.Portfolio.ICopyable
    {
		private double weight;
		private double alpha;
		private double beta;
		private double gamma;
		private CurveShape shape;
		private double delta;
		private double epsilon;
		private double zeta;
		private double eta;
		private double theta;
		private double iota;
		private double kappa;
		private double lambda;
		private double mu;
		private double nu;
		private double xi;
		private double omicron;
		/// <summary>
		/// Enabled starts as false, so a new instance is disabled until a caller sets it.
		/// </summary>
		private bool enabled;
		public virtual double Weight 
		{
			get => weight;
			set => weight = value;
		}
		public virtual double Alpha 
		{
			get => alpha;
			set => alpha = value;
		}
		public virtual double Beta 
		{
			get => beta;
			set => beta = value;
		}
		public virtual double Gamma 
		{
			get => gamma;
			set => gamma = value;
		}
		/// <summary>
		/// Caption is the only field with an initializer. The doubles start at zero and Enabled at
		/// false.
		/// </summary>
		private string caption = Contouring.Text.StringTable.GetString1();
		public virtual string Caption
		{
			get => caption;
			set => caption = value;
		}
		public virtual CurveShape Shape 
		{
			get => shape;
			set => shape = value;
		}
		public virtual double Delta 
		{
			get => delta;
			set => delta = value;
		}
		public virtual double Epsilon 
		{
			get => epsilon;
			set => epsilon = value;
		}
		public virtual double Zeta 
		{
			get => zeta;
			set => zeta = value;
		}
		public virtual double Eta 
		{
			get => eta;
			set => eta = value;
		}
		public virtual double Theta 
		{
			get => theta;
			set => theta = value;
		}
		public virtual double Iota 
		{
			get => iota;
			set => iota = value;
		}
		public virtual double Kappa 
		{
			get => kappa;
			set => kappa = value;
		}
		public virtual double Lambda 
		{
			get => lambda;
			set => lambda = value;
		}
		public virtual double Mu 
		{
			get => mu;
			set => mu = value;
		}
		public virtual double Nu 
		{
			get => nu;
			set => nu = value;
		}
		public virtual double Xi 
		{
			get => xi;
			set => xi = value;
		}
		public virtual double Omicron 
		{
			get => omicron;
			set => omicron = value;
		}
		public virtual bool Enabled 
		{
			get => enabled;
			set => enabled = value;
		}
	}
}

/*
 * Holds five double values and one bool, all fixed at construction and exposed through read-only
 * virtual getters. The doubles carry the descriptor attribute and Flag does not, so code that
 * selects members by that attribute sees only the five numbers.
 */
namespace Coefficients {
	public class FlaggedValueRecord : ModelBases.ModelBase, Models2.IVectorLike, ModelBases.ElementFilterItem, ModelBases.IEntity, ModelBases.IBounded {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly double alpha;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly double beta;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly double gamma;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly double delta;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly double epsilon;

		[App.Descriptors.LevelLabelDescriptor]
		public virtual double Alpha => alpha;

		[App.Descriptors.LevelLabelDescriptor]
		public virtual double Beta => beta;

		[App.Descriptors.LevelLabelDescriptor]
		public virtual double Gamma => gamma;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly bool flag = false;
		public virtual bool Flag => flag;

		[App.Descriptors.LevelLabelDescriptor]
		public virtual double Delta => delta;

		[App.Descriptors.LevelLabelDescriptor]
		public virtual double Epsilon => epsilon;

		/// <summary>
		/// The bool is the fourth parameter, between gamma and delta, so callers must pass it in
		/// that position. Swapping any of the double arguments still compiles.
		/// </summary>
		public FlaggedValueRecord(double alpha, double beta, double gamma, bool flag, double delta, double epsilon)
		{
			this.alpha = alpha;
			this.beta = beta;
			this.gamma = gamma;
			this.flag = flag;
			this.delta = delta;
			this.epsilon = epsilon;
		}
	}
}

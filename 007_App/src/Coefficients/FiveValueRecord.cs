/*
 * Holds five double values that are fixed at construction and read back through virtual getters,
 * each carrying the descriptor attribute. The fields are readonly and only the constructor writes
 * them, so an instance never changes afterwards unless a subclass overrides a getter to return
 * something else.
 */
namespace Coefficients {
	public class FiveValueRecord : ModelBases.ModelBase, Models2.IVectorLike, ModelBases.ElementFilterItem, ModelBases.IEntity, ModelBases.IBounded {
        /// <summary>
        /// The backing fields are hidden from the debugger, so only the properties appear when an
        /// instance is inspected.
        /// </summary>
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

		[App.Descriptors.LevelLabelDescriptor]
		public virtual double Delta => delta;

		[App.Descriptors.LevelLabelDescriptor]
		public virtual double Epsilon => epsilon;

		/// <summary>
		/// Arguments are stored without checks, so NaN, infinities and negatives are kept as given.
		/// Because all five parameters are double, passing them in the wrong order still compiles.
		/// </summary>
		public FiveValueRecord(double alpha, double beta, double gamma, double delta, double epsilon)
		{
			this.alpha = alpha;
			this.beta = beta;
			this.gamma = gamma;
			this.delta = delta;
			this.epsilon = epsilon;
		}
	}
}

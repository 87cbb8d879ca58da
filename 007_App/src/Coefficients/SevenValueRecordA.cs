/*
 * Holds seven double values, alpha through eta, that are written once by the constructor and read
 * through virtual getters, each carrying the descriptor attribute. The fields are readonly, so an
 * instance does not change after it is built unless a subclass overrides a getter. It has the same
 * shape as the other seven-value records in this folder but is a separate type, so one cannot be
 * passed where another is expected.
 */
namespace Coefficients {
	public class SevenValueRecordA : ModelBases.ModelBase, Models2.IVectorLike, ModelBases.ElementFilterItem, ModelBases.IEntity, ModelBases.IBounded {
        /// <summary>
        /// The fields are hidden from the debugger, so only the properties appear when an instance
        /// is inspected.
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
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly double zeta;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly double eta;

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

		[App.Descriptors.LevelLabelDescriptor]
		public virtual double Zeta => zeta;

		[App.Descriptors.LevelLabelDescriptor]
		public virtual double Eta => eta;

		/// <summary>
		/// Each argument is stored as given with no range or NaN check. Because all seven
		/// parameters are double, passing them in the wrong order compiles without error.
		/// </summary>
		public SevenValueRecordA(double alpha, double beta, double gamma, double delta, double epsilon, double zeta, double eta)
		{
			this.alpha = alpha;
			this.beta = beta;
			this.gamma = gamma;
			this.delta = delta;
			this.epsilon = epsilon;
			this.zeta = zeta;
			this.eta = eta;
		}
	}
}

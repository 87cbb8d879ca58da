namespace Composition {
	using System;

	#region Types
	/// <summary>
	/// <see cref="Exception"/> used to indicate a semantic violation that is forbidden by the current Guard library.
	/// </summary>
	/// <threadsafety static="true" instance="false"/>
	public class CompositionException : Exception {
		/// <summary>
		/// Create a new instance of <see cref="CompositionException"/>.
		/// </summary>
		public CompositionException() {
		}

		/// <summary>
		/// Create a new instance of <see cref="CompositionException"/>.
		/// </summary>
		/// <param name="message">Exception message.</param>
		/// <param name="innerException">Inner exception.</param>
		public CompositionException(string message, Exception innerException)
			: base(message, innerException) {
		}

		/// <summary>
		/// Create a new instance of <see cref="CompositionException"/>.
		/// </summary>
		/// <param name="message">Exception message.</param>
		public CompositionException(string message)
			: base(message) {
		}
	}
	#endregion
}

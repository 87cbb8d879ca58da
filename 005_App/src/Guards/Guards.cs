namespace Guards {
	using System;
	using System.Diagnostics;
	using System.IO;
	using System.Collections;
	using App.Strings;
	using GuardMessages;

	#region Types
	/// <summary>
	/// Provides a base class for Guard-based class implementations that perform cleanup when an instance is disposed.
	/// </summary>
	/// <remarks>
	/// <list type="bullet">
	/// <item>Should the instance be disposed more than once, the cleanup code will not be executed more than once on the instance.</item>
	/// </list>
	/// </remarks>
	/// <threadsafety static="true" instance="false"/>
	public abstract class DisposableBase : IDisposable {
		#region IDisposable Support
		/// <summary>
		/// Set to <see langword="true"/> after the current <see cref="DisposableBase"/> instance has been disposed.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		protected bool IsDisposed {
			// Subclasses can read this flag to refuse work after disposal. Only Dispose can set
			// it.
			get;
			private set;
		}

		/// <summary>
		/// Clients call this method to dispose of the object after it no longer needed.
		/// </summary>
		/// <remarks>
		/// <para>
		/// The underlying implementation executes <see cref="DisposeManaged"/> on the first call only and then marks the instance as disposed.
		/// </para>
		/// </remarks>
		void IDisposable.Dispose() {
			// Dispose is explicit, so it runs only through an IDisposable reference or a using
			// block. DisposeManaged runs only while IsDisposed is still false, so repeated Dispose
			// calls do the cleanup once.
			if (!IsDisposed) DisposeManaged();
			// The flag is set after DisposeManaged returns. If the cleanup throws, the flag stays
			// false and a later Dispose call runs DisposeManaged again.
			IsDisposed = true;
		}

		/// <summary>
		/// Override this method to perform cleanup of managed resources when the instance is disposed for the first time.
		/// </summary>
		/// <remarks>
		/// <para>
		/// You should never assume that this method is invoked at all during program execution; your cleanup strategy must account for the most pessimistic case - which is this method not being invoked at all.
		/// </para>
		/// </remarks>
		protected virtual void DisposeManaged() {
		}
		#endregion

		/// <summary>
		/// Initializes a new instance of <see cref="DisposableBase"/>.
		/// </summary>
		protected DisposableBase() {
		}
	}

	/// <summary>
	/// Provides methods to test incoming reference-typed method parameters and throwing exceptions if necessary.
	/// </summary>
	/// <remarks>
	/// <para>
	/// Extrapolating <see cref="ArgumentException"/>s from a <see cref="ArgumentGuard"/> method works by compiling a message explaining the constraint that was failed and
	/// passing the resulting message down to the inner text argument of the <see cref="ArgumentException"/>, followed by the offending parameter name.
	/// </para>
	/// <para>
	/// All methods return <see langword="this"/> for fluent multi-validation.
	/// </para>
	/// </remarks>
	/// <threadsafety static="true" instance="false"/>
	public class ArgumentGuard {
		/// <summary>
		/// Throws an <see cref="ArgumentException"/> if the specified condition does not hold.
		/// </summary>
		/// <param name="condition">The asserted condition.</param>
		/// <param name="parameterName">The parameter name to populate the <see cref="ArgumentException"/> instance with.</param>
		/// <returns>A <see cref="ArgumentGuard"/> instance that can continue multi-validation.</returns>
		/// <exception cref="ArgumentException">Thrown when <paramref name="condition"/> is <see langword="false"/>.</exception>
		public virtual ArgumentGuard Require(bool condition, string parameterName) {
			// Every guard returns this, so checks can be chained. The first failing check throws
			// and the rest of the chain never runs.
			if (!condition) throw new ArgumentException(ErrorMessages.cVl, parameterName);
			return this;
		}

		/// <summary>
		/// Throws an <see cref="ArgumentException"/> if the specified condition holds.
		/// </summary>
		/// <param name="condition">The asserted condition.</param>
		/// <param name="parameterName">The parameter name to populate the <see cref="ArgumentException"/> instance with.</param>
		/// <returns>A <see cref="ArgumentGuard"/> instance that can continue multi-validation.</returns>
		/// <exception cref="ArgumentException">Thrown when <paramref name="condition"/> is <see langword="true"/>.</exception>
		public virtual ArgumentGuard RequireFalse(bool condition, string parameterName) {
			if (condition) throw new ArgumentException(parameterName, ErrorMessages.cVM);
			return this;
		}

		/// <summary>
		/// Throws an <see cref="ArgumentException"/> if <paramref name="stream"/> cannot be written to.
		/// </summary>
		/// <param name="stream">The asserted stream instance.</param>
		/// <param name="parameterName">The parameter name to populate the <see cref="ArgumentException"/> instance with.</param>
		/// <returns>A <see cref="ArgumentGuard"/> instance that can continue multi-validation.</returns>
		/// <exception cref="ArgumentException">Thrown when <paramref name="stream"/> cannot be written to.</exception>
		public virtual ArgumentGuard RequireWritable(Stream stream, string parameterName) {
			// A null stream is not checked here. Reading CanWrite on it throws
			// NullReferenceException instead of an ArgumentException.
			if (!stream.CanWrite) throw new ArgumentException(parameterName, ErrorMessages.cVQ);
			return this;
		}

		/// <summary>
		/// Throws an <see cref="ArgumentException"/> if <paramref name="stream"/> cannot be read from.
		/// </summary>
		/// <param name="stream">The asserted stream instance.</param>
		/// <param name="parameterName">The parameter name to populate the <see cref="ArgumentException"/> instance with.</param>
		/// <returns>A <see cref="ArgumentGuard"/> instance that can continue multi-validation.</returns>
		/// <exception cref="ArgumentException">Thrown when <paramref name="stream"/> cannot be read from.</exception>
		public virtual ArgumentGuard RequireReadable(Stream stream, string parameterName) {
			// As with RequireWritable, a null stream fails with NullReferenceException before any
			// ArgumentException is built.
			if (!stream.CanRead) throw new ArgumentException(parameterName, ErrorMessages.cVp);
			return this;
		}

		#region Greater than
		#region Greater than with positive constraint
		/// <summary>
		/// Throws an <see cref="ArgumentException"/> if <paramref name="comparand"/> is less than or equal to zero.
		/// </summary>
		/// <param name="comparand">The asserted comparand.</param>
		/// <param name="parameterName">The parameter name to populate the <see cref="ArgumentException"/> instance with.</param>
		/// <returns>A <see cref="ArgumentGuard"/> instance that can continue multi-validation.</returns>
		/// <exception cref="ArgumentException">Thrown when <paramref name="comparand"/> is less than or equal to zero.</exception>
		public virtual ArgumentGuard RequirePositive(int comparand, string parameterName) {
			// Zero is rejected here, unlike RequireNonNegative, which accepts it. An int argument
			// binds to this overload and a long argument to the next one.
			if (comparand <= 0) throw new ArgumentException(parameterName, ErrorMessages.cVN);
			return this;
		}

		/// <summary>
		/// Throws an <see cref="ArgumentException"/> if <paramref name="comparand"/> is less than or equal to zero.
		/// </summary>
		/// <param name="comparand">The asserted comparand.</param>
		/// <param name="parameterName">The parameter name to populate the <see cref="ArgumentException"/> instance with.</param>
		/// <returns>A <see cref="ArgumentGuard"/> instance that can continue multi-validation.</returns>
		/// <exception cref="ArgumentException">Thrown when <paramref name="comparand"/> is less than or equal to zero.</exception>
		public virtual ArgumentGuard RequirePositive(long comparand, string parameterName) {
			if (comparand <= 0) throw new ArgumentException(parameterName, ErrorMessages.cVN);
			return this;
		}
		#endregion
		#region Greater than zero
		/// <summary>
		/// Throws an <see cref="ArgumentException"/> if <paramref name="comparand"/> is less than zero.
		/// </summary>
		/// <param name="comparand">The asserted comparand.</param>
		/// <param name="parameterName">The parameter name to populate the <see cref="ArgumentException"/> instance with.</param>
		/// <returns>A <see cref="ArgumentGuard"/> instance that can continue multi-validation.</returns>
		/// <exception cref="ArgumentException">Thrown when <paramref name="comparand"/> is less than zero.</exception>
		public virtual ArgumentGuard RequireNonNegative(int comparand, string parameterName) {
			// Zero passes. Only values strictly below zero throw.
			if (comparand < 0) throw new ArgumentException(parameterName, ErrorMessages.cVn);
			return this;
		}

		/// <summary>
		/// Throws an <see cref="ArgumentException"/> if <paramref name="comparand"/> is less than zero.
		/// </summary>
		/// <param name="comparand">The asserted comparand.</param>
		/// <param name="parameterName">The parameter name to populate the <see cref="ArgumentException"/> instance with.</param>
		/// <returns>A <see cref="ArgumentGuard"/> instance that can continue multi-validation.</returns>
		/// <exception cref="ArgumentException">Thrown when <paramref name="comparand"/> is less than zero.</exception>
		public virtual ArgumentGuard RequireNonNegative(long comparand, string parameterName) {
			if (comparand < 0L) throw new ArgumentException(parameterName, ErrorMessages.cVn);
			return this;
		}
		#endregion
		#region Greater than or equal
		/// <summary>
		/// Throws an <see cref="ArgumentException"/> if <paramref name="comparand"/> is less than <paramref name="comparator"/>.
		/// </summary>
		/// <param name="comparand">The asserted comparand.</param>
		/// <param name="comparator">The comparator that serves as the thrower condition's pivot point.</param>
		/// <param name="parameterName">The parameter name to populate the <see cref="ArgumentException"/> instance with.</param>
		/// <returns>A <see cref="ArgumentGuard"/> instance that can continue multi-validation.</returns>
		/// <exception cref="ArgumentException">Thrown when <paramref name="comparand"/> is less than <paramref name="comparator"/>.</exception>
		public virtual ArgumentGuard RequireAtLeast(int comparand, int comparator, string parameterName) {
			// The bound itself is accepted, since the check uses strict less-than. For example,
			// comparand 5 with comparator 5 passes and 4 throws. The bound is written into the
			// message with string.Format under the current culture.
			if (comparand < comparator) throw new ArgumentException(parameterName, string.Format(ErrorMessages.cVm, comparator));
			return this;
		}

		/// <summary>
		/// Throws an <see cref="ArgumentException"/> if <paramref name="comparand"/> is less than <paramref name="comparator"/>.
		/// </summary>
		/// <param name="comparand">The asserted comparand.</param>
		/// <param name="comparator">The comparator that serves as the thrower condition's pivot point.</param>
		/// <param name="parameterName">The parameter name to populate the <see cref="ArgumentException"/> instance with.</param>
		/// <returns>A <see cref="ArgumentGuard"/> instance that can continue multi-validation.</returns>
		/// <exception cref="ArgumentException">Thrown when <paramref name="comparand"/> is less than <paramref name="comparator"/>.</exception>
		public virtual ArgumentGuard RequireAtLeast(long comparand, long comparator, string parameterName) {
			if (comparand < comparator) throw new ArgumentException(parameterName, string.Format(ErrorMessages.cVm, comparator));
			return this;
		}
		#endregion
		#endregion
		#region Less than
		#region Less than or equal
		/// <summary>
		/// Throws an <see cref="ArgumentException"/> if <paramref name="comparand"/> is greater than <paramref name="comparator"/>.
		/// </summary>
		/// <param name="comparand">The asserted comparand.</param>
		/// <param name="comparator">The comparator that serves as the thrower condition's pivot point.</param>
		/// <param name="parameterName">The parameter name to populate the <see cref="ArgumentException"/> instance with.</param>
		/// <returns>A <see cref="ArgumentGuard"/> instance that can continue multi-validation.</returns>
		/// <exception cref="ArgumentException">Thrown when <paramref name="comparand"/> is greater than <paramref name="comparator"/>.</exception>
		public virtual ArgumentGuard RequireAtMost(int comparand, int comparator, string parameterName) {
			// The bound is inclusive: comparand 10 with comparator 10 passes and 11 throws.
			if (comparand > comparator) throw new ArgumentException(parameterName, string.Format(ErrorMessages.cVL, comparator));
			return this;
		}

		/// <summary>
		/// Throws an <see cref="ArgumentException"/> if <paramref name="comparand"/> is greater than <paramref name="comparator"/>.
		/// </summary>
		/// <param name="comparand">The asserted comparand.</param>
		/// <param name="comparator">The comparator that serves as the thrower condition's pivot point.</param>
		/// <param name="parameterName">The parameter name to populate the <see cref="ArgumentException"/> instance with.</param>
		/// <returns>A <see cref="ArgumentGuard"/> instance that can continue multi-validation.</returns>
		/// <exception cref="ArgumentException">Thrown when <paramref name="comparand"/> is greater than <paramref name="comparator"/>.</exception>
		public virtual ArgumentGuard RequireAtMost(long comparand, long comparator, string parameterName) {
			if (comparand > comparator) throw new ArgumentException(parameterName, string.Format(ErrorMessages.cVL, comparator));
			return this;
		}
		#endregion
		#region Not zero
		/// <summary>
		/// Throws an <see cref="ArgumentException"/> if <paramref name="comparand"/> is zero.
		/// </summary>
		/// <param name="comparand">The asserted comparand.</param>
		/// <param name="parameterName">The parameter name to populate the <see cref="ArgumentException"/> instance with.</param>
		/// <returns>A <see cref="ArgumentGuard"/> instance that can continue multi-validation.</returns>
		/// <exception cref="ArgumentException">Thrown when <paramref name="comparand"/> is zero.</exception>
		public virtual ArgumentGuard RequireNotZero(int comparand, string parameterName) {
			if (comparand == 0) throw new ArgumentException(parameterName, ErrorMessages.cVr);
			return this;
		}

		/// <summary>
		/// Throws an <see cref="ArgumentException"/> if <paramref name="comparand"/> is zero.
		/// </summary>
		/// <param name="comparand">The asserted comparand.</param>
		/// <param name="parameterName">The parameter name to populate the <see cref="ArgumentException"/> instance with.</param>
		/// <returns>A <see cref="ArgumentGuard"/> instance that can continue multi-validation.</returns>
		/// <exception cref="ArgumentException">Thrown when <paramref name="comparand"/> is zero.</exception>
		public virtual ArgumentGuard RequireNotZero(long comparand, string parameterName) {
			if (comparand == 0L) throw new ArgumentException(parameterName, ErrorMessages.cVr);
			return this;
		}
		#endregion
		#region Zero
		/// <summary>
		/// Throws an <see cref="ArgumentException"/> if <paramref name="comparand"/> is not zero.
		/// </summary>
		/// <param name="comparand">The asserted comparand.</param>
		/// <param name="parameterName">The parameter name to populate the <see cref="ArgumentException"/> instance with.</param>
		/// <returns>A <see cref="ArgumentGuard"/> instance that can continue multi-validation.</returns>
		/// <exception cref="ArgumentException">Thrown when <paramref name="comparand"/> is not zero.</exception>
		public virtual ArgumentGuard RequireZero(long comparand, string parameterName) {
			if (comparand != 0L) throw new ArgumentException(parameterName, ErrorMessages.cVq);
			return this;
		}

		/// <summary>
		/// Throws an <see cref="ArgumentException"/> if <paramref name="comparand"/> is not zero.
		/// </summary>
		/// <param name="comparand">The asserted comparand.</param>
		/// <param name="parameterName">The parameter name to populate the <see cref="ArgumentException"/> instance with.</param>
		/// <returns>A <see cref="ArgumentGuard"/> instance that can continue multi-validation.</returns>
		/// <exception cref="ArgumentException">Thrown when <paramref name="comparand"/> is not zero.</exception>
		public virtual ArgumentGuard RequireZero(int comparand, string parameterName) {
			if (comparand != 0) throw new ArgumentException(parameterName, ErrorMessages.cVq);
			return this;
		}
		#endregion
		#endregion
		#region Not null
		/// <summary>
		/// Throws an <see cref="ArgumentNullException"/> if <paramref name="comparand"/> is <see langword="null"/>.
		/// </summary>
		/// <param name="comparand">The asserted comparand.</param>
		/// <param name="parameterName">The parameter name to populate the <see cref="ArgumentNullException"/> instance with.</param>
		/// <returns>A <see cref="ArgumentGuard"/> instance that can continue multi-validation.</returns>
		/// <exception cref="ArgumentNullException">Thrown when <paramref name="comparand"/> is <see langword="null"/>.</exception>
		public virtual ArgumentGuard RequireNotNull(object comparand, string parameterName) {
			// This is the only guard that throws ArgumentNullException. All the other guards throw
			// ArgumentException.
			if (comparand == null) throw new ArgumentNullException(parameterName, ErrorMessages.cVR);
			return this;
		}

		/// <summary>
		/// Throws an <see cref="ArgumentException"/> if <paramref name="comparand"/> is <see langword="null"/> or empty.
		/// </summary>
		/// <param name="comparand">The asserted comparand.</param>
		/// <param name="parameterName">The parameter name to populate the <see cref="ArgumentException"/> instance with.</param>
		/// <returns>A <see cref="ArgumentGuard"/> instance that can continue multi-validation.</returns>
		/// <exception cref="ArgumentException">Thrown when <paramref name="comparand"/> is <see langword="null"/> or empty.</exception>
		public virtual ArgumentGuard RequireNotNullOrEmpty(string comparand, string parameterName) {
			// Null and "" both fail. Whitespace-only text passes, because IsNullOrEmpty does not
			// trim.
			if (string.IsNullOrEmpty(comparand)) throw new ArgumentException(parameterName, ErrorMessages.cVR);
			return this;
		}
		#endregion
		#region IsNull
		/// <summary>
		/// Throws an <see cref="ArgumentException"/> if <paramref name="comparand"/> is not <see langword="null"/> or empty.
		/// </summary>
		/// <param name="comparand">The asserted comparand.</param>
		/// <param name="parameterName">The parameter name to populate the <see cref="ArgumentException"/> instance with.</param>
		/// <returns>A <see cref="ArgumentGuard"/> instance that can continue multi-validation.</returns>
		/// <exception cref="ArgumentException">Thrown when <paramref name="comparand"/> is not <see langword="null"/> or empty.</exception>
		public virtual ArgumentGuard RequireEmpty(string comparand, string parameterName) {
			// This is the inverse of RequireNotNullOrEmpty: both null and "" pass.
			if (!string.IsNullOrEmpty(comparand)) throw new ArgumentException(parameterName, ErrorMessages.cVP);
			return this;
		}
		#endregion
		#region IsEmpty
		/// <summary>
		/// Throws an <see cref="ArgumentException"/> if <paramref name="comparand"/> is not <see langword="null"/> and is empty.
		/// </summary>
		/// <param name="comparand">The asserted comparand.</param>
		/// <param name="parameterName">The parameter name to populate the <see cref="ArgumentException"/> instance with.</param>
		/// <returns>A <see cref="ArgumentGuard"/> instance that can continue multi-validation.</returns>
		/// <exception cref="ArgumentException">Thrown when <paramref name="comparand"/> is not <see langword="null"/> and is empty.</exception>
		public virtual ArgumentGuard RequireNonEmptyCollection(ICollection comparand, string parameterName) {
			// A null collection passes. null?.Count gives a null int?, and comparing null with 0
			// is false. Only a non-null collection with Count 0 throws.
			if (comparand?.Count == 0) throw new ArgumentException(parameterName, ErrorMessages.cVk);
			return this;
		}
		#endregion
		#region NonEmpty
		/// <summary>
		/// Throws an <see cref="ArgumentException"/> if <paramref name="comparand"/> is not <see langword="null"/> and is not empty.
		/// </summary>
		/// <param name="comparand">The asserted comparand.</param>
		/// <param name="parameterName">The parameter name to populate the <see cref="ArgumentException"/> instance with.</param>
		/// <returns>A <see cref="ArgumentGuard"/> instance that can continue multi-validation.</returns>
		/// <exception cref="ArgumentException">Thrown when <paramref name="comparand"/> is not <see langword="null"/> and is not empty.</exception>
		public virtual ArgumentGuard RequireEmptyCollection(ICollection comparand, string parameterName) {
			// A null collection passes here as well, because the lifted comparison null > 0 is
			// false.
			if (comparand?.Count > 0) throw new ArgumentException(parameterName, ErrorMessages.cVO);
			return this;
		}
		#endregion
		#region IsEmptyGuid
		/// <summary>
		/// Throws an <see cref="ArgumentException"/> if <paramref name="comparand"/> is the zero-guid.
		/// </summary>
		/// <param name="comparand">The asserted comparand.</param>
		/// <param name="parameterName">The parameter name to populate the <see cref="ArgumentException"/> instance with.</param>
		/// <returns>A <see cref="ArgumentGuard"/> instance that can continue multi-validation.</returns>
		/// <exception cref="ArgumentException">Thrown when <paramref name="comparand"/> is the zero-guid.</exception>
		public virtual ArgumentGuard RequireNonEmptyGuid(Guid comparand, string parameterName) {
			// Only Guid.Empty is rejected. Any other value passes.
			if (comparand == Guid.Empty) throw new ArgumentException(parameterName, ErrorMessages.cVS);
			return this;
		}
		#endregion
		#region NonEmptyGuid
		/// <summary>
		/// Throws an <see cref="ArgumentException"/> if <paramref name="comparand"/> is not the zero-guid.
		/// </summary>
		/// <param name="comparand">The asserted comparand.</param>
		/// <param name="parameterName">The parameter name to populate the <see cref="ArgumentException"/> instance with.</param>
		/// <returns>A <see cref="ArgumentGuard"/> instance that can continue multi-validation.</returns>
		/// <exception cref="ArgumentException">Thrown when <paramref name="comparand"/> is not the zero-guid.</exception>
		public virtual ArgumentGuard RequireEmptyGuid(Guid comparand, string parameterName) {
			if (comparand != Guid.Empty) throw new ArgumentException(parameterName, ErrorMessages.cVu);
			return this;
		}
		#endregion
		#region IsValidFileName
		/// <summary>
		/// Throws an <see cref="ArgumentException"/> if <paramref name="comparand"/> is does not represent the source file name component of a path string.
		/// </summary>
		/// <param name="comparand">The asserted comparand.</param>
		/// <param name="parameterName">The parameter name to populate the <see cref="ArgumentException"/> instance with.</param>
		/// <returns>A <see cref="ArgumentGuard"/> instance that can continue multi-validation.</returns>
		/// <exception cref="ArgumentException">Thrown when <paramref name="comparand"/> is does not represent the source file name component of a path string.</exception>
		public virtual ArgumentGuard RequireValidFileName(string comparand, string parameterName) {
			// The checks run in order. Null or empty text fails first. Then the file-name part is
			// tested against the invalid file-name characters, and the directory part against the
			// invalid path characters.
			if (string.IsNullOrEmpty(comparand) || Path.GetFileName(comparand).IndexOfAny(Path.GetInvalidFileNameChars(), 0) != -1 || Path.GetDirectoryName(comparand).IndexOfAny(Path.GetInvalidPathChars(), 0) != -1) throw new ArgumentException(parameterName, ErrorMessages.cVT);
			return this;
		}
		#endregion
		#region IsValidDirectory
		/// <summary>
		/// Throws an <see cref="ArgumentException"/> if <paramref name="comparand"/> is does not represent a directory component of a path string.
		/// </summary>
		/// <param name="comparand">The asserted comparand.</param>
		/// <param name="parameterName">The parameter name to populate the <see cref="ArgumentException"/> instance with.</param>
		/// <returns>A <see cref="ArgumentGuard"/> instance that can continue multi-validation.</returns>
		/// <exception cref="ArgumentException">Thrown when <paramref name="comparand"/> does not represent the directory component of a path string.</exception>
		public virtual ArgumentGuard RequireValidDirectoryPath(string comparand, string parameterName) {
			// Only the directory part is tested, so a file name containing invalid file-name
			// characters can still pass.
			if (string.IsNullOrEmpty(comparand) || (Path.GetDirectoryName(comparand) ?? string.Empty).IndexOfAny(Path.GetInvalidPathChars(), 0) != -1) throw new ArgumentException(parameterName, ErrorMessages.cVt);
			return this;
		}
		#endregion
		#region IsValidExtension
		/// <summary>
		/// Throws an <see cref="ArgumentException"/> if <paramref name="comparand"/> is does not represent the source file extension component of a path string.
		/// </summary>
		/// <param name="comparand">The asserted comparand.</param>
		/// <param name="parameterName">The parameter name to populate the <see cref="ArgumentException"/> instance with.</param>
		/// <returns>A <see cref="ArgumentGuard"/> instance that can continue multi-validation.</returns>
		/// <exception cref="ArgumentException">Thrown when <paramref name="comparand"/> is does not represent the source file extension component of a path string.</exception>
		public virtual ArgumentGuard RequireValidFilePath(string comparand, string parameterName) {
			// The text must start with the prefix from StringTable.Text168. Its trimmed length
			// must be over one, so a lone prefix character fails. Only the extension part is
			// checked for invalid file-name characters.
			if (string.IsNullOrEmpty(comparand) || !comparand.StartsWith(StringTable.Text168()) || comparand.Trim().Length <= 1 || Path.GetExtension(comparand).IndexOfAny(Path.GetInvalidFileNameChars(), 0) != -1) throw new ArgumentException(parameterName, ErrorMessages.cVs);
			return this;
		}
		#endregion
		#region IsValidUri
		/// <summary>
		/// Throws an <see cref="ArgumentException"/> if <paramref name="comparand"/> is does not represent a well-formed URI.
		/// </summary>
		/// <param name="comparand">The asserted comparand.</param>
		/// <param name="parameterName">The parameter name to populate the <see cref="ArgumentException"/> instance with.</param>
		/// <returns>A <see cref="ArgumentGuard"/> instance that can continue multi-validation.</returns>
		/// <exception cref="ArgumentException">Thrown when <paramref name="comparand"/> does not represent a well-formed URI.</exception>
		public virtual ArgumentGuard RequireWellFormedUri(string comparand, string parameterName) {
			// Null or empty text makes IsWellFormedUriString return false, so it throws here. Both
			// relative and absolute forms are accepted.
			if (!Uri.IsWellFormedUriString(comparand, UriKind.RelativeOrAbsolute)) throw new ArgumentException(parameterName, ErrorMessages.cVU);
			return this;
		}
		#endregion
	}
	#endregion
}

namespace TextHelpers {
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;

	/// <summary>
	/// Provides suffix matching helpers for <see cref="String"/> instances.
	/// </summary>
	/// <threadsafety static="true" instance="false"/>
	internal static class SuffixMatch {
		/// <summary>
		/// Returns a value indicating whether the current <see cref="String"/> instance ends with any string found in <paramref name="others"/>.
		/// </summary>
		/// <param name="current">
		/// The operand.
		/// </param>
		/// <param name="others">
		/// The enumeration of strings to compare to the current <see cref="string"/> instance.
		/// </param>
		/// <param name="visitor">
		/// The projection function applied to <paramref name="current"/> on a match.
		/// </param>
		/// <param name="culture">
		/// The culture to perform the compare operation in.
		/// </param>
		/// <param name="comparand">
		/// The projection of <paramref name="current"/> when a match was found, or <see langword="null"/> if all assertions evaluated to <see langword="false"/>.
		/// </param>
		/// <returns>
		/// Return <see langword="true"/> when a comparand was found in <paramref name="others"/> against which <see cref="String.EndsWith(String)"/> evaluates to <see langword="true"/>, otherwise <see langword="false"/>.
		/// </returns>
		public static bool TryMatchSuffix(string current, IEnumerable<string> others, Func<string, string> visitor, CultureInfo culture, out string comparand) {
			// The out value is null on every path that returns false, including an empty others
			// sequence.
			comparand = null;
			// An empty others sequence yields false without ever reading current.
			if (!AnyEndsWith(current, others, culture)) return false;
			// The visitor runs only on a match and at most once. Its result, null included, is
			// passed through unchanged.
			comparand = visitor(current);
			return true;
		}

		/// <summary>
		/// Returns a value indicating whether the current <see cref="String"/> instance ends with any string found in <paramref name="others"/>.
		/// </summary>
		/// <param name="current">
		/// The operand.
		/// </param>
		/// <param name="others">
		/// The enumeration of strings to compare to the current <see cref="string"/> instance.
		/// </param>
		/// <param name="culture">
		/// The culture to perform the compare operation in.
		/// </param>
		/// <returns>
		/// Return <see langword="true"/> when <paramref name="current"/> ends with any string found in <paramref name="others"/>, otherwise <see langword="false"/>.
		/// </returns>
		public static bool AnyEndsWith(string current, IEnumerable<string> others, CultureInfo culture) => others.Any(_ => {
			// The match always ignores case, in the given culture, or in the current culture when
			// culture is null. Any() stops at the first suffix that matches. A null current, or a
			// null entry reached in others, throws.
			return current.EndsWith(_, true, culture);
		});
	}
}

namespace TextHelpers {
	using System;
	using System.Globalization;
	using Guards;
	using App.Strings;

	/// <summary>
	/// Provides extension methods for <see cref="String"/> instances.
	/// </summary>
	/// <threadsafety static="true" instance="false"/>
	internal static class StringExtensions {
		/// <summary>
		/// Returns a value indicating whether the current <see cref="String"/> instance ends with <paramref name="comparand"/> in the given culture.
		/// </summary>
		/// <param name="current">
		/// An extension method operand.
		/// </param>
		/// <param name="comparand">
		///  the string parameter to compare against.
		/// </param>
		/// <param name="ignoreCase">
		/// Toggle for the case-insensitivity of the operation.
		/// </param>
		/// <param name="culture">
		/// The culture to perform the compare operation in.
		/// </param>
		/// <returns>
		/// Return <see langword="true"/> when the <paramref name="current"/> string ends with <paramref name="comparand"/>.
		/// </returns>
		public static bool EndsWithCulture(this string current, string comparand, bool ignoreCase, CultureInfo culture) {
			// Quit early.
			new ArgumentGuard().RequireNotNull(current, StringTable.aur())
			
				// 3. comparand cannot be null.
				.RequireNotNull(comparand, StringTable.Text43());
			
			// Performance token.
			if (current == comparand) return true;

			// Perform check.
			return (culture ?? CultureInfo.CurrentCulture).CompareInfo.IsSuffix(current ,comparand ,ignoreCase ? CompareOptions.IgnoreCase : CompareOptions.None);
		}

		/// <summary>
		/// Lowercases a string.
		/// </summary>
		/// <param name="current">
		/// An extension method operand.
		/// </param>
		/// <param name="culture">
		///  The culture context in which Lower-Case on the operand is performed
		/// </param>
		/// <returns>
		/// The specified string, converted to lowercase.
		/// </returns>
		
		public static string ToLowerCulture(this string current, CultureInfo culture) {
			// Quit early.
			new ArgumentGuard().RequireNotNull(current, StringTable.aur())
			
				// culture cannot be null.
				.RequireNotNull(culture, StringTable.auS());
			
			// Perform conversion.
			return culture.TextInfo.ToLower(current);
		}
	}
}

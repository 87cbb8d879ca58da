namespace TextHelpers {
	using System.Collections.Generic;

	/// <summary>
	/// An <see cref="IDictionary{TKey,TValue}"/> implementation that provides basic case normalisation for keys.
	/// </summary>
	/// <threadsafety static="true" instance="false"/>
	internal class LowerCaseLookup : LookupBase<string, string> {
		/// <summary>
		/// No-op <see cref="LowerCaseLookup"/> constructor.
		/// </summary>
		public LowerCaseLookup()
			:
				base() {}
		
		/// <summary>
		/// Constructs a new <see cref="LowerCaseLookup"/> instance populated with the copy of an <see cref="IDictionary{TKey,TValue}"/> implementation.
		/// </summary>
		/// <param name="implementation">
		/// The underlying implementation.
		/// </param>
		public LowerCaseLookup(Dictionary<string, string> implementation)
			:
				base(implementation) {}

		/// <inheritdoc />
		public override void Add(string key, string value) => base.Add(key.ToLowerInvariant(), value);
		
		/// <inheritdoc />
		public override bool ContainsKey(string key) => base.ContainsKey(key.ToLowerInvariant());

		/// <inheritdoc />
		public override bool Remove(string value) => base.Remove(value);

		/// <inheritdoc />
		public override string Find(string value) => base.Find(value);

		/// <inheritdoc />
		public override string Resolve(string key) => base.Resolve(key.ToLowerInvariant());
	}
}

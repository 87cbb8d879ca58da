/*
 * Matches IDescribed items by the display name DynamicBindingHelpers.GetDisplayName returns for
 * each, using ordinal string equality and the name's hash.
 */
using System.Collections.Generic;
using Presentation;


namespace Geometry4
{
	public class NamedComparer : IEqualityComparer<IDescribed>
	{
		public bool Equals(IDescribed h1, IDescribed h2)
		{
			string uh1 = null;
			string uh2 = null;

			if (ReferenceEquals(h1, h2))
				return true;
			else if (h1 == null || h2 == null)
				return false;

			uh1 = DynamicBindingHelpers.GetDisplayName(h1);
			uh2 = DynamicBindingHelpers.GetDisplayName(h2);

			// Distinct items with no display name never match, even though both hash to 0.
			if (uh1 == null || uh2 == null)
				return false;
			else
				return uh1 == uh2;
		}
		public int GetHashCode(IDescribed h)
		{
			if (h == null)
				return 0;

			string name = DynamicBindingHelpers.GetDisplayName(h);
			return name == null ? 0 : name.GetHashCode();
		}
	}
}

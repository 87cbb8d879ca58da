/*
 * Treats ICounted items as equal when their Count values match, hashing by Count to match; a null
 * equals only another null.
 */
using System.Collections.Generic;
using App.Profiles2;


namespace Geometry4
{
	public class IdentifiedComparer : IEqualityComparer<ICounted>
	{
		public bool Equals(ICounted xd, ICounted yd)
		{
			if (ReferenceEquals(xd, yd))
				return true;
			else if (xd == null || yd == null)
				return false;
			return xd.Count == yd.Count;
		}

		public int GetHashCode(ICounted xd)
		{
			if (xd == null)
				return 0;
			return xd.Count.GetHashCode();
		}
	}
}

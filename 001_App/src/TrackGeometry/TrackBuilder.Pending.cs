using System;
using Model.Tags;

namespace TrackGeometry
{
	// Left out of the build (see README Part 001): the int -> TagLevel cast reads the enum's
	// member count and order, which the source does not give (the readable names were added from
	// the callers, in order of first use).
	public static partial class TrackBuilder
	{
		public static TagLevel ToLayoutKind(int y)
		{
			// Values above count − 2 fall back to 0, so the last enum member cannot be produced
			// from an integer.
			int z = Enum.GetNames(typeof(TagLevel)).Length;
			if (y > z - 2) y = 0;

			return (TagLevel)y;
		}
	}
}

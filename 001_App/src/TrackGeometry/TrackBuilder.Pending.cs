using System;
using Model.Tags;

namespace TrackGeometry
{
	// Left out of the build (see README Part 001): the int -> TagLevel cast reads the enum's
	// member count and order, which the source does not give (the readable names were added from
	// the callers, in order of first use).
	public static partial class TrackBuilder
	{
	}
}

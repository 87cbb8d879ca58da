/*
 * Holds a numeric interval as a minimum and a maximum. The two-argument constructor stores both
 * values as given, without reordering them.
 */
using System;

namespace Filters
{
	public class Range : ModelBases.IIdentified
	{
		public virtual double Minimum
		{
			get;
			set;
		}

		public virtual double Maximum
		{
			get;
			set;
		}

		public Range()
		{
		}

		public Range(double minimum, double maximum)
		{
			Minimum = minimum;
			Maximum = maximum;
		}
	}
}

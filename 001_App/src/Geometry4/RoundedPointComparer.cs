/*
 * Compares Routes by the X, Y and Z of their Source, each scaled by roundingFactor and rounded to
 * an integer, so points closer than the chosen precision count as equal.
 */
using System;
using System.Collections.Generic;
using App.Models3;


namespace Geometry4
{
	public class RoundedPointComparer : IEqualityComparer<Route>
	{
		double roundingFactor; // Значение округления координат точек

		public RoundedPointComparer()
		{
			this.roundingFactor = 1000;
		}

		/// <summary>
		/// digitsCount 2 gives a factor of 100: X values 1.234 and 1.2349 scale to 123.4 and
		/// 123.49, both round to 123 and match.
		/// </summary>
		public RoundedPointComparer(int digitsCount)
		{
			this.roundingFactor = Math.Pow(10, digitsCount);
		}

		public bool Equals(Route r1, Route r2)
		{
			if (ReferenceEquals(r1, r2))
				return true;

			else if (r1 == null || r2 == null)
				return false;

			else if ((object)r1.Source == null || (object)r2.Source == null)
				return false;

			else if ((int)Math.Round(r1.Source.X * this.roundingFactor) !=
				(int)Math.Round(r2.Source.X * this.roundingFactor))
				return false;

			else if ((int)Math.Round(r1.Source.Y * this.roundingFactor) !=
				(int)Math.Round(r2.Source.Y * this.roundingFactor))
				return false;

			else if ((int)Math.Round(r1.Source.Z * this.roundingFactor) !=
				(int)Math.Round(r2.Source.Z * this.roundingFactor))
				return false;

			return true;
		}

		public int GetHashCode(Route r)
		{
			if (r == null)
				return 0;

			else if ((object)r.Source == null)
				return 0;

			int x = ((int)Math.Round(r.Source.X * this.roundingFactor)).GetHashCode();
			int y = ((int)Math.Round(r.Source.Y * this.roundingFactor)).GetHashCode();
			int z = ((int)Math.Round(r.Source.Z * this.roundingFactor)).GetHashCode();

			// Equal routes round to identical integers, so their XORed hashes agree.
			return (x ^ y ^ z);
		}
	}
}

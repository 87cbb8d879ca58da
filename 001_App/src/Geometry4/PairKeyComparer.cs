/*
 * Treats a DataRecord as an unordered pair of keys: records match when their PrimaryKey and
 * SecondaryKey agree in either order, each key compared by a RoundedPointComparer.
 */
using System.Collections.Generic;
using App.Models3;


namespace Geometry4
{
	public class PairKeyComparer : IEqualityComparer<DataRecord>
	{
		RoundedPointComparer pointComparer; // Используем округление до 3 цифр после запятой

		public PairKeyComparer()
		{
			this.pointComparer = new RoundedPointComparer();
		}

		public PairKeyComparer(int digitsCount)
		{
			this.pointComparer = new RoundedPointComparer(digitsCount);
		}

		public bool Equals(DataRecord p1, DataRecord p2)
		{
			if (ReferenceEquals(p1, p2))
				return true;
			else if (p1 == null || p2 == null)
				return false;
			else if (this.pointComparer.Equals(p1.PrimaryKey, p2.PrimaryKey))
				return this.pointComparer.Equals(p1.SecondaryKey, p2.SecondaryKey);
			else if (this.pointComparer.Equals(p1.PrimaryKey, p2.SecondaryKey))
				return this.pointComparer.Equals(p1.SecondaryKey, p2.PrimaryKey);

			return false;
		}

		public int GetHashCode(DataRecord p)
		{
			if (p == null)
				return 0;

			// XOR ignores operand order, so swapped pairs hash alike, as Equals requires.
			return this.pointComparer.GetHashCode(p.PrimaryKey) ^
				this.pointComparer.GetHashCode(p.SecondaryKey);
		}
	}
}

/*
 * Equality comparer that identifies tagged records by their Key alone and ignores every other
 * member, so hashed collections keep one record per key.
 */
using System.Collections.Generic;

namespace Analysis.Extensions
{
    public class KeyComparer : IEqualityComparer<Finance.Model.Tagged>
    {
        public bool Equals(Finance.Model.Tagged a, Finance.Model.Tagged b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (a is null || b is null) return false;
            return a.Key == b.Key;
        }
        public int GetHashCode(Finance.Model.Tagged a)
        {
            if (a is null) return 0;
            return a.Key.GetHashCode();
        }
    }
}

/*
 * Groups objects by exact runtime type: every two instances of one type are equal, a subclass
 * differs from its base, and two nulls are equal.
 */
using System.Collections.Generic;

namespace Comparers
{
    public class TypeEqualityComparer : IEqualityComparer<object>
    {
        public new bool Equals(object a, object b)
        {
            if (a == null && b == null) return true;
            if (a == null || b == null) return false;
            return a.GetType() == b.GetType();
        }
        public int GetHashCode(object a)
        {
            if (a == null) return 0;
            return a.GetType().GetHashCode();
        }
    }
}

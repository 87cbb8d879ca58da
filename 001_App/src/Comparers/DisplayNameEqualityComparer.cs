/*
 * Treats entities as equal when their labels match: Name if it holds non-whitespace text,
 * otherwise ToString(). GetHashCode uses the same label.
 */
using System.Collections.Generic;

namespace Comparers
{
    public class DisplayNameEqualityComparer : IEqualityComparer<App.Contracts3.IEntity>
    {
        public bool Equals(App.Contracts3.IEntity a, App.Contracts3.IEntity b)
        {
            if (object.ReferenceEquals(a, b)) return true;
            if (a == null || b == null) return false;
            // A Name of "  " falls back to ToString(), the same as a null Name.
            string al = !string.IsNullOrWhiteSpace(a.Name) ? a.Name : a.ToString();
            string bl = !string.IsNullOrWhiteSpace(b.Name) ? b.Name : b.ToString();
            return al == bl;
        }

        public int GetHashCode(App.Contracts3.IEntity a)
        {
            if (a == null) return 0;
            return (!string.IsNullOrWhiteSpace(a.Name) ? a.Name : a.ToString()).GetHashCode();
        }
    }
}

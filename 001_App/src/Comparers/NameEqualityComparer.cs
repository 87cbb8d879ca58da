/*
 * Equates entities by exact Name, so two null names match. A single null entity is unequal, and a
 * null entity or null Name hashes to 0.
 */
using System.Collections.Generic;

 namespace Comparers
{
    public class NameEqualityComparer : IEqualityComparer<App.Contracts3.IEntity>
    {
        public bool Equals(App.Contracts3.IEntity a, App.Contracts3.IEntity b)
        {
            if (object.ReferenceEquals(a, b)) return true;
            if (a == null || b == null) return false;
            return a.Name == b.Name;
        }

        public int GetHashCode(App.Contracts3.IEntity a)
        {
            if (a == null) return 0;
            return a.Name == null ? 0 : a.Name.GetHashCode();
        }
    }
}

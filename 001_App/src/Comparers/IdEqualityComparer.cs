/*
 * Equates entities by Id. Reference-equal pairs, including two nulls, are equal, and a single null
 * is not. GetHashCode hashes Id, and a null entity gives 0.
 */
using System.Collections.Generic;

 namespace Comparers
{
    public class IdEqualityComparer : IEqualityComparer<App.Contracts3.IEntity>
    {
        public bool Equals(App.Contracts3.IEntity a, App.Contracts3.IEntity b)
        {
            if (object.ReferenceEquals(a, b)) return true;
            if (a == null || b == null) return false;
            return a.Id == b.Id;
        }

        public int GetHashCode(App.Contracts3.IEntity a)
        {
            if (a == null)
                return 0;
            else
                return a.Id.GetHashCode();
        }
    }
}

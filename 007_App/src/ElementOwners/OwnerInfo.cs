using System.Collections.Generic;
using System.Linq;
using Annotations2;

namespace ElementOwners
{
    /// <summary>The elements a graph item stands for; adding two joins their elements.</summary>
    public class OwnerInfo
    {
        public virtual List<ElementKey> Keys { get; set; } = new List<ElementKey>();

        public static OwnerInfo operator +(OwnerInfo a, OwnerInfo b)
        {
            if (a == null) return b;
            if (b == null) return a;
            return new OwnerInfo { Keys = a.Keys.Concat(b.Keys).Distinct().ToList() };
        }
    }
}

/*
 * Compares records by the key string that SectionProperties2.GetKey derives from each one.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Analysis.Extensions
{
    public class NameComparer : IEqualityComparer<Records.IRecord>
    {
        public bool Equals(Records.IRecord a, Records.IRecord b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (a is null || b is null) return false;
            string strA = SectionProperties2.GetKey(a);
            string strB = SectionProperties2.GetKey(b);
            // A record with no key never equals another record, not even one that also has no key,
            // unless both are the same reference.
            if (strA is null || strB is null) return false;
            return strA == strB;
        }
        public int GetHashCode(Records.IRecord a)
        {
            if (a is null) return 0;
            return SectionProperties2.GetKey(a)?.GetHashCode() ?? 0;
        }
    }
}

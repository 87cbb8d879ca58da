/*
 * Compares two Revit element lists as equal when they have the same length and every item of the
 * first is found in the second, in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;

namespace App.Collections2
{
    public class ElementListComparer : IEqualityComparer<List<Element>>
    {
        public bool Equals( List<Element> first, List<Element> second )
        {
            // A null list throws here, because Count is read without a null check.
            if ( first.Count != second.Count ) return false;

            // This checks membership only, so [a, a] and [a, b] compare equal, since each a is
            // found in the second list.
            return first.All( second.Contains );
        }

        /// <summary>
        /// The hash uses the count alone, which stays consistent with Equals because lists that
        /// compare equal always have equal counts.
        /// </summary>
        public int GetHashCode( List<Element> list )
        {
            return list.Count;
        }
    }
}

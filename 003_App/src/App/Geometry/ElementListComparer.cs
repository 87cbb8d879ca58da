/*
 * Treats two lists of Revit elements as equal when their counts match and every element of the
 * first is contained in the second, whatever the order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;

namespace App.Geometry
{
    public class ElementListComparer : IEqualityComparer<List<Element>>
    {
        public bool Equals(List<Element> x, List<Element> y)
        {
            if (x.Count != y.Count) return false;
            return x.All(y.Contains);
        }

        public int GetHashCode(List<Element> obj)
        {
            // Lists of equal length share a hash, so Equals alone decides.
            return obj.Count;
        }
    }
}

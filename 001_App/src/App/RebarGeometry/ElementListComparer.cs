/*
 * Matches element lists regardless of order: equal counts and each first-list element contained in
 * the second.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using System.Linq;
using System;

namespace App.RebarGeometry
{
    public class ElementListComparer: IEqualityComparer<List<Element>>
    {
        public bool Equals(List<Element> x, List<Element> y)
        {
            if (x.Count != y.Count)
                return false;

            return x.All(y.Contains);
        }

        public int GetHashCode(List<Element> obj)
        {
            // Equal lists always share a count, keeping hashes consistent.
            return obj.Count;
        }
    }
}

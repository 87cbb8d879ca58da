using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Routing
{
    // Written from their caller (App.RebarGeometry GroupElementsRecursive, which groups pipe and
    // cable tray runs by direction and splits long from short runs).
    public static partial class PathExtensions
    {
        /// <summary>
        /// Joins, in place, the groups that share an element into the first of them, until no two
        /// groups share one (the adjacency candidates of MergeAdjacentGroups overlap).
        /// </summary>
        public static void MergeSharedGroups<T>(List<List<T>> groups)
        {
            for (int i = 0; i < groups.Count; i++)
            {
                for (int j = groups.Count - 1; j > i; j--)
                {
                    if (!groups[j].Intersect(groups[i]).Any()) continue;
                    groups[i].AddRange(groups[j].Except(groups[i]).ToList());
                    groups.RemoveAt(j);
                    // The grown group may now share an element with a group already passed.
                    j = groups.Count;
                }
            }
        }

        /// <summary>
        /// An element with its run length (the length of its location curve; guess: the weight
        /// the caller's "one third of the longest run" cut-off is taken of). No curve weighs 0.
        /// </summary>
        internal static Pair2<Element, double> ToWeightedElement(Element element)
        {
            double length = (element.Location as LocationCurve)?.Curve?.Length ?? 0d;
            return new Pair2<Element, double>(element, length);
        }
    }
}

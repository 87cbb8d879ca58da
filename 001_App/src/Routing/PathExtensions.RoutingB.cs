using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Routing
{
    // Written from its callers (the merge steps of GeometryExtensions.13 add to a state's bags).
    public static partial class PathExtensions
    {
        /// <summary>Adds each item to the bag.</summary>
        public static void AddRange<T>(ConcurrentBag<T> bag, IEnumerable<T> items)
        {
            foreach (T item in items) bag.Add(item);
        }
    }
}

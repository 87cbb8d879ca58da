using System.Collections.Generic;
using Diagram.Model;
using Geometry;

namespace Routing
{
    public static partial class GeometryExtensions
    {
        /// <summary>
        /// The node merged into another is recorded among that node's related nodes and owners
        /// (TryMergeOverlap calls it after the merged node's count is raised).
        /// </summary>
        private static void MergeInto(ElementNode merged, ElementNode target) => target.AddRelation(merged);
    }
}

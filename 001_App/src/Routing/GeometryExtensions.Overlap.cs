using System.Collections.Generic;
using Diagram.Model;
using Geometry;

namespace Routing
{
    public static partial class GeometryExtensions
    {
        /// <summary>
        /// Written from its caller (TryMergeOverlap, after the merged node's count is raised): the
        /// node merged into another is recorded among that node's related nodes and owners.
        /// </summary>
        private static void MergeInto(ElementNode merged, ElementNode target) => target.AddRelation(merged);
    }
}

using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Model.Nodes;
using Records4;

namespace GraphBuilding
{
    public static class GraphExtensions
    {
        /// <summary>
        /// For each item, whether it lies on the wall's target curve within offset: a cursor point
        /// on the curve, or a target curve that touches it. Items with neither count as off the
        /// wall. The flags are passed on by the callers and do not change the test.
        /// </summary>
        public static List<bool> CheckPointsOnNode(ITargeted wall, double offset, List<IDescribable> items, bool flagA = false, bool flagB = false)
        {
            if (wall?.Target == null || items == null) return new List<bool>();
            return items.Select(item =>
            {
                if (item is ICursored cursored && cursored.Cursor != null) return cursored.Cursor.LiesOnDynamic(wall.Target, offset);
                if (item is ITargeted targeted && targeted.Target != null) return targeted.Target.Touches(wall.Target, offset);
                return false;
            }).ToList();
        }
    }
}

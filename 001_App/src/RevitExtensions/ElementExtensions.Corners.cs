using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        /// <summary>
        /// The eight corners of a box in the box's own coordinates (its Min/Max); callers that
        /// need model coordinates map them through the box's Transform themselves.
        /// </summary>
        public static List<XYZ> GetCorners(this BoundingBoxXYZ box)
        {
            var corners = new List<XYZ>();
            foreach (double x in new[] { box.Min.X, box.Max.X })
                foreach (double y in new[] { box.Min.Y, box.Max.Y })
                    foreach (double z in new[] { box.Min.Z, box.Max.Z })
                        corners.Add(new XYZ(x, y, z));
            return corners;
        }
    }
}

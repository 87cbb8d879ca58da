/*
 * Projects a point onto the XY plane by setting its Z coordinate to zero.
 */
using Autodesk.Revit.DB;

namespace FireProtection.Placement
{
    public static class PointExtensions
    {
        public static XYZ Flatten(this XYZ a)
        {
            XYZ point = new XYZ(a.X, a.Y, 0);
            return point;
        }
    }
}

using Autodesk.Revit.DB;

namespace App.ReferenceLevels
{
    /// <summary>
    /// Projects points onto the ground plane so plan distances ignore elevation.
    /// </summary>
    public static class XYZExtensions
    {
        public static XYZ Flatten(this XYZ xyz)
        {
            // Create a new XYZ point using only the X and Y coordinates of the input XYZ point
            XYZ flattenedXYZ = new XYZ(xyz.X, xyz.Y, 0);

            return flattenedXYZ;
        }
    }
}

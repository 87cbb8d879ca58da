// Member of Vector3D for ElementExtensions.BoundingBoxes (GetTrussOutline casts the host's tessellated points
// to own points).
namespace Geometry
{
    public partial class Vector3D
    {
        /// <summary>A host point as an own point in model units (ElementConverters.XyzToPointData).</summary>
        public static explicit operator Vector3D(Autodesk.Revit.DB.XYZ point) => RevitExtensions.ElementConverters.XyzToPointData(point);
    }
}

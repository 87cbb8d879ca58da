using Autodesk.Revit.DB;

namespace Logging
{
    /// <summary>Projects model points onto a plane.</summary>
    public static class PointProjection
    {
        /// <summary>The foot of the point on the plane; null for a null point.</summary>
        public static XYZ ProjectOnto(XYZ point, Plane plane)
        {
            if (point == null || plane == null) return null;
            XYZ normal = plane.Normal.Normalize();
            return point - normal * normal.DotProduct(point - plane.Origin);
        }
    }
}

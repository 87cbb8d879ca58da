using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using App.Geometry;
using ElementTagExport;
using Geometry;
using RevitExtensions;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {
        /// <summary>
        /// Closure of ComputeBoundingOutlines (written from its caller): the padded box of the
        /// groups' elements on the view plane (Other), cut to each view outline box (guess: the
        /// part of the outline the elements cover; null when they miss it).
        /// </summary>
        private sealed class ElementCollector
        {
            public BoundingBox Other;

            internal BoundingBox ComputeMidpoint(BoundingBox ay)
            {
                return new List<BoundingBox> { ay, Other }.Intersection();
            }
        }

        /// <summary>
        /// The point an element stands at (written from GroupElementsInPanels, guess): a point
        /// location's point, a curve location's midpoint; null for any other location.
        /// </summary>
        public static Vector3D ToPositionPoint(this Location location)
        {
            if (location is LocationPoint point) return ElementConverters.XyzToPointData(point.Point);
            if (location is LocationCurve curve) return ElementConverters.XyzToPointData(curve.Curve.Evaluate(0.5, true));
            return null;
        }

        /// <summary>
        /// Where and along which direction an element's tag goes (written from GroupElementsInPanels,
        /// guess): the element's position dropped onto the plane through the given location with
        /// the given plane's normal, and the element's run direction (GetElementLocation), turned
        /// to the side of the plane's normal when facePlane is set.
        /// </summary>
        public static PlacementInfo GetTagPlacement(this Element element, IExportSettings settings, Vector3D location, Pose plane, bool facePlane)
        {
            var tagPlane = new Pose { Location = location, Normal = plane.Normal };
            var position = element.Location.ToPositionPoint();
            XYZ direction = GetElementLocation(element, settings);
            XYZ normal = ElementConverters.ToXyz(plane.Normal);
            if (facePlane && direction != null && direction.DotProduct(normal) < 0) direction = direction.Negate();
            return new PlacementInfo
            {
                SourceElement = element,
                Origin = position == null ? null : ElementConverters.ToXyz(GeometryExtensions2.ProjectPointOntoPlane(position, tagPlane)),
                Direction = direction,
                Normal = normal
            };
        }

        /// <summary>
        /// The elements in order of their position (ToPositionPoint) along the direction, the
        /// lowest first (written from GroupElementsInPanels, guess).
        /// </summary>
        public static List<Element> SortAlong(this List<Element> elements, XYZ direction)
        {
            return elements.OrderBy(element => ElementConverters.ToXyz(element.Location.ToPositionPoint()).DotProduct(direction)).ToList();
        }
    }
}

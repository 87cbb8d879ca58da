// Members of ElementExtensions: for
// FindConnectionPath (ElementExtensions.MepQueries.cs, from .Types) an element's connectors, the
// elements joined to them, whether an element can take part in a connected run, and the distance
// that orders the search; for GetOuterCurveLoop (.Materials) a host point in the XY plane; for
// GetElementIdsByElementType (.IdFilters) the test of an element's type; for GetPreviewCurves (.References) a
// curve element's curve as an own curve; for FilterRecognized (.Types) which element is unrecognized.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        /// <summary>
        /// The connectors of a duct, pipe or MEP family instance; null for an element that has no
        /// connector manager.
        /// </summary>
        public static List<Connector> GetConnectors(this Element element)
        {
            ConnectorManager manager = (element as MEPCurve)?.ConnectorManager ?? (element as FamilyInstance)?.MEPModel?.ConnectorManager;
            return manager?.Connectors.ToList();
        }

        /// <summary>The element's connectors of one kind (end, curve, ...), for GetRotationAngle(MEPCurve) (ElementExtensions.Rotation).</summary>
        public static List<Connector> GetConnectors(this Element element, ConnectorType connectorType)
            => element.GetConnectors()?.Where(connector => connector.ConnectorType == connectorType).ToList() ?? new List<Connector>();

        /// <summary>
        /// Whether the element is one the filters cannot place: a null entry or an element with no
        /// category (FilterRecognized, .Types).
        /// </summary>
        public static bool IsUnrecognized(this Element element) => element?.Category == null;

        /// <summary>Whether the element has at least one connector.</summary>
        public static bool IsConnectable(this Element element) => element.GetConnectors()?.Any() == true;

        /// <summary>The elements joined to the element's connectors, each once, the element itself left out.</summary>
        public static List<Element> GetAdjacentElements(this Element element)
        {
            var adjacent = new List<Element>();
            foreach (Connector connector in element.GetConnectors() ?? new List<Connector>())
                foreach (Connector other in connector.AllRefs)
                    if (other.Owner != null && other.Owner.Id != element.Id && !adjacent.Any(e => e.Id == other.Owner.Id))
                        adjacent.Add(other.Owner);
            return adjacent;
        }

        /// <summary>
        /// The distance between the two elements' centre points (GetCenterPoint); the largest value
        /// when either has no centre.
        /// </summary>
        public static double GetDistanceTo(this Element element, Element other)
        {
            XYZ from = element.GetCenterPoint();
            XYZ to = other?.GetCenterPoint();
            return from == null || to == null ? double.MaxValue : from.DistanceTo(to);
        }

        /// <summary>The point dropped onto the XY plane (Z = 0), as an own point.</summary>
        public static Geometry.Vector3D ToXY(this XYZ point) => new Geometry.Vector3D { X = point.X, Y = point.Y, Z = 0 };
    
        /// <summary>Whether the element is an instance of the given type.</summary>
        private static bool MatchesTypeId(ElementType rootType, Element element) => element.GetTypeId() == rootType.Id;
    
        /// <summary>The element's curve as an own curve.</summary>
        public static Geometry.Curve2 ToGeometryCurve(this CurveElement element) => ElementConverters.ToCurveData(element.GeometryCurve);
    }
}

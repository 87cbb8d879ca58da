using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Autodesk.Revit.DB;
using Diagram.Model;
using ElementTagExport;
using Geometry;
using RevitExtensions;
using Curve2 = Geometry.Curve2;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {
        /// <summary>
        /// The direction of a run (a pipe or cable tray on a location line) in the view plane, as
        /// MergeAdjacentGroups rebases the same runs; GroupElementsRecursive groups runs by it
        /// within an angle.
        /// </summary>
        public static Vector3 GetDirection(this BundleContext context, Element element)
        {
            var segment = GeometryExtensions2.RebaseSegment(ElementConverters.ToLineSegment((element.Location as LocationCurve).Curve as Line), context.Profile.Left);
            return GeometryExtensions3.UnitEdgeVector(segment, 1e-6);
        }

        /// <summary>
        /// A profile curve turned about the Y or Z axis through the origin (GetSymbolProfile centres
        /// a framing profile on the origin first); the curve's own RotateAroundAxis overload is
        /// picked by its runtime type.
        /// </summary>
        private static Curve2 RotateAboutY(this Curve2 curve, double angle)
        {
            return (Curve2)GeometryExtensions2.RotateAroundAxis((dynamic)curve, Vector3D.Zero, Vector3.UnitY, angle);
        }

        private static Curve2 RotateAboutZ(this Curve2 curve, double angle)
        {
            return (Curve2)GeometryExtensions2.RotateAroundAxis((dynamic)curve, Vector3D.Zero, Vector3.UnitZ, angle);
        }

        /// <summary>
        /// The export kind of each element that BuildCache hands to the view export: the three
        /// lists mark, in their order, the kinds Kind0 to Kind2 that
        /// GeometryExportContext.CreateElementRecord reads (segments, connections, extended
        /// networks). A later mark replaces an earlier one.
        /// </summary>
        private sealed class ElementIndex
        {
            public Dictionary<ElementId, SharedKindG> StatusByElement;

            internal void MarkStatusOk(Element element)
            {
                StatusByElement[element.Id] = SharedKindG.Kind0;
            }

            internal void MarkStatusWarning(Element element)
            {
                StatusByElement[element.Id] = SharedKindG.Kind1;
            }

            internal void MarkStatusError(Element element)
            {
                StatusByElement[element.Id] = SharedKindG.Kind2;
            }
        }

        // BuildRoomPlacements and GetBoundaryLoops: a room outline encloses a hole loop lying within
        // it (ContainsCurve); a loop's area with the default tolerance when none is given.
        public static bool Encloses(this global::Geometry.Polyline outline, global::Geometry.Polyline loop) => App.Geometry.GeometryExtensions3.IsWithinRegion(outline, loop);

        public static double GetArea(this global::Geometry.Polyline loop, double? tolerance) => App.Geometry.GeometryExtensions3.Area(loop, tolerance ?? 1e-06);

        /// <summary>
        /// Closure of CollectLinkedElementIds for one stored path: the path's document and the keys
        /// of the given elements in it.
        /// </summary>
        private sealed class ElementRecordScope
        {
            public LinkScope2 Context;
            public Document Document;
            public List<ElementKey2> Records;

            /// <summary>The key of an id of the path, read in the path's document.</summary>
            internal ElementKey2 CreateRecord(ElementId ay)
            {
                return ToIdPair(Document.GetElement(ay), Context.Collector.Context);
            }

            /// <summary>
            /// A record is a split point when it is one of the given elements or one of the
            /// excluded keys (the two lists the closure holds).
            /// </summary>
            internal bool IsExcludedRecord(ElementKey2 ay)
            {
                return Records.Contains(ay) || Context.Collector.Results.Contains(ay);
            }
        }

        private sealed class ElementIdBucket
        {
            public List<ElementKey2> RecordList;

            internal int GetRecordIndex(ElementKey2 ay)
            {
                return RecordList.IndexOf(ay);
            }
        }

        /// <summary>
        /// The elements whose block (by their key) holds at least one entry, as GroupElementsByNetwork
        /// keeps only elements with a non-empty block; the others have no tag to place.
        /// FilterElementsByLinkScope runs it.
        /// </summary>
        private static List<Element> FilterElementsByEntry(List<Element> elements, BundleContext settings, App.Settings.GeometrySettings geometrySettings, Dictionary<ElementKey2, Block2> blocks)
        {
            return elements.Where(element => blocks.TryGetValue(ToIdPair(element, settings), out var block)
                                             && block != null && block.Items.Any()).ToList();
        }

        /// <summary>
        /// The ids of one system path (a curve group of the document) that are among the document's
        /// candidate MEP curves and pass IsEligibleForSizing, less those whose integer id is one of
        /// the excluded keys (none when that list is null); a path without a candidate gives none.
        /// </summary>
        private static List<ElementId> CollectMepCurveIds(List<ElementId> curveGroup, Document document, List<ElementId> mepCurveIds, List<long> keyIds, List<ElementId> sameDocumentIds, BundleContext settings, App.Settings.GeometrySettings geometrySettings)
        {
            var filter = new ElementIdFilter
            {
                AllowedIds = curveGroup,
                Document = document,
                FirstIds = mepCurveIds,
                SecondIds = sameDocumentIds,
                Options = settings
            };
            if (!mepCurveIds.Any(filter.IsAllowedId)) return new List<ElementId>();
            return curveGroup.Where(filter.PassesIdFilter)
                .Where(id => keyIds == null || !keyIds.Contains(id.GetIntegerId())).ToList();
        }

        /// <summary>
        /// An id of the path (allowed ids) is eligible when it is one of the candidate curves (first
        /// ids), not one of the same-document ids (second ids), and an MEP curve of the document.
        /// The closure ElementIdFilter tests each id of a path with it.
        /// </summary>
        private static bool IsEligibleForSizing(ElementId id, Document document, List<ElementId> firstIds, List<ElementId> secondIds, List<ElementId> allowedIds, ElementCategoryInfo options)
        {
            if (!allowedIds.Contains(id) || !firstIds.Contains(id)) return false;
            if (secondIds.Contains(id)) return false;
            return document.GetElement(id) is MEPCurve;
        }

        /// <summary>
        /// Closure of ComputeBoundingOutlines: the padded box of the groups' elements on the view
        /// plane (Other), cut to each view outline box: the part of the outline the elements cover;
        /// null when they miss it.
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
        /// The point an element stands at: a point location's point, a curve location's midpoint;
        /// null for any other location.
        /// </summary>
        public static Vector3D ToPositionPoint(this Location location)
        {
            if (location is LocationPoint point) return ElementConverters.XyzToPointData(point.Point);
            if (location is LocationCurve curve) return ElementConverters.XyzToPointData(curve.Curve.Evaluate(0.5, true));
            return null;
        }

        /// <summary>
        /// Where and along which direction an element's tag goes: the element's position dropped
        /// onto the plane through the given location with the given plane's normal, and the
        /// element's run direction (GetElementLocation), turned to the side of the plane's normal
        /// when facePlane is set.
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
        /// lowest first.
        /// </summary>
        public static List<Element> SortAlong(this List<Element> elements, XYZ direction)
        {
            return elements.OrderBy(element => ElementConverters.ToXyz(element.Location.ToPositionPoint()).DotProduct(direction)).ToList();
        }
    }
}

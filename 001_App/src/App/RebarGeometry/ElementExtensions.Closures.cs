/*
 * Holds the small helper objects behind ElementExtensions. DelegateCache gathers stateless
 * one-line projections and predicates. The sealed classes carry captured values (a document,
 * export settings, a pose, a normal, id lists) in public fields that their instance methods read
 * when they run as callbacks. Callers must assign those fields before handing a method on as a
 * delegate, because no method checks them for null. Most methods forward to Revit API calls or to
 * the geometry helpers in GeometryExtensions, GeometryExtensions2, GeometryExtensions3,
 * ElementConverters and PathExtensions. List-based membership tests use List.Contains, a linear
 * scan on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

using ElementTagExport;
using Geometry;
using App.Contracts3;
using Diagram.Model;
using Routing;
using App.Geometry;
using Model.Groups;
using RevitExtensions;
using App.Settings;
using Configuration2;
using ExportOptions = ElementTagExport.ExportOptions;
using RevitElementExtensions = RevitExtensions.ElementExtensions;
using Curve2 = Geometry.Curve2;
using LineSegment = Geometry.LineSegment;
using GeometryExtensions = Routing.GeometryExtensions;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {
        private sealed partial class DelegateCache
        {

            /// <summary>
            /// Casts the numeric Depth of the export options straight to a BuiltInCategory with no
            /// range check, so any integer passes through, including one that is not a defined
            /// category.
            /// </summary>
            internal BuiltInCategory ToCategoryFromCode(ExportOptions ay)
            {
                return (BuiltInCategory)ay.Depth;
            }

            /// <summary>
            /// The second argument true builds an inverted filter, which keeps every element
            /// outside the category. CreateSingleCategoryFilter further down keeps only elements
            /// inside it.
            /// </summary>
            internal ElementCategoryFilter CreateCategoryFilter(BuiltInCategory ay)
            {
                return new ElementCategoryFilter(ay, true);
            }

            internal ElementId GetElementId(Element ay)
            {
                return ay.Id;
            }

            /// <summary>
            /// Used after grouping elements by ElementId to keep one element per id. A LINQ
            /// grouping always holds at least one item, so First cannot throw here.
            /// </summary>
            internal Element FirstElementOfGroup2(IGrouping<ElementId, Element> ay)
            {
                return ay.First();
            }

            /// <summary>
            /// Pairs a settings key with its element list. The list is assigned rather than copied,
            /// so later changes to it also show in the ElementGroup.
            /// </summary>
            internal ElementGroup ToGroupEntry(KeyValuePair<SettingsBase, List<Element>> ay)
            {
                return new ElementGroup()
                {
                    Settings = ay.Key,
                    Elements = ay.Value
                };
            }

            internal Curve GetBoundarySegmentCurve(BoundarySegment ay)
            {
                return ay.GetCurve();
            }

            /// <summary>
            /// Revit's Tessellate returns points that approximate the curve, so a straight line
            /// gives just its two endpoints and an arc gives several.
            /// </summary>
            internal IEnumerable<XYZ> TessellateCurve(Curve ay)
            {
                return ay.Tessellate();
            }


            internal double GetSolidVolume(Solid ay)
            {
                return ay.Volume;
            }

            /// <summary>
            /// Returns the larger of the two bounds, so a reversed range still yields its upper
            /// end. For example, MinValue 5 and MaxValue 3 gives 5.
            /// </summary>
            internal double GetMaxDimension(RangeSettings ay)
            {
                return Math.Max(ay.MinValue, ay.MaxValue);
            }

            /// <summary>
            /// Returns the bounds that BoundsOfMesh computes for the constraint group, not a curve.
            /// </summary>
            internal BoundingBox ConvertToCurveSegment(ConstraintGroup ay)
            {
                return GeometryExtensions3.BoundsOfMesh(ay);
            }


            /// <summary>
            /// ResolveBoundaryLoop and ResolveOpenLoop both call MergeLoopCurves, so closed and
            /// open inputs are handled the same way at this point.
            /// </summary>
            internal Polyline ResolveBoundaryLoop(Curve2 ay)
            {
                return MergeLoopCurves(ay);
            }


            internal Polyline ResolveOpenLoop(Curve2 ay)
            {
                return MergeLoopCurves(ay);
            }

            /// <summary>
            /// Turns a Revit CurveLoop into the geometry library's composite curve through
            /// ElementConverters.
            /// </summary>
            internal CompositeCurve ToLoopFromCurveLoop(CurveLoop ay)
            {
                return ElementConverters.ToCompositeCurve(ay);
            }

            /// <summary>
            /// Rebases the composite curve against Pose.Forward through RebasePathGroup.
            /// </summary>
            internal CompositeCurve NormalizeLoop(CompositeCurve ay)
            {
                return GeometryExtensions2.RebasePathGroup(ay, Pose.Forward);
            }

            internal IEnumerable<Element> GetGroupElements(ElementGroup ay)
            {
                return ay.Elements;
            }

            /// <summary>
            /// Passes the MEP curve's Diameter through ConvertToInternal with the Length spec, so
            /// the result is expressed as a length value.
            /// </summary>
            internal double GetPipeDiameterInLength(MEPCurve ay)
            {
                return ElementConverters.ConvertToInternal(ay.Diameter, SpecTypeId.Length);
            }

            /// <summary>
            /// Pairs a FlagOptions key with its cell list. The list is assigned, not copied.
            /// </summary>
            internal CellList ToKeyedElementGroup(KeyValuePair<FlagOptions, List<Cell>> ay)
            {
                return new CellList()
                {
                    Target = ay.Key,
                    Cells = ay.Value
                };
            }

            /// <summary>
            /// Same as ToKeyedElementGroup, but for rows of cells. Each inner list stays shared
            /// with the source dictionary.
            /// </summary>
            internal CellGrid ToKeyedNestedGroup(KeyValuePair<FlagOptions, List<List<Cell>>> ay)
            {
                return new CellGrid()
                {
                    Target = ay.Key,
                    Rows = ay.Value
                };
            }


            /// <summary>
            /// In the Revit API, model elements report InvalidElementId here. View-specific
            /// elements report their owning view.
            /// </summary>
            internal ElementId GetOwnerViewId(Element ay)
            {
                return ay.OwnerViewId;
            }

            /// <summary>
            /// Null-safe: a null element yields false, so null entries drop out of a Where filter
            /// instead of throwing.
            /// </summary>
            internal bool IsUnpinnedElement(Element ay)
            {
                return ay != null && !ay.Pinned;
            }


            /// <summary>
            /// Some elements have no Category, and checking it first keeps IsTagCategory from
            /// throwing on them.
            /// </summary>
            internal bool IsTagCategoryElement(Element ay)
            {
                return ay.Category != null && ay.Category.IsTagCategory;
            }

            internal ElementId GetCategoryId(Element ay)
            {
                // Unlike IsTagCategoryElement, this does not check Category for null. Elements
                // without a category must be removed before this runs.
                return ay.Category.Id;
            }

            internal ElementId GetElementTypeId(Element ay)
            {
                return ay.GetTypeId();
            }

            internal int CountGroupElements(IGrouping<ElementId, Element> ay)
            {
                return ay.Count();
            }



            /// <summary>
            /// A pure type test that is true only when the attribute is a RecordEntry.
            /// </summary>
            internal bool IsFaceTypeHandle(Attribute2 ay)
            {
                return ay is RecordEntry;
            }

            /// <summary>
            /// Predicate that drops null polylines before later steps rebase or measure them.
            /// </summary>
            internal bool IsNotNullPoint(Polyline ay)
            {
                return ay != null;
            }

            /// <summary>
            /// Rebases the polyline's points against Pose.Forward through RebasePointList.
            /// </summary>
            internal Polyline NormalizeCurvePoint(Polyline ay)
            {
                return GeometryExtensions2.RebasePointList(ay, Pose.Forward);
            }

            internal BoundingBox ToLoopHandle(Polyline ay)
            {
                return GeometryExtensions3.BoundsOfShapeGroupWrapper(ay);
            }


            internal XYZ ToPointFromLine(Vector3D ay)
            {
                return ElementConverters.ToXyz(ay);
            }

            internal XYZ ToEndPointFromLine(Vector3D ay)
            {
                return ElementConverters.ToXyz(ay);
            }

            /// <summary>
            /// Converts an ElementId to its numeric value as a long through GetIntegerId.
            /// </summary>
            internal long GetElementIdValue(ElementId ay)
            {
                return RevitElementExtensions.GetIntegerId(ay);
            }

            /// <summary>
            /// Non-inverted counterpart of CreateCategoryFilter: it keeps only elements in the
            /// given category.
            /// </summary>
            internal ElementCategoryFilter CreateSingleCategoryFilter(BuiltInCategory ay)
            {
                return new ElementCategoryFilter(ay);
            }
        }

        /// <summary>
        /// Captures the export settings so that a one-argument delegate can call ToIdPair with
        /// them. Context must be set first.
        /// </summary>
        private sealed class ElementMapper
        {
            public IExportSettings Context;

            internal ElementKey2 MapElementWithContext(Element ay)
            {
                return ToIdPair(ay, Context);
            }
        }

        /// <summary>
        /// Appends one non-inverted category filter per call. The Filters list must be created
        /// before the first call.
        /// </summary>
        private sealed class CategoryFilterBuilder
        {
            public List<ElementFilter> Filters;

            internal void AddCategoryFilter(BuiltInCategory ay)
            {
                Filters.Add(new ElementCategoryFilter(ay));
            }
        }



        /// <summary>
        /// IsNearlyVerticalFace holds when the face's center normal lies within 45 degrees (pi/4)
        /// of Normal. For example, a normal tilted 30 degrees passes and one tilted 60 degrees
        /// fails. AngleTo returns 0 to pi, so a face pointing exactly opposite (pi) is rejected.
        /// </summary>
        private sealed class FaceDistanceHolder
        {
            public XYZ Normal;

            internal bool IsNearlyVerticalFace(Face ay)
            {
                return GetCenterNormal(ay).AngleTo(Normal) < Math.PI / 4;
            }
        }

        private sealed class DirectionDistanceCalculator
        {
            public XYZ Direction;

            internal double MeasureDirectionDistance(XYZ ay)
            {
                // Returns the squared distance, which orders points the same way as true distance
                // without a square root. This makes it usable for picking the nearest point.
                return DistanceSquared(Direction, ay);
            }
        }

        private sealed class FaceHolder
        {
            public Face Face;

            /// <summary>
            /// The &amp;&amp; short-circuits, so IsCounterclockwise runs only on closed loops.
            /// Orientation is judged against the center normal of the captured Face.
            /// </summary>
            internal bool IsClosedCounterclockwise(CurveLoop ay)
            {
                return !ay.IsOpen() && ay.IsCounterclockwise(GetCenterNormal(Face));
            }
        }


        /// <summary>
        /// Holds the document and id lists that PassesIdFilter forwards, all of them, to
        /// IsEligibleForSizing. IsAllowedId tests AllowedIds only, and GetElementById resolves ids
        /// in Document.
        /// </summary>
        private sealed class ElementIdFilter
        {
            public List<ElementId> AllowedIds;
            public Document Document;
            public List<ElementId> FirstIds;
            public List<ElementId> SecondIds;
            public ElementCategoryInfo Options;

            internal bool IsAllowedId(ElementId ay)
            {
                return AllowedIds.Contains(ay);
            }

            internal Element GetElementById(ElementId ay)
            {
                return Document.GetElement(ay);
            }

            internal bool PassesIdFilter(ElementId ay)
            {
                return IsEligibleForSizing(ay, Document, FirstIds, SecondIds, AllowedIds, Options);
            }
        }

        /// <summary>
        /// StoreEntry and StoreEntryAgain write through the dictionary indexer. A repeated
        /// ElementId overwrites the earlier segment instead of throwing as Add would.
        /// </summary>
        private sealed class ConnectedCurveContext
        {
            public MEPCurve Curve;
            public Dictionary<ElementId, LineSegment> Entries;
            public Action<ValueTuple<ElementId, LineSegment>> OnEntryAdded;

            internal bool ContainsCurveId(List<ElementId> ay)
            {
                // True when the given id list contains the captured curve's Id. Curve must be set.
                return ay.Contains(Curve.Id);
            }

            internal void StoreEntry(ValueTuple<ElementId, LineSegment> ay)
            {
                Entries[ay.Item1] = ay.Item2;
            }

            internal void StoreEntryAgain(ValueTuple<ElementId, LineSegment> ay)
            {
                Entries[ay.Item1] = ay.Item2;
            }
        }

        /// <summary>
        /// Revit's ElementId compares by value, so Contains matches equal ids even when they are
        /// different instances.
        /// </summary>
        private sealed class CurrentIdHolder
        {
            public ElementId TargetId;

            internal bool ListContainsTargetId(List<ElementId> ay)
            {
                return ay.Contains(TargetId);
            }
        }

        /// <summary>
        /// Same membership test as CurrentIdHolder, applied to ReferenceId.
        /// </summary>
        private sealed class ElementIdMembershipChecker
        {
            public ElementId ReferenceId;

            internal bool ListContainsReferenceId(List<ElementId> ay)
            {
                return ay.Contains(ReferenceId);
            }
        }

        private sealed class OffsetHelper
        {
            public Vector3 Operation;

            /// <summary>
            /// Moves the curve by the captured Operation vector through TranslatePrimitive.
            /// </summary>
            internal Curve2 ApplyOperation(Curve2 ay)
            {
                return GeometryExtensions2.TranslatePrimitive(ay, Operation);
            }
        }

        private sealed class OffsetTransformer
        {
            public double Offset;

            /// <summary>
            /// Calls DispatchRotation with the origin, the unit Y axis and Offset. OffsetEndSide
            /// differs only in using the unit Z axis.
            /// </summary>
            internal Curve2 OffsetStartSide(Curve2 ay)
            {
                return GeometryExtensions2.DispatchRotation(ay, Vector3D.Zero, Vector3.UnitY, Offset);
            }

            internal Curve2 OffsetEndSide(Curve2 ay)
            {
                return GeometryExtensions2.DispatchRotation(ay, Vector3D.Zero, Vector3.UnitZ, Offset);
            }
        }


        private sealed class ParentFilterState
        {
            public ConnectorNode Reference;

            /// <summary>
            /// Two nodes count as different only when their NodeId values differ. Reference must be
            /// set.
            /// </summary>
            internal bool HasDifferentProperty(ConnectorNode ay)
            {
                return ay.NodeId != Reference.NodeId;
            }
        }

        private sealed class NegativeOffsetMover
        {
            public double Distance;

            internal Vector3D MoveByNegativeDistance(Vector3D ay)
            {
                // Passes the negated Distance to RotateAroundAxis about the Z axis through the
                // origin. A Distance of 2 therefore goes in as -2.
                return GeometryExtensions2.RotateAroundAxis(ay, Vector3D.Zero, Vector3.UnitZ, -Distance);
            }
        }

        private sealed class ElementExclusionFilter
        {
            public List<ElementId> ExcludedIds;
            public Func<Element, bool> ElementPredicate;

            internal bool IsNotExcluded(Element ay)
            {
                // Keeps an element only when its Id is absent from ExcludedIds. ElementPredicate
                // is not read by this method.
                return !ExcludedIds.Contains(ay.Id);
            }
        }

        private sealed class DocumentElementLookup
        {
            public Document Document;

            internal Element LookupElement(ElementId ay)
            {
                // In the Revit API, GetElement returns null for an id that is not in the document,
                // so callers may get nulls back.
                return Document.GetElement(ay);
            }
        }

        private sealed class CurveGroupFilter
        {
            public Element Element;

            internal bool IsDifferentFromElement(ElementId ay)
            {
                // ElementId's != operator compares values, so any id other than the captured
                // element's own id passes.
                return ay != Element.Id;
            }
        }


        private sealed class ElementNotSameChecker
        {
            public Element Element;

            internal bool IsNotSameElementId(ElementId ay)
            {
                // Same test as CurveGroupFilter, used to leave the captured element out of its own
                // id list.
                return ay != Element.Id;
            }
        }


        private sealed class DeleteContext
        {
            public IExportSettings Context;

            /// <summary>
            /// MapElementFirst and MapElementSecond are identical: both call ToIdPair with the
            /// captured settings.
            /// </summary>
            internal ElementKey2 MapElementFirst(Element ay)
            {
                return ToIdPair(ay, Context);
            }

            internal ElementKey2 MapElementSecond(Element ay)
            {
                return ToIdPair(ay, Context);
            }
        }

        private sealed class LinkFilterContext
        {
            public List<long> LinkIds;

            internal bool IsLinkIdInList(RevitLinkInstance ay)
            {
                // Turns the link instance's id into a long before the lookup, because LinkIds
                // stores numeric values rather than ElementIds.
                return LinkIds.Contains(RevitElementExtensions.GetIntegerId(ay.Id));
            }
        }

        private sealed class FloorContext
        {
            public Floor Floor;

            internal Face GetFloorFace(Reference ay)
            {
                // A reference that resolves to something other than a face gives null through the
                // as cast, so callers must handle null.
                return Floor.GetGeometryObjectFromReference(ay) as Face;
            }

            internal Face GetFloorFaceCopy(Reference ay)
            {
                return Floor.GetGeometryObjectFromReference(ay) as Face;
            }
        }

        private sealed class CategorySet2
        {
            public HashSet<BuiltInCategory> Categories;

            internal void AddCategory(BuiltInCategory ay)
            {
                // HashSet.Add ignores a category that is already present, so calling either method
                // twice leaves one entry.
                Categories.Add(ay);
            }

            internal void AddCategoryAgain(BuiltInCategory ay)
            {
                Categories.Add(ay);
            }
        }

        private sealed class ElementResultFilter
        {
            public IExportSettings Context;
            public List<ElementKey2> Results;
            public Func<Element, bool> ElementPredicate;

            internal ElementKey2 MapResultElement(Element ay)
            {
                return ToIdPair(ay, Context);
            }

            internal bool IsNotInResults(Element ay)
            {
                // Rebuilds the key with ToIdPair on each call and scans Results for it. This
                // relies on ElementKey2 equality, and the cost grows with the size of Results.
                return !Results.Contains(ToIdPair(ay, Context));
            }
        }

        private sealed class ElementByDocumentLookup
        {
            public Element Element;

            internal Element LookupInDocument(ElementId ay)
            {
                // Resolves ids in the document that owns the captured element, which can be a
                // linked document rather than the active one.
                return Element.Document.GetElement(ay);
            }
        }


        private sealed class SingleLineMatcher
        {
            public Vector3D Line;

            internal bool MatchesLineWithTolerance(Polyline ay)
            {
                // Wraps the single point in a one-item list and calls IsWithinRegion with the flag
                // true and a tolerance of 1e-06.
                return GeometryExtensions3.IsWithinRegion(ay, new List<Vector3D>() { Line }, true, 1e-06);
            }
        }


        private sealed class DocumentScope
        {
            public Document Document;
            public Func<ElementId, Element> FirstResolver;
            public Func<ElementId, Element> SecondResolver;

            /// <summary>
            /// ResolveFirst and ResolveSecond both call Document.GetElement. The resolver fields
            /// are not read by these methods.
            /// </summary>
            internal Element ResolveFirst(ElementId ay)
            {
                return Document.GetElement(ay);
            }

            internal Element ResolveSecond(ElementId ay)
            {
                return Document.GetElement(ay);
            }
        }



        private sealed class LeaderElbowChecker
        {
            public IndependentTag Tag;

            internal bool TagHasLeaderElbow(Reference ay)
            {
                // Asks the captured tag whether its leader to the given reference has an elbow.
                return Tag.HasLeaderElbow(ay);
            }
        }


        private sealed class PlanContext
        {
            public Pose Set;
            public Func<XYZ, Vector3D> PointMapper;

            internal Vector3D MapPointWithSet(XYZ ay)
            {
                // Converts the Revit point to point data, then projects it onto the plane of the
                // captured pose Set.
                return GeometryExtensions2.ProjectPointOntoPlane(ElementConverters.XyzToPointData(ay), Set);
            }
        }

        private sealed class PlanarProjection
        {
            public Pose Set;
            public Func<XYZ, Vector3D> PointMapper;
            public Func<ConstraintGroup, ConstraintGroup> LineMapper;

            internal Vector3D MapPointToSetLocation(XYZ ay)
            {
                return GeometryExtensions2.ProjectPointOntoPlane(ElementConverters.XyzToPointData(ay), Set);
            }

            /// <summary>
            /// Uses the same pose as MapPointToSetLocation, so projected points and rebased solids
            /// share one frame.
            /// </summary>
            internal ConstraintGroup TransformCurveWithSet(ConstraintGroup ay)
            {
                return GeometryExtensions2.RebaseSolid(ay, Set);
            }
        }

        private sealed class CurveTransformer
        {
            public PathSegment Context;

            internal ConstraintGroup TransformCurve(ConstraintGroup ay)
            {
                // Rebases the constraint group using the Joint pose of the captured path segment.
                return GeometryExtensions2.RebaseSolid(ay, Context.Joint);
            }
        }

        private sealed class LinkedGeometry
        {
            public Transform Transform;

            internal XYZ TransformPoint(XYZ ay)
            {
                // Transform.OfPoint applies both rotation and translation, unlike OfVector, so
                // positions in the linked model map correctly into host space.
                return Transform.OfPoint(ay);
            }
        }




        private sealed class ElementMapCollector
        {
            public IExportSettings Context;
            public List<ElementKey2> Results;
            public Func<Element, ElementKey2> ElementMapper;

            internal ElementKey2 MapToCollection(Element ay)
            {
                // Maps one element to its ElementKey2 through ToIdPair with the captured settings.
                return ToIdPair(ay, Context);
            }
        }

        private sealed class LinkScope2
        {
            public KeyValuePair<string, List<List<ElementId>>> PathNamePair;
            public ElementMapCollector Collector;

            internal bool HasSamePathName(Element ay)
            {
                // String == compares ordinally and is case-sensitive, so two path names that
                // differ only in letter case count as different documents.
                return ay.Document.PathName == PathNamePair.Key;
            }
        }

        private sealed class IndexedElementResolver
        {
            public List<ElementId> Ids;
            public Document Document;
            public IExportSettings Context;
            public Func<ElementId, Element> ElementResolver;
            public Func<MEPCurve, double> LengthSelector;

            internal int IndexOfId(ElementId ay)
            {
                // IndexOf returns -1 for an id not in Ids, and callers must handle that value.
                return Ids.IndexOf(ay);
            }

            internal Element ResolveElement(ElementId ay)
            {
                return Document.GetElement(ay);
            }

            internal double MeasureCurveLength(MEPCurve ay)
            {
                // Measures the MEP curve with GetElementLength, passing the captured settings and
                // true.
                return GetElementLength(ay, Context, true);
            }
        }
        private sealed class BalanceContext
        {
            public IExportSettings Context;

            internal double MeasureMepLength(MEPCurve ay)
            {
                // Same call as IndexedElementResolver.MeasureCurveLength: GetElementLength with
                // the captured settings and true.
                return GetElementLength(ay, Context, true);
            }
        }
        private sealed partial class DelegateCache
        {
        }
        /// <summary>
        /// Holds the bundle settings by reference, so DocumentElementMatcher sees a later change to
        /// Settings.
        /// </summary>
        private sealed class ContextHolder2
        {
            public BundleContext Settings;
        }
        private sealed class DocumentElementMatcher
        {
            public Document Document;
            public ContextHolder2 Holder;

            internal bool IsInSameDocument(Element ay)
            {
                return ay.Document.PathName == Document.PathName;
            }

            internal bool MatchesDocumentKey(ElementKey2 ay)
            {
                // Recomputes the link instance id from Document and Holder.Settings on each call,
                // so Holder must be set before this runs.
                return ay.LinkId == GetLinkInstanceId(Document, Holder.Settings);
            }

            internal Element GetDocumentElement(ElementId ay)
            {
                return Document.GetElement(ay);
            }
        }
        private sealed class CategoryVisibilityFilter
        {
            public BuiltInCategory[] FirstCategories;
            public BuiltInCategory[] SecondCategories;
            public IExportSettings Context;
            public Func<Vector3D, bool> LineFilter;

            internal bool IsInEitherCategory(BuiltInCategory ay)
            {
                // True when the category appears in either array. Both arrays must be non-null.
                return FirstCategories.Contains(ay) || SecondCategories.Contains(ay);
            }

            internal bool HasMatchingRegion(Vector3D ay)
            {
                // Creates a new matcher for each point, so every call checks a single point
                // against every profile region. Any returns false when there are no regions.
                var matcher = new SingleLineMatcher();
                matcher.Line = ay;
                return Context.Profile.Regions.Any(matcher.MatchesLineWithTolerance);
            }
        }
        private sealed class BoundingBoxFilter
        {
            public List<BuiltInCategory> ExcludedCategories;
            public List<BuiltInCategory> SecondExcludedCategories;
            public IExportSettings Context;
            public Func<Element, bool> ElementPredicate;

            internal bool IsNotExcludedCategory(BuiltInCategory ay)
            {
                // A category passes only when it is in neither exclusion list.
                return !ExcludedCategories.Contains(ay) && !SecondExcludedCategories.Contains(ay);
            }

            internal bool HasBoundingBox(Element ay)
            {
                // get_BoundingBox returns null when the element has no box in that view, so this
                // drops elements that are not shown in the profile view.
                return ay.get_BoundingBox(Context.Profile.View) != null;
            }
        }
        private sealed class BoundaryContext
        {
            public IExportSettings Context;
            public Func<XYZ, Vector3D> PointMapper;

            internal Vector3D MapPointToLocation(XYZ ay)
            {
                // Projects the converted point onto the profile's Frame pose instead of a captured
                // pose.
                return GeometryExtensions2.ProjectPointOntoPlane(ElementConverters.XyzToPointData(ay), Context.Profile.Frame);
            }
        }
        private sealed class RebarHolder
        {
            public Rebar Rebar;

            internal bool BarExistsAtPosition(int ay)
            {
                // Revit bar positions are indexed from 0 up to the count of positions minus one.
                // This reports whether the bar at that index exists.
                return Rebar.DoesBarExistAtPosition(ay);
            }
        }
        private sealed class FaceContext
        {
            public IExportSettings Context;
            public Pose Set;
            public double Tolerance;
            public Func<Polyline, bool> RegionPredicate;
            public Func<Polyline, Polyline> RegionMapper;

            internal bool IntersectsAnyRegion(Polyline ay)
            {
                // The tester gets this object as Owner so that it can read Set. With no Boxes, Any
                // returns false.
                var tester = new IntersectionTester();
                tester.Owner = this;
                tester.Region = ay;
                return Context.Profile.Boxes.Any(tester.IntersectsCurve);
            }

            internal Polyline OffsetRegion(Polyline ay)
            {
                // Returns a new polyline whose Corners are the input corners simplified with
                // Tolerance. The input polyline is not changed.
                return new Polyline()
                {
                    Corners = PathExtensions.SimplifyPolyline(ay.Corners, Tolerance)
                };
            }
        }
        private sealed class IntersectionTester
        {
            public Polyline Region;
            public FaceContext Owner;

            internal bool IntersectsCurve(BoundingBox ay)
            {
                // Takes the region's bounds, moves them by Owner.Set, and tests them against the
                // box with a tolerance of 1e-06.
                return GeometryExtensions3.Intersects(ay,
                    PathExtensions.TransformSegment(GeometryExtensions3.BoundsOfShapeGroupWrapper(Region), Owner.Set), 1e-06);
            }
        }
        private sealed partial class DelegateCache
        {
            internal ElementKey2 ToElementHandle(Network2 ay)
            {
                // Maps a network to its ElementKey2 through the one-argument ToIdPair overload.
                return ToIdPair(ay);
            }
            internal ElementKey2 ToElementHandleFromLink(LinkElementId ay)
            {
                // Maps a link element id to a host-side key through ToHostRef.
                return ToHostRef(ay);
            }
        }
        private sealed partial class DelegateCache
        {
            internal BuiltInCategory ToCategoryFromEnumValue(SettingsBase ay)
            {
                // Casts CategoryCode straight to a BuiltInCategory with no range check, like
                // ToCategoryFromCode.
                return (BuiltInCategory)ay.Detail.CategoryCode;
            }
            internal double MeasureLoopArea(Polyline ay)
            {
                // MeasureLoopArea, MeasureLoopLength and MeasureLoopPerimeter all return
                // GetExtentLength of the polyline's bounds, so they give the same value for the
                // same input.
                return GeometryExtensions.GetExtentLength(GeometryExtensions3.BoundsOfShapeGroupWrapper(ay));
            }
            internal double MeasureLoopLength(Polyline ay)
            {
                return GeometryExtensions.GetExtentLength(GeometryExtensions3.BoundsOfShapeGroupWrapper(ay));
            }
            internal double MeasureLoopPerimeter(Polyline ay)
            {
                return GeometryExtensions.GetExtentLength(GeometryExtensions3.BoundsOfShapeGroupWrapper(ay));
            }
            internal bool IsValidPoint(Reading ay)
            {
                // IsValidPoint and IsValidVectorPoint apply the same IsMatchingKind test to the
                // reading's Kind.
                return GeometryExtensions.IsMatchingKind(ay.Kind);
            }
            internal bool IsValidVectorPoint(Reading ay)
            {
                return GeometryExtensions.IsMatchingKind(ay.Kind);
            }
            internal double MeasureMatrixScale(Block2 ay)
            {
                // Returns the block's largest extent through MaxExtent.
                return GeometryExtensions.MaxExtent(ay);
            }
        }
        private sealed class CurveMatcher
        {
            public Polyline Point;

            internal bool IsSamePoint(Polyline ay)
            {
                // Passes the captured polyline first and the candidate second, so the coverage
                // test runs in that direction with a tolerance of 1e-06.
                return GeometryExtensions.IsCoveredBy(Point, ay, 1e-06);
            }
        }
        private sealed class CurveEqualityChecker
        {
            public BoundingBox Point;

            internal bool IsDifferentCurve(CompositeCurve ay)
            {
                // True when the curve's bounds differ from the stored box by more than 1e-06,
                // which filters out curves that match it.
                return !GeometryExtensions3.AreEqual(GeometryExtensions3.BoundsOfShapeGroup(ay), Point, 1e-06);
            }
        }

        private sealed class ResultAccumulator
        {
            public ConnectorTree Accumulator;

            internal void AccumulateItem(ConnectorNode ay)
            {
                // Visits each node into the shared Accumulator tree through VisitNode.
                VisitNode(Accumulator, ay);
            }
        }
    }
}

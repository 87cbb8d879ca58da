// Members of ElementExtensions.17.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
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

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {


        private sealed partial class DelegateCache
        {
        }

        private sealed class ContextHolder2
        {
            public BundleContext Settings;
        }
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

            /// <summary>
            /// Delegates the full eligibility test to IsEligibleForSizing; IsAllowedId checks only
            /// the allowed list.
            /// </summary>
            internal bool PassesIdFilter(ElementId ay)
            {
                return IsEligibleForSizing(ay, Document, FirstIds, SecondIds, AllowedIds, Options);
            }
        }

        private sealed class DocumentElementMatcher
        {
            public Document Document;
            public ContextHolder2 Holder;

            /// <summary>
            /// Elements are matched on document path name, not on document identity, so two open
            /// documents that share a path are treated as one.
            /// </summary>
            internal bool IsInSameDocument(Element ay)
            {
                return ay.Document.PathName == Document.PathName;
            }

            /// <summary>
            /// Compares a key's link instance id with the id that GetLinkInstanceId works out for
            /// this document and the holder's settings.
            /// </summary>
            internal bool MatchesDocumentKey(ElementKey2 ay)
            {
                return ay.LinkInstanceId == GetLinkInstanceId(Document, Holder.Settings);
            }

            internal Element GetDocumentElement(ElementId ay)
            {
                return Document.GetElement(ay);
            }
        }

        private sealed partial class DelegateCache
        {
            /// <summary>
            /// Casts the stored category code straight to BuiltInCategory with no range check, so a
            /// code that matches no defined member still comes back as an undefined enum value
            /// rather than failing here.
            /// </summary>
            internal BuiltInCategory ToCategoryFromEnumValue(SettingsBase ay)
            {
                return (BuiltInCategory)ay.Detail.CategoryCode;
            }
            /// <summary>
            /// Area, length and perimeter are all measured here from the extent of the loop's
            /// bounding box, not from its enclosed region or its edge sum.
            /// </summary>
            internal double MeasureLoopArea(Polyline ay)
            {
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
                return GeometryExtensions.IsMatchingKind(ay.Kind);
            }
            internal bool IsValidVectorPoint(Reading ay)
            {
                return GeometryExtensions.IsMatchingKind(ay.Kind);
            }
            internal double MeasureMatrixScale(Block2 ay)
            {
                return GeometryExtensions.MaxExtent(ay);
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
                return FirstCategories.Contains(ay) || SecondCategories.Contains(ay);
            }

            /// <summary>
            /// A point matches when it lies on any profile region within a 1e-06 tolerance.
            /// </summary>
            internal bool HasMatchingRegion(Vector3D ay)
            {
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
                return !ExcludedCategories.Contains(ay) && !SecondExcludedCategories.Contains(ay);
            }

            /// <summary>
            /// Elements with no bounding box in the profile's view are excluded, which drops
            /// elements that view does not display.
            /// </summary>
            internal bool HasBoundingBox(Element ay)
            {
                return ay.get_BoundingBox(Context.Profile.View) != null;
            }
        }
        private sealed class CurveMatcher
        {
            public Polyline Point;

            /// <summary>
            /// Uses a 1e-06 coverage tolerance, the same one used by the other geometric matchers
            /// here.
            /// </summary>
            internal bool IsSamePoint(Polyline ay)
            {
                return GeometryExtensions.IsCoveredBy(Point, ay, 1e-06);
            }
        }
        private sealed class BoundaryContext
        {
            public IExportSettings Context;
            public Func<XYZ, Vector3D> PointMapper;

            /// <summary>
            /// Converts the Revit point to point data, then projects it onto the plane of the
            /// profile's frame.
            /// </summary>
            internal Vector3D MapPointToLocation(XYZ ay)
            {
                return GeometryExtensions2.ProjectPointOntoPlane(ElementConverters.XyzToPointData(ay), Context.Profile.Frame);
            }
        }
        private sealed class RebarHolder
        {
            public Rebar Rebar;

            internal bool BarExistsAtPosition(int ay)
            {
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

            /// <summary>
            /// A region counts if its transformed bounds intersect any profile box within 1e-06.
            /// </summary>
            internal bool IntersectsAnyRegion(Polyline ay)
            {
                var tester = new IntersectionTester();
                tester.Owner = this;
                tester.Region = ay;
                return Context.Profile.Boxes.Any(tester.IntersectsCurve);
            }

            /// <summary>
            /// Replaces the corners with a simplified copy at the given tolerance; other region
            /// data is not carried over.
            /// </summary>
            internal Polyline OffsetRegion(Polyline ay)
            {
                return new Polyline()
                {
                    Corners = PathExtensions.SimplifyPolyline(ay.Corners, Tolerance)
                };
            }
        }
        private sealed class CurveEqualityChecker
        {
            public BoundingBox Point;

            /// <summary>
            /// Curves whose bounds equal the stored box within 1e-06 count as the same curve.
            /// </summary>
            internal bool IsDifferentCurve(CompositeCurve ay)
            {
                return !GeometryExtensions3.AreEqual(GeometryExtensions3.BoundsOfShapeGroup(ay), Point, 1e-06);
            }
        }

        private sealed class IntersectionTester
        {
            public Polyline Region;
            public FaceContext Owner;

            /// <summary>
            /// The region's bounds are moved into the owner's pose frame before being tested
            /// against the box.
            /// </summary>
            internal bool IntersectsCurve(BoundingBox ay)
            {
                return GeometryExtensions3.Intersects(ay,
                    PathExtensions.TransformSegment(GeometryExtensions3.BoundsOfShapeGroupWrapper(Region), Owner.Set), 1e-06);
            }
        }

        private sealed partial class DelegateCache
        {
            internal ElementKey2 ToElementHandle(Network2 ay)
            {
                return ToIdPair(ay);
            }
            internal ElementKey2 ToElementHandleFromLink(LinkElementId ay)
            {
                return ToHostRef(ay);
            }
        }

        private sealed class ResultAccumulator
        {
            public ConnectorTree Accumulator;

            internal void AccumulateItem(ConnectorNode ay)
            {
                VisitNode(Accumulator, ay);
            }
        }

    }
}

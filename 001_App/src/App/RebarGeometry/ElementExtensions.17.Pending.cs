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

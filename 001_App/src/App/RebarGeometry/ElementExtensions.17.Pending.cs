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

    }
}

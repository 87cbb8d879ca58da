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
        private sealed class ContextHolder2
        {
            public BundleContext Settings;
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

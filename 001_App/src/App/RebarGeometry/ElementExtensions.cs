using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Diagram.Model;
using ElementTagExport;
using Geometry;
using Geometry5;
using Resources;
using RevitExtensions;
using Routing;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {
        private static List<BuiltInCategory> categoryCache;

        private static MEPSystem currentSystem;

        private static Document currentDocument;

        private static List<Element> elements;

        private static bool elementsLoaded;

        private static List<int> allowedParameterValues;

        private static bool parameterIdsLoaded;

        private static ElementFilter elementFilter;

        private static Dictionary<ElementId, ConnectorNode> elementCache;



        public static void AddPairedCategoryId(this List<long> ids)
        {
            var source = -2000190;
            var paired = -2002000;
            {
                // This appends the paired id once per call, even if it is already present, so the
                // list may hold duplicates.
                if (ids.Contains(source)) ids.Add(paired);
            }
        }







    }
}

// Members of ElementExtensions.8.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;

using App.Contracts3;
using App.Geometry;
using App.Settings;
using ElementTagExport;
using Geometry;
using RevitExtensions;
using Routing;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {


        public static List<List<ElementId>> GetMepSystemGroups(this Document document, View view, List<MEPCurve> curves)
        {
            // Only system types that actually occur on the given curves are collected, and curves
            // without a system are ignored. When none of the curves has a system, no type filter
            // is added and every MEPSystem in the document is considered.
            var systemTypes = curves.Select(c => c.MEPSystem?.GetType()).Where(t => t != null).ToHashSet();
            List<ElementFilter> filters = systemTypes.Select(t => new ElementClassFilter(t)).Cast<ElementFilter>().ToList();
            FilteredElementCollector collector = new FilteredElementCollector(document).OfClass(typeof(MEPSystem));
            if (filters.Any()) collector.WherePasses(new LogicalOrFilter(filters));
            List<Element> systems = new List<Element>();
            foreach (Element element in collector)
            {
                // A bounding box in the view is used as the visibility test, but only for the host
                // document. Systems in a linked document are all kept, because view-specific
                // bounding boxes do not apply to them.
                if (document.IsLinked || element.get_BoundingBox(view) != null) systems.Add(element);
            }
            Dictionary<ElementId, List<Wire>> wireMap = new Dictionary<ElementId, List<Wire>>();
            // The wire map is built only when at least one electrical system type is present, and
            // it stays empty otherwise.
            if (systemTypes.Contains(typeof(ElectricalSystem))) wireMap = GetWiresByMepSystem(document);
            List<List<ElementId>> systemComponentGroups = new List<List<ElementId>>();
            foreach (MEPSystem system in systems)
            {
                // Electrical systems are grouped by their unconnected wires. Every other system is
                // split into paths, and each path becomes its own group.
                if (system is ElectricalSystem electricalSystem)
                {
                    List<ElementId> systemComponents = GetUnconnectedWireIds(electricalSystem, wireMap);
                    // Empty wire groups are dropped so that callers never receive an empty group
                    // from an electrical system.
                    if (systemComponents.Any()) systemComponentGroups.Add(systemComponents);
                }
                else
                {
                    List<List<ElementId>> paths = GetSystemPaths(system, false, false, wireMap);
                    // A null result from GetSystemPaths means the system contributes nothing; it
                    // is not treated as an error.
                    if (paths != null) systemComponentGroups.AddRange(paths);
                }
            }
            return systemComponentGroups;
        }
}
}

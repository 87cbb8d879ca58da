using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Structure;
using App.Geometry;
using App.Settings;
using Diagnostics;
using Diagram.Model;
using ElementTagExport;
using Geometry;
using Resources;
using RevitExtensions;
using Routing;
using GeometryExtensions = Routing.GeometryExtensions;
using DiagramCurve = Diagram.Model.Curve2;
using ElementNode = Diagram.Model.ElementNode;
using ExportOptions = App.Settings.ExportOptions;

namespace App.RebarGeometry
{
    /// <summary>
    /// Places annotation tags for nodes of a diagram group into the export view and sets their
    /// leaders. Each public step opens its own transaction, so callers must not already hold one
    /// open on the same document.
    /// </summary>
    public static class TagPlacer
    {
        /// <summary>
        /// Room and space boundaries are read at the finish face. The fallback tag point in
        /// CreateRoomTag and CreateSpaceTag is taken from these segments, so changing the location
        /// moves where out-of-region tags land.
        /// </summary>
        private static readonly SpatialElementBoundaryOptions BoundaryOptions = new SpatialElementBoundaryOptions() { SpatialElementBoundaryLocation = SpatialElementBoundaryLocation.Finish };

        public static SettingsBase FindPlacementInfo(this Element tag, Dictionary<ElementId, ElementNode> nodesByTag, Dictionary<ElementNode, SettingsBase> settingsByNode)
        {
            ElementNode node;
            if (nodesByTag.TryGetValue(tag.Id, out node))
            {
                SettingsBase settings;
                if (settingsByNode.TryGetValue(node, out settings))
                {
                    return settings;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a reference to the element and, for elements in a link, turns it into a link
        /// reference through the instance found by document path. It returns null when the tag type
        /// is not a FamilySymbol or the link is not in LinksByName.
        /// </summary>
        public static IndependentTag CreateIndependentTag(Element element, Document document, View view, ElementId tagTypeId, IExportSettings context, XYZ headPosition = null)
        {
            FamilySymbol tagSymbol = document.GetElement(tagTypeId) as FamilySymbol;
            if (tagSymbol == null)
            {
                Logger.Error(string.Format(StringTable.TagSymbolMissingMessage(), tagTypeId));
                return null;
            }
            Reference reference = null;
            Rebar rebar = element as Rebar;
            if (rebar != null)
                reference = CreateRebarReference(rebar, headPosition, context);
            else
                reference = new Reference(element);
            if (element.Document.IsLinked)
            {
                RevitLinkInstance linkInstance;
                if (context.LinksByName.TryGetValue(element.Document.PathName, out linkInstance))
                {
                    reference = reference.CreateLinkReference(linkInstance);
                }
                else return null;
            }
            if (reference == null)
                return null;
            return IndependentTag.Create(document, tagTypeId, view.Id, reference, false, TagOrientation.Horizontal, headPosition);
        }

        public static Reference CreateRebarReference(this Rebar rebar, XYZ headPosition, IExportSettings context)
        {
            return new Reference(rebar);
        }

        public static Document2 BuildTagRequest(Document document, IExportSettings context, ParameterSets parameterSets, ModelRegistry registry, List<Segment2> segments, ModelGroups groups)
        {
            Document2 request = new Document2() { CellLists = parameterSets.Rules, Grids = parameterSets.Exclusions, Overlays = parameterSets.Inclusions, Paths = registry.Profiles, PathGroups = registry.Summaries, Segments = segments, Rules = groups.Markers, Frames = groups.Sections, Stripes = groups.Frames, Root = context.Profile };
            return request;
        }

    }
}

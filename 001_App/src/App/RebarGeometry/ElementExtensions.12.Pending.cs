// Members of ElementExtensions.12.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Configuration2;
using Diagnostics;
using Diagram.Model;
using ElementTagExport;
using Geometry;
using Resources;
using RevitExtensions;
using Routing;
using RevitElementExtensions = RevitExtensions.ElementExtensions;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {

        public static List<CellGrid> BuildTagGroups(this List<ElementGroup> groups, IExportSettings settings)
        {
            // Keyed by element so the second pass can find each element's tag block without index
            // lookups. If the same element appears in more than one group, the later group's block
            // wins.
            var elementsWithTagGroups = new Dictionary<Element, Block2>();

            foreach (var group in groups)
            {
                // Elements and TagGroups are parallel lists. The indexer assumes TagGroups has at
                // least as many entries as Elements, or it throws.
                for (var index = 0; index < group.Elements.Count; index++)
                {
                    var tagGroup = group.TagGroups[index];
                    if (!tagGroup.Items.Any()) continue;

                    var element = group.Elements[index];
                    elementsWithTagGroups[element] = tagGroup;
                }
            }

            var cellsMap = new Dictionary<FlagOptions, List<List<Cell>>>();

            foreach (var group in groups)
            {
                var cells = new List<Cell>();

                foreach (var element in group.Elements)
                {
                    if (!elementsWithTagGroups.TryGetValue(element, out var tagGroup)) continue;

                    var cell = element.CreateTagInfo(settings, tagGroup);
                    ViewTagExtensions.AssignElementKey(cell, element.ToIdPair(settings));
                    cells.Add(cell);
                }

                // Groups whose installation reference doesn't resolve to a FlagOptions key are
                // dropped, even when they produced cells. Groups sharing a key each become one row
                // of the same grid.
                var key = GetSourceKey(group.InstallationReference) as FlagOptions;
                if (key == null) continue;

                if (cellsMap.TryGetValue(key, out var rows))
                    rows.Add(cells);
                else
                    cellsMap[key] = new List<List<Cell>> { cells };
            }

            // Builds one grid per distinct source key. A group with no tagged elements still adds
            // an empty row.
            return cellsMap.Select(pair => new CellGrid(pair.Key, pair.Value)).ToList();
        }
        public static List<ElementGroup> FilterTagGroups(this List<ElementGroup> groups, IExportSettings settings,
            List<ElementKey2> tagsWithWrongDirection, List<Network2> networks)
        {
            var networkKeys = networks.Select(network => network.ToIdPair()).ToArray();
            var filteredGroups = new List<ElementGroup>();

            foreach (var group in groups)
            {
                var importantCombo = new ElementGroup { InstallationReference = group.InstallationReference };
                for (var i = 0; i < group.Elements.Count; i++)
                {
                    var element = group.Elements[i];
                    var key = element.ToIdPair(settings);
                    if (tagsWithWrongDirection.Contains(key)) continue;
                    // Only spatial elements, curtain walls, or elements whose key matches a
                    // network are kept. A key listed in tagsWithWrongDirection excludes the
                    // element even when it matches a network.
                    if (!element.IsSpatialOrCurtainWall() && !networkKeys.Contains(key)) continue;

                    var eleTagGroup = group.TagGroups[i];
                    if (!eleTagGroup.Items.Any()) continue;

                    importantCombo.Elements.Add(element);
                    importantCombo.TagGroups.Add(eleTagGroup);
                }

                // Groups left with no elements are dropped, so callers never see empty groups.
                if (importantCombo.Elements.Any()) filteredGroups.Add(importantCombo);
            }

            return filteredGroups;
        }
        public static Cell CreateTagInfo(this Element element, IExportSettings settings, Block2 tagGroup)
        {
            var boundingBox = element.get_BoundingBox(settings.Profile.View);
            var viewPlane = ElementConverters.ToPlane(settings.Profile.Left);

            XYZ locationPoint = null;
            var familyInstance = element as FamilyInstance;
            if (familyInstance != null)
                locationPoint = PointTransforms.ProjectToPlane(
                    ComputeBoundaryPoint(familyInstance, boundingBox, settings), viewPlane);

            // Location points of elements in linked documents are moved into host coordinates.
            // This uses the transform registered under the link's path name, and the point is left
            // as is when no such transform exists.
            if (locationPoint != null && familyInstance != null && familyInstance.Document.IsLinked)
            {
                if (settings.TransformsByName.TryGetValue(familyInstance.Document.PathName, out var transform))
                {
                    locationPoint = transform.OfPoint(locationPoint);
                }
            }

            // A cell is marked visible only when the instance's hand orientation is parallel to
            // the profile header within 1e-06. Cells for other elements always stay visible.
            var validForSceneView = true;
            if (familyInstance != null)
                validForSceneView = GeometryExtensions.IsParallel(
                    ElementConverters.ToVectorData(familyInstance.HandOrientation), settings.Profile.Header, 1e-06);

            var cell = new Cell
            {
                Label = ElementConverters.ToBoundingBoxData(boundingBox),
                Block = tagGroup,
                Visible = validForSceneView,
                Anchor = locationPoint != null ? ElementConverters.XyzToPointData(locationPoint) : null
            };

            if (familyInstance != null)
            {
                var sideDirection = GetSideDirection(familyInstance);
                Vector3 extent;
                if (sideDirection == null)
                    extent = null;
                else
                    extent = GeometryExtensions2.Normalize(ElementConverters.ToVectorData(sideDirection));
                cell.Extent = extent;
                cell.Origin7 = GeometryExtensions2.Normalize(
                    ElementConverters.ToVectorData(GetProjectedFacingDirection(cell, familyInstance, viewPlane)));
            }

            return cell;
        }

}
}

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
        public static PlacementInfo CreateTagCopy(
            this Element tag, View view, Transform transform,
            Dictionary<ElementId, ElementRecord> properBoundingBoxes)
        {
            // Tags without a precomputed rotated box can't be placed, so they yield null and are
            // left out by the caller.
            if (!properBoundingBoxes.TryGetValue(tag.Id, out var theTag)) return null;

            if (theTag.RotatedBoundingBox == null) return null;

            var tagRotatedBoundingBox = new BoundingBoxXYZ
            {
                Min = ElementConverters.ToXyz(theTag.RotatedBoundingBox.Min),
                Max = ElementConverters.ToXyz(theTag.RotatedBoundingBox.Max)
            };

            // The stored rotated box is in view space. Taking the inverse of the view transform
            // brings its corners into the same frame as the head position.
            var minTransform = transform.Inverse;

            var bmax = minTransform.OfPoint(tagRotatedBoundingBox.Max);

            var bmin = minTransform.OfPoint(tagRotatedBoundingBox.Min);

            var originalTagHeadPosition = GetTagHeadPosition(tag);
            var taggedHost = tag.GetTaggedHostRefs().FirstOrDefault();

            if (originalTagHeadPosition == null || taggedHost == null) return null;

            // Offset from the tag head to the centre of the rotated box, worked out in view
            // coordinates, where the box was stored. For a box from (0,0,0) to (2,1,0) with the
            // head at (0,0,0) under an identity transform, the offset is (1,0.5,0).
            var eleExistingTagLocationInExistingView =
                (bmax + bmin) / 2 - minTransform.OfPoint(originalTagHeadPosition);

            // The offset is turned back into model space with OfVector, not OfPoint, so the
            // transform's translation is not applied twice.
            var eleExistingTagLocation =
                originalTagHeadPosition + transform.OfVector(eleExistingTagLocationInExistingView);

            return new PlacementInfo
            {
                SourceElement = tag,
                Frame = taggedHost,
                Origin = eleExistingTagLocation,
                Placement = transform,
                Scale = GetExtentAlong(bmin, bmax, XYZ.BasisX),
                Rotation = GetExtentAlong(bmin, bmax, XYZ.BasisY)
            };
        }

        public static List<PlacementInfo> BuildTagCopies(
            this List<Element> allTagsAndElements, Table table,
            Dictionary<ElementId, ElementRecord> properBoundingBoxes)
        {
            var eleExistingTagLocations = new List<PlacementInfo>();
            if (!allTagsAndElements.Any()) return eleExistingTagLocations;

            var viewsCorrespondingToElements = allTagsAndElements
                .Select(ele => ele.OwnerViewId)
                .Distinct().ToList();

            // All elements must belong to one owner view. A mix is logged and gives an empty
            // result, because one view transform and plane are applied to all of them.
            if (viewsCorrespondingToElements.Count > 1)
            {
                Logger.Error(StringTable.MultipleViewsText());
                return eleExistingTagLocations;
            }

            var document = allTagsAndElements[0].Document;

            var eleView = document.GetElement(viewsCorrespondingToElements[0]) as View;

            if (!(eleView is ViewPlan) && !(eleView is ViewSection) && !(eleView is ViewDrafting) && !(eleView is View3D))
            {
                Logger.Error(StringTable.UnsupportedViewText());
                return eleExistingTagLocations;
            }

            Plane viewPlane = ElementConverters.ToPlane(table.Left);

            var eleViewTransform = GetViewTransform(eleView) ?? Transform.Identity;

            // Pinned tags are skipped and get no placement.
            var allTags = allTagsAndElements.Where(ele => !ele.Pinned).ToList();

            using (SubTransaction subTrans = new SubTransaction(document))
            {
                subTrans.Start();
                foreach (var tag in allTags)
                {
                    var eleExistingTagLocation = tag.CreateTagCopy(eleView, eleViewTransform, properBoundingBoxes);

                    if (eleExistingTagLocation != null)
                        eleExistingTagLocations.Add(eleExistingTagLocation);
                }

                // Rolling back the sub-transaction discards any model changes made while the
                // copies were measured; only the PlacementInfo objects gathered inside it are
                // kept.
                subTrans.RollBack();
            }

            foreach (var coo in eleExistingTagLocations)
            {
                // Placements without an origin keep their Direction unset.
                if (coo.Origin == null) continue;

                if (coo.SourceElement is IndependentTag independentTag)
                {
                    coo.Direction = PointTransforms.ProjectToPlane(
                        independentTag.GetLeaderAnchorPoint(coo.Origin, eleView), viewPlane);
                }
                else if (coo.SourceElement is SpatialElementTag spatialElementTag)
                {
                    // A spatial element tag's leader end is used directly, without the
                    // linked-element lookup that IndependentTag needs.
                    coo.Direction = PointTransforms.ProjectToPlane(spatialElementTag.LeaderEnd, viewPlane);
                }
            }

            return eleExistingTagLocations;
        }
}
}

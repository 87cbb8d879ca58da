/*
 * Extension helpers for Revit tags and their hosts. They resolve what a tag points at, either
 * locally or through a loaded link instance together with that link's transform, and express hosts
 * as ElementKey2 values. BuildTagCopies collects unpinned tags from one supported view and
 * computes their placements through CreateTagCopy inside a sub-transaction that is rolled back. It
 * then sets each placement's Direction from the leader anchor projected onto the table plane.
 * FilterTagGroups narrows element groups to elements that have tag blocks, and BuildTagGroups
 * turns those groups into cell grids keyed by their FlagOptions source, using CreateTagInfo for
 * each element.
 */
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
using GeometryExtensions = Routing.GeometryExtensions;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {



        /// <summary>
        /// Any spatial element counts, while a wall counts only when its type kind is Curtain.
        /// FilterTagGroups uses this to keep such elements even when their key is not among the
        /// network keys.
        /// </summary>
        public static bool IsSpatialOrCurtainWall(this Element element)
        {
            if (element is SpatialElement) return true;

            return element is Wall wall && wall.WallType.Kind == WallKind.Curtain;
        }

        /// <summary>
        /// Returns null for an orphaned tag. The transform is set only when the element comes from
        /// a loaded linked document, so a null transform tells the caller that the element's
        /// coordinates are already in the host document.
        /// </summary>
        public static Element GetTaggedElement(this IndependentTag tag, out Transform transform)
        {
            transform = null;

            if (tag.IsOrphaned) return null;

            var listOfElementRef = tag.GetTaggedElementIds().ToList();
            // Only the first reference with a positive link instance id and a loaded link is
            // resolved, through the linked document. When none has one, the result falls back to
            // the first local tagged element, and transform stays null.
            foreach (var cur in listOfElementRef)
            {
                if (RevitElementExtensions.GetIntegerId(cur.LinkInstanceId) <= 0) continue;
                if (!(tag.Document.GetElement(cur.LinkInstanceId) is RevitLinkInstance curLink)) continue;
                var curLinkDoc = curLink.GetLinkDocument();
                if (curLinkDoc == null) continue;
                transform = curLink.GetTotalTransform();
                return curLinkDoc.GetElement(cur.LinkedElementId);
            }

            // FirstOrDefault yields null when the tag has no local tagged elements either.
            return tag.GetTaggedLocalElements().FirstOrDefault();
        }



        /// <summary>
        /// A free-end leader's end point is returned directly. Otherwise a curve-based element
        /// gives the point on its location curve closest to the elbow, and any other element gives
        /// the centre of its bounding box, both mapped into host coordinates when the element is
        /// linked. The result is null when no element resolves, the box is missing, or the
        /// projection fails.
        /// </summary>
        public static XYZ GetLeaderAnchorPoint(this IndependentTag tag, XYZ origin, View activeView)
        {
            if (tag.HasLeader && tag.LeaderEndCondition == LeaderEndCondition.Free) return GetLeaderEndPoint(tag);

            XYZ tagLeaderPt = null;
            var element = tag.GetTaggedElement(out var transform);
            if (element != null)
            {
                if (element.Location is LocationCurve locationCurve)
                {
                    //Get the location curve, account for any existing linked transform, and project the origin point onto the curve
                    var curve = locationCurve.Curve;
                    if (transform != null)
                        curve = curve.CreateTransformed(transform);
                    // When the elbow helper returns null, the tag origin is projected instead.
                    var startingPoint = GetLeaderElbowPoint(tag) ?? origin;
                    var intersAndResult = curve.Project(startingPoint);
                    if (intersAndResult != null)
                    {
                        tagLeaderPt = intersAndResult.XYZPoint;
                    }
                }
                else
                {
                    // The box is read in the given view. For a linked element its centre is mapped
                    // through the link transform afterwards. For example, Min (0,0,0) and Max
                    // (4,2,0) give the centre (2,1,0) before mapping.
                    var box = element.get_BoundingBox(activeView);
                    if (box == null) return null;
                    tagLeaderPt = (box.Min + box.Max) * 0.5; //mid point
                    if (transform != null)
                        tagLeaderPt = transform.OfPoint(tagLeaderPt);
                }
            }

            return tagLeaderPt;
        }






        /// <summary>
        /// The call inside binds to the IndependentTag instance method, not to this extension,
        /// because C# prefers instance methods over extension methods with the same signature. The
        /// extension therefore returns a new list of the tag's local ids.
        /// </summary>
        public static List<ElementId> GetTaggedLocalElementIds(this IndependentTag tag)
        {
            List<ElementId> result = new List<ElementId>();
            result = tag.GetTaggedLocalElementIds().ToList();

            return result;
        }

        public static List<Reference> GetTaggedReferenceList(this IndependentTag tag)
        {
            return tag.GetTaggedReferences().ToList();
        }

        /// <summary>
        /// Requires the document's UI view to have an active graphical view. Each model category
        /// with non-type elements in that view is passed to RecordTypeName together with its
        /// elements, and the filled map is returned.
        /// </summary>
        public static Dictionary<BuiltInCategory, string> GetCategoryNames(this Document document)
        {
            var activeView = new UIDocument(document).ActiveGraphicalView;

            var elements = new FilteredElementCollector(document, activeView.Id)
                .WhereElementIsNotElementType()
                .Where(element => element.Category != null && element.Category.CategoryType == CategoryType.Model)
                .GroupBy(element => element.Category.Id)
                .ToArray();

            var categoriesIdNameDictionary = new Dictionary<BuiltInCategory, string>();

            foreach (var multipleElementsGroup in elements)
            {
                var categoryId = multipleElementsGroup.Key;
                var multipleElements = multipleElementsGroup.ToList();

                RecordTypeName(categoriesIdNameDictionary, document, categoryId, multipleElements);
            }

            //Also look for the element category of elements in groups and add that to the list
            var subLinkElements = new FilteredElementCollector(document,
                    activeView.Id)
                .WhereElementIsNotElementType()
                .OfCategory(BuiltInCategory.OST_IOSAttachedDetailGroups)
                .GroupBy(element =>
                    element
                        .Category
                        .Id)
                .ToArray();

            // Detail-group categories are recorded only when not already present, and then under
            // the paired category from CategoryPresets.CategoryPairMap rather than their own.
            // Groups with no pair are ignored.
            foreach (var multipleElementsGroup in subLinkElements)
            {
                var categoryId = multipleElementsGroup.Key;
                // Built-in category ids carry the integer value of their BuiltInCategory member,
                // so this cast recovers the enum.
                var categoryWithEnumConverted =
                    (BuiltInCategory)(int)RevitElementExtensions.GetIntegerId(categoryId);

                if (categoriesIdNameDictionary.ContainsKey(categoryWithEnumConverted))
                {
                    continue;
                }

                if (CategoryPresets.CategoryPairMap.TryGetValue(categoryWithEnumConverted, out var compatibleType))
                {
                    var multipleElements = multipleElementsGroup.ToList();
                    var compatibleCategoryId = new ElementId(compatibleType);
                    RecordTypeName(categoriesIdNameDictionary, document, compatibleCategoryId, multipleElements);
                }
            }

            return categoriesIdNameDictionary;
        }


        /// <summary>
        /// Unlike the IndependentTag overload, the transform starts as Identity, so callers always
        /// receive a usable transform. It is replaced by the link's total transform only for a
        /// linked host. The result is null when there is no host ref or the link document is not
        /// loaded.
        /// </summary>
        public static Element GetTaggedElement(this SpatialElementTag tag, out Transform transform)
        {
            transform = Transform.Identity;

            var elementSearchData = GetTaggedHostRefs((Element)tag).FirstOrDefault();
            if (elementSearchData == null) return null;

            var doc = tag.Document;
            var thisTaggedElement = ElementConverters.ToElementId(elementSearchData.ElementIdValue);

            // A LinkId of -1 marks a host in this document, as set by the space, area and local
            // room branches of GetTaggedHostRefs.
            if (elementSearchData.LinkId == -1)
            {
                return doc.GetElement(thisTaggedElement);
            }

            var thisLink = doc.GetElement(ElementConverters.ToElementId(elementSearchData.LinkId)) as RevitLinkInstance;
            var linkDoc = thisLink?.GetLinkDocument();
            if (linkDoc == null) return null;

            transform = thisLink.GetTotalTransform();
            return linkDoc.GetElement(thisTaggedElement);
        }

        /// <summary>
        /// Independent tags delegate to their own overload. Orphaned tags give an empty list, and
        /// space and area tags give one local key. Room tags give one key that is either local or
        /// linked. Any other element gives null rather than an empty list, so callers must tell the
        /// two apart.
        /// </summary>
        public static List<ElementKey2> GetTaggedHostRefs(this Element element)
        {
            if (element is IndependentTag independentTag)
            {
                return GetTaggedHostRefs(independentTag);
            }

            if (IsOrphanedTag(element))
            {
                return new List<ElementKey2>();
            }

            if (element is SpaceTag spaceTag)
            {
                var space = spaceTag.Space;
                return new List<ElementKey2>
                {
                    new ElementKey2 { ElementIdValue = RevitElementExtensions.GetIntegerId(space.Id), LinkId = -1 }
                };
            }

            if (element is AreaTag areaTag)
            {
                var area = areaTag.Area;
                return new List<ElementKey2>
                {
                    new ElementKey2 { ElementIdValue = RevitElementExtensions.GetIntegerId(area.Id), LinkId = -1 }
                };
            }

            if (element is RoomTag roomTag)
            {
                ElementKey2 key;
                var linkInstanceId = roomTag.TaggedRoomId.LinkInstanceId;
                // A null or -1 link instance id marks a room tag whose room is in this document.
                // Otherwise the key pairs the room's id inside the linked document with the link
                // instance id.
                if (linkInstanceId == null || RevitElementExtensions.GetIntegerId(linkInstanceId) == -1)
                {
                    key = new ElementKey2
                    {
                        ElementIdValue = RevitElementExtensions.GetIntegerId(roomTag.TaggedLocalRoomId),
                        LinkId = -1
                    };
                }
                else
                {
                    key = new ElementKey2
                    {
                        ElementIdValue = RevitElementExtensions.GetIntegerId(roomTag.TaggedRoomId.LinkedElementId),
                        LinkId = RevitElementExtensions.GetIntegerId(roomTag.TaggedRoomId.LinkInstanceId)
                    };
                }

                return new List<ElementKey2> { key };
            }

            return null;
        }

        public static List<ElementKey2> GetTaggedHostRefs(this IndependentTag tag)
        {
            // An orphaned tag yields an empty list, never null.
            if (tag.IsOrphaned) return new List<ElementKey2>();

            return tag.GetTaggedElementIds().Select(id => id.ToHostRef()).ToList();
        }

        /// <summary>
        /// LinkId always comes from the link instance id. The element id is the linked id when it
        /// is set and valid, and the host element id otherwise. For example, a reference with an
        /// invalid LinkedElementId and HostElementId 123 yields ElementIdValue 123.
        /// </summary>
        public static ElementKey2 ToHostRef(this LinkElementId linkElementId)
        {
            var schema = new ElementKey2
            {
                LinkId = RevitElementExtensions.GetIntegerId(linkElementId.LinkInstanceId)
            };

            if (linkElementId.LinkedElementId == null || linkElementId.LinkedElementId == ElementId.InvalidElementId)
            {
                schema.ElementIdValue = RevitElementExtensions.GetIntegerId(linkElementId.HostElementId);
            }
            else
            {
                schema.ElementIdValue = RevitElementExtensions.GetIntegerId(linkElementId.LinkedElementId);
            }

            return schema;
        }
        /// <summary>
        /// The loop returns on its first pass, so only the first reference is read, and its
        /// LinkedElementId is taken as is, without ToHostRef's fallback to the host id. The
        /// fallback after the loop runs only when there are no references, and it then yields null.
        /// </summary>
        public static ElementKey2 GetFirstTaggedHostId(this IndependentTag tag)
        {
            if (tag.IsOrphaned) return null;

            var listOfElementRef = tag.GetTaggedElementIds().ToList();
            foreach (var elementRef in listOfElementRef)
            {
                return new ElementKey2
                {
                    ElementIdValue = RevitElementExtensions.GetIntegerId(elementRef.LinkedElementId),
                    LinkId = RevitElementExtensions.GetIntegerId(elementRef.LinkInstanceId)
                };
            }

            return tag.GetTaggedHostRefs().FirstOrDefault();
        }
        /// <summary>
        /// Returns null when the tag has no record in properBoundingBoxes, the record has no
        /// rotated box, or the head position or first host ref is missing. Scale and Rotation are
        /// derived from the view-local box corners along the X and Y axes.
        /// </summary>
        public static PlacementInfo CreateTagCopy(
            this Element tag, View view, Transform transform,
            Dictionary<ElementId, ElementRecord> properBoundingBoxes)
        {
            if (!properBoundingBoxes.TryGetValue(tag.Id, out var theTag)) return null;

            if (theTag.RotatedBoundingBox == null) return null;

            var tagRotatedBoundingBox = new BoundingBoxXYZ
            {
                Min = ElementConverters.ToXyz(theTag.RotatedBoundingBox.Min),
                Max = ElementConverters.ToXyz(theTag.RotatedBoundingBox.Max)
            };

            // The inverse transform brings the box corners and the tag head into the view's local
            // frame, so the offset between them is measured in that frame.
            var minTransform = transform.Inverse;

            var bmax = minTransform.OfPoint(tagRotatedBoundingBox.Max);

            var bmin = minTransform.OfPoint(tagRotatedBoundingBox.Min);

            var originalTagHeadPosition = GetTagHeadPosition(tag);
            var taggedHost = tag.GetTaggedHostRefs().FirstOrDefault();

            if (originalTagHeadPosition == null || taggedHost == null) return null;

            // The offset from head to box centre is mapped back with OfVector and added to the
            // head position. With an identity transform, a head at (1,1,0) and a box centre at
            // (3,2,0) give an offset of (2,1,0) and an Origin of (3,2,0).
            var eleExistingTagLocationInExistingView =
                (bmax + bmin) / 2 - minTransform.OfPoint(originalTagHeadPosition);

            var eleExistingTagLocation =
                originalTagHeadPosition + transform.OfVector(eleExistingTagLocationInExistingView);

            return new PlacementInfo
            {
                SourceElement = tag,
                Frame = taggedHost,
                Origin = eleExistingTagLocation,
                Placement = transform,
                Scale = DistanceAlong(bmin, bmax, XYZ.BasisX),
                Rotation = DistanceAlong(bmin, bmax, XYZ.BasisY)
            };
        }
        /// <summary>
        /// Returns an empty list for empty input, for tags spread over more than one owner view, or
        /// for a view that is not a plan, section, drafting or 3D view. The first two failures from
        /// a view check are also logged.
        /// </summary>
        public static List<PlacementInfo> BuildTagCopies(
            this List<Element> allTagsAndElements, Table table,
            Dictionary<ElementId, ElementRecord> properBoundingBoxes)
        {
            var eleExistingTagLocations = new List<PlacementInfo>();
            if (!allTagsAndElements.Any()) return eleExistingTagLocations;

            var viewsCorrespondingToElements = allTagsAndElements
                .Select(ele => ele.OwnerViewId)
                .Distinct().ToList();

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

            // The table's Left value defines the plane onto which every Direction is projected.
            Plane viewPlane = ElementConverters.ToPlane(table.Left);

            var eleViewTransform = GetViewTransform(eleView) ?? Transform.Identity;

            // Pinned elements are left out entirely, so they never receive a placement.
            var allTags = allTagsAndElements.Where(ele => !ele.Pinned).ToList();

            // SubTransaction can only start inside an open Transaction. The rollback discards any
            // document changes made while placements are computed, while the PlacementInfo objects
            // already built are kept.
            using (SubTransaction subTrans = new SubTransaction(document))
            {
                subTrans.Start();
                foreach (var tag in allTags)
                {
                    var eleExistingTagLocation = tag.CreateTagCopy(eleView, eleViewTransform, properBoundingBoxes);

                    if (eleExistingTagLocation != null)
                        eleExistingTagLocations.Add(eleExistingTagLocation);
                }

                subTrans.RollBack();
            }

            // Directions are filled after the rollback. Independent tags use their leader anchor
            // point, and spatial element tags use LeaderEnd. Any other source keeps its Direction
            // unset, and entries without an Origin are skipped.
            foreach (var coo in eleExistingTagLocations)
            {
                if (coo.Origin == null) continue;

                if (coo.SourceElement is IndependentTag independentTag)
                {
                    coo.Direction = PointTransforms.ProjectOntoPlane(
                        independentTag.GetLeaderAnchorPoint(coo.Origin, eleView), viewPlane);
                }
                else if (coo.SourceElement is SpatialElementTag spatialElementTag)
                {
                    coo.Direction = PointTransforms.ProjectOntoPlane(spatialElementTag.LeaderEnd, viewPlane);
                }
            }

            return eleExistingTagLocations;
        }
        public static List<CellGrid> BuildTagGroups(this List<ElementGroup> groups, IExportSettings settings)
        {
            // Elements and Blocks are parallel lists matched by index. Only elements whose block
            // has items are mapped. Because the map is keyed by Element, an element listed in
            // several groups keeps the block from the last group.
            var elementsWithTagGroups = new Dictionary<Element, Block2>();

            foreach (var group in groups)
            {
                for (var index = 0; index < group.Elements.Count; index++)
                {
                    var tagGroup = group.Blocks[index];
                    if (!tagGroup.Items.Any()) continue;

                    var element = group.Elements[index];
                    elementsWithTagGroups[element] = tagGroup;
                }
            }

            // Each group contributes one row of cells, and rows are collected under the group's
            // FlagOptions source key. A group whose key is not a FlagOptions is dropped even after
            // its cells are built.
            var cellsMap = new Dictionary<FlagOptions, List<List<Cell>>>();

            foreach (var group in groups)
            {
                var cells = new List<Cell>();

                foreach (var element in group.Elements)
                {
                    if (!elementsWithTagGroups.TryGetValue(element, out var tagGroup)) continue;

                    var cell = element.CreateTagInfo(settings, tagGroup);
                    ViewTagExtensions.AssignKey(cell, element.ToIdPair(settings));
                    cells.Add(cell);
                }

                var key = GetSourceKey(group.Settings) as FlagOptions;
                if (key == null) continue;

                if (cellsMap.TryGetValue(key, out var rows))
                    rows.Add(cells);
                else
                    cellsMap[key] = new List<List<Cell>> { cells };
            }

            return cellsMap.Select(pair => new CellGrid(pair.Key, pair.Value)).ToList();
        }
        /// <summary>
        /// Copies each group's Settings and keeps only the elements that are not in
        /// tagsWithWrongDirection, are spatial, curtain walls or on a network, and have a non-empty
        /// block. Elements and blocks are added together so they stay aligned by index. Groups left
        /// empty are dropped.
        /// </summary>
        public static List<ElementGroup> FilterTagGroups(this List<ElementGroup> groups, IExportSettings settings,
            List<ElementKey2> tagsWithWrongDirection, List<Network2> networks)
        {
            var networkKeys = networks.Select(network => network.ToIdPair()).ToArray();
            var filteredGroups = new List<ElementGroup>();

            foreach (var group in groups)
            {
                var importantCombo = new ElementGroup { Settings = group.Settings };
                for (var i = 0; i < group.Elements.Count; i++)
                {
                    var element = group.Elements[i];
                    var key = element.ToIdPair(settings);
                    if (tagsWithWrongDirection.Contains(key)) continue;
                    if (!element.IsSpatialOrCurtainWall() && !networkKeys.Contains(key)) continue;

                    var eleTagGroup = group.Blocks[i];
                    if (!eleTagGroup.Items.Any()) continue;

                    importantCombo.Elements.Add(element);
                    importantCombo.Blocks.Add(eleTagGroup);
                }

                if (importantCombo.Elements.Any()) filteredGroups.Add(importantCombo);
            }

            return filteredGroups;
        }
        /// <summary>
        /// The bounding box comes from the profile view. Only family instances get an anchor,
        /// Extent and Origin7, and every other element yields a visible cell with no anchor.
        /// </summary>
        public static Cell CreateTagInfo(this Element element, IExportSettings settings, Block2 tagGroup)
        {
            var boundingBox = element.get_BoundingBox(settings.Profile.View);
            var viewPlane = ElementConverters.ToPlane(settings.Profile.Left);

            XYZ locationPoint = null;
            var familyInstance = element as FamilyInstance;
            if (familyInstance != null)
                locationPoint = PointTransforms.ProjectOntoPlane(
                    ComputeBoundaryPoint(familyInstance, boundingBox, settings), viewPlane);

            // For a family instance from a linked document, the anchor is mapped by the transform
            // registered under that document's path name. Without a registered transform, the
            // anchor stays in the link's coordinates.
            if (locationPoint != null && familyInstance != null && familyInstance.Document.IsLinked)
            {
                if (settings.TransformsByName.TryGetValue(familyInstance.Document.PathName, out var transform))
                {
                    locationPoint = transform.OfPoint(locationPoint);
                }
            }

            // A family instance is visible only when its hand orientation is parallel to the
            // profile Header within a tolerance of 1e-06.
            var validForSceneView = true;
            if (familyInstance != null)
                validForSceneView = GeometryExtensions.IsParallel(
                    ElementConverters.ToVectorData(familyInstance.HandOrientation), settings.Profile.Header, 1e-06);

            var cell = new Cell
            {
                Label = ElementConverters.ToBoundsData(boundingBox),
                Block = tagGroup,
                Visible = validForSceneView,
                Anchor = locationPoint != null ? ElementConverters.XyzToPointData(locationPoint) : null
            };

            if (familyInstance != null)
            {
                // Extent is left null when there is no side direction, and otherwise holds the
                // normalised side direction. Origin7 holds the normalised facing direction
                // projected with the cell and the view plane.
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

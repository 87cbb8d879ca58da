/*
 * Answers questions about Revit elements for the exporter: what kind of space an element is,
 * whether it masks, whether it is nested or connected, which level and link it belongs to, and
 * which members it contains. It also gathers tags, text notes and tag bounds in a view. Some
 * helpers build on others: GetLevelId backs IsOnViewLevel, and GetMemberIds plus GetLinkInstanceId
 * together give GetMemberRecords. State is shared through ElementCache.ConnectionStates, a static
 * discipline category list built on first use, and the DocumentContext's link instances, view data
 * and tag lists. CollectTagRecords works from context.Tags, which holds the same kinds of lists
 * BuildTagBundle gathers.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using System;
using System.Collections.Generic;
using System.Linq;
using Annotations2;
using Model;
using RevitElementFactory;
using RevitElementFilters;
using ShapeModels;
using x49477a8d420d3da1;
using x9195353df3a9f211;

namespace Exporter
{
    public static partial class ElementExtensions

    {
        /// <summary>
        /// Maps the element's runtime type to a SpaceKind. Any element that is not a Room, Space or
        /// Area gives SpaceKind.Other.
        /// </summary>
        public static SpaceKind GetRoomSpaceKind(this Element ele)
        {
            if (ele is Autodesk.Revit.DB.Architecture.Room)
            {
                return SpaceKind.Room;
            }
            else if (ele is Autodesk.Revit.DB.Mechanical.Space)
            {
                return SpaceKind.Space;
            }
            else if (ele is Autodesk.Revit.DB.Area)
            {
                return SpaceKind.Area;
            }

            else
            {
                return SpaceKind.Other;
            }

        }


        /// <summary>
        /// Only elements in the stair categories can count as masking. Any such element that is not
        /// a FilledRegion counts as masking outright.
        /// </summary>
        public static bool IsMaskingElement(this Element ele)
        {
            var bic = (Autodesk.Revit.DB.BuiltInCategory)ele.Category.Id.IntegerValue;
            if (CategoryLists.StairCategories.Contains(bic))
            {
                // A filled region masks if the instance says so. If not, its FilledRegionType
                // decides. When the type cannot be resolved, the instance value (false) stands.
                if (ele is Autodesk.Revit.DB.FilledRegion r)
                {
                    var isMasking = r.IsMasking;
                    if (!isMasking)
                    {
                        var type=ele.Document.GetElement(ele.GetTypeId()) as FilledRegionType;
                        if(type!=null) isMasking = type.IsMasking;
                    }
                    return isMasking;
                }
                else return true;

            }
            return false;
        }

        /// <summary>
        /// Returns the instance's own id first, followed by every FamilyInstance below it, depth
        /// first. Sub-components that do not resolve to a FamilyInstance are skipped along with
        /// their subtrees. Example: A holds leaf B and C, and C holds D; the result is [A, B, C,
        /// D].
        /// </summary>
        public static List<ElementId> GetNestedComponentIds(this FamilyInstance f)
        {
            var children = new List<ElementId>() { f.Id };
            foreach (ElementId id in f.GetSubComponentIds())
            {
                FamilyInstance child = f.Document.GetElement(id) as FamilyInstance;
                if (child == null)
                {
                    continue;
                }
                // The recursive call adds the child's own id first, so a child with sub-components
                // is not added twice.
                if (child.GetSubComponentIds().Count != 0)
                {
                    children.AddRange(GetNestedComponentIds(child));
                }
                else
                {
                    children.Add(id);
                }
            }
            return children;
        }

        /// <summary>
        /// Results are memoised in cache.ConnectionStates under the element key, so later calls for
        /// the same element skip the connector walk. Elements that are not family instances are
        /// cached as NotConnected.
        /// </summary>
        public static ConnectionState GetMepConnectionState(this Element ele, ElementCache cache)
        {
            ConnectionState state;
            if (cache.ConnectionStates.TryGetValue(ele.GetElementKey(cache), out state))
            {
                return state;
            }
            state = ConnectionState.NotConnected;
            if (ele is FamilyInstance fi)
            {
                var connectors = fi.MEPModel.ConnectorManager?.Connectors;
                if (connectors != null)
                {
                    // The element is Connected as soon as any connector references an MEPCurve
                    // owner. The break leaves only the inner loop, and because the state is never
                    // reset, later connectors cannot undo the result.
                    foreach (Connector connector in connectors)
                    {
                        foreach (Connector other in connector.AllRefs)
                        {
                            if (other.Owner is MEPCurve)
                            {
                                state = ConnectionState.Connected;
                                break;
                            }
                        }
                    }
                }
            }
            cache.ConnectionStates[ele.GetElementKey(cache)] = state;
            return state;
        }

        /// <summary>
        /// Gives -1 for a host document, for a linked document whose PathName is not in
        /// context.LinkInstances, and for a stale link instance. Otherwise it gives the link
        /// instance's integer id.
        /// </summary>
        public static int GetLinkInstanceId(this Document doc, DocumentContext context)
        {
            if (!doc.IsLinked) return -1;
            RevitLinkInstance rinst = null;
            if (!context.LinkInstances.TryGetValue(doc.PathName, out rinst)) return -1;
            if (rinst == null || !rinst.IsValidObject) return -1;
            return rinst.Id.IntegerValue;
        }

        /// <summary>
        /// Every Pipe counts as round. A Duct is round only when its DuctType has a round connector
        /// profile. All other elements give false.
        /// </summary>
        public static bool IsRoundDuctOrPipe(this Element ele)
        {
            if (ele is Pipe)
            {
                return true;
            }
            if (ele is Duct duct)
            {
                return duct.DuctType.Shape == ConnectorProfileType.Round;
            }
            return false;
        }

        /// <summary>
        /// For floors the graph counts are ignored, and the result is true only when the floor has
        /// no dependent Sketch element. For other elements the largest of the four collection
        /// counts is compared with 500: 501 segments gives true, 500 gives false.
        /// </summary>
        public static bool HasExcessiveSketchData(this Element ele, GraphItem item)
        {
            if (ele is Floor floor)
            {
                var sketchId = floor.GetDependentElements(new ElementClassFilter(typeof(Sketch))).FirstOrDefault();
                return sketchId == null;
            }
            int limit = 500;
            double[] counts = new double[] { item.Segments.Count, item.Nodes.Count, item.Anchors.Count, item.NodeLinks.Count };
            return counts.Max() > limit;
        }

        public static bool IsInPlaceFamilyInstance(this Element ele)
        {
            // Elements that are not family instances cannot be in-place family instances.
            var fi = ele as FamilyInstance;
            if (fi == null)
            {
                return false;
            }
            var symbol = ele.Document.GetElement(fi.GetTypeId()) as FamilySymbol;
            // Throws if the type is not a FamilySymbol, because symbol is used without a null
            // check.
            return symbol.Family.IsInPlace;
        }
        /// <summary>
        /// An element is nested when it is a family instance with a SuperComponent.
        /// </summary>
        public static bool IsNestedComponent(this Element ele)
        {
            var fi = ele as FamilyInstance;
            return fi != null && fi.SuperComponent != null;
        }

        /// <summary>
        /// A view without a generating level accepts every element, and so does an element for
        /// which GetLevelId finds no level. Otherwise the two level ids must be equal.
        /// </summary>
        public static bool IsOnViewLevel(this Element ele, View view)
        {
            var viewLevelId = view.GenLevel?.Id;
            if (viewLevelId == null || viewLevelId == ElementId.InvalidElementId) return true;
            var levelId = ele.GetLevelId();
            if (levelId == null) return true;
            return levelId == viewLevelId;
        }


        /// <summary>
        /// Only spatial element tags and independent tags report orphaned state. Every other
        /// element gives false.
        /// </summary>
        public static bool IsOrphanedTag(this Element ele)
        {
            if (ele is SpatialElementTag tag) return tag.IsOrphaned;
            else if (ele is IndependentTag tag2) return tag2.IsOrphaned;
            else return false;
        }

        /// <summary>
        /// Unlike IsMaskingElement, this reads only the FilledRegionType's IsMasking flag. A filled
        /// region whose type cannot be resolved gives false.
        /// </summary>
        public static bool IsUnmaskedFilledRegion(this Element ele)
        {
            if (ele is FilledRegion fr)
            {
                var type = ele.Document.GetElement(ele.GetTypeId()) as FilledRegionType;
                if (type != null) return !type.IsMasking;
            }
            return false;
        }

        /// <summary>
        /// Coordination views, elements without a category and non-model categories all give false.
        /// Architectural views accept area categories and walls whose WALL_KEY_REF_PARAM is 1.
        /// Structural, mechanical and electrical views accept the shared discipline category list.
        /// Any other discipline gives false.
        /// </summary>
        public static bool IsVisibleInDiscipline(this Element ele, ViewSolidData check)
        {
            if (ele.Category == null||check.OwnerView.Discipline==ViewDiscipline.Coordination) return false;
            if (ele.Category.CategoryType != CategoryType.Model) return false;
            var discipline = check.OwnerView.Discipline;
            var bic = (Autodesk.Revit.DB.BuiltInCategory)ele.Category.Id.IntegerValue;

            if (discipline == ViewDiscipline.Architectural)
            {
                if (CategoryLists.AreaCategories.Contains(bic)) return true;
                if (ele is Wall wall)
                {
                    var p = ele.get_Parameter(BuiltInParameter.WALL_KEY_REF_PARAM);
                    // For a wall this decides the result, so a wall never falls through to the
                    // final return.
                    return p != null && p.AsInteger() == 1;
                }
            }
            else if (discipline == ViewDiscipline.Structural || discipline == ViewDiscipline.Mechanical || discipline == ViewDiscipline.Electrical)
            {
                // The list is built once, on first use, and stored in a static field. Later calls
                // from any view reuse it, so changes to BuildDisciplineCategories take effect only
                // when the field is empty.
                if( ElementExtensions.categories==null) ElementExtensions.categories= ElementExtensions.BuildDisciplineCategories();
                return ElementExtensions.categories.Contains(bic);
            }
             

            return false;
        }
        /// <summary>
        /// Combines the door, window and floor hide categories, then removes only those categories
        /// that appear in all three of the vertical, wall and ceiling hide lists, and drops
        /// duplicates. A category in just one or two of those three lists stays.
        /// </summary>
        public static List<BuiltInCategory> BuildDisciplineCategories() {
            var list = new List<BuiltInCategory>();
            list.AddRange(CategoryHelper.GetCategories(DisciplineCategoryIds.DoorHide));
              list.AddRange(CategoryHelper.GetCategories(DisciplineCategoryIds.WindowHide)); 

             list.AddRange(CategoryHelper.GetCategories(DisciplineCategoryIds.FloorHide));
           
           var list2 = CategoryHelper.GetCategories(DisciplineCategoryIds.VerticalHide);
            var wallViews = CategoryHelper.GetCategories(DisciplineCategoryIds.WallsHide);
            var ceilingCategories=CategoryHelper.GetCategories(DisciplineCategoryIds.CeilIngHide);
            var hides = list2.Intersect(wallViews).Intersect(ceilingCategories).ToHashSet();
            list = list.Except(hides).ToList();
            
            return list.ToList().Distinct().ToList();
        }
        /// <summary>
        /// Tries sources in a fixed order: the element's LevelId, then an MEPCurve's
        /// ReferenceLevel, then each listed built-in parameter in turn. The first valid id wins,
        /// and null means no level was found. Callers such as IsOnViewLevel treat null as matching
        /// any level.
        /// </summary>
        public static ElementId GetLevelId(this Element ele)
        {
            var id = ele.LevelId;
            if (id.IsValidElementId()) return id;
            if (ele is MEPCurve curve)
            {
                id = curve.ReferenceLevel?.Id;
                if(id.IsValidElementId()) return id;
            }
            var levelParameters = new List<Autodesk.Revit.DB.BuiltInParameter>() { BuiltInParameter.WALL_BASE_CONSTRAINT, BuiltInParameter.INSTANCE_SCHEDULE_ONLY_LEVEL_PARAM, BuiltInParameter.DOOR_LEVEL, BuiltInParameter.FAMILY_LEVEL_PARAM, Autodesk.Revit.DB.BuiltInParameter.GROUP_LEVEL, BuiltInParameter.GROUP_LEVEL, BuiltInParameter.INSTANCE_SCHEDULE_ONLY_LEVEL_PARAM, BuiltInParameter.ROOM_LEVEL_ID, BuiltInParameter.ROOM_UPPER_LEVEL, BuiltInParameter.INVENTORY_HOST_LEVEL, BuiltInParameter.FLOOR_PARAM_IS_STRUCTURAL, BuiltInParameter.FLOOR_PARAM_IS_STRUCTURAL, BuiltInParameter.CEILING_PARAM_IS_STRUCTURAL, BuiltInParameter.ROOF_LEVEL_PARAM, BuiltInParameter.ROOF_LEVEL_OFFSET_PARAM, BuiltInParameter.RBS_START_LEVEL_PARAM };

            foreach (var bip in levelParameters)
            {
                var para = ele.get_Parameter(bip);
                // Parameters whose storage is not ElementId are skipped, so only id-valued
                // parameters can supply a level.
                if (para!=null&&para.StorageType == StorageType.ElementId)
                {
                    id = para.AsElementId();
                   
                    if (id.IsValidElementId()) return id;
                }
            }
              
                return null;
           
            

        }
        /// <summary>
        /// Treats both null and InvalidElementId as invalid, so callers can pass possibly null ids
        /// such as ReferenceLevel?.Id.
        /// </summary>
        public static bool IsValidElementId(this ElementId ele)
        {
            return ele != null && ele != ElementId.InvalidElementId;
        }

        /// <summary>
        /// Assemblies and groups return their members, and family instances return their
        /// sub-components. Curtain walls return their dependent mullions and panels. Everything
        /// else, including ordinary walls, gets an empty list rather than null.
        /// </summary>
        public static List<ElementId> GetMemberIds(this Element ele)
        {
            if (ele is AssemblyInstance assembly)
            {
                return assembly.GetMemberIds().ToList();
            }
            else if (ele is Group group)
            {
               return  group.GetMemberIds().ToList();
            }
            else if (ele is FamilyInstance fi)
            {
                return fi.GetSubComponentIds().ToList();
            }

            else if (ele is Wall wall)
            {
                 
                
                if (wall.WallType.Kind == WallKind.Curtain)
                {
                    var ids = wall.GetDependentElements(new LogicalOrFilter(new ElementCategoryFilter(BuiltInCategory.OST_CurtainWallMullions), new ElementCategoryFilter(BuiltInCategory.OST_CurtainWallPanels)));
                    return ids.ToList();
                }

            }
            return new List<ElementId>();
        }
        /// <summary>
        /// Pairs each member id with the link index of the element's own document (-1 for the
        /// host), so members of linked elements stay distinguishable from host elements.
        /// </summary>
        public static List<ElementKey> GetMemberRecords(this Element ele, DocumentContext context)
        {
            var ids = ele.GetMemberIds();
            var linkindex = ele.Document.GetLinkInstanceId(context);
            return ids.Select(p => new ElementKey(p,linkindex)).ToList();
        }



        /// <summary>
        /// For MEP curves the direction comes from the element location resolved through the
        /// context. For family instances it comes from HandOrientation. Other elements give null.
        /// </summary>
        public static DirectionVector GetHandOrientation(this Element ele, DocumentContext context)
        {
            if (ele is MEPCurve mepceurve)
            {
                
                return ElementCreationExtensions.ToDirectionVector(mepceurve.GetElementLocation(context));
            }
            else if (ele is FamilyInstance fi)
            {
                return ElementCreationExtensions.ToDirectionVector(fi.HandOrientation);
            }
            return null;
        }
        /// <summary>
        /// A non-empty explicit id list takes priority. Otherwise the ids come from
        /// context.ViewData.IndexMap under the link instance id, or -1 for a host document. Null is
        /// returned when neither source has any ids, so only non-empty lists ever reach the
        /// collector.
        /// </summary>
        public static FilteredElementCollector CreateCollector(this Document doc, List<ElementId> ids, DocumentContext context)
        {
            if (ids != null && ids.Any()) return new FilteredElementCollector(doc, ids);
            else
            {
                var linkid = -1;
                if (doc.IsLinked)
                {
                    RevitLinkInstance rinst = null;
                    if (context.LinkInstances.TryGetValue(doc.PathName, out rinst))
                    {
                        linkid = rinst.Id.IntegerValue;
                    }
                }
                if (context.ViewData.IndexMap.TryGetValue(linkid, out List<int> idss))
                {
                   var ids2 = idss.Select(p => new ElementId(p)).ToList();
                    if (ids2.Any()) return new FilteredElementCollector(doc, ids2);
                }

            }

            return null;
        }

        /// <summary>
        /// Collects the room tags, space tags, text notes and independent tags owned by the
        /// context's view. Filter records are mapped, screened and reduced to integer ids through
        /// DelegateCache.
        /// </summary>
        public static TagCollections BuildTagBundle(this ExportRequest request, DocumentContext context)
        {
            var viewId = context.ViewData.OwnerView.Id;
            var doc = context.Document;
            var roomTags = new FilteredElementCollector(doc, viewId).OfCategory(BuiltInCategory.OST_RoomTags).Cast<RoomTag>().ToList();
            var spaceTags = new FilteredElementCollector(doc, viewId).OfCategory(BuiltInCategory.OST_MEPSpaceTags).Cast<SpaceTag>().ToList();
            var textNotes = new FilteredElementCollector(doc, viewId).OfClass(typeof(TextNote)).Cast<TextNote>().ToList();
            var independentTags = new FilteredElementCollector(doc, viewId).OfClass(typeof(IndependentTag)).Cast<IndependentTag>().ToList();
            var recordIds = request.Filters
                .Select(DelegateCache.Instance.ToIdRecord)
                .Where(DelegateCache.Instance.IsIncluded)
                .Select(DelegateCache.Instance.GetRecordId)
                .ToArray();
            ElementId[] typeIds = null;
            if (request.UseTypeFilter) typeIds = request.CollectParameterIds();
            var taggedIds = new List<ElementId>();
            var bounds = new List<TagBounds>();
            foreach (var tag in independentTags)
            {
                var localIds = tag.GetLocalTaggedIds();
                // Without type filtering, every tagged element is kept. With it, only elements
                // tagged by a tag whose type is among the collected parameter ids are kept.
                if (!request.UseTypeFilter) taggedIds.AddRange(localIds);
                else if (typeIds.Contains(tag.GetTypeId())) taggedIds.AddRange(localIds);
                var typeId = tag.GetTypeId().IntegerValue;
                // A bounds record is added whenever the tag's type id appears in the filter record
                // ids, whether or not type filtering applies.
                if (recordIds.Contains(typeId))
                {
                    bounds.Add(new TagBounds()
                    {
                        TagId = tag.Id,
                        TaggedKeys = localIds.Select(DelegateCache.Instance.ToElementKey).ToHashSet()
                    });
                }
            }
            return new TagCollections()
            {
                ElementIds = taggedIds,
                RoomTags = roomTags,
                SpaceTags = spaceTags,
                TextNotes = textNotes,
                IndependentTags = independentTags,
                Annotations = bounds
            };
        }

        /// <summary>
        /// Builds one bounds map over all independent, room and space tag ids, then appends
        /// independent tag records, spatial tag records and, when enabled, text note records, in
        /// that order.
        /// </summary>
        public static List<TagBounds> CollectTagRecords(this DocumentContext context, Dictionary<ElementKey, TagRecordCache> cache)
        {
            var tags = context.Tags;
            var tagIds = tags.IndependentTags.Select(DelegateCache.Instance.GetTagId)
                .Concat(tags.RoomTags.Select(DelegateCache.Instance.GetRoomTagId))
                .Concat(tags.SpaceTags.Select(DelegateCache.Instance.GetSpaceTagId))
                .ToList();
            var boundsById = BuildTagBoundsMap(tagIds, context, null, null, null);
            var doc = context.Document;
            var records = new List<TagBounds>();
            records.AddRange(CollectIndependentTagRecords(doc, tags, boundsById, context, cache));
            records.AddRange(CollectSpatialTagRecords(doc, tags, boundsById, context, cache));
            // Resolves the text-note category through the document and turns its id back into a
            // BuiltInCategory, so it can be checked against the enabled categories.
            var textCategory = (BuiltInCategory)Category.GetCategory(doc, BuiltInCategory.OST_TextNotes).Id.IntegerValue;
            if (context.EnabledCategories.Contains(textCategory))
            {
                records.AddRange(CollectTextNoteRecords(doc, tags, context.ViewData));
            }
            return records;
        }
    }
}

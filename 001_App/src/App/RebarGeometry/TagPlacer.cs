/*
 * Creates Revit annotation tags (independent tags, room tags and space tags) for the elements
 * behind diagram nodes, then arranges their heads and leaders. CreateTags drives the flow. It maps
 * each node to its settings, and MapPlacedElements creates the tags in one transaction while
 * deleting any that have no bounding box in the view. Next it computes rotation offsets, exports
 * tag geometry, moves tags toward their leaders and attaches leader routing. A second transaction
 * then sets leader end conditions and places the leader tags. Tag type ids come from settings
 * entries selected by a SharedKindP kind, and -1 marks a missing id throughout.
 */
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
    /// Extension and helper methods only; the one shared state is the read-only boundary options
    /// used for room and space boundary searches.
    /// </summary>
    public static class TagPlacer
    {
        /// <summary>
        /// Boundary segments are taken at the finish face, so fallback tag points found by
        /// CreateRoomTag and CreateSpaceTag lie on finish boundaries. A single static instance
        /// serves every call.
        /// </summary>
        private static readonly SpatialElementBoundaryOptions BoundaryOptions = new SpatialElementBoundaryOptions() { SpatialElementBoundaryLocation = SpatialElementBoundaryLocation.Finish };

        /// <summary>
        /// Two-step lookup from tag id to node to settings; returns null when either dictionary
        /// lacks the key, so callers must handle a tag with no settings.
        /// </summary>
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
        /// Builds the reference for the element, turns it into a link reference when the element
        /// comes from a linked document, and creates a horizontal tag without a leader whose head
        /// is at headPosition. Returns null when the tag type is not a FamilySymbol, when the link
        /// is not registered, or when no reference could be made.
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
            // A linked element is matched to its link instance by the full path of its document,
            // so LinksByName must be keyed by that path; an unregistered link gives no tag at all.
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

        /// <summary>
        /// Returns a plain element reference to the rebar; the head position and context parameters
        /// do not affect the result.
        /// </summary>
        public static Reference CreateRebarReference(this Rebar rebar, XYZ headPosition, IExportSettings context)
        {
            return new Reference(rebar);
        }

        /// <summary>
        /// Assembles a request object from the parameter sets, the registry, the segments, the
        /// model groups and the export profile; no validation or transformation is done here.
        /// </summary>
        public static Document2 BuildTagRequest(Document document, IExportSettings context, ParameterSets parameterSets, ModelRegistry registry, List<Segment2> segments, ModelGroups groups)
        {
            Document2 request = new Document2() { CellLists = parameterSets.Rules, Grids = parameterSets.Exclusions, Overlays = parameterSets.Inclusions, Paths = registry.Profiles, PathGroups = registry.Summaries, Segments = segments, Rules = groups.Markers, Frames = groups.Sections, Stripes = groups.Frames, Root = context.Profile };
            return request;
        }

        /// <summary>
        /// Finds the room tag type for the given kind among the option sections whose category id
        /// matches, then delegates to CreateRoomTag in the host view.
        /// </summary>
        public static RoomTag PlaceRoomTag(Room room, IExportSettings context, SharedKindP kind, ExportOptions options)
        {
            Document document = context.Document;
            RevitLinkInstance linkInstance = null;
            // For a room in a linked document the link instance must be present in LinksByName,
            // because the dictionary indexer has no fallback here.
            if (room.Document.IsLinked)
            {
                linkInstance = context.LinksByName[room.Document.PathName];
            }
            int roomTagCategoryId = -2000480;
            // Each matching section yields a record id for the kind; the first id other than -1 is
            // taken, so earlier sections win over later ones.
            long tagTypeIdValue = options.Sections
                .Where(section => section.Detail.CategoryId == roomTagCategoryId)
                .Select(section => ElementExtensions.GetRecordId(ElementExtensions.FindEntry(ElementExtensions.GetSourceKey(section).Source, kind)))
                .FirstOrDefault(id => id != -1);
            if (tagTypeIdValue == -1)
                return null;
            return CreateRoomTag(room, document, context.Profile.View, ElementConverters.ToElementId(tagTypeIdValue), linkInstance, context);
        }
        /// <summary>
        /// Same lookup as PlaceRoomTag, but for the space tag category. A space needs no link
        /// instance because it is tagged in the document passed in.
        /// </summary>
        public static SpaceTag PlaceSpaceTag(Space space, Document document, IExportSettings context, SharedKindP kind, ExportOptions options)
        {
            int spaceTagCategoryId = -2000485;
            long[] tagTypeIds = options.Sections
                .Where(section => section.Detail.CategoryId == spaceTagCategoryId)
                .Select(section => ElementExtensions.GetRecordId(ElementExtensions.FindEntry(ElementExtensions.GetSourceKey(section).Source, kind)))
                .ToArray();
            long tagTypeIdValue = tagTypeIds.FirstOrDefault(id => id != -1);
            if (tagTypeIdValue == -1)
                return null;
            return CreateSpaceTag(space, document, context.Profile.View, ElementConverters.ToElementId(tagTypeIdValue), context);
        }
        /// <summary>
        /// Chooses a tag point and creates a room tag there with the given type. The profile's
        /// TagPoint is used when a context is given, and the room location otherwise. Returns null
        /// if the type is not a room tag type, the room has no point location, or no point results.
        /// </summary>
        public static RoomTag CreateRoomTag(Room room, Document document, View view, ElementId tagTypeId, RevitLinkInstance linkInstance, IExportSettings context = null)
        {
            if (!ElementExtensions.IsRoomTagType(document, tagTypeId))
                return null;
            LocationPoint location = room.Location as LocationPoint;
            if (location == null)
                return null;
            List<Polyline> regions = context != null ? context.Profile.PlacementRegions : null;
            Plane viewPlane = context != null ? ElementConverters.ToPlane(context.Profile.ViewPlane) : null;
            XYZ tagPoint = context != null ? context.Profile.TagPoint : null;
            // Records whether the point came from the room itself, since only that case is still
            // in link coordinates.
            bool fromLocation = tagPoint == null;
            if (tagPoint == null)
            {
                tagPoint = location.Point;
            }
            XYZ point = tagPoint;
            Transform transform = linkInstance != null ? linkInstance.GetTotalTransform() : Transform.Identity;
            // The point is moved into host coordinates with the link's total transform. For a link
            // room this applies only to the room location, as the profile point is already in host
            // coordinates.
            if (point != null && linkInstance != null && fromLocation)
                point = transform.OfPoint(point);
            // With placement regions, the point is projected onto the view plane and tested
            // against each region. Only when it lies in none of them is a boundary vertex searched
            // instead. An empty region list also counts as "in none".
            if (regions != null)
            {
                List<Vector3D> projectedPoint = new List<Vector3D>() { ElementConverters.XyzToPointData(PointTransforms.ProjectOntoPlane(point, viewPlane)) };
                if (regions.All(region => !GeometryExtensions3.IsWithinRegion(region, projectedPoint, true, 0.000001)))
                {
                    // Each boundary segment contributes its start point, moved to host coordinates
                    // for a linked room, and the first vertex inside any region replaces the
                    // point. The break ends only the current boundary loop, so a match in a later
                    // loop replaces an earlier one.
                    foreach (IList<BoundarySegment> loop in room.GetBoundarySegments(BoundaryOptions))
                    {
                        foreach (BoundarySegment segment in loop)
                        {
                            XYZ vertex = segment.GetCurve().GetEndPoint(0);
                            if (linkInstance != null)
                                vertex = transform.OfPoint(vertex);
                            Vector3D projectedVertex = ElementConverters.XyzToPointData(PointTransforms.ProjectOntoPlane(vertex, viewPlane));
                            if (regions.Any(region => GeometryExtensions3.IsWithinRegion(region, new List<Vector3D>() { projectedVertex }, true, 0.000001)))
                            {
                                point = vertex;
                                break;
                            }
                        }
                    }
                }
            }
            if (point == null)
                return null;
            // A linked room is addressed by the pair of link instance id and room id; a host room
            // uses its id alone.
            LinkElementId roomId;
            if (linkInstance != null)
                roomId = new LinkElementId(linkInstance.Id, room.Id);
            else
                roomId = new LinkElementId(room.Id);
            // Only X and Y are passed to the room tag; the tag's height is left to the view.
            UV tagLocation = new UV(point.X, point.Y);
            RoomTag tag = document.Create.NewRoomTag(roomId, tagLocation, view.Id);
            // NewRoomTag creates the tag with a default type, so the requested type is applied
            // right after creation.
            tag.ChangeTypeId(tagTypeId);
            return tag;
        }
        /// <summary>
        /// Same placement logic as CreateRoomTag, without link handling. The start point is the
        /// profile's TagPoint or the space location, and a boundary vertex is used when the point
        /// falls outside every placement region.
        /// </summary>
        public static SpaceTag CreateSpaceTag(Space space, Document document, View view, ElementId tagTypeId, IExportSettings context = null)
        {
            if (!ElementExtensions.IsSpaceTagType(document, tagTypeId))
                return null;
            LocationPoint location = space.Location as LocationPoint;
            if (location == null)
                return null;
            XYZ tagPoint = context != null ? context.Profile.TagPoint : null;
            if (tagPoint == null)
            {
                tagPoint = location.Point;
            }
            XYZ point = tagPoint;
            Plane viewPlane = context != null ? ElementConverters.ToPlane(context.Profile.ViewPlane) : null;
            List<Polyline> regions = context != null ? context.Profile.PlacementRegions : null;
            UV tagLocation;
            if (regions != null)
            {
                List<Vector3D> projectedPoint = new List<Vector3D>() { ElementConverters.XyzToPointData(PointTransforms.ProjectOntoPlane(point, viewPlane)) };
                if (regions.All(region => !GeometryExtensions3.IsWithinRegion(region, projectedPoint, true, 0.000001)))
                {
                    // Boundary vertices are used untransformed because the space lives in the
                    // document being tagged.
                    foreach (IList<BoundarySegment> loop in space.GetBoundarySegments(BoundaryOptions))
                    {
                        foreach (BoundarySegment segment in loop)
                        {
                            XYZ vertex = segment.GetCurve().GetEndPoint(0);
                            Vector3D projectedVertex = ElementConverters.XyzToPointData(PointTransforms.ProjectOntoPlane(vertex, viewPlane));
                            if (regions.Any(region => GeometryExtensions3.IsWithinRegion(region, new List<Vector3D>() { projectedVertex }, true, 0.000001)))
                            {
                                point = vertex;
                                break;
                            }
                        }
                    }
                }
            }
            // The tag is created with the chosen X and Y and then switched to the requested type.
            tagLocation = new UV(point.X, point.Y);
            SpaceTag tag = document.Create.NewSpaceTag(space, tagLocation, view);
            tag.ChangeTypeId(tagTypeId);
            return tag;
        }
        /// <summary>
        /// Overload for NamedOptions settings, chosen at run time by CreateTagDynamic. For kind
        /// Kind7 and a host element, a writable parameter named by settings.Title is first set to
        /// the integer 22. The tag type id is then looked up, and no tag is made when it is -1.
        /// </summary>
        public static IndependentTag CreateTagForSettings(Element element, NamedOptions settings, SharedKindP kind, IExportSettings context)
        {
            IndependentTag tag = null;
            long tagTypeIdValue;
            if (kind == SharedKindP.Kind7 && !element.Document.IsLinked)
            {
                string parameterName = settings.Title;
                if (!string.IsNullOrEmpty(parameterName))
                {
                    Parameter parameter = element.LookupParameter(parameterName);
                    if (parameter != null && !parameter.IsReadOnly)
                    {
                        int value = 22;
                        parameter.Set(value);
                    }
                }
            }
            // The source key of the settings leads to an entry for the kind, and that entry's
            // record id is the tag type id.
            tagTypeIdValue = ElementExtensions.GetRecordId(ElementExtensions.FindEntry(ElementExtensions.GetSourceKey(settings).Source, kind));
            if (tagTypeIdValue != -1)
                tag = CreateTagForSettings(element, tagTypeIdValue, context);
            return tag;
        }
        /// <summary>
        /// Fallback overload for any other settings type. It returns null only when no entry exists
        /// for the kind; otherwise the entry's record id is used as the tag type id as it is.
        /// </summary>
        public static IndependentTag CreateTagForSettings(Element element, SettingsBase settings, SharedKindP kind, IExportSettings context)
        {
            Reading entry = ElementExtensions.FindEntry(ElementExtensions.GetSourceKey(settings).Source, kind);
            if (entry != null)
                return CreateTagForSettings(element, ElementExtensions.GetRecordId(entry), context);
            else
                return null;
        }
        /// <summary>
        /// Creates the tag with its head at the profile's TagPoint, which may be null, in the
        /// profile's view and the context document.
        /// </summary>
        public static IndependentTag CreateTagForSettings(Element element, long tagTypeIdValue, IExportSettings context)
        {
            Document document = context.Document;
            XYZ tagPoint = context.Profile.TagPoint;
            return CreateIndependentTag(element, document, context.Profile.View, ElementConverters.ToElementId(tagTypeIdValue), context, tagPoint);
        }
        /// <summary>
        /// Dispatches on the element's runtime type: rooms and spaces get their specialised tags
        /// from the option sections, and every other element gets an independent tag through the
        /// settings-driven overloads.
        /// </summary>
        public static Element PlaceTagForElement(Element element, SharedKindP kind, SettingsBase settings, IExportSettings context, ExportOptions options)
        {
            Document document = context.Document;
            Element tag;
            Room room = element as Room;
            if (room != null) tag = PlaceRoomTag(room, context, kind, options);
            else
            {
                Space space = element as Space;
                if (space != null) tag = PlaceSpaceTag(space, document, context, kind, options);
                else tag = CreateTagDynamic(element, settings, kind, context);
            }
            return tag;
        }
        /// <summary>
        /// The dynamic argument makes the runtime binder pick the CreateTagForSettings overload
        /// matching the settings' actual type. NamedOptions instances reach the overload that may
        /// set the Title parameter; other settings types reach the SettingsBase overload.
        /// </summary>
        public static IndependentTag CreateTagDynamic(Element element, SettingsBase settings, SharedKindP kind, IExportSettings context)
        {
            return (IndependentTag)CreateTagForSettings(element, (dynamic)settings, kind, context);
        }

        /// <summary>
        /// Overload for NamedOptions settings, reached through PlaceForElement. Before tagging, a
        /// cell that holds several contents and is not from a link has its content count written
        /// into each host content's parameter named by settings.Title. Example: a cell with 3
        /// unlinked contents sets that parameter to 3 on all three elements.
        /// </summary>
        public static Element PlaceForSettings(ElementNode node, NamedOptions settings, Element element, ElementId tagTypeId, IExportSettings context)
        {
            View view = context.Profile.View;
            Document document = view.Document;
            Cell2 cell = node as Cell2;
            if (cell != null && ElementExtensions.GetPairedId(cell.Owner) == -1)
            {
                int count = cell.Contents.Count;
                if (count > 1)
                {
                    foreach (ISharedSettings content in cell.Contents)
                    {
                        // Contents that carry a link id are skipped, because their elements are
                        // not in this document and cannot be edited here.
                        if (ElementExtensions.GetPairedId(content) != -1)
                        {
                            continue;
                        }
                        string parameterName = settings.Title;
                        if (!string.IsNullOrEmpty(parameterName))
                        {
                            Element target = document.GetElement(ElementConverters.ToElementId(ElementExtensions.GetElementIdValue(content)));
                            Parameter parameter = target?.LookupParameter(parameterName);
                            if (parameter != null) parameter.Set(count);
                        }
                    }
                }
            }
            // The tag head goes to the node's style start point.
            return CreateIndependentTag(element, document, view, tagTypeId, context, ElementConverters.ToXyz(node.Style.Start));
        }

        /// <summary>
        /// Overload for all other settings types: only creates the tag at the node's style start
        /// point.
        /// </summary>
        public static Element PlaceForSettings(ElementNode node, SettingsBase settings, Element element, ElementId tagTypeId, IExportSettings context)
        {
            View view = context.Profile.View;
            Document document = view.Document;
            return CreateIndependentTag(element, document, view, tagTypeId, context, ElementConverters.ToXyz(node.Style.Start));
        }

        /// <summary>
        /// Gives a tag a free-ended leader that ends at the node's style end point, with an elbow
        /// at the style extent when one is set. Does nothing for a null tag, and stops after
        /// enabling the leader if the tag has no tagged reference.
        /// </summary>
        public static void ConfigureLeader(this IndependentTag tag, ElementNode node)
        {
            if (tag == null)
            {
                return;
            }
            tag.HasLeader = true;
            // The end condition is set to Free before SetLeaderEnd, because the Revit API only
            // allows a leader end to be set on a free leader.
            tag.LeaderEndCondition = LeaderEndCondition.Free;
            List<Reference> references = ElementExtensions.GetTaggedReferenceList(tag);
            Reference reference = references.FirstOrDefault();
            if (reference == null)
            {
                return;
            }
            // Only the first tagged reference gets a leader end, so a multi-reference tag has its
            // other leaders left as created.
            tag.SetLeaderEnd(reference, ElementConverters.ToXyz(node.Style.End));
            if (node.Style.Extent != (Vector3D)null)
            {
                ViewTagExtensions.SetTagLeaderElbow(tag, reference, ElementConverters.ToXyz(node.Style.Extent));
            }
        }

        /// <summary>
        /// Computes, for each placed tag, the rotation angle of its tagged element relative to the
        /// view's right direction. The element is resolved in the linked document when the node's
        /// owner has a link id. Only non-zero angles are stored, so a missing key means no
        /// rotation; layer nodes that show their label are skipped.
        /// </summary>
        public static Dictionary<ElementId, double> ComputeTagOffsets(this Dictionary<ElementId, ElementNode> nodesByTag, IExportSettings context)
        {
            Document document = context.Profile.View.Document;
            Dictionary<ElementId, double> offsets = new Dictionary<ElementId, double>();
            foreach (KeyValuePair<ElementId, ElementNode> pair in nodesByTag)
            {
                ElementId tagId = pair.Key;
                ElementNode node = pair.Value;
                Layer layer = node as Layer;
                if (layer != null && ElementExtensions.IsLabelShown(layer))
                    continue;
                Document sourceDocument = document;
                long linkIdValue = ElementExtensions.GetPairedId(node.Owner);
                if (linkIdValue != -1)
                {
                    Element link = document.GetElement(ElementConverters.ToElementId(linkIdValue));
                    if (link != null) sourceDocument = (link as RevitLinkInstance).GetLinkDocument();
                }
                Element element = sourceDocument.GetElement(ElementConverters.ToElementId(ElementExtensions.GetElementIdValue(node.Owner)));
                Vector3 handOrientation = ElementExtensions.GetHandOrientation(element, context);
                double angle = ElementExtensions.GetRotationAngle(element, context, context.Profile.RightDirection, handOrientation);
                if (angle != 0)
                {
                    offsets[tagId] = angle;
                }
            }
            return offsets;
        }

        /// <summary>
        /// Re-exports geometry for the given tags, passing each record's existing shapes so the
        /// export can reuse them. For every independent tag in the result, leader routing is
        /// applied. Each resulting record replaces the caller's entry in records, which this method
        /// changes in place.
        /// </summary>
        public static void AttachLeaders(this Dictionary<ElementId, ElementRecord> records, List<ElementId> tagIds, IExportSettings context, Dictionary<ElementId, double> offsets)
        {
            Dictionary<ElementId, List<ISharedSettings>> shapesByTag = records.ToDictionary(pair => pair.Key, pair => pair.Value.Shapes);
            Dictionary<ElementId, ElementRecord> updated = ElementExtensions.ExportElementGeometry(tagIds, context, offsets, null, shapesByTag);
            foreach (KeyValuePair<ElementId, ElementRecord> pair in updated)
            {
                IndependentTag tag = context.Document.GetElement(pair.Key) as IndependentTag;
                if (tag != null) ViewTagExtensions.ApplyLeaderRouting(pair.Value, tag, context, context.Document);
                // Entries are replaced even when the element is not an independent tag, so the
                // records dictionary always reflects the latest export.
                records[pair.Key] = pair.Value;
            }
        }

        /// <summary>
        /// Runtime overload choice between the two PlaceForSettings methods by the actual settings
        /// type, as in CreateTagDynamic.
        /// </summary>
        public static Element PlaceForElement(ElementNode node, SettingsBase settings, Element element, ElementId tagTypeId, IExportSettings context)
        {
            return (Element)PlaceForSettings(node, (dynamic)settings, element, tagTypeId, context);
        }
        /// <summary>
        /// Full tagging pass for one group. The steps must run in this order: tags must exist
        /// before their ids can be exported, offsets feed both exports, and records must be moved
        /// and routed before the final transaction places leader tags. Returns the tags in the
        /// order of their ids from the placement map.
        /// </summary>
        public static List<Element> CreateTags(Group2 group, IExportSettings context, ChangeSets changeSets, ExportOptions options)
        {
            Document document = context.Profile.View.Document;
            List<ElementNode> nodes = group.Nodes;
            Dictionary<ElementNode, SettingsBase> settingsByNode = ElementExtensions.MapItemsToValues(nodes, changeSets, context);
            Dictionary<ElementId, ElementNode> nodesByTag = MapPlacedElements(nodes, context, settingsByNode);
            List<ElementId> tagIds = nodesByTag.Keys.ToList();
            Dictionary<ElementId, double> offsets = ComputeTagOffsets(nodesByTag, context);
            Dictionary<ElementId, ElementRecord> records = ElementExtensions.ExportElementGeometry(tagIds, context, offsets, null, null);
            List<Element> tags = tagIds.Select(id => document.GetElement(id)).ToList();
            List<ElementNode> placedNodes = nodesByTag.Values.ToList();
            List<ElementId> movedIds = ViewTagExtensions.MoveTagsToLeaders(placedNodes, tags, records, context);
            AttachLeaders(records, movedIds, context, offsets);
            // Nodes whose id pair has no element id (-1) are left out of the key map, so
            // PlaceLeaderTags never sees them.
            Dictionary<ElementKey2, ElementNode> nodesByKey = new Dictionary<ElementKey2, ElementNode>();
            Dictionary<double, List<Element>> groupedElements;
            foreach (ElementNode node in nodes)
            {
                ElementKey2 key = ElementExtensions.ToIdPair(node);
                if (key.ElementIdValue != -1)
                {
                    nodesByKey[key] = node;
                }
            }
            groupedElements = ElementExtensions.GroupElementsByValue(nodesByTag, document, settingsByNode);
            // End conditions and leader tag placement run in one transaction with failure warnings
            // suppressed, so they are committed together.
            using (Transaction transaction = new Transaction(document, StringTable.TagsTransactionName()))
            {
                transaction.Start();
                ViewTagExtensions.SuppressFailureWarnings(transaction);
                ApplyLeaderEndConditions(tags, options, context, settingsByNode, nodesByTag);
                ViewTagExtensions.PlaceLeaderTags(groupedElements, records, context, nodesByKey);
                transaction.Commit();
            }
            return tags;
        }
        /// <summary>
        /// Creates one tag per node that has settings, inside a single transaction, and returns a
        /// map from new tag id to node. A tag with no bounding box in the view is not visible
        /// there. It is kept out of the map and deleted before commit, so only visible tags
        /// survive. Failures to tag are logged and skipped.
        /// </summary>
        public static Dictionary<ElementId, ElementNode> MapPlacedElements(this List<ElementNode> nodes, IExportSettings context, Dictionary<ElementNode, SettingsBase> settingsByNode)
        {
            View view = context.Profile.View;
            Document document = view.Document;
            List<ElementId> hiddenIds = new List<ElementId>();
            Dictionary<ElementId, ElementNode> placed = new Dictionary<ElementId, ElementNode>();
            using (Transaction transaction = new Transaction(document, StringTable.CreateTagsTransactionName()))
            {
                transaction.Start();
                ViewTagExtensions.SuppressFailureWarnings(transaction);
                foreach (ElementNode node in nodes)
                {
                    SettingsBase settings;
                    // Nodes with no settings entry get no tag and no warning.
                    if (!settingsByNode.TryGetValue(node, out settings))
                    {
                        continue;
                    }
                    Element tag = ResolveLinkedElement(node, context, settings);
                    if (tag == null)
                    {
                        Logger.Warning(string.Format(StringTable.ElementNotTaggedMessage(), ElementExtensions.GetElementIdValue(node.Owner)));
                    }
                    else if (tag.get_BoundingBox(view) == null)
                    {
                        hiddenIds.Add(tag.Id);
                    }
                    else
                    {
                        // The tag is recorded before leader setup, so tags without a style end
                        // point stay in the map with the leader they were created with.
                        placed[tag.Id] = node;
                        if (node.Style.End == (Vector3D)null)
                        {
                            continue;
                        }
                        IndependentTag independentTag = tag as IndependentTag;
                        if (independentTag == null)
                        {
                            continue;
                        }
                        ConfigureLeader(independentTag, node);
                    }
                }
                // Deletion happens once after the loop, inside the same transaction, so hidden
                // tags never reach the committed model.
                document.Delete(hiddenIds);
                transaction.Commit();
            }
            return placed;
        }
        /// <summary>
        /// Resolves the element behind a node, from the host document or through its link instance,
        /// and creates the tag type the node asks for. Rooms and spaces get adjusted room or space
        /// tags; all other elements get an independent tag through the settings-driven overloads.
        /// Returns null when the link document, element id, tag type or element cannot be found.
        /// </summary>
        public static Element ResolveLinkedElement(this ElementNode node, IExportSettings context, SettingsBase settings)
        {
            View view = context.Profile.View;
            Document hostDocument = view.Document;
            long elementIdValue;
            Document sourceDocument = hostDocument;
            RevitLinkInstance linkInstance = null;
            Transform linkTransform = null;
            elementIdValue = ElementExtensions.GetElementIdValue(node.Owner);
            long linkIdValue = ElementExtensions.GetPairedId(node.Owner);
            // A link id other than -1 means the element lives in a linked document. An id that
            // does not resolve to a loaded link instance leaves sourceDocument null, and the
            // method then returns null.
            if (linkIdValue != -1)
            {
                linkInstance = hostDocument.GetElement(ElementConverters.ToElementId(linkIdValue)) as RevitLinkInstance;
                linkTransform = linkInstance?.GetTotalTransform();
                sourceDocument = linkInstance?.GetLinkDocument();
            }
            if (sourceDocument == null || elementIdValue == -1) return null;
            ElementId tagTypeId = ElementExtensions.GetTagTypeId(node);
            if (tagTypeId == null)
            {
                Logger.Warning(string.Format(StringTable.TagTypeMissingMessage(), elementIdValue));
                return null;
            }
            Element tag;
            Element element = sourceDocument.GetElement(ElementConverters.ToElementId(elementIdValue));
            if (element == null) return null;
            Room room = element as Room;
            if (room != null) tag = CreateRoomTagAdjusted(node, room, view, tagTypeId, linkInstance, linkTransform, context);
            else
            {
                Space space = element as Space;
                if (space != null) tag = CreateSpaceTagAdjusted(node, space, view, tagTypeId, context);
                else tag = PlaceForElement(node, settings, element, tagTypeId, context);
            }
            return tag;
        }
        /// <summary>
        /// Chooses the leader end condition for one tag from its node shape, settings category and
        /// rebar layout, falling back to defaultCondition. A tag without a node returns the
        /// default.
        /// </summary>
        public static LeaderEndCondition ResolveLeaderEndCondition(this IndependentTag tag, LeaderEndCondition defaultCondition, IExportSettings context, Dictionary<ElementId, ElementNode> nodesByTag, Dictionary<ElementNode, SettingsBase> settingsByNode)
        {
            DiagramCurve curve = null;
            LeaderEndCondition condition = defaultCondition;
            ElementNode node;
            if (!nodesByTag.TryGetValue(tag.Id, out node))
            {
                return condition;
            }
            SettingsBase settings = FindPlacementInfo(tag, nodesByTag, settingsByNode);
            Cell2 cell = node as Cell2;
            if (cell != null)
            {
                // For a cell with several contents or a matching profile kind, door and opening
                // categories get an attached leader; everything else falls through to the default.
                if (cell.Contents.Count > 1 || GeometryExtensions.IsMatchingKind(cell.Profile))
                {
                    BuiltInCategory category = (BuiltInCategory)(int)settings.Detail.Category;
                    if (CategoryPresets.DoorOpeningCategories.Contains(category))
                    {
                        return LeaderEndCondition.Attached;
                    }
                }
            }
            else
            {
                ScaledSettings scaled = settings as ScaledSettings;
                if (scaled != null)
                {
                    // The value called rotation is read from Payload.Source.Width, and only 0 and
                    // 90 change the branch taken below.
                    double rotation = scaled.Payload.Source.Width;
                    BuiltInCategory category = (BuiltInCategory)(int)scaled.Detail.Category;
                    bool isStraightCurve = false;
                    // A rotation of 90 counts as straight only when the node owner is a curve with
                    // exactly two corners, that is, a single straight edge.
                    if (rotation == 90)
                    {
                        curve = node.Owner as DiagramCurve;
                        if (curve != null) isStraightCurve = curve.Curvature.Corners.Count == 2;
                    }
                    // For a straight curve, a non-host category gives Free. A host curve gives
                    // Attached only when its first edge is parallel to the view's right or up
                    // direction, and a diagonal one falls back to the default.
                    if (isStraightCurve)
                    {
                        if (!CategoryPresets.HostCategories.Contains(category))
                        {
                            return LeaderEndCondition.Free;
                        }
                        Vector3 direction = GeometryExtensions3.UnitEdgeVector(GeometryExtensions3.ToPeriods(curve.Curvature).First(), 0.000001);
                        if (GeometryExtensions.IsParallel(direction, context.Profile.RightDirection, 0.000001) || GeometryExtensions.IsParallel(direction, context.Profile.UpDirection, 0.000001))
                        {
                            return LeaderEndCondition.Attached;
                        }
                    }
                    else
                    {
                        // With rotation 0, rebar with any layout other than Single gets a free
                        // leader; otherwise host categories attach and the rest stay free. Any
                        // other rotation, including 90 on a non-straight owner, attaches only for
                        // nodes matching Kind4.
                        if (rotation == 0)
                        {
                            Element taggedElement;
                            Rebar rebar;
                            Transform transform;
                            taggedElement = ElementExtensions.GetTaggedElement(tag, out transform);
                            rebar = taggedElement as Rebar;
                            if (rebar != null && rebar.LayoutRule != RebarLayoutRule.Single)
                                return LeaderEndCondition.Free;
                            if (CategoryPresets.HostCategories.Contains(category))
                                return LeaderEndCondition.Attached;
                            return LeaderEndCondition.Free;
                        }
                        if (GeometryExtensions.MatchesKindB(node, SharedKindL.Kind4))
                            return LeaderEndCondition.Attached;
                        return LeaderEndCondition.Free;
                    }
                }
            }
            return condition;
        }
        /// <summary>
        /// Creates a room tag at the room's own location and then moves it to the node's start
        /// point. The leader is shown only when that point lies outside the room. The context is
        /// passed to CreateRoomTag as null, so no profile point or region search is applied there.
        /// </summary>
        public static RoomTag CreateRoomTagAdjusted(ElementNode node, Room room, View view, ElementId tagTypeId, RevitLinkInstance linkInstance, Transform linkTransform, IExportSettings context)
        {
            Document document = view.Document;
            XYZ headPosition = ElementConverters.ToXyz(node.Style.Start);
            RoomTag tag = CreateRoomTag(room, document, view, tagTypeId, linkInstance, (IExportSettings)null);
            if (tag == null)
                return null;
            XYZ currentPoint = (tag.Location as LocationPoint).Point;
            tag.Location.Move(headPosition - currentPoint);
            // IsPointInRoom works in the room's document, so for a linked room the host head point
            // is brought back into link coordinates first.
            if (linkTransform != null)
                headPosition = linkTransform.Inverse.OfPoint(headPosition);
            double elevation = (room.Location as LocationPoint).Point.Z;
            // The test point is placed one unit above the room's location point. Example: a room
            // at Z 10 is tested at Z 11, whatever the head's height was.
            headPosition = new XYZ(headPosition.X, headPosition.Y, elevation + 1);
            bool isInside;
            PathSegment path = node.Owner as PathSegment;
            // An open path owner never counts as inside, so its tag always gets a leader. With
            // UseBoundingBoxes, the style start is tested against the owner's primary bounds
            // instead of the room volume.
            if (path != null && !path.IsClosed)
                isInside = false;
            else if (context.Profile.UseBoundingBoxes)
                isInside = GeometryExtensions3.Intersects(node.Style.Start, node.Owner.Primary.Bounds, 0.000001);
            else
                isInside = room.IsPointInRoom(headPosition);
            tag.HasLeader = !isInside;
            return tag;
        }
        /// <summary>
        /// Creates a space tag with the full context, so the profile point and region search apply,
        /// and then moves it to the node's start point. The leader is hidden for open path owners
        /// and for nodes without a style end point. Otherwise it is shown only when the head lies
        /// outside the space.
        /// </summary>
        public static SpaceTag CreateSpaceTagAdjusted(ElementNode node, Space space, View view, ElementId tagTypeId, IExportSettings context)
        {
            XYZ headPosition = ElementConverters.ToXyz(node.Style.Start);
            Document document = view.Document;
            SpaceTag tag = CreateSpaceTag(space, document, view, tagTypeId, context);
            if (tag == null)
                return null;
            XYZ currentPoint = (tag.Location as LocationPoint).Point;
            tag.Location.Move(headPosition - currentPoint);
            // The inside test uses the head raised by one unit along Z, with no link transform
            // because spaces are tagged in their own document.
            headPosition += XYZ.BasisZ;
            PathSegment path = node.Owner as PathSegment;
            if (path != null && !path.IsClosed)
            {
                tag.HasLeader = false;
            }
            else if (node.Style.End == (Vector3D)null)
            {
                tag.HasLeader = false;
            }
            else
            {
                bool isInside;
                if (context.Profile.UseBoundingBoxes)
                    isInside = GeometryExtensions3.Intersects(node.Style.Start, node.Owner.Primary.Bounds, 0.000001);
                else
                    isInside = space.IsPointInSpace(headPosition);
                tag.HasLeader = !isInside;
            }
            return tag;
        }
        /// <summary>
        /// Sets each independent tag's leader end condition to the one chosen by
        /// ResolveLeaderEndCondition. The default is Attached for quality Kind1 and Free otherwise.
        /// Room and space tags are skipped.
        /// </summary>
        public static void ApplyLeaderEndConditions(this List<Element> tags, ExportOptions options, IExportSettings context, Dictionary<ElementNode, SettingsBase> settingsByNode, Dictionary<ElementId, ElementNode> nodesByTag)
        {
            LeaderEndCondition defaultCondition = options.Quality == SharedKindB.Kind1 ? LeaderEndCondition.Attached : LeaderEndCondition.Free;
            foreach (Element element in tags)
            {
                IndependentTag tag = element as IndependentTag;
                if (tag == null)
                {
                    continue;
                }
                LeaderEndCondition condition = ResolveLeaderEndCondition(tag, defaultCondition, context, nodesByTag, settingsByNode);
                // The condition is assigned only when it differs from the current one and the tag
                // reports that it can take it. A tag that cannot take the new condition keeps its
                // current one.
                if (tag.LeaderEndCondition != condition)
                {
                    if (tag.CanLeaderEndConditionBeAssigned(condition))
                        tag.LeaderEndCondition = condition;
                }
            }
        }
    }
}

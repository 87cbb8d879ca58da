// Members of TagPlacer.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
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
        /// Order matters here. Tags are created first, then rotation offsets are computed, geometry
        /// is exported, tags are moved onto leaders and leaders are routed. Only after that are end
        /// conditions and leader tags applied in a final transaction. Each step reads the tag ids
        /// produced by the step before it.
        /// </summary>
        public static List<Element> CreateTags(Group2 group, IExportSettings context, ChangeSets changeSets, ExportOptions options)
        {
            Document document = context.Profile.View.Document;
            List<ElementNode> nodes = group.Nodes;
            Dictionary<ElementNode, SettingsBase> settingsByNode = ElementExtensions.MapItemsToValues(nodes, changeSets, context);
            Dictionary<ElementId, ElementNode> nodesByTag = MapPlacedElements(nodes, context, settingsByNode);
            List<ElementId> tagIds = nodesByTag.Keys.ToList();
            // Offsets hold only non-zero rotation angles, so a tag with no entry is treated as
            // unrotated by the geometry export.
            Dictionary<ElementId, double> offsets = ComputeTagOffsets(nodesByTag, context);
            Dictionary<ElementId, ElementRecord> records = ElementExtensions.ExportElementGeometry(tagIds, context, offsets, null, null);
            List<Element> tags = tagIds.Select(id => document.GetElement(id)).ToList();
            List<ElementNode> placedNodes = nodesByTag.Values.ToList();
            // Only the ids returned here, the tags that were actually moved, get their leaders
            // re-exported and routed.
            List<ElementId> movedIds = ViewTagExtensions.MoveTagsToLeaders(placedNodes, tags, records, context);
            AttachLeaders(records, movedIds, context, offsets);
            Dictionary<ElementKey2, ElementNode> nodesByKey = new Dictionary<ElementKey2, ElementNode>();
            Dictionary<double, List<Element>> groupedElements;
            foreach (ElementNode node in nodes)
            {
                ElementKey2 key = ElementExtensions.ToIdPair(node);
                // Nodes whose owner has no element id (-1) get no key. If two nodes map to the
                // same key, the later one replaces the earlier.
                if (key.IdValue != -1)
                {
                    nodesByKey[key] = node;
                }
            }
            groupedElements = ElementExtensions.GroupElementsByValue(nodesByTag, document, settingsByNode);
            using (Transaction transaction = new Transaction(document, StringTable.TagsTransactionName()))
            {
                transaction.Start();
                // Failure warnings are suppressed so that Revit's tag-placement warnings do not
                // stop the commit.
                ViewTagExtensions.SuppressFailureWarnings(transaction);
                ApplyLeaderEndConditions(tags, options, context, settingsByNode, nodesByTag);
                ViewTagExtensions.PlaceLeaderTags(groupedElements, records, context, nodesByKey);
                transaction.Commit();
            }
            return tags;
        }
        /// <summary>
        /// Creates one tag per node that has settings and returns a map from tag id to node. A tag
        /// with no bounding box in the view is deleted before the commit. It still belongs to the
        /// transaction but is never returned.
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
                    if (!settingsByNode.TryGetValue(node, out settings))
                    {
                        // A node with no settings entry is skipped silently. Only a failed tag
                        // creation is logged.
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
                        placed[tag.Id] = node;
                        // A leader is set only when the style gives a leader end. Otherwise the
                        // tag keeps the leader state it was created with.
                        if (node.Style.LeaderEnd == (Vector3D)null)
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
                // Hidden tags are deleted in one call inside the same transaction, so they never
                // reach the document state that later steps read.
                document.Delete(hiddenIds);
                transaction.Commit();
            }
            return placed;
        }
        /// <summary>
        /// Finds the tagged element, in a link document when the owner carries a paired link id. It
        /// then creates a room tag, a space tag or an independent tag according to the element's
        /// type. It returns null when the link or the element id cannot be resolved or there is no
        /// tag type.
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
            if (linkIdValue != -1)
            {
                linkInstance = hostDocument.GetElement(ElementConverters.ToElementId(linkIdValue)) as RevitLinkInstance;
                // A paired id that does not resolve to a RevitLinkInstance leaves sourceDocument
                // null, and the null check below then returns null.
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
        /// Picks a leader end condition from the node's kind and its settings. Cells with several
        /// contents or a matching profile attach for door or opening categories. Straight
        /// two-corner curves at 90 degrees attach when they are axis-parallel and in host
        /// categories. At 0 degrees, rebar that does not use the single layout rule goes free, and
        /// other elements attach only in host categories. Other rotations attach only for Kind4.
        /// Anything not covered keeps the default.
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
                if (cell.Contents.Count > 1 || GeometryExtensions.IsMatchingKind(cell.Profile))
                {
                    // settings may be null here if the node has no settings entry, and this access
                    // then throws.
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
                    double rotation = scaled.Payload.Source.Rotation;
                    BuiltInCategory category = (BuiltInCategory)(int)scaled.Detail.Category;
                    bool isStraightCurve = false;
                    if (rotation == 90)
                    {
                        curve = node.Owner as DiagramCurve;
                        // A curve with exactly two corners is a single straight segment, so it has
                        // one direction to test.
                        if (curve != null) isStraightCurve = curve.Curvature.Corners.Count == 2;
                    }
                    if (isStraightCurve)
                    {
                        if (!CategoryPresets.HostCategories.Contains(category))
                        {
                            return LeaderEndCondition.Free;
                        }
                        // Uses the first segment's direction with a tolerance of 1e-6 for both the
                        // unit vector and the parallel tests.
                        Vector3 direction = GeometryExtensions3.UnitEdgeVector(GeometryExtensions3.ToPeriods(curve.Curvature).First(), 0.000001);
                        if (GeometryExtensions.IsParallel(direction, context.Profile.RightDirection, 0.000001) || GeometryExtensions.IsParallel(direction, context.Profile.UpDirection, 0.000001))
                        {
                            return LeaderEndCondition.Attached;
                        }
                    }
                    else
                    {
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
        /// Creates the room tag with no context, so it starts at the room's location point. The tag
        /// is then moved to the node's head position, and its leader is shown only when the head
        /// lies outside the room, the node's bounds, or an open path segment.
        /// </summary>
        public static RoomTag CreateRoomTagAdjusted(ElementNode node, Room room, View view, ElementId tagTypeId, RevitLinkInstance linkInstance, Transform linkTransform, IExportSettings context)
        {
            Document document = view.Document;
            XYZ headPosition = ElementConverters.ToXyz(node.Style.HeadPosition);
            RoomTag tag = CreateRoomTag(room, document, view, tagTypeId, linkInstance, (IExportSettings)null);
            if (tag == null)
                return null;
            XYZ currentPoint = (tag.Location as LocationPoint).Point;
            tag.Location.Move(headPosition - currentPoint);
            if (linkTransform != null)
                headPosition = linkTransform.Inverse.OfPoint(headPosition);
            double elevation = (room.Location as LocationPoint).Point.Z;
            // The head is lifted one foot above the room's location point elevation, so the
            // in-room test samples inside the room's height instead of at its base.
            headPosition = new XYZ(headPosition.X, headPosition.Y, elevation + 1);
            bool isInside;
            PathSegment path = node.Owner as PathSegment;
            if (path != null && !path.IsClosed)
                isInside = false;
            else if (context.Profile.UseBoundingBoxes)
                isInside = GeometryExtensions3.Intersects(node.Style.HeadPosition, node.Owner.Primary.Bounds, 0.000001);
            else
                isInside = room.IsPointInRoom(headPosition);
            tag.HasLeader = !isInside;
            return tag;
        }
        /// <summary>
        /// Moves the space tag to the head position. The leader is hidden for open path segments or
        /// when the style has no leader end. Otherwise it is shown only when the head is outside
        /// the space or the node's bounds.
        /// </summary>
        public static SpaceTag CreateSpaceTagAdjusted(ElementNode node, Space space, View view, ElementId tagTypeId, IExportSettings context)
        {
            XYZ headPosition = ElementConverters.ToXyz(node.Style.HeadPosition);
            Document document = view.Document;
            SpaceTag tag = CreateSpaceTag(space, document, view, tagTypeId, context);
            if (tag == null)
                return null;
            XYZ currentPoint = (tag.Location as LocationPoint).Point;
            tag.Location.Move(headPosition - currentPoint);
            // The test point is raised one foot from the head position's own Z, not from the
            // space's level.
            headPosition += XYZ.BasisZ;
            PathSegment path = node.Owner as PathSegment;
            if (path != null && !path.IsClosed)
            {
                tag.HasLeader = false;
            }
            else if (node.Style.LeaderEnd == (Vector3D)null)
            {
                tag.HasLeader = false;
            }
            else
            {
                bool isInside;
                if (context.Profile.UseBoundingBoxes)
                    isInside = GeometryExtensions3.Intersects(node.Style.HeadPosition, node.Owner.Primary.Bounds, 0.000001);
                else
                    isInside = space.IsPointInSpace(headPosition);
                tag.HasLeader = !isInside;
            }
            return tag;
        }
        public static void ApplyLeaderEndConditions(this List<Element> tags, ExportOptions options, IExportSettings context, Dictionary<ElementNode, SettingsBase> settingsByNode, Dictionary<ElementId, ElementNode> nodesByTag)
        {
            // Attached is the default only for quality Kind1. Every other quality defaults to
            // Free.
            LeaderEndCondition defaultCondition = options.Quality == SharedKindB.Kind1 ? LeaderEndCondition.Attached : LeaderEndCondition.Free;
            foreach (Element element in tags)
            {
                IndependentTag tag = element as IndependentTag;
                if (tag == null)
                {
                    continue;
                }
                LeaderEndCondition condition = ResolveLeaderEndCondition(tag, defaultCondition, context, nodesByTag, settingsByNode);
                // The assignment is skipped when the condition is unchanged, or when Revit reports
                // it cannot be assigned to this tag.
                if (tag.LeaderEndCondition != condition)
                {
                    if (tag.CanLeaderEndConditionBeAssigned(condition))
                        tag.LeaderEndCondition = condition;
                }
            }
        }
}
}

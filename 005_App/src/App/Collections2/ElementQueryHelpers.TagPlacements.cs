/*
 * Collects what Revit tags and elements point at and where they sit in a view, so later placement
 * work can use the results. BuildElementPlacement turns one element into a RouteResult.
 * BuildTagPlacements reads each tag's stored box inside a sub-transaction that is always rolled
 * back, then fills leader ends through GetLeaderEndPoint and ComputeLeaderEndPoint. The
 * GetTaggedHostKeys overloads and ToElementKey reduce tags to ElementRef keys of link instance id
 * plus element id; the spatial-tag branches use -1 for the tag's own document. CreateTagPlacement
 * and FilterTaggableGroups then match elements against these keys.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using System.Collections.Generic;
using System.Linq;
using App.Strings;
using AssemblyHooks;
using ApiHelpers;
using CurveGeometry;
using CurveIntersections;
using Presentation;
using Projects;


namespace App.Collections2
{
    public static partial class ElementQueryHelpers
    {
        /// <summary>
        /// Only FamilyInstance elements get a projected point and hand orientation data; any other
        /// element gets just the bounding box, viewFilter and a hand flag of true.
        /// </summary>
        public static RouteResult BuildElementPlacement(this Element element, IProjectContext documentFilter, CurveSettings viewFilter)
        {
            var boundingBox = element.get_BoundingBox(documentFilter.Settings.dGL);
            Plane ViewPlane = ElementBuilders.x1b669893080fe7f4(documentFilter.Settings.Dpu);
            XYZ? intersectionLocation = null;
            var fi = element as FamilyInstance;

            if (fi is not null)
                intersectionLocation = ElementExtensions.ProjectPointToPlane(x5951b68dcc1b916a(fi, boundingBox, documentFilter), ViewPlane);

            // For an instance from a linked document, the point is moved with the transform stored
            // in csC under that document's path name. With no stored transform it stays in the
            // link's coordinates.
            if (intersectionLocation is not null && fi is not null && (fi?.Document.IsLinked ?? false))
            {
                var hasTransform = documentFilter.csC.TryGetValue(fi.Document.PathName, out var transform);
                if (hasTransform)
                {
                    intersectionLocation = transform.OfPoint(intersectionLocation);
                }
            }
            var handAligned = true;
            // Hand alignment is tested with a tolerance of 0.000001 against Settings.DpT.
            if (fi is not null) { handAligned = CurveExtensions.x492569ff8d13ead8(ElementBuilders.x2d10f46adfcd22fd(fi.HandOrientation), documentFilter.Settings.DpT, 0.000001); }

            RouteResult result = new()
            {
                dgm = ElementBuilders.xaf3d124704ed77fa(boundingBox),
                Dpo = viewFilter,
                Dpn = handAligned,
                dgM = intersectionLocation is not null ? ElementBuilders.xa46afe74d94e4cdc(intersectionLocation) : null
            };

            if (fi is not null)
            {
                // dgO stays null when the instance yields no hand point.
                var handPoint = xb84a0caa61331871(fi);
                result.dgO = handPoint is null ? null : ShapeTransforms.x0878d4f1e0c38ec6(ElementBuilders.x2d10f46adfcd22fd(handPoint));
                // xdcaafc8e19b8c7b3 receives the result object, so it must run after the
                // initializer has filled dgm, Dpn and dgM.
                result.dgn = ShapeTransforms.x0878d4f1e0c38ec6(ElementBuilders.x2d10f46adfcd22fd(xdcaafc8e19b8c7b3(result, fi, ViewPlane)));
            }


            return result;
        }

        /// <summary>
        /// Rebuilds every group and keeps each element only if it passes three checks. Its ref must
        /// not be excluded. It must be a spatial or curtain element, or have its ref among the
        /// curves' dgy values. Its Notes entry must have some DpP. Groups left empty are dropped.
        /// Example: three elements, the second excluded and the third with empty DpP, give a group
        /// holding only the first.
        /// </summary>
        public static List<ElementBundle> FilterTaggableGroups(this List<ElementBundle> groups, IProjectContext documentFilter, List<ElementRef> excludedRefs, List<CurveInfo> curves)
        {
            var curveRefs = curves.Select(o => o.dgy).ToArray();
            var result = new List<ElementBundle>();
            foreach (var item in groups)
            {
                var filtered = new ElementBundle()
                {
                    Source = item.Source,
                };
                // Elements and Notes are parallel lists read by the same index. Adding both
                // together below keeps the filtered bundle aligned the same way.
                for (int i = 0; i < item.Elements.Count(); i++)
                {
                    var element = item.Elements[i];
                    var elementRef = x271106e3b6b232ca(element, documentFilter);
                    if (excludedRefs.Contains(elementRef)) { continue; }

                    if (!element.IsSpatialOrCurtainElement() && !curveRefs.Contains(elementRef)) continue;

                    var settings = item.Notes[i];
                    if (!settings.DpP.Any()) continue;

                    filtered.Elements.Add(element);
                    filtered.Notes.Add(settings);
                }
                if (filtered.Elements.Any()) result.Add(filtered);
            }
            return result;
        }


        /// <summary>
        /// True for any SpatialElement and for walls whose type kind is Curtain. Every other wall
        /// and element gives false.
        /// </summary>
        public static bool IsSpatialOrCurtainElement(this Element e)
        {
            if(e is SpatialElement)
            {
                return true;
            }
            if(e is Wall w)
            {
                if(w.WallType.Kind == WallKind.Curtain) { return true; }
            }
            return false;
        }



        /// <summary>
        /// A tagged id whose link instance id is above zero and whose link document is loaded wins.
        /// Its element comes from that document, and transform is set to the link's total
        /// transform. Unloaded links are skipped. Otherwise the first local tagged element is
        /// returned, and transform stays null.
        /// </summary>
        public static Element? GetTaggedElement(this IndependentTag Tag, out Transform transform)
        {
            transform = null;
            if (Tag.IsOrphaned) return null;
            var invalidTaggedElementIds = Tag.GetTaggedElementIds().ToList();
            foreach (var item in invalidTaggedElementIds)
            {
                if (ElementExtensions2.ToLongId(item.LinkInstanceId) > 0)
                {
                    var linkInstance = Tag.Document.GetElement(item.LinkInstanceId) as RevitLinkInstance;
                    if (linkInstance is not null)
                    {
                        var docLink = linkInstance.GetLinkDocument();
                        if (docLink == null) continue;
                         transform = linkInstance.GetTotalTransform();
                        return docLink.GetElement(item.LinkedElementId);
                    }
                }
            }

            var local = Tag.GetTaggedLocalElements().FirstOrDefault();
            return local;
        }

        /// <summary>
        /// Unlike the IndependentTag overload, transform starts as Identity. It only changes when
        /// the element comes from a link. A DocumentId of -1 means the tag's own document; any
        /// other value is read as the link instance id. An unloaded link or a missing first key
        /// returns null.
        /// </summary>
        public static Element GetTaggedElement(this SpatialElementTag Tag, out Transform transform)
        {
            transform = Transform.Identity;
            var uid = Tag.GetTaggedHostKeys()?.FirstOrDefault();
            if (uid == null) return null;
            var doc = Tag.Document;
            var id = ElementBuilders.ToElementId(uid.ElementId);
            if(uid.DocumentId == -1)
            {
                return doc.GetElement(id);
            }
            var linkInstance = doc.GetElement(ElementBuilders.ToElementId(uid.DocumentId)) as RevitLinkInstance;
            var docLink = linkInstance.GetLinkDocument();
            if (docLink == null) return null;
            transform = linkInstance.GetTotalTransform();
            return docLink.GetElement(id);
        }

        /// <summary>
        /// The key takes LinkedElementId and LinkInstanceId as they are, without the HostElementId
        /// fallback that ToElementKey applies.
        /// </summary>
        public static ElementRef GetTaggedElementKey(this IndependentTag Tag)
        {
            if (Tag.IsOrphaned) return null;
            var invalidTaggedElementIds = Tag.GetTaggedElementIds().ToList();
            foreach (var item in invalidTaggedElementIds)
            {
                return new ElementRef()
                {
                    ElementId = ElementExtensions2.ToLongId(item.LinkedElementId),
                    DocumentId = ElementExtensions2.ToLongId(item.LinkInstanceId),
                };
            }
            // Reached only when the tag has no tagged ids at all.
            return GetTaggedHostKeys(Tag).FirstOrDefault();
        }

        /// <summary>
        /// A free leader end is read straight from the tag. Otherwise the tagged element, with its
        /// link transform, decides the point.
        /// </summary>
        public static XYZ GetTagLeaderEnd(this IndependentTag Tag, XYZ projectToLine, View viewFilter)
        {
            if (Tag.HasLeader && Tag.LeaderEndCondition == LeaderEndCondition.Free)
                return GetFreeLeaderEnd(Tag);

            var tagTarget = Tag.GetTaggedElement(out var transform);
            return tagTarget.ComputeLeaderEndPoint(Tag, projectToLine, viewFilter, transform);
        }

        /// <summary>
        /// Same choice as GetTagLeaderEnd, but the element is resolved from the placement's Anchor
        /// key instead of from the tag.
        /// </summary>
        public static XYZ GetLeaderEndPoint(this PlacementData placement, XYZ projectToLine, View viewFilter)
        {
            var tagElement = placement.HostElement;
            var tag = tagElement as IndependentTag;
            if (tag is not null && tag.HasLeader && tag.LeaderEndCondition == LeaderEndCondition.Free) { return GetFreeLeaderEnd(tagElement); }

            var element = GetReferencedElement(placement.Anchor, viewFilter.Document, out var transform);

            return element.ComputeLeaderEndPoint(tagElement, projectToLine, viewFilter, transform);
        }

        /// <summary>
        /// Elements with a location curve give the point on that curve closest to the tag's point,
        /// or to projectToLine when the tag gives none. Other elements give their bounding box
        /// centre in the view. Example: box min (0,0,0) and max (4,2,0) give (2,1,0). Null comes
        /// back for a null element, a missing box or a failed projection.
        /// </summary>
        public static XYZ ComputeLeaderEndPoint(this Element element, Element tagElement, XYZ projectToLine, View viewFilter, Transform transform)
        {
            if (element == null) return null;
            XYZ pLocation = null;
            if (element.Location is LocationCurve locationCurve)
            {
                var curve = locationCurve.Curve;
                // The curve is moved into host coordinates first, so the projected point and the
                // tag point share one space.
                if (transform is not null) curve = curve.CreateTransformed(transform);

                XYZ tagPoint = x8f3fccc108202a15(tagElement);
                if (tagPoint == null) tagPoint = projectToLine;
                var result = curve.Project(tagPoint);
                if (result is not null) pLocation = result.XYZPoint;
            }
            else
            {
                var boundingBox = element.get_BoundingBox(viewFilter);
                if (boundingBox is null) return null;
                pLocation = (boundingBox.Min + boundingBox.Max) * 0.5;
                if (transform is not null) pLocation = transform.OfPoint(pLocation);
            }

            return pLocation;
        }

        /// <summary>
        /// Every tag must belong to one owner view of plan, section, drafting or 3D type. If not, a
        /// warning is logged and an empty list is returned. Orphaned independent tags are left out
        /// before any placement is built.
        /// </summary>
        public static List<PlacementData> BuildTagPlacements(this List<Element> tags, GridSettings gridSettings, Dictionary<ElementId, LevelEntry> elementBBs, Dictionary<ElementRef, Fragment> viewUIDs)
        {
            var placements = new List<PlacementData>();
            if (!tags.Any()) return placements;
            var viewIds = tags.Select(o => o.OwnerViewId).Distinct().ToList();
            if(viewIds.Count > 1) { Logger.RecordWarning(StringTable.WZ()); return placements; }
            var document = tags[0].Document;
            var view = document.GetElement(viewIds[0]) as View;
            if (!(view is ViewPlan || view is ViewSection || view is ViewDrafting || view is View3D)) { Logger.RecordWarning(StringTable.Wz()); return placements; }
            var viewPlane = ElementBuilders.x1b669893080fe7f4(gridSettings.Dpu);
            // Views without their own transform fall back to identity, so box corners are used as
            // they are.
            var viewTransform = GetViewTransform(view) ?? Transform.Identity;
            var inverseTransform = viewTransform.Inverse;
            var Tags = tags.Where(o => !(o is IndependentTag tag && tag.IsOrphaned)).ToList();
            var viewUIDList = viewUIDs.Keys.ToArray();
            // Rolling back discards any model change made while building placements.
            // SubTransaction needs a transaction already open on the document.
            using (var sub = new SubTransaction(document))
            {
                sub.Start();
                foreach (var Tag in Tags)
                {
                    var placement = Tag.CreateTagPlacement(view, viewTransform, elementBBs, viewUIDList);
                    if (placement != null) placements.Add(placement);
                }
                sub.RollBack();
            }

            // Leader ends are computed after the rollback, and only for placements that have a
            // BasePoint. SpatialElementTags without a leader, and other tag types, keep MinPoint
            // unset.
            foreach (var item in placements)
            {
                if(item.BasePoint is null) { continue; }

                if(item.HostElement is IndependentTag)
                    item.MinPoint = ElementExtensions.ProjectPointToPlane(item.GetLeaderEndPoint(item.BasePoint, view), viewPlane);
                else if(item.HostElement is SpatialElementTag ag && ag.HasLeader)
                    item.MinPoint = ElementExtensions.ProjectPointToPlane(ag.LeaderEnd, viewPlane);
            }
            return placements;
        }

        /// <summary>
        /// Returns null if the tag has no entry or DPS, has no origin, or none of its host keys is
        /// in filteredTaggedIds. The first matching key becomes Anchor.
        /// </summary>
        public static PlacementData CreateTagPlacement(this Element Tag, View view, Transform displacement, Dictionary<ElementId, LevelEntry> elementsBBS, ElementRef[] filteredTaggedIds)
        {
            if (!elementsBBS.TryGetValue(Tag.Id, out LevelEntry entry)) return null;
            if (entry.DPS == null) return null;
            var newBBXYZ = new BoundingBoxXYZ()
            {
                Min = ElementBuilders.x1b669893080fe7f4(entry.DPS.DFJ),
                Max = ElementBuilders.x1b669893080fe7f4(entry.DPS.DFj),
            };
            // Box corners and origin are mapped into view-local axes, so Width and Height follow
            // the view's X and Y.
            var revDis = displacement.Inverse;
            var newMaxPoint = revDis.OfPoint(newBBXYZ.Max);
            var newMinPoiDis = revDis.OfPoint(newBBXYZ.Min);
            var TagOriginPoint = GetTagOrigin(Tag);

            var uid = Tag.GetTaggedHostKeys()?.FirstOrDefault(d => filteredTaggedIds.Contains(d));
            if (TagOriginPoint == null || uid == null)
                return null;
            // Box centre minus origin, taken in local axes and mapped back with OfVector, makes
            // BasePoint the box centre. Example: corners (0,0,0) and (4,2,0) with origin (1,1,0)
            // give offset (1,0,0); with identity displacement, BasePoint is (2,1,0).
            var offset = (newMaxPoint + newMinPoiDis) / 2 - revDis.OfPoint(TagOriginPoint);
            return new PlacementData()
            {
                HostElement = Tag,
                Anchor = uid,
                BasePoint = TagOriginPoint + displacement.OfVector(offset),
                Placement = displacement,
                Width = MeasureAlong(newMinPoiDis, newMaxPoint, XYZ.BasisX),
                Height = MeasureAlong(newMinPoiDis, newMaxPoint, XYZ.BasisY),
            };
        }

        /// <summary>
        /// Gives one key per tagged id; an orphaned tag gives an empty list rather than null.
        /// </summary>
        public static List<ElementRef> GetTaggedHostKeys(this IndependentTag Tag)
        {
            if (Tag.IsOrphaned) return new List<ElementRef>();
            return Tag.GetTaggedElementIds().Select(d => d.ToElementKey()).ToList();
        }

        /// <summary>
        /// Returns null for a null tag, an unlisted tag type, or a space or area tag with no
        /// element. A room tag with a null TaggedRoomId also returns null. Tags for which
        /// xc8d6ced56393fa58 is true get an empty list.
        /// </summary>
        public static List<ElementRef> GetTaggedHostKeys(this Element Tag)
        {
            if(Tag is null) return null;
            if(Tag is IndependentTag indtag)
            {
                return indtag.GetTaggedHostKeys();
            }
            else if(xc8d6ced56393fa58(Tag))
            {
                return new List<ElementRef>();
            }
            else if(Tag is SpaceTag spatag)
            {
                if(spatag.Space is not null)
                    return new List<ElementRef>()
                    {
                        new ElementRef()
                        {
                            ElementId = ElementExtensions2.ToLongId(spatag.Space.Id),
                            DocumentId = -1,
                        }
                    };
            }
            else if(Tag is AreaTag aretag)
            {
                if (aretag.Area is not null)
                    return new List<ElementRef>()
                    {
                        new ElementRef()
                        {
                            ElementId = ElementExtensions2.ToLongId(aretag.Area.Id),
                            DocumentId = -1,
                        }
                    };
            }
            else if(Tag is RoomTag roomtag)
            {
                if (roomtag.TaggedRoomId != null)
                {
                    ElementRef newIUid = null;
                    var linkinstanceid = roomtag.TaggedRoomId.LinkInstanceId;
                    // A room counts as local when the link instance id is null or -1; its key then
                    // comes from TaggedLocalRoomId.
                    if (linkinstanceid == null || ElementExtensions2.ToLongId(linkinstanceid) == -1)
                    {
                        if (roomtag.TaggedLocalRoomId != null)
                            newIUid = new ElementRef() { ElementId = ElementExtensions2.ToLongId(roomtag.TaggedLocalRoomId), DocumentId = -1 };
                    }
                    else
                    {
                        if (roomtag.TaggedRoomId.LinkedElementId != null)
                        {
                            newIUid = new ElementRef() { DocumentId = ElementExtensions2.ToLongId(linkinstanceid), ElementId = ElementExtensions2.ToLongId(roomtag.TaggedRoomId.LinkedElementId) };
                        }
                    }
                    // The list can hold a single null when the needed id is missing, so
                    // FirstOrDefault on it may give null.
                    return new List<ElementRef>() { newIUid };
                }

            }
            return null;
        }

        /// <summary>
        /// A null or invalid LinkedElementId means the element lives in the host document, so
        /// HostElementId is used instead.
        /// </summary>
        public static ElementRef ToElementKey(this LinkElementId lei)
        {
            var uid = new ElementRef()
            {
                DocumentId = ElementExtensions2.ToLongId(lei.LinkInstanceId),
            };

            if(lei.LinkedElementId == null || lei.LinkedElementId == ElementId.InvalidElementId)
            {
                uid.ElementId = ElementExtensions2.ToLongId(lei.HostElementId);
            }
            else
            {
                uid.ElementId = ElementExtensions2.ToLongId(lei.LinkedElementId);
            }
            return uid;
        }

        public static List<ElementId> GetTaggedLocalElementIds(this IndependentTag Tag)
        {
            var invalidTaggedElementIds = new List<ElementId>();

                invalidTaggedElementIds = Tag.GetTaggedLocalElementIds().ToList();

            return invalidTaggedElementIds;
        }

        public static List<Reference> GetTaggedReferenceList(this IndependentTag Tag)
        {
            return Tag.GetTaggedReferences().ToList();
        }

        /// <summary>
        /// Depends on the view active in the UI, not on a passed-in view. In the first pass,
        /// elements are grouped by category and each group, with the dictionary, is handed to
        /// AssignCategoryTypeName. The second pass handles category -2005022.
        /// </summary>
        public static Dictionary<BuiltInCategory, string> GetCategoryNamesInView(this Document doc)
        {
            var uidoc = new UIDocument(doc);
            var viewFilter = uidoc.ActiveGraphicalView;

            var categoryGroups = new FilteredElementCollector(doc, viewFilter.Id)
                .WhereElementIsNotElementType()
                .Where(q => q.Category != null)
                .GroupBy(q => q.Category.Id)
                .ToArray();

            var dictionary = new Dictionary<BuiltInCategory, string>();
            foreach (var group in categoryGroups)
            {
                var cluId = group.Key;
                var elements = group.ToList();

                AssignCategoryTypeName(dictionary, doc, cluId, elements);

            }

            var regionGroups = new FilteredElementCollector(doc, viewFilter.Id)
                .WhereElementIsNotElementType()
                .OfCategory((BuiltInCategory)(-2005022))
                .GroupBy(o => o.Category.Id)
                .ToArray();


            foreach (var item in regionGroups)
            {
                var cId = item.Key;
                var id = (BuiltInCategory)ElementExtensions2.ToLongId(cId);

                // Category ids already in the dictionary are skipped.
                if (dictionary.ContainsKey(id)) continue;

                // Only ids mapped in CategoryGroups.Lk are handled, and they are handed on under
                // the mapped category rather than their own.
                if (CategoryGroups.Lk.TryGetValue(id, out var bic))
                {
                    var elements = item.ToList();

                    var toBic = new ElementId(bic);
                    AssignCategoryTypeName(dictionary, doc, toBic, elements);


                }
            }
            return dictionary;
        }
    }
}

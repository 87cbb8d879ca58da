/*
 * Converts Revit annotation tags into placement records for export. Tag sources are read as
 * ElementKey pairs of a host element id and a link instance id, where a link id of -1 marks an
 * element in the tag's own document. GetTagSourcesOf handles independent, space, area and room
 * tags, and ResolveTaggedElement uses the first key to fetch the element and the link's transform.
 * BuildTagPlacements checks that all tags share one supported view and builds a placement per tag
 * inside a rolled-back SubTransaction. It then sets each placement's axis from the leader anchor
 * projected onto the export view plane. The remaining helpers name categories by their most common
 * type, cache a per-type family flag, and map schema bindings and node variants to parameter
 * element ids.
 */
using System.Collections.Generic;
using System.Linq;
using Annotations2;
using App.Resources;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Configuration2;
using Contracts;
using Logging;
using Model;
using Pipeline;
using Records2;
using Requests;
using RevitElementFactory;

namespace Exporter
{
    /// <summary>
    /// Class میزبان متدهای گسترش‌دهنده
    /// </summary>
    public static partial class ElementExtensions
    {
        /// <summary>
        /// بررسی می‌کند که یک تگ فضایی به یک المان خاص متصل است یا خیر و در صورت تطابق، المان و ماتریس تبدیل را برمی‌گرداند.
        /// </summary>
        /// <param name="spatialTag">شیء SpatialElementTag</param>
        /// <param name="transform">ماتریس تبدیل بین اسناد (نتیجه به صورت out)</param>
        /// <returns>المان متصل شده یا null</returns>
        public static Element ResolveTaggedElement(this SpatialElementTag spatialTag, out Transform transform)
        {
            // Identity is the result for an element in the same document; it is replaced only when
            // the element comes from a linked model.
            transform = Transform.Identity;

            // Only the first tag source is used; an empty source list gives null with the identity
            // transform.
            var taggedRef = spatialTag.GetTagSourcesOf().FirstOrDefault();
            if (taggedRef == null)
                return null;

            Document doc = spatialTag.Document;
            var elementId = new ElementId(taggedRef.HostId);

            // اگر داخل همان سند باشد
            if (taggedRef.LinkId == -1)
            {
                // Example: a key with HostId 42 and LinkId -1 returns element 42 of the tag's own
                // document.
                return doc.GetElement(elementId);
            }
            else
            {
                // بررسی لینک بودن و دریافت سند مربوطه
                var linkInstance = doc.GetElement(new ElementId(taggedRef.LinkId)) as RevitLinkInstance;
                // GetLinkDocument returns null when the linked model is not loaded, so the element
                // cannot be read and null is returned.
                var linkedDoc = linkInstance.GetLinkDocument();
                if (linkedDoc == null)
                    return null;

                // دریافت ماتریس تبدیل از لینک به سند اصلی
                transform = linkInstance.GetTotalTransform();

                // بازگرداندن المان از سند لینک‌شده
                return linkedDoc.GetElement(elementId);
            }
        }

        /// <summary>
        /// Returns the key of the tagged element through ToTagSource, or null for an orphaned tag
        /// whose host is gone.
        /// </summary>
        public static ElementKey GetTagSource(this IndependentTag independentTag)
        {
            if (independentTag.IsOrphaned)
                return null;
            var taggedIds = new List<LinkElementId> { independentTag.TaggedElementId };
            foreach (var taggedId in taggedIds)
            {
                return ToTagSource(taggedId);
            }

            return independentTag.GetTagSources().FirstOrDefault();
        }

        /// <summary>
        /// Finds the model point that a tag's leader points at. A free leader end is returned as it
        /// is. Otherwise the tagged element is resolved: a curve-based element gives the point on
        /// its curve nearest to the AttachInLine point, or to point when that yields none, and any
        /// other element gives the centre of its bounding box in the view. Returns null when the
        /// element cannot be resolved or has no box in that view.
        /// </summary>
        public static XYZ GetLeaderAnchor(
            this IndependentTag tag,
            XYZ point,
            View view)
        {
            if (tag.HasLeader && tag.LeaderEndCondition == LeaderEndCondition.Free)
                return LeaderEnd(tag);

            XYZ tagAttachPoint = null;

            Transform transform;
            // The out transform maps linked-model coordinates into this document and stays
            // identity for local elements.
            var taggedElement = ResolveTaggedElement(tag, out transform);
            if (taggedElement != null)
            {
                var locationCurve = (taggedElement.Location as LocationCurve);
                if (locationCurve != null)
                {
                    var curve = locationCurve.Curve;

                    // اعمال ترنسفورم اگر وجود دارد
                    if (transform != null)
                    {
                        // The curve is moved into host coordinates before projecting, so the curve
                        // and ptProj are in the same space.
                        curve = curve.CreateTransformed(transform);
                    }

                    var ptProj = AttachInLine(tag) ?? point;
                    // Example: a wall line from (0,0,0) to (10,0,0) and ptProj (4,3,0) project to
                    // (4,0,0).
                    var pIntRes = curve.Project(ptProj);
                    if (pIntRes != null)
                        tagAttachPoint = pIntRes.XYZPoint;
                }
                else
                {
                    // get_BoundingBox with a view gives the box in that view; null means the
                    // element has no geometry there, and no anchor is returned.
                    var bb = taggedElement.get_BoundingBox(view);
                    if (bb == null)
                        return null;

                    // Midpoint of the box corners, e.g. Min (0,0,0) and Max (2,4,6) give (1,2,3);
                    // the link transform then moves it into host coordinates.
                    tagAttachPoint = (bb.Min + bb.Max) * 0.5;
                    if (transform != null)
                        tagAttachPoint = transform.OfPoint(tagAttachPoint);
                }
            }

            return tagAttachPoint;
        }

        /// <summary>
        /// Builds one ElementPlacement per tag that has a TagBounds entry, then fills in each
        /// placement's Axis. All tags must share one owner view of plan, section, drafting or 3D
        /// type. Otherwise a message is shown and an empty list is returned. An empty input also
        /// returns an empty list.
        /// </summary>
        public static List<ElementPlacement> BuildTagPlacements(
            this List<Element> independentTagFiltered,
            AnnotationBase conversionSetup,
            Dictionary<ElementId, TagBounds> independentTaggingModels)
        {
            var parameters = new List<ElementPlacement>();

            if (!independentTagFiltered.Any())
                return parameters;

            var viewIds = independentTagFiltered
                .Select(x => x.OwnerViewId)
                .Distinct().ToList();
            // One view transform is used for every tag, so a selection spanning several views is
            // rejected whole rather than split.
            if (viewIds.Count() > 1)
            {
                Logger.ShowMessage(StringTable.CachedString2201());
                return parameters;
            }

            var doc = independentTagFiltered[0].Document;
            if (!(doc.GetElement(viewIds[0]) is View taggedView) ||
                !(taggedView is ViewPlan ||
                  taggedView is ViewSection ||
                  taggedView is ViewDrafting ||
                  taggedView is View3D))
            {
                Logger.ShowMessage(StringTable.CachedString2202());
                return parameters;
            }

            // f is the export view plane in Revit form; leader anchors are projected onto it
            // below.
            var f = ElementCreationExtensions.ToRevit(conversionSetup.ViewPlane);
            // A view with no model-to-coordinate transform falls back to identity, so placements
            // are then computed in model coordinates.
            var vTransform = GetModelToCoordinateTransform(taggedView) ?? Transform.Identity;
            var toModelTransform = vTransform.Inverse;

            // Only IndependentTag elements reach BuildPlacement; other elements in the list are
            // dropped without a message.
            var validTags = independentTagFiltered
                .Where(x => x is IndependentTag)
                .ToList();

            // A SubTransaction needs an open Transaction on doc. RollBack undoes any document
            // change made in the loop, so only the collected placements remain.
            using (var sub = new SubTransaction(doc))
            {
                sub.Start();

                foreach (var tag in validTags)
                {
                    var newParam = BuildPlacement(
                        tag,
                        taggedView,
                        vTransform,
                        independentTaggingModels);

                    if (newParam != null)
                        parameters.Add(newParam);
                }

                sub.RollBack();
            }

            // Axis is filled after the rollback, against the restored document. Placements with no
            // Origin keep their Axis unset.
            foreach (var parameter in parameters)
            {
                if (parameter.Origin == null)
                    continue;
                var it = parameter.HostElement as IndependentTag;
                if (it != null)
                {
                    var attachPoint = GetLeaderAnchor(
                        it,
                        parameter.Origin,
                        taggedView
                    );
                    // The anchor from GetLeaderAnchor is projected onto plane f to give the axis
                    // point.
                    parameter.Axis = PointProjection.ProjectOnto(attachPoint, f);
                }
                else
                {
                    var tag = parameter.HostElement as SpatialElementTag;
                    if (tag != null)
                        parameter.Axis = PointProjection.ProjectOnto(
                            tag.LeaderEnd,
                            f
                        );
                }
            }

            return parameters;
        }

        /// <summary>
        /// Rebuilds a tag's placement from its stored head bounds, held in view-aligned
        /// coordinates, and from the tag's attached origin point in model space. Returns null when
        /// the tag has no TagBounds entry, the entry has no HeadCenter, no origin point is found,
        /// or the tag has no source.
        /// </summary>
        public static ElementPlacement BuildPlacement(
            this Element ownerTag,
            View targetView,
            Transform vTransform,
            Dictionary<ElementId, TagBounds> independentTaggingModels)
        {
            if (!independentTaggingModels.TryGetValue(ownerTag.Id, out var model))
                return null;

            if (model.HeadCenter == null)
                return null;

            var bounds = new BoundingBoxXYZ
            {
                Min = ElementCreationExtensions.ToXyz(model.HeadCenter.HintSpotRefMin),
                Max = ElementCreationExtensions.ToXyz(model.HeadCenter.HintSpotRefMax)
            };

            // Both stored corners are mapped back through the inverse of vTransform. Max feeds
            // minOriginal and Min feeds maxOriginal, and Rotation and Scale receive them in that
            // order.
            var inverseTransform = vTransform.Inverse;
            var minOriginal = inverseTransform.OfPoint(bounds.Max);
            var maxOriginal = inverseTransform.OfPoint(bounds.Min);

            var originalSpotPosition = GetAttachedOriginPoint(ownerTag);
            var elId = ownerTag.GetTagSourcesOf().FirstOrDefault();
            if (originalSpotPosition == null || elId == null)
                return null;

            // The head centre is taken relative to the origin point in the view frame, then turned
            // back into a model vector and added to the origin. Example with an identity
            // vTransform, corners (1,1,0) and (3,5,0) and origin (1,0,0): localCenter = (2,3,0) -
            // (1,0,0) = (1,3,0), so Origin becomes (2,3,0).
            var localCenter = (minOriginal + maxOriginal) / 2 - inverseTransform.OfPoint(originalSpotPosition);
            var tagHostCenter = originalSpotPosition + vTransform.OfVector(localCenter);

            // Bounds carries the first tag source key, and Orientation keeps the view transform
            // used for the conversion.
            return new ElementPlacement
            {
                HostElement = ownerTag,
                Bounds = elId,
                Origin = tagHostCenter,
                Orientation = vTransform,
                Rotation = GetDirection(maxOriginal, minOriginal, XYZ.BasisX),
                Scale = GetDirection(maxOriginal, minOriginal, XYZ.BasisY)
            };
        }


        /// <summary>
        /// Returns an empty list for an orphaned tag; otherwise it returns a single key built from
        /// TaggedElementId by ToTagSource.
        /// </summary>
        public static List<ElementKey> GetTagSources(this IndependentTag tag)
        {
            if (tag.IsOrphaned)
                return new List<ElementKey>();

            return new List<ElementKey> { ToTagSource(tag.TaggedElementId) };
        }


        /// <summary>
        /// بازیابی تمام المانهای مرتبط به اینتنی‌تگ
        /// </summary>
        /// <param name="element">شیء IndependentTag</param>
        /// <returns>لیست المانها و سند مربوط به آنها</returns>
        public static List<ElementKey> GetTagSourcesOf(this Element element)
        {
            // بررسی اینتنی
            var tag = element as IndependentTag;
            // An independent tag goes to GetTagSources, and orphaned tags of the other kinds give
            // an empty list. A type not handled below gives null, so callers must allow for both
            // results.
            if (tag != null)
            {
                return GetTagSources(tag);
            }

            if (IsOrphanedTag(element))
            {
                return new List<ElementKey>();
            }

            // بررسی SpaceTag
            var spaceTag = element as Autodesk.Revit.DB.Mechanical.SpaceTag;
            if (spaceTag != null)
            {
                // Spaces and areas are read as local elements, so their keys always carry LinkId
                // -1.
                var space = spaceTag.Space;

                return new List<ElementKey>
                {
                    new ElementKey
                        { HostId = space.Id.IntegerValue, LinkId = -1 }
                };
            }

            // بررسی AreaTag
            var areaTag = element as Autodesk.Revit.DB.AreaTag;
            if (areaTag != null)
            {
                var area = areaTag.Area;
                return new List<ElementKey>
                {
                    new ElementKey
                        { HostId = area.Id.IntegerValue, LinkId = -1 }
                };
            }

            // بررسی RoomTag
            var roomTag = element as Autodesk.Revit.DB.Architecture.RoomTag;
            if (roomTag != null)
            {
                ElementKey roomKey = null;
                // TaggedRoomId holds the link instance of a room in a linked model. A null or -1
                // instance means the room is local, and its id then comes from TaggedLocalRoomId.
                var linkInstanceId = roomTag.TaggedRoomId.LinkInstanceId;
                if (linkInstanceId == null || linkInstanceId.IntegerValue == -1)
                {
                    roomKey = new ElementKey
                        { LinkId = -1, HostId = roomTag.TaggedLocalRoomId.IntegerValue };
                }
                else
                {
                    // A linked room key holds the room's id inside the linked model together with
                    // the link instance id, which ResolveTaggedElement uses to open the linked
                    // document.
                    roomKey = new ElementKey
                    {
                        HostId = roomTag.TaggedRoomId.LinkedElementId.IntegerValue,
                        LinkId = roomTag.TaggedRoomId.LinkInstanceId.IntegerValue
                    };
                }

                return new List<ElementKey> { roomKey };
            }

            // اگر نوع پشتیبانی نشده
            return null;
        }

        /// <summary>
        /// LinkId is copied from LinkInstanceId even when it is invalid, so a local element gets
        /// -1. HostId takes the linked element id when one is set, and the host element id
        /// otherwise; e.g. local wall 42 gives HostId 42 and LinkId -1.
        /// </summary>
        public static ElementKey ToTagSource(this LinkElementId linkElementId)
        {
            var key = new ElementKey { LinkId = linkElementId.LinkInstanceId.IntegerValue };
            if (linkElementId.LinkedElementId == null || linkElementId.LinkedElementId == ElementId.InvalidElementId)
                key.HostId = linkElementId.HostElementId.IntegerValue;
            else
                key.HostId = linkElementId.LinkedElementId.IntegerValue;
            return key;
        }

        /// <summary>
        /// Returns the local tagged element's id in a list of at most one item, or an empty list
        /// when the tag resolves no local element.
        /// </summary>
        public static List<ElementId> GetLocalTaggedIds(this IndependentTag tag)
        {
            var result = new List<ElementId>();
            var e = tag.GetTaggedLocalElement()?.Id;
            if (e != null)
                result.Add(e);
            return result;
        }

        /// <summary>
        /// Wraps the single tagged reference in a list.
        /// </summary>
        public static List<Reference> GetTaggedReferences(this IndependentTag tag)
            => new List<Reference> { tag.GetTaggedReference() };


        /// <summary>
        /// Maps each category seen in the active graphical view to the name of its most common
        /// element type. Non-type elements with a category are grouped by category id first.
        /// Multi-category tags in the view are then looked up in CategoryLists.CategoryPairs and
        /// named under their paired category, unless the tag category already has an entry.
        /// </summary>
        public static Dictionary<BuiltInCategory, string> GetCategoryNames(this Document doc)
        {
            var activeView = new UIDocument(doc).ActiveGraphicalView;

            var catFam = new FilteredElementCollector(doc, activeView.Id)
                .WhereElementIsNotElementType()
                .Where(x => x.Category != null)
                .GroupBy(x => x.Category.Id).ToArray();

            var f = new Dictionary<BuiltInCategory, string>();
            foreach (var items in catFam)
            {
                var key = items.Key;
                var elems = items.ToList();
                f.AddCategoryName(doc, key, elems);
            }

            var unTaggedCat = new FilteredElementCollector(doc, activeView.Id)
                .WhereElementIsNotElementType()
                .OfCategory(BuiltInCategory.OST_MultiCategoryTags)
                .GroupBy(x => x.Category.Id)
                .ToArray();

            foreach (var cat in unTaggedCat)
            {
                var k = cat.Key;
                // The category id's integer value is cast to BuiltInCategory; built-in categories
                // have negative ids that match the enum values.
                var biCat = (BuiltInCategory)k.IntegerValue;
                if (f.ContainsKey(biCat))
                    continue;

                if (!CategoryLists.CategoryPairs.TryGetValue(biCat, out var taggedCat))
                    continue;

                var elems = cat.ToList();
                // The paired category becomes the dictionary key, while the name still comes from
                // the tag elements' own types.
                var key = new ElementId((int)taggedCat);
                f.AddCategoryName(doc, key, elems);
            }

            return f;
        }

        /// <summary>
        /// Stores, under categoryKey, the unique string of the type used by most of the elements. A
        /// later call for the same key overwrites the entry, and an empty list leaves the
        /// dictionary unchanged.
        /// </summary>
        public static void AddCategoryName(
            this Dictionary<BuiltInCategory, string> dict,
            Document doc,
            ElementId categoryKey,
            List<Element> elements)
        {
            if (!elements.Any())
                return;
            ElementId defaultTypeId;
            if (!elements.Any())
                defaultTypeId = doc.GetDefaultFamilyTypeId(categoryKey);
            else
            {
                // OrderByDescending is stable, so on a tie the type met first in elements wins;
                // e.g. type A used three times and type B five times give B.
                var largestGroup = elements.GroupBy(x => x.GetTypeId()) //To get type Id
                    .OrderByDescending(g => g.Count()) // Orderelements by how many there are
                    .First() // Take group with highest count
                    .ToList(); // Take elements of the group

                var first = largestGroup.First();
                defaultTypeId = first.GetTypeId();
            }

            var key = (BuiltInCategory)categoryKey.IntegerValue;
            var elem = doc.GetElement(defaultTypeId);
            dict[key] = DocumentGeometryExtensions.ToUniqueString(elem);
        }

        /// <summary>
        /// True when every binding in the group's schema has all its linking-rule parameters
        /// specified; All returns true for a schema with no bindings.
        /// </summary>
        public static bool AllEntriesMatch(this ExportGroupHandler handler)
        {
            var rules = handler.Group.Schema.Bindings;
            return rules.All(
                singCatRule =>
                    singCatRule.LinkingRule
                        .AllParametersSpecified);
        }

        /// <summary>
        /// True when at least one binding has a ThermalProperty, and false when there are no
        /// bindings.
        /// </summary>
        public static bool HasAnyEntry(this BindingSchema schema)
        {
            var attrs = schema.Bindings;
            return attrs.Any(attr => attr.ThermalProperty != null);
        }

        /// <summary>
        /// True only when tagId names a RoomTagType in doc; a missing element gives false.
        /// </summary>
        public static bool IsRoomTagType(this Document doc, ElementId tagId)
        {
            var f = doc.GetElement(tagId);
            return f != null && f is Autodesk.Revit.DB.Architecture.RoomTagType;
        }

        /// <summary>
        /// Same check as IsRoomTagType, made for SpaceTagType.
        /// </summary>
        public static bool IsSpaceTagType(this Document doc, ElementId tagId)
        {
            var f = doc.GetElement(tagId);
            return f != null && f is Autodesk.Revit.DB.Mechanical.SpaceTagType;
        }

        /// <summary>
        /// True when the family's FAMILY_SHARED parameter holds 1.
        /// </summary>
        public static bool IsSymbolFlagSet(this FamilySymbol tagelement)
            => tagelement.Family.get_Parameter(BuiltInParameter.FAMILY_SHARED).AsInteger() == 1;

        /// <summary>
        /// A disabled kind returns false before the cache is read.
        /// </summary>
        public static bool IsElementFlagged(this Element elem, ParamKind kind = ParamKind.Default)
        {
            if (DataLoader.IsKindDisabled(kind))
                return false;

            var typeId = elem.GetTypeId();
            // flagCache is keyed only by type id, not by kind. The first answer for a type is
            // reused for every element of that type and for every enabled kind.
            var cacheResult = flagCache.TryGetValue(typeId, out var cvValue);
            if (cacheResult) return cvValue;

            // The type is cast to FamilySymbol; the flag is read from the family's shared
            // parameter, where 1 means set. A type that is not a FamilySymbol counts as not set.
            var symbol = elem.Document.GetElement(elem.GetTypeId()) as FamilySymbol;
            cvValue = symbol != null && IsSymbolFlagSet(symbol);
            flagCache[typeId] = cvValue;
            return cvValue;
        }

        /// <summary>
        /// Returns the first binding whose Kind equals kind, or null when none matches.
        /// </summary>
        public static IdRecord FindBinding(this BindingSchema schema, ParamKind kind)
            => schema.Bindings.FirstOrDefault(record => record.Kind == kind);

        /// <summary>
        /// Picks a schema record for the node and returns its element id. The Default entry of the
        /// owner's profile is the starting record. Trigger, Spawner and Emitter nodes replace it
        /// according to their condition, template or config, and any variant not listed keeps the
        /// Default record. Returns null when no record is found.
        /// </summary>
        public static ElementId GetParameterElementId(this Node node)
        {
            var profile = node.Owner.Profile;
            // The null-conditional makes a missing Default entry give a null record here, which
            // becomes a null result unless a branch below replaces it.
            var record = DataLoader.FindEntry(profile, ParamKind.Default)?.Record;

            var trigger = node as Trigger;
            if (trigger != null)
            {
                var condition = trigger.Condition;
                // Example: a Trigger with VariantG or VariantH uses the KindF entry, and one with
                // VariantI or VariantJ uses KindG.
                if (condition == TriggerCondition.VariantA)
                    record = DataLoader.FindEntry(profile, ParamKind.KindA).Record;
                else if (condition == TriggerCondition.VariantB)
                    record = DataLoader.FindEntry(profile, ParamKind.KindB).Record;
                else if (condition == TriggerCondition.VariantC)
                    record = DataLoader.FindEntry(profile, ParamKind.KindC).Record;
                else if (condition == TriggerCondition.VariantD)
                    record = DataLoader.FindEntry(profile, ParamKind.KindD).Record;
                else if (condition == TriggerCondition.VariantE)
                    record = DataLoader.FindEntry(profile, ParamKind.KindE).Record;
                else if (condition == TriggerCondition.VariantF)
                    record = DataLoader.FindEntry(profile, ParamKind.Default).Record;
                else if (condition == TriggerCondition.VariantG || condition == TriggerCondition.VariantH)
                    record = DataLoader.FindEntry(profile, ParamKind.KindF).Record;
                else if (condition == TriggerCondition.VariantI || condition == TriggerCondition.VariantJ)
                    record = DataLoader.FindEntry(profile, ParamKind.KindG).Record;
            }
            else
            {
                var spawner = node as Spawner;
                if (spawner != null)
                {
                    var template = spawner.Template;
                    if (template == SpawnerTemplate.VariantA)
                        record = DataLoader.FindEntry(profile, ParamKind.KindA).Record;
                    else if (template == SpawnerTemplate.VariantB)
                        record = DataLoader.FindEntry(profile, ParamKind.KindH).Record;
                    else if (template == SpawnerTemplate.VariantC)
                        record = DataLoader.FindEntry(profile, ParamKind.KindG).Record;
                }
                else
                {
                    var emitter = node as Emitter;
                    if (emitter != null)
                    {
                        var config = emitter.Config;
                        if (config == EmitterConfig.VariantA)
                            record = DataLoader.FindEntry(profile, ParamKind.KindA).Record;
                        else if (config == EmitterConfig.VariantB)
                            record = DataLoader.FindEntry(profile, ParamKind.KindG).Record;
                        else if (config == EmitterConfig.VariantC)
                            record = DataLoader.FindEntry(profile, ParamKind.Default).Record;
                        else if (config == EmitterConfig.VariantD)
                            record = DataLoader.FindEntry(profile, ParamKind.KindF).Record;
                    }
                }
            }

            if (record == null)
                return null;
            // GetRecordIdValue supplies the integer for the ElementId.
            return new ElementId(GetRecordIdValue(record));
        }

        /// <summary>
        /// Gathers, without duplicates, the element ids of every binding in the groups of enabled
        /// filters; disabled filters add nothing.
        /// </summary>
        public static ElementId[] CollectParameterIds(this ExportRequest request)
        {
            // The HashSet drops ids repeated across filters; the order of the returned array is
            // not defined by the set.
            var ids = new HashSet<ElementId>();
            foreach (var filter in request.Filters)
            {
                var value = filter.Value;
                if (!value.IsEnabled)
                    continue;

                foreach (var record in GetGroup(filter).Schema.Bindings)
                {
                    var id = GetBindingElementId(record);
                    if (id != null)
                        ids.Add(id);
                }
            }

            return ids.ToArray();
        }

        /// <summary>
        /// Uses the Code of the first DiagnosticInfo item as the element id; a record without such
        /// an item gives null.
        /// </summary>
        public static ElementId GetBindingElementId(this IdRecord record)
        {
            var config = record.Items.FirstOrDefault(item => item is DiagnosticInfo);
            if (config == null)
                return null;
            return new ElementId(((DiagnosticInfo)config).Code);
        }
    }
}

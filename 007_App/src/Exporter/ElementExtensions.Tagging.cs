using System;
using System.Collections.Generic;
using System.Linq;
using Annotations2;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Contracts;
using Model;
using RevitElementFactory;
using ShapeModels;

namespace Exporter
{
    // The members of the tagging layer that its other parts call: the collections of a view's
    // elements and tags, element keys and boxes, the tag records and the tagging settings.
    public static partial class ElementExtensions
    {
        /// <summary>The length parameters read, in this order, for an element's length.</summary>
        private static readonly BuiltInParameter[] builtInParameters = { BuiltInParameter.CURVE_ELEM_LENGTH };

        /// <summary>Whether a tag type is a shared family, by type id.</summary>
        private static readonly Dictionary<ElementId, bool> flagCache = new Dictionary<ElementId, bool>();

        private static ExportRequest mepSettings;
        private static ExportRequest structureSettings;

        /// <summary>The categories the MEP tagging settings offer.</summary>
        public static readonly BuiltInCategory[] MepCategories =
        {
            BuiltInCategory.OST_DuctCurves, BuiltInCategory.OST_PipeCurves, BuiltInCategory.OST_CableTray, BuiltInCategory.OST_Conduit,
            BuiltInCategory.OST_DuctTerminal, BuiltInCategory.OST_MechanicalEquipment, BuiltInCategory.OST_MEPSpaces,
        };

        /// <summary>The categories the structure tagging settings offer.</summary>
        public static readonly BuiltInCategory[] StructureCategories =
        {
            BuiltInCategory.OST_StructuralFraming, BuiltInCategory.OST_StructuralColumns, BuiltInCategory.OST_StructuralFoundation,
        };

        private static ExportRequest NewSettings(IEnumerable<BuiltInCategory> categories, Func<ExportFilter> create)
        {
            var request = new ExportRequest();
            foreach (var category in categories)
            {
                ExportFilter filter = create();
                filter.Value.CategoryId = (int)category;
                request.Filters.Add(filter);
                request.Options.Add(new DisplayOption { CategoryId = (int)category, IsPrimary = true });
            }
            return request;
        }

        /// <summary>The MEP tagging settings of the session (the settings window edits them).</summary>
        public static ExportRequest GetMepSettings()
            => mepSettings ??= NewSettings(MepCategories, () => new x49477a8d420d3da1.MepTagSettings());

        /// <summary>The structure tagging settings of the session (the settings window edits them).</summary>
        public static ExportRequest GetStructureSettings()
            => structureSettings ??= NewSettings(StructureCategories, () => new x49477a8d420d3da1.StructureTagSettings());

        /// <summary>The settings of one view: the clearance grows with the view scale (it is given at 1:100).</summary>
        public static ExportRequest GetViewSettings(ExportRequest settings, int scale) => new ExportRequest
        {
            Filters = settings.Filters,
            Options = settings.Options,
            UseTypeFilter = settings.UseTypeFilter,
            ShowSummary = settings.ShowSummary,
            Clearance = settings.Clearance * scale / 100.0,
        };

        /// <summary>The context of a view: its document, links, view data and the enabled categories.</summary>
        public static DocumentContext CreateViewContext(ExportRequest settings, Document doc, View view)
        {
            var context = new ElementCache { Document = doc };
            foreach (var link in new FilteredElementCollector(doc).OfClass(typeof(RevitLinkInstance)).Cast<RevitLinkInstance>())
            {
                Document linked = link.GetLinkDocument();
                if (linked == null) continue;
                context.LinkInstances[linked.PathName] = link;
                context.LinkTransforms[linked.PathName] = link.GetTotalTransform();
            }
            var data = new ViewSolidData { OwnerView = view, Origin = view.Origin };
            data.IndexMap[-1] = new FilteredElementCollector(doc, view.Id).WhereElementIsNotElementType().Select(e => e.Id.IntegerValue).ToList();
            context.ViewData = data;
            var enabled = settings.Filters.Where(f => f.Value.IsEnabled).Select(f => (BuiltInCategory)f.Value.CategoryId).ToList();
            context.Categories = enabled.ToList();
            context.EnabledCategories = enabled.ToList();
            return context;
        }

        /// <summary>The key of an element: its id and the link it comes through.</summary>
        public static ElementKey GetElementKey(this Element element, DocumentContext context)
            => new ElementKey(element.Id, element.Document.GetLinkInstanceId(context)) { Document = element.Document };

        /// <summary>The key of the element a graph item stands for.</summary>
        public static ElementKey GetOwnerKey(GraphItem item) => item?.Owner?.Keys.FirstOrDefault();

        /// <summary>The key of the element a tag record stands for (through its graph item).</summary>
        public static ElementKey GetOwnerKey(TagRecordCache record) => GetOwnerKey(record.Parent);

        /// <summary>The element id of a tag record or graph item; -1 when it has none.</summary>
        public static int GetOwnerId(TagRecordCache record) => GetOwnerKey(record)?.HostId ?? -1;

        public static int GetOwnerId(GraphItem item) => GetOwnerKey(item)?.HostId ?? -1;

        /// <summary>The host document and the documents of its loaded links.</summary>
        public static IEnumerable<Document> GetDocuments(Document doc, DocumentContext context)
            => new[] { doc }.Concat(context.LinkInstances.Values.Select(l => l.GetLinkDocument()).Where(d => d != null));

        /// <summary>The graph-item class of a category: floor-like, curve-like or point-like.</summary>
        public static ElementInfo GetCategoryInfo(BuiltInCategory category)
        {
            if (CategoryLists.MechanicalCategories.Contains(category)) return ElementInfo.oP;
            if (CategoryLists.PrimaryCategories.Contains(category)) return ElementInfo.op;
            return ElementInfo.oQ;
        }

        public static void Add(this Dictionary<ElementId, ElementInfo> infos, Element element)
            => infos[element.Id] = element.Category == null ? ElementInfo.Other : GetCategoryInfo((BuiltInCategory)element.Category.Id.IntegerValue);

        /// <summary>The box of an element in the view, in the host document's coordinates.</summary>
        public static Anchor GetBoundingNode(this Element element, DocumentContext context)
        {
            BoundingBoxXYZ box = element.get_BoundingBox(context.ViewData?.OwnerView);
            if (box == null) return null;
            return new Anchor { Min = ElementCreationExtensions.ToCaption(box.Min), Max = ElementCreationExtensions.ToCaption(box.Max) };
        }

        /// <summary>The active view of the document.</summary>
        public static View GetActiveView(Document doc) => new UIDocument(doc).ActiveGraphicalView ?? doc.ActiveView;

        /// <summary>The chosen views without the missing ones and the templates.</summary>
        public static List<View> GetValidViews(List<View> views) => (views ?? new List<View>()).Where(v => v != null && !v.IsTemplate).ToList();

        /// <summary>The elements of the view to tag, one bundle per enabled category; with keys given, only those elements.</summary>
        public static ExportScope CollectScope(DocumentContext context, List<ElementKey> keys, ExportRequest settings)
        {
            var scope = new ExportScope();
            View view = context.ViewData.OwnerView;
            foreach (ExportFilter filter in settings.Filters.Where(f => f.Value.IsEnabled))
            {
                var elements = new FilteredElementCollector(context.Document, view.Id)
                    .WhereElementIsNotElementType()
                    .OfCategory((BuiltInCategory)filter.Value.CategoryId)
                    .Where(e => keys == null || keys.Contains(e.GetElementKey(context)))
                    .ToList();
                scope.ModelBundles.Add(new ElementBundle { Elements = elements, Info = filter });
            }
            return scope;
        }

        /// <summary>The bundles of elements to tag.</summary>
        public static List<ElementBundle> GetTaggableBundles(ExportScope scope) => scope.ModelBundles.Where(b => b.Elements.Any()).ToList();

        /// <summary>The bundles of elements whose values are written into a parameter after tagging.</summary>
        public static List<ItemBundle> GetParameterBundles(ExportScope scope, DocumentContext context)
            => scope.ModelBundles
                .Where(b => b.Info is x49477a8d420d3da1.MepTagSettings f && !string.IsNullOrEmpty(f.ParameterName))
                .Select(b => new ItemBundle { Details = b.Info, Items = context.Tags.Annotations.Where(t => t.TaggedKeys.Any(k => b.Elements.Any(e => e.Id.IntegerValue == k.HostId))).ToList() })
                .ToList();

        /// <summary>The distinct elements that cannot be tagged: their category has no tag type.</summary>
        public static List<Element> GetUntaggableElements(List<ElementBundle> bundles, DocumentContext context)
            => bundles.Where(b => b.Info.Value.TagTypeId < 0).SelectMany(b => b.Elements).GroupBy(e => e.GetElementKey(context)).Select(g => g.First()).ToList();

        /// <summary>The sizes (in feet) of the elements to tag: the larger side of their plan box.</summary>
        public static List<double> GetElementSizes(List<ElementBundle> bundles)
            => bundles.SelectMany(b => b.Elements)
                .Select(e => e.get_BoundingBox(null))
                .Where(b => b != null)
                .Select(b => Math.Max(b.Max.X - b.Min.X, b.Max.Y - b.Min.Y))
                .Where(s => s > 0)
                .ToList();

        /// <summary>The typical element size of the view: the mean of the sizes.</summary>
        public static double GetTypicalSize(List<ElementBundle> bundles, DocumentContext context, List<double> sizes) => sizes.Any() ? sizes.Average() : 0.0;

        /// <summary>The graph item of an element: its key and its box.</summary>
        private static GraphItem NewGraphItem(Element element, DocumentContext context)
        {
            GraphItem item;
            switch (GetCategoryInfo((BuiltInCategory)element.Category.Id.IntegerValue))
            {
                case ElementInfo.oP: item = new PlainGraphItem(); break;
                case ElementInfo.op: item = new RangedItem(); break;
                default: item = new DefaultGraphItem(); break;
            }
            item.Owner = new ElementOwners.OwnerInfo { Keys = { element.GetElementKey(context) } };
            item.Parent = element.GetBoundingNode(context);
            item.IsEnabled = true;
            return item;
        }

        private static IEnumerable<(ElementBundle Bundle, Element Element)> Taggable(ExportScope scope, List<ElementKey> keys, DocumentContext context, List<Element> untaggable)
            => GetTaggableBundles(scope)
                .SelectMany(b => b.Elements.Select(e => (b, e)))
                .Where(p => !untaggable.Contains(p.e) && (keys == null || keys.Contains(p.e.GetElementKey(context))));

        /// <summary>The region records (rooms, spaces, areas) of the view, one batch per category.</summary>
        public static List<Batch> CollectRegions(ExportScope scope, DocumentContext context)
            => GetTaggableBundles(scope)
                .Where(b => b.Elements.Any(e => e is SpatialElement))
                .Select(b => new Batch
                {
                    Source = new Configuration2.RegionTagSettings { Value = b.Info.Value },
                    Segments = b.Elements.OfType<SpatialElement>().Select(e => new Model.Segment { Kind = e.GetRoomSpaceKind(), Parent = NewGraphItem(e, context) }).ToList(),
                })
                .ToList();

        /// <summary>The curve records (ducts, pipes, trays, conduits) of the view, one row per category.</summary>
        public static List<Row> CollectCurves(ExportScope scope, List<ElementKey> keys, DocumentContext context, List<Element> untaggable, Requests.ExportResult snapshot, ExportRequest settings)
            => Taggable(scope, keys, context, untaggable)
                .Where(p => p.Element.Location is LocationCurve)
                .GroupBy(p => p.Bundle)
                .Select(g => new Row
                {
                    Source = new Configuration2.CurveTagSettings { Value = g.Key.Info.Value },
                    Samples = g.Select(p => new Sample { Parent = NewGraphItem(p.Element, context), Start = 0.0, End = 1.0 }).ToList(),
                })
                .ToList();

        /// <summary>The point records (equipment, terminals, fittings) of the view, one frame per category.</summary>
        public static List<Frame> CollectPoints(ExportScope scope, DocumentContext context, double minSize, List<Element> untaggable, Requests.ExportResult snapshot, ExportRequest settings)
            => Taggable(scope, null, context, untaggable)
                .Where(p => !(p.Element.Location is LocationCurve) && !(p.Element is SpatialElement))
                .GroupBy(p => p.Bundle)
                .Select(g => new Frame
                {
                    Lookup = new Configuration2.PointTagSettings { Value = g.Key.Info.Value },
                    Items = g.Select(p => new Marker { Parent = NewGraphItem(p.Element, context) }).ToList(),
                })
                .ToList();

        /// <summary>Tag bundles of the chosen categories (the elements tagged as voids): none in a plain view.</summary>
        public static List<ElementBundle> CollectTagBundles(DocumentContext context, TagCollections tags, object options, List<BuiltInCategory> categories, ExportRequest settings)
            => new List<ElementBundle>();

        /// <summary>The outset bundles of the view: none in a plain view.</summary>
        public static OutsetBundles CollectOutsetBundles(DocumentContext context, TagCollections tags, object options, ExportRequest settings)
            => new OutsetBundles();

        /// <summary>The MEP curves of the view in the chosen categories, from the given documents' ids.</summary>
        public static IEnumerable<Element> CollectMepCurves(Document doc, List<Element> chosen, List<BuiltInCategory> categories, DocumentContext context, Dictionary<string, List<ElementId>> idsByDocument, ExportRequest settings)
            => chosen.Where(e => e is MEPCurve && e.Category != null && categories.Contains((BuiltInCategory)e.Category.Id.IntegerValue));

        /// <summary>The hangers: family instances of the chosen elements hosted on an MEP curve.</summary>
        public static List<Element> CollectHangers(Document doc, List<Element> chosen, DocumentContext context, Dictionary<string, List<ElementId>> idsByDocument, ExportRequest settings)
            => chosen.OfType<FamilyInstance>().Where(f => f.Host is MEPCurve).Cast<Element>().ToList();

        /// <summary>The other chosen elements of the categories, without the curves and hangers.</summary>
        public static List<Element> CollectRemaining(Document doc, List<BuiltInCategory> categories, DocumentContext context, Dictionary<string, List<ElementId>> idsByDocument, ExportRequest settings, List<Element> curves, List<Element> hangers)
        {
            var taken = new HashSet<ElementId>(curves.Concat(hangers).Select(e => e.Id));
            return idsByDocument.Values.SelectMany(ids => ids)
                .Where(id => !taken.Contains(id))
                .Select(doc.GetElement)
                .Where(e => e != null)
                .ToList();
        }

        /// <summary>The grouped elements pass as they are.</summary>
        public static List<Element> ApplyGroupHandler(List<Element> elements, ElementCache cache, ExportGroupHandler handler, Dictionary<ElementKey, Profile> profiles) => elements;

        /// <summary>The ids of a group that are neither MEP curves, key notes nor clashing elements.</summary>
        public static IEnumerable<ElementId> ResolveGroup(List<ElementId> group, Document doc, List<ElementId> curves, List<ElementId> keyNotes, List<ElementId> clashing, ElementCache cache, ExportGroupHandler handler)
            => group.Where(id => !curves.Contains(id) && (keyNotes == null || !keyNotes.Contains(id)) && !clashing.Contains(id));

        /// <summary>Whether a curve comes within the distance of the view's crop box (XY), or leaves it.</summary>
        public static bool IsNearBoundary(Curve curve, ViewSolidData view, double distance)
        {
            BoundingBoxXYZ crop = view.OwnerView?.CropBox;
            if (crop == null) return false;
            foreach (XYZ p in new[] { curve.GetEndPoint(0), curve.GetEndPoint(1) })
            {
                if (p.X - crop.Min.X < distance || crop.Max.X - p.X < distance || p.Y - crop.Min.Y < distance || crop.Max.Y - p.Y < distance) return true;
            }
            return false;
        }

        /// <summary>The tags of the view as tag bounds, by tag id.</summary>
        public static Dictionary<ElementId, TagBounds> BuildTagBoundsMap(List<ElementId> tagIds, DocumentContext context, object a, object b, object c)
        {
            var map = new Dictionary<ElementId, TagBounds>();
            View view = context.ViewData.OwnerView;
            foreach (ElementId id in tagIds)
            {
                Element tag = context.Document.GetElement(id);
                BoundingBoxXYZ box = tag?.get_BoundingBox(view);
                if (box == null) continue;
                map[id] = new TagBounds
                {
                    TagId = id,
                    Primary = new Anchor { Min = ElementCreationExtensions.ToCaption(box.Min), Max = ElementCreationExtensions.ToCaption(box.Max) },
                    HeadCenter = new TagHead { HintSpotRefMin = ElementCreationExtensions.ToCaption(box.Min), HintSpotRefMax = ElementCreationExtensions.ToCaption(box.Max) },
                };
            }
            return map;
        }

        private static IEnumerable<TagBounds> Records(IEnumerable<Element> tags, Dictionary<ElementId, TagBounds> boundsById, DocumentContext context, Dictionary<ElementKey, TagRecordCache> cache)
        {
            foreach (Element tag in tags)
            {
                if (!boundsById.TryGetValue(tag.Id, out TagBounds bounds)) continue;
                bounds.TaggedKeys = (tag.GetTagSourcesOf() ?? new List<ElementKey>()).ToHashSet();
                bounds.Items.AddRange(bounds.TaggedKeys.Where(cache.ContainsKey).Select(k => cache[k]));
                yield return bounds;
            }
        }

        public static IEnumerable<TagBounds> CollectIndependentTagRecords(Document doc, TagCollections tags, Dictionary<ElementId, TagBounds> boundsById, DocumentContext context, Dictionary<ElementKey, TagRecordCache> cache)
            => Records(tags.IndependentTags, boundsById, context, cache);

        public static IEnumerable<TagBounds> CollectSpatialTagRecords(Document doc, TagCollections tags, Dictionary<ElementId, TagBounds> boundsById, DocumentContext context, Dictionary<ElementKey, TagRecordCache> cache)
            => Records(tags.RoomTags.Cast<Element>().Concat(tags.SpaceTags), boundsById, context, cache);

        /// <summary>The text notes of the view as tag bounds (boxes the tags avoid).</summary>
        public static IEnumerable<TagBounds> CollectTextNoteRecords(Document doc, TagCollections tags, ViewSolidData view)
        {
            foreach (TextNote note in tags.TextNotes)
            {
                BoundingBoxXYZ box = note.get_BoundingBox(view.OwnerView);
                if (box == null) continue;
                yield return new TagBounds { TagId = note.Id, Primary = new Anchor { Min = ElementCreationExtensions.ToCaption(box.Min), Max = ElementCreationExtensions.ToCaption(box.Max) } };
            }
        }

        /// <summary>The element a tag tags, and the transform of its link (identity in the host document).</summary>
        public static Element ResolveTaggedElement(this IndependentTag tag, out Transform transform)
        {
            transform = Transform.Identity;
            LinkElementId id = tag.TaggedElementId;
            if (id.LinkInstanceId == ElementId.InvalidElementId) return tag.Document.GetElement(id.HostElementId);
            var link = tag.Document.GetElement(id.LinkInstanceId) as RevitLinkInstance;
            Document linked = link?.GetLinkDocument();
            if (linked == null) return null;
            transform = link.GetTotalTransform();
            return linked.GetElement(id.LinkedElementId);
        }

        /// <summary>The free end of the tag's leader.</summary>
        public static XYZ LeaderEnd(IndependentTag tag) => tag.LeaderEnd;

        /// <summary>The point on the tagged curve the tag is attached in line with: the head projected (null without a head).</summary>
        public static XYZ AttachInLine(IndependentTag tag) => tag.TagHeadPosition;

        /// <summary>The transform from the view's coordinates (right, up, view direction) to the model.</summary>
        public static Transform GetModelToCoordinateTransform(View view)
        {
            if (view == null) return null;
            Transform t = Transform.Identity;
            t.BasisX = view.RightDirection;
            t.BasisY = view.UpDirection;
            t.BasisZ = view.ViewDirection;
            t.Origin = view.Origin;
            return t;
        }

        /// <summary>The point a tag is attached to: its leader end, or its head.</summary>
        public static XYZ GetAttachedOriginPoint(Element tag)
        {
            switch (tag)
            {
                case IndependentTag independent: return independent.HasLeader ? independent.LeaderEnd ?? independent.TagHeadPosition : independent.TagHeadPosition;
                case SpatialElementTag spatial: return spatial.HasLeader ? spatial.LeaderEnd ?? spatial.TagHeadPosition : spatial.TagHeadPosition;
                default: return null;
            }
        }

        /// <summary>The extent of a box along a direction.</summary>
        public static double GetDirection(XYZ max, XYZ min, XYZ direction) => Math.Abs((max - min).DotProduct(direction));

        /// <summary>The tag type id a binding names (the code of its DiagnosticInfo item).</summary>
        public static int GetRecordIdValue(IdRecord record) => GetBindingElementId(record)?.IntegerValue ?? -1;

        /// <summary>The group of tag bindings of a category's settings (a plain category has none).</summary>
        public static FilterGroup GetGroup(ExportFilter filter) => (filter as ExportGroupHandler)?.Group ?? new FilterGroup();
    }

    /// <summary>The outset bundles of a view.</summary>
    public class OutsetBundles
    {
        public List<ElementBundle> Primary { get; } = new List<ElementBundle>();
    }
}

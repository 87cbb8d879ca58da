using System.Collections.Generic;
using System.Linq;
using Annotations2;
using Autodesk.Revit.DB;
using Exporter;
using Model;
using RevitElementFactory;
using ShapeModels;
using TaggingReports;

namespace TaggingSteps
{
    /// <summary>The state of a view the tagging changes and puts back: its scale and crop.</summary>
    public class SavedViewState
    {
        public ElementId ViewId { get; set; }
        public int Scale { get; set; }
        public bool CropBoxActive { get; set; }
    }

    /// <summary>The view steps of a tagging run: view state, crop, merged items and transactions.</summary>
    public static class ViewSteps
    {
        /// <summary>Saves the state of the view.</summary>
        public static SavedViewState SaveViewState(View view) => new SavedViewState { ViewId = view.Id, Scale = view.Scale, CropBoxActive = view.CropBoxActive };

        /// <summary>Puts the saved state of the view back.</summary>
        public static void RestoreViewState(View view, SavedViewState state)
        {
            if (state == null || view.Id != state.ViewId) return;
            view.Scale = state.Scale;
            view.CropBoxActive = state.CropBoxActive;
        }

        /// <summary>Turns the view's crop off for the run (restore false) or back on (restore true);
        /// true when it changed the view.</summary>
        public static bool SwitchCrop(Document doc, View view, bool restore)
        {
            if (view.CropBoxActive == restore) return false;
            using (var tr = new Transaction(doc, App.Resources.StringTable.CachedString2149()))
            {
                tr.Start();
                view.CropBoxActive = restore;
                tr.Commit();
            }
            return true;
        }

        /// <summary>Orders the report's nodes by their element.</summary>
        public static void SortReportNodes(ViewTagReport report) => report.Nodes = report.Nodes.OrderBy(n => ElementExtensions.GetOwnerId(n.Owner)).ToList();

        /// <summary>Prepares the context for the bundles: their categories are the enabled ones.</summary>
        public static void SetEnabledCategories(List<ElementBundle> bundles, ExportScope scope, DocumentContext context, ExportRequest settings)
            => context.EnabledCategories = bundles.Where(b => b.Info?.Value != null).Select(b => (BuiltInCategory)b.Info.Value.CategoryId).Distinct().ToList();

        /// <summary>Sets the view data's box and size from the view's crop box.</summary>
        public static void RecordCrop(ViewSolidData data)
        {
            BoundingBoxXYZ crop = data.OwnerView?.CropBox;
            if (crop == null) return;
            data.Anchor = new Anchor { Min = ElementCreationExtensions.ToCaption(crop.Min), Max = ElementCreationExtensions.ToCaption(crop.Max) };
            data.Width = crop.Max.X - crop.Min.X;
            data.Height = crop.Max.Y - crop.Min.Y;
        }

        /// <summary>A merged graph item stands for the element it was merged for.</summary>
        public static void SetMergedOwner(GraphItem item, Element element, int linkId)
            => item.Owner = new ElementOwners.OwnerInfo { Keys = { new ElementKey(element.Id, linkId) { Document = element.Document } } };

        /// <summary>The transaction's warnings are cleared when it rolls back and are not shown in a dialog.</summary>
        public static void SetQuietFailureHandling(Transaction transaction)
            => transaction.SetFailureHandlingOptions(transaction.GetFailureHandlingOptions().SetClearAfterRollback(true).SetForcedModalHandling(false));
    }

    /// <summary>The layout steps of a tagging run: the layer of a view and the tags of its placement.</summary>
    public static class LayoutSteps
    {
        /// <summary>The layer of the view: the region, curve and point records, the graph items of their
        /// elements (boxes from the snapshot where it has them) and the view plane.</summary>
        public static Layer BuildLayer(Document doc, DocumentContext context, List<Batch> regions, List<Row> curves, List<Frame> points, Requests.ExportResult snapshot)
        {
            var layer = new Layer { Batches = regions, Rows = curves, Frames = points };
            View view = context.ViewData.OwnerView;
            layer.Material = new AnnotationBase { ViewPlane = new BoundingBox { Origin = ElementCreationExtensions.ToCaption(view.Origin), Normal = ElementCreationExtensions.ToDirectionVector(view.ViewDirection) } };
            var records = regions.SelectMany(b => b.Segments).Cast<Entity>()
                .Concat(curves.SelectMany(r => r.Samples))
                .Concat(points.SelectMany(f => f.Items));
            foreach (Entity record in records)
            {
                GraphItem item = record.Parent;
                if (item == null) continue;
                ElementKey key = ElementExtensions.GetOwnerKey(item);
                if (key != null && snapshot.Boxes.TryGetValue(key, out Anchor box)) item.Parent = box;
                switch (item)
                {
                    case PlainGraphItem plain: layer.Lights.Add(plain); break;
                    case RangedItem ranged: layer.Cameras.Add(ranged); break;
                    case DefaultGraphItem other: layer.Sprites.Add(other); break;
                }
                if (record is Marker marker && marker.Anchor == null) marker.Anchor = Pipeline.DataLoader.GetCenter(item.Parent);
            }
            layer.Meshes.AddRange(snapshot.Obstacles.Select(o => new Scene { Primary = o }));
            return layer;
        }

        /// <summary>Places a tag at the head position of each placed node, with the tag type of the node's
        /// category, and returns the tags of the view.</summary>
        public static List<Element> PlaceTags(ViewTagReport report, DocumentContext context, ExportScope scope, ExportRequest settings)
        {
            Document doc = context.Document;
            View view = context.ViewData.OwnerView;
            var placed = report.Nodes.Where(n => n.IsActive && n.Style?.Title != null).ToList();
            if (placed.Any())
            {
                using (var tr = new Transaction(doc, App.Resources.StringTable.CachedString2170()))
                {
                    tr.Start();
                    ViewSteps.SetQuietFailureHandling(tr);
                    foreach (Model.Node node in placed)
                    {
                        ElementKey key = ElementExtensions.GetOwnerKey(node.Owner);
                        Element element = key == null || key.LinkId != -1 ? null : doc.GetElement(key.Id);
                        ElementBundle bundle = scope.ModelBundles.FirstOrDefault(b => b.Elements.Contains(element));
                        if (element == null || bundle == null || bundle.Info.Value.TagTypeId < 0) continue;
                        IndependentTag.Create(doc, new ElementId(bundle.Info.Value.TagTypeId), view.Id, new Reference(element), false, TagOrientation.Horizontal, ElementCreationExtensions.ToXyz(node.Style.Title));
                    }
                    tr.Commit();
                }
            }
            return new FilteredElementCollector(doc, view.Id).WherePasses(new LogicalOrFilter(new ElementClassFilter(typeof(IndependentTag)), new ElementClassFilter(typeof(SpatialElementTag)))).ToList();
        }
    }
}

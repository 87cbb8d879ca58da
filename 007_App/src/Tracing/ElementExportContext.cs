using System.Collections.Generic;
using System.Linq;
using Annotations2;
using Autodesk.Revit.DB;
using Requests;
using ShapeModels;

namespace Tracing
{
    /// <summary>A cached tag of an element.</summary>
    public class TagRecord
    {
        public virtual ElementId TagId { get; set; }
    }

    /// <summary>The export context of a view snapshot: for each exported element of the chosen ids it
    /// records the element's box in the view, and the boxes of the elements tags avoid.</summary>
    public class ElementExportContext : IExportContext
    {
        private readonly Document document;
        private readonly Dictionary<int, List<ElementId>> idsByLink;
        private readonly bool includeObstacles;
        private readonly SnapshotContext snapshot;
        private readonly List<ElementKey> keys;
        private readonly Dictionary<ElementId, Model.ElementInfo> infos;
        private readonly ExportResult result = new ExportResult();

        public ElementExportContext(Document document, Dictionary<int, List<ElementId>> idsByLink, bool includeObstacles, SnapshotContext snapshot, List<ElementKey> keys, Dictionary<ElementId, Model.ElementInfo> infos)
        {
            this.document = document;
            this.idsByLink = idsByLink;
            this.includeObstacles = includeObstacles;
            this.snapshot = snapshot;
            this.keys = keys;
            this.infos = infos;
        }

        public bool Start() => true;

        public void Finish() { }

        public bool IsCanceled() => TraceHost.Instance.IsCancelled;

        public RenderNodeAction OnElementBegin(ElementId elementId)
        {
            Element element = document.GetElement(elementId);
            if (element == null) return RenderNodeAction.Skip;
            View view = snapshot.Context.ViewData?.OwnerView;
            BoundingBoxXYZ box = element.get_BoundingBox(view);
            if (box == null) return RenderNodeAction.Skip;
            var anchor = new Anchor
            {
                Min = new Caption { X = box.Min.X, Y = box.Min.Y, Z = box.Min.Z },
                Max = new Caption { X = box.Max.X, Y = box.Max.Y, Z = box.Max.Z },
            };
            bool chosen = idsByLink.TryGetValue(-1, out List<ElementId> ids) && ids.Contains(elementId);
            if (chosen) result.Boxes[new ElementKey(elementId, -1) { Document = document }] = anchor;
            int category = element.Category?.Id.IntegerValue ?? 0;
            if (includeObstacles && !chosen && (snapshot.SecondaryCategoryIds.Contains(category) || snapshot.PrimaryCategoryIds.Contains(category)))
                result.Obstacles.Add(anchor);
            return RenderNodeAction.Proceed;
        }

        public void OnElementEnd(ElementId elementId) { }

        /// <summary>The snapshot collected for the view.</summary>
        public ExportResult CollectResult(ViewSolidData view) => result;
    }
}

using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using ElementModel;

namespace KeyHelpers
{
    /// <summary>The element keys of the review of a view's tags.</summary>
    public static partial class ActiveViewAccessor
    {
        /// <summary>The document's loaded links by their document's path (the first instance of a path wins).</summary>
        public static Dictionary<string, RevitLinkInstance> CollectElementData(Document document)
        {
            Dictionary<string, RevitLinkInstance> links = new Dictionary<string, RevitLinkInstance>();
            foreach (RevitLinkInstance link in new FilteredElementCollector(document).OfClass(typeof(RevitLinkInstance)).Cast<RevitLinkInstance>())
            {
                Document linked = link.GetLinkDocument();
                if (linked != null && !links.ContainsKey(linked.PathName)) links[linked.PathName] = link;
            }
            return links;
        }

        /// <summary>The key of an element of the model, or of a linked document by the builder's link of its path.</summary>
        public static ElementKey GetElementKey(Element element, KeyBuilder builder)
        {
            RevitLinkInstance link = null;
            builder.GetLinkInstanceMap()?.TryGetValue(element.Document.PathName ?? string.Empty, out link);
            return new ElementKey(element.Id.Value, link != null && link.GetLinkDocument() == element.Document ? link.Id.Value : -1L);
        }
    }
}

/*
 * Limits a 2D export to one view, then regroups the element ids it collected by document. The
 * document and id dictionaries live in two non-public fields of bh, which are read by reflection
 * using names from StringTable.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using RevitHelpers;
using Contouring.Text;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace App.Geometry
{
    public class ViewFilteredExportContext : Hj, IExportContext2D
    {
        View _view;
        private static readonly FieldInfo DocumentsField = typeof(bh).GetField(StringTable.axZ(), BindingFlags.Instance | BindingFlags.NonPublic);
        private static readonly FieldInfo ElementIdsField = typeof(bh).GetField(StringTable.axz(), BindingFlags.Instance | BindingFlags.NonPublic);

        public ViewFilteredExportContext(Document document, Document targetDocument, View view) : base(document, targetDocument)
        {
            _view = view;
        }

        /// <summary>
        /// Only the view passed to the constructor proceeds; every other view node is skipped.
        /// </summary>
        public RenderNodeAction OnViewBegin(Autodesk.Revit.DB.ViewNode node)
        {
            if (node.ViewId == _view.Id)
                return RenderNodeAction.Proceed;

            return RenderNodeAction.Skip;
        }

        public Dictionary<Document, HashSet<ElementId>> GetElementsByDocument()
        {
            var documents = DocumentsField?.GetValue(this) as Dictionary<string, Document>;
            var elementIds = ElementIdsField?.GetValue(this) as Dictionary<string, HashSet<ElementId>>;
            // If either field is missing or is not of the expected dictionary type, the base
            // method's result is returned instead.
            if (documents == null || elementIds == null)
                return base.x1af7881997828951();

            Dictionary<Document, HashSet<ElementId>> result = new Dictionary<Document, HashSet<ElementId>>();
            foreach (var kvp in documents)
            {
                HashSet<ElementId> ids;
                // A document whose key has no id set gets a new empty set; sets that are found are
                // the same instances held in the field, not copies.
                result[kvp.Value] = elementIds.TryGetValue(kvp.Key, out ids) ? ids : new HashSet<ElementId>();
            }
            return result;
        }
    }
}

/*
 * Narrows a two-document 2D export context to a single view, rendering nodes only under the view
 * passed at construction.
 */
using Autodesk.Revit.DB;
using RevitExtensions;

namespace App.RebarGeometry
{
    public class SingleViewExport : DocumentExportContext2D, IExportContext2D
    {
        View view;

        public SingleViewExport(Document mainDocument, Document exportDocument, View exportView) : base(mainDocument, exportDocument)
        {
            view = exportView;
        }

        public RenderNodeAction OnViewBegin(Autodesk.Revit.DB.ViewNode node)
        {
            // Skip leaves the content of every other view unprocessed.
            return node.ViewId == view.Id ? RenderNodeAction.Proceed : RenderNodeAction.Skip;
        }

    }
}

/*
 * Limits a Revit 2D export to one view: the constructor stores the view, and each view node whose
 * id doesn't match that view is skipped.
 */
using RevitExtensions;
using Autodesk.Revit.DB;
using LinkedExport2DContext = RevitExtensions.DocumentExportContext2D;

namespace App.Collections2;

public class ViewScopedExportContext : LinkedExport2DContext, IExportContext2D, IExportContextBase, IExportContext
{
    View scopeView;
    public ViewScopedExportContext(Document dc, Document sv, View view) : base(dc, sv)
    {
        // Must not be null, because OnViewBegin reads its Id for every view node.
        scopeView = view;
    }
    public RenderNodeAction OnViewBegin(ViewNode node)
    {
        // Only the scoped view is processed
        if (node.ViewId == scopeView.Id) return RenderNodeAction.Proceed;
        return RenderNodeAction.Skip;
    }
}

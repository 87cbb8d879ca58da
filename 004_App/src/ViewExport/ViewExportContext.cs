/*
 * Restricts a Revit 2D export to one view and seeds a name list. The context stores the view given
 * at construction, and OnViewBegin lets only the matching view node proceed.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ViewExport
{
    public class ViewExportContext : x709f94c5d80ad5e4.DocumentExportBase, Autodesk.Revit.DB.IExportContext2D
    {
        private Autodesk.Revit.DB.View targetView;
        public ViewExportContext
        (
            Autodesk.Revit.DB.Document document,
            Autodesk.Revit.DB.Document sourceDocument,
            Autodesk.Revit.DB.View view
        )
        :
        base (document,sourceDocument)
        {
            targetView = view;
        }

        public Autodesk.Revit.DB.RenderNodeAction OnViewBegin

        (
            Autodesk.Revit.DB.ViewNode node
        )
        {
            // Views are matched by id; any other view returns Skip, so its contents are not
            // exported.
            if (node.ViewId==targetView.Id)
            return Autodesk.Revit.DB.RenderNodeAction.Proceed;
            else
            return Autodesk.Revit.DB.RenderNodeAction.Skip;
        }
    }


    public partial class NameRegistry
    {
        static NameRegistry()
        {
            // Runs once before first use, starting the list with one resource string.
            names =new List<string>{App.Resources.StringResources.vO ()};
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using App.Model;
using App.Strings;

namespace RevitTagging
{
    /// <summary>
    /// The review windows' select and show steps: the rows the user picks are selected or shown in
    /// the host.
    /// </summary>
    public static partial class TagExtensions2
    {
        public static void SelectElements(List<ISourceElement> elements)
        {
            ICollection<ElementId> elementIds = elements.Select(element => element.SourceElementId).ToList();

            Fentetor.App.cFe.UiDocument.Selection.SetElementIds(elementIds);
        }

        #region ElementId
        public static void ShowElement(ISourceElement element)
        {
            // The list always holds one id, so the emptiness check never returns early here.
            ICollection<ElementId> elementIds = new List<ElementId> { element.SourceElementId };
            if (!elementIds.Any()) return;
            var doc = Fentetor.App.cFe.UiApplication.ActiveUIDocument.Document;
            // choose elementIds in the active document
            var activeDocElementIds = elementIds.Where(id => doc.GetElement(id) != null).ToList();

            // if there are no tag ids in the active document show a task dialog
            if (activeDocElementIds.Count == 0) TaskDialog.Show(StringTable.LazyString351(), StringTable.LazyString352());
            // otherwise show the elements and change selection
            else
            {
                Fentetor.App.cFe.UiDocument.ShowElements(activeDocElementIds);
                Fentetor.App.cFe.UiDocument.Selection.SetElementIds(activeDocElementIds);
            }
        }

        public static void ShowElements(List<ISourceElement> elements)
        {
            ICollection<ElementId> elementIds = elements.Select(element => element.SourceElementId).ToList();
            if (!elementIds.Any()) return;
            var doc = Fentetor.App.cFe.UiApplication.ActiveUIDocument.Document;
            // choose elementIds in the active document
            var activeDocElementIds = elementIds.Where(id => doc.GetElement(id) != null).ToList();

            // if there are no tag ids in the active document show a task dialog
            if (activeDocElementIds.Count == 0) TaskDialog.Show(StringTable.LazyString351(), StringTable.LazyString352());
            // otherwise show the elements and change selection
            else
            {
                Fentetor.App.cFe.UiDocument.ShowElements(activeDocElementIds);
                Fentetor.App.cFe.UiDocument.Selection.SetElementIds(activeDocElementIds);
            }
        }
        #endregion  ElementId
    }
}

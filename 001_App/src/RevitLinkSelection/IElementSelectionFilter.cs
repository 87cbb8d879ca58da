/*
 * Extends the Revit selection filter with single and multiple element picks from a UIDocument.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System.Collections.Generic;

namespace RevitLinkSelection
{
    public interface IElementSelectionFilter : ISelectionFilter
    {
        /// <summary>
        /// A call through this interface that omits prompt passes null, whatever default an
        /// implementation declares.
        /// </summary>
        Element AllowElement2(UIDocument uiDocument, string prompt = null);

        List<Element> CollectElements(UIDocument uiDocument, string prompt = null);

        SelectionSettings Rules
        {
            get;
        }
    }
}

/*
 * Extends the Revit ISelectionFilter, so an implementer also supplies its AllowElement and
 * AllowReference checks. The optional prompt defaults to null when PickLinkedElement is called
 * through this interface, whatever default the implementer declares.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace LinkSelection
{
    public interface FilterBase : ISelectionFilter
    {
        FilterContext Context { get; }

        Element PickLinkedElement(UIDocument uiDocument, string prompt = null);
    }
}

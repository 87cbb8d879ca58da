using Autodesk.Revit.DB;
using KeyHelpers;

namespace ViewUtilities
{
    /// <summary>The active-view query under the name the export context calls it by.</summary>
    public static class ViewHelper
    {
        public static View GetActiveView(Document document) => ActiveViewAccessor.GetActiveView(document);
    }
}

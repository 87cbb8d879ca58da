using Autodesk.Revit.DB;

namespace KeyHelpers
{
    /// <summary>
    /// The view queries of the tagging engine. Part 007's tagging engine has the same query
    /// (Exporter.ElementExtensions); the callers here reach it through this name.
    /// </summary>
    public static partial class ActiveViewAccessor
    {
        /// <summary>The view the user works in: the active graphical view, else the active view.</summary>
        public static View GetActiveView(this Document document) => Exporter.ElementExtensions.GetActiveView(document);
    }
}

// Stand-in for the host's API (Autodesk.Revit.DB): a saved set of views and sheets, called members only.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class ViewSheetSet : Element
    {
        public ViewSheetSet(Document document) : base(document) { }

        /// <summary>The views and sheets of the set, in the order they were added.</summary>
        public IList<View> OrderedViewList { get; } = new List<View>();
    }
}

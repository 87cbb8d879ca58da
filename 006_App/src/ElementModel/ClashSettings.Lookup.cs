using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace ElementModel
{
    /// <summary>The key builder's links, as the review of a view's tags sets them (issue 8; written from its caller).</summary>
    public partial class ClashSettings
    {
        public void SetElementData(Dictionary<string, RevitLinkInstance> linksByPath) => SetLinks(linksByPath);
    }
}

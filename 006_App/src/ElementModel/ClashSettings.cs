using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace ElementModel
{
    /// <summary>
    /// The settings of a tagging run (the tag filter's criteria), with only the members the built
    /// code calls: the model's loaded links by path and their transforms, which
    /// the review list refreshes when links change.
    /// </summary>
    public partial class ClashSettings
    {
        private Dictionary<string, RevitLinkInstance> links = new Dictionary<string, RevitLinkInstance>();
        private Dictionary<string, Transform> linkTransforms = new Dictionary<string, Transform>();

        public void SetLinks(Dictionary<string, RevitLinkInstance> linksByPath) => links = linksByPath;

        /// <summary>The links set by <see cref="SetLinks"/>, under the name the change handler reads them by.</summary>
        public Dictionary<string, RevitLinkInstance> GetLinkInstanceMap() => links;

        public void SetLinkTransforms(Dictionary<string, Transform> transformsByPath) => linkTransforms = transformsByPath;
    }

    /// <summary>The settings a new tag filter starts with (the filter creates one as its criteria).</summary>
    public class KeyBuilder : ClashSettings
    {
    }

    // Types of the tagging engine that the built review records name; no built code calls a member
    // of them yet.
    public partial class TagCollections
    {
    }

    public partial class ElementKey
    {
    }
}

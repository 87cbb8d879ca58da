using System.Collections.Generic;
using ElementModel;
using ScheduleModel;

namespace KeyHelpers
{
    /// <summary>The context steps of the document-wide review run under the names it calls them by (TagExtensions3.TagDocumentElements; the run over views calls them by their second names).</summary>
    public static partial class TagViewOps
    {
        public static Dictionary<ElementKey, CenterBase> GetCenters(ItemContext context) => x4d860a37723defde(context);

        public static void ApplyCenters(ItemContext context, Dictionary<ElementKey, CenterBase> centers, ClashSettings settings) => xf511cd2d2142f9b8(context, centers, settings);

        public static void Complete(ItemContext context) => xee5defcedf55973c(context);
    }
}

using App.Graph2;
using Pricing;
using Valuation;
using Sample = Models.Sample;

namespace Geometry4
{
    /// <summary>
    /// Written from their one caller, BuildPolyhedron (the decompiler's lambda-cache names), and
    /// part 003's twin of it (SectionProperties2.BuildResult(InstrumentGroup): IsBaseNull, CreateShape).
    /// </summary>
    public static partial class DynamicBindingHelpers
    {
        /// <summary>An item that has no rate (its pivot is missing): the twin warns when every item lacks its base.</summary>
        private static bool ScaleRecordMatches(ScaleRecord item) => item.Pivot == null;

        /// <summary>
        /// An item as a sample: its rate as the node (ToNode, null for no rate) weighed by its bias
        /// (the weight ToWeighted(GroupRecord) gives each item), under the item's name (guess).
        /// </summary>
        private static Sample ScaleRecordToSample(ScaleRecord item) => ShapeFactory.CreateSample(item.Description, ToNode(item.Pivot), item.Bias);
    }
}

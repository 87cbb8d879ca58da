using App.Graph2;
using Pricing;
using Valuation;
using Sample = Models.Sample;

namespace Geometry4
{
    /// <summary>
    /// The item helpers BuildPolyhedron calls through its lambda cache (ScaleRecordMatches,
    /// ScaleRecordToSample), as part 003's twin of it (SectionProperties2.BuildResult(InstrumentGroup):
    /// IsBaseNull, CreateShape).
    /// </summary>
    public static partial class DynamicBindingHelpers
    {
        /// <summary>An item that has no rate (its pivot is missing): the twin warns when every item lacks its base.</summary>
        private static bool ScaleRecordMatches(ScaleRecord item) => item.Pivot == null;

        /// <summary>
        /// An item as a sample: its rate as the node (ToNode, null for no rate) weighed by its bias
        /// (the weight ToWeighted(GroupRecord) gives each item), under the item's name.
        /// </summary>
        private static Sample ScaleRecordToSample(ScaleRecord item) => ShapeFactory.CreateSample(item.Description, ToNode(item.Pivot), item.Bias);

        /// <summary>
        /// An item's thickness, as GetThickness(GroupRecord) sums its items (part 003's twin
        /// GetExtent(Group) sums one number of each segment): its bias, the share ComputeCost prices
        /// by the item's rate and ToWeighted(GroupRecord) weighs it by; a missing item is 0.
        /// </summary>
        private static double GetThicknessDynamic(this ScaleRecord item) => item == null ? 0 : item.Bias;

        /// <summary>
        /// The closures of ComputeTotal (as part 003's twin SumWeightedCashflows' WeightClosure/
        /// LegClosure): the record's integral set before the weighing, each node weighed as its own
        /// weight (Weight) times its share times the integral, as ComputeWeightedSum weighs a node set.
        /// </summary>
        private sealed class ValueContext
        {
            public double Integral;

            public double Weigh(Node node, double weight) => Integral * node.Weight * weight;
        }

        private sealed class PvContext
        {
            public double Integral;

            public double Weigh(Node node, double weight) => Integral * node.Weight * weight;
        }
    }
}

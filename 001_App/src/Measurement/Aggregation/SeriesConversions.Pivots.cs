using System.Collections.Generic;
using System.Linq;
using App.Graph2;

namespace Measurement.Aggregation
{
    // DynamicBindingHelpers.ToWeighted(GroupRecord) weighs a group's items by their pivots, records
    // (IAnalysisBase) rather than nodes: each pivot as its node, as the library turns an
    // analysis record into a node elsewhere (ShapeFactory.ToNode), then the nodes weighed as given.
    public static partial class SeriesConversions
    {
        public static NodeSet ToWeighted(IEnumerable<Annotations3.IAnalysisBase> m, IEnumerable<double> p) =>
            ToWeighted(m.Select(x => Valuation.ShapeFactory.CreateNode(x)).ToList(), p);
    }
}

using System.Collections.Generic;
using App.Curves;
using App.Graph2;
using Loading;

namespace Valuation
{
    // The model records ModelFactory.CreateAnalysisModel builds.
    public static partial class ShapeFactory
    {
        /// <summary>
        /// A material node: its name, its linked records and its weight (NaN when unset, as a new
        /// node has it). The parameter set has no place in a node; its one caller passes none.
        /// </summary>
        public static Node CreateMaterial(string a, List<App.Graph2.Element2> b, double c = double.NaN, Configuration3.ParameterSet d = null) =>
            new Node {Description = a, Links = b, Weight = c};
    }
}

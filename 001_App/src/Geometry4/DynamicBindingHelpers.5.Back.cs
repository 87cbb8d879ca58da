using System;
using System.Linq;
using Annotations3;
using App.Curves;
using App.Geometry;
using App.Graph2;
using App.Models3;
using App.Quoting;
using App.Ranges;
using Diagnostics;
using Geometry;
using Geometry.Sections;
using Pricing;
using Resources;
using Curve2 = App.Curves.Curve2;
using FillStyle = Pricing.FillStyle;
using Node = App.Graph2.Node;
namespace Geometry4
{
    public static partial class DynamicBindingHelpers
    {
        public static double GetTorsionConstant(this Curve2 section)
        {
            if (ShapeExtensions.CheckNullSection(section, StringTable.Text010(), StringTable.Text4464())) return 0;
            double rateD = section.RateD;
            double rateA = section.RateA;
            double rateF = section.RateF;
            double rateE = section.RateE;
            double rateG = section.RateG;
            double shear = ComputeShearCoefficientA(rateE, rateF, rateG);
            double centroid = ComputeCentroidTerm(rateE, rateF, rateG);
            return (2 * rateD * Math.Pow(rateF, 3) + (rateA - section.RateB - 2 * rateF) * Math.Pow(rateE, 3)) / 3 + 2 * shear * Math.Pow(centroid, 4) - 0.42 * Math.Pow(rateF, 4);
        }

            /// <summary>
        /// Returns null in two cases: when the node is null, which is logged as an error, and when
        /// HasSingleEntry fails, which is logged as a warning. Otherwise it returns the first link
        /// implementing IAnalysisBase, or null if there is none.
        /// </summary>
        public static IAnalysisBase FindFirstMatch(this Node node)
        {
            if (node == null)
            {
                Logger.Error(StringTable.Text4460());
                return null;
            }

            if (!HasSingleEntry(node))
            {
                Logger.Warning(StringTable.Text4461() + node.Description + StringTable.Text4462());
                return null;
            }

            return node.Links.Where(link => link is IAnalysisBase).Cast<IAnalysisBase>().FirstOrDefault();
        }
    }
}

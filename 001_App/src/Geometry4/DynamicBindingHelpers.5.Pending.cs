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
using Curve2 = Geometry.Curve2;
using FillStyle = Pricing.FillStyle;
using Node = App.Graph2.Node;
namespace Geometry4
{
    public static partial class DynamicBindingHelpers
    {
        /// <summary>
        /// count is the number of whole YThickness steps from YBottom to offset, rounded down.
        /// Offsets below YBottom give a negative count.
        /// </summary>
        private static double IntegrateSegment(GreeksSnapshot snapshot, double offset)
        {
            double area = ShapeExtensions.ComputeSectionArea(snapshot.Strike);
            double count = Math.Floor((offset - snapshot.Market.YBottom) / snapshot.Market.YThickness);
            return area * offset - count * ShapeExtensions.SectionAreaDynamic(snapshot.Market) * snapshot.Strike.Start;
        }

        /// <summary>
        /// Total thickness of a group is the sum of its items, each resolved by its own runtime
        /// type. A group can contain groups, and those recurse through GetThicknessDynamic.
        /// </summary>
        public static double GetThickness(this GroupRecord group)
        {
            if (Validate(group, StringTable.Text010(), StringTable.Text4470())) return 0;
            // Null items only trigger a warning. They are still passed to GetThicknessDynamic,
            // which runs the same Validate check before dispatching.
            if (group.Items.Any(item => item == null)) Logger.Warning(StringTable.Text4472());
            return group.Items.Sum(item => item.GetThicknessDynamic());
        }
}
}

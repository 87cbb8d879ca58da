using System.Collections.Generic;
using System.Linq;
using Annotations3;
using App.Contracts3;
using App.Curves;
using App.Geometry;
using App.Models3;
using App.Quoting;
using App.Styling;
using Diagnostics;
using Geometry;
using Geometry.Sections;
using Geometry6;
using Model.Nodes;
using Pricing;
using Records4;
using Resources;
using Curve2 = Geometry.Curve2;
namespace Geometry4
{
    public static partial class DynamicBindingHelpers
    {

        /// <summary> 戻り値用の線リストを取得する </summary>
        public static Component ToGroup(this Region ad) {
            var ae = new List<Component> { (Component)GraphExtensions.ToNode((ITargeted)ad.Primary) };
            // Each secondary is converted recursively through the same Region overload, so nesting
            // follows the region tree.
            ae.AddRange(ad.Secondaries.Select(b => b.ToGroup()));
            return GeometryFactory.CreateCollection(ae);
        }

        /// <summary> 戻り値用の線リストを取得する </summary>
        public static Component ToGroup(this Profile ad) {
            var ae = new List<Component> {
                new ConstraintGroup(ad.Sensor.dFf, null),
                new ConstraintGroup(ad.Reading.dFE, null)
            };

            return GeometryFactory.CreateCollection(ae);
        }

}
}

using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using App.Geometry;
using App.Models3;
using Geometry;

namespace Geometry4
{
    public static partial class DynamicBindingHelpers
    {
        /// <summary>
        /// ToComponent(DataRecord) returns the sample of lowest key: the longest chain comes first, so
        /// a section's outline is chosen before its holes.
        /// </summary>
        private static double GetSortKey(ConstraintSample sample) => -GeometryExtensions3.LengthDynamic(sample.Constraint);

        /// <summary>
        /// An item of a series has no items when it is missing or carries no components (its Origin,
        /// where the value holders a handler reads are attached).
        /// </summary>
        private static bool HasNoItems(IEntity item) => item == null || item.Origin == null || item.Origin.Count == 0;

        /// <summary>
        /// An item accepts a handler of the given type when it carries a component of that type.
        /// </summary>
        private static bool SupportsHandler(IEntity item, Type handlerType) => item.Origin.Any(component => handlerType.IsInstanceOfType(component));

        /// <summary>
        /// The boundary of a filled item BuildCurves draws a load on: the curves of all its loops.
        /// </summary>
        private static List<Curve2> GetBoundaryCurves(IFilled surface) => GetLineLoops(surface).SelectMany(loop => loop).ToList();
    }
}

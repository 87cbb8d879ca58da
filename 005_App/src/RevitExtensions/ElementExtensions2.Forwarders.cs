// Members of ElementExtensions2 and ElementBuilders that the MEP commands call and no 005 file holds,
// or that 005 holds in files which do not compile: they are part 001's RevitExtensions members under
// other names (the twin command lines in 001 App/ReferenceLevels call these), so they forward there.
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace RevitExtensions
{
    public static partial class ElementExtensions2
    {
        public static List<Solid> GetSolids(Element element, Autodesk.Revit.DB.Options options, Transform transform) => ElementExtensions.GetSolids(element, options, null);

        public static List<Solid> GeometricalSolids(Element element, Autodesk.Revit.DB.Options options, Transform transform) => ElementExtensions.GetSolids(element, options, null);

        public static BoundingBoxXYZ GetCombinedBoundingBox(this Element element, Transform transform = null) => ElementExtensions.GetCombinedBoundingBox(element, transform);

        public static Type GetMappedType(this Type type) => ElementExtensions.GetMappedBaseType(type);
    }

    public static partial class ElementBuilders
    {
        public static double ToInternalUnits(double value, ForgeTypeId spec) => ElementConverters.ConvertToInternal(value, spec);

        public static double ConvertUnits(double value, ForgeTypeId spec) => ElementConverters.ToInternalUnits(value, spec);
    }
}

// Used by part 007's family loader (compiled in 001): parameter
// writing, the outline operations of a built family (on the geometry kernel's curves) and a value pair.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Geometry;

namespace Support
{
    public static class ElementWriter
    {
        public static bool SetParameter(Element element, BuiltInParameter parameterId, object value, bool convert = false) => Write(element?.get_Parameter(parameterId), value, convert);

        public static bool SetParameter(Element element, string parameterName, object value, bool convert = false) => Write(element?.LookupParameter(parameterName), value, convert);

        /// <summary>
        /// Writes the value as the parameter stores it; a length given in metres is converted to the
        /// internal unit when asked. False when the parameter is missing, read-only or refuses the value.
        /// </summary>
        private static bool Write(Parameter parameter, object value, bool convert)
        {
            if (parameter == null || parameter.IsReadOnly) return false;
            switch (parameter.StorageType)
            {
                case StorageType.Double:
                    double number = Convert.ToDouble(value);
                    if (convert && parameter.Definition.GetDataType() == SpecTypeId.Length) number = UnitUtils.ConvertToInternalUnits(number, UnitTypeId.Meters);
                    return parameter.Set(number);
                case StorageType.Integer: return parameter.Set(Convert.ToInt32(value));
                case StorageType.String: return parameter.Set(value?.ToString());
                case StorageType.ElementId: return value is ElementId id && parameter.Set(id);
            }
            return false;
        }
    }

    public static class SolidOps
    {
        /// <summary>The segments joined end to end into chains, ends closer than the tolerance meeting.</summary>
        public static List<CompositeCurve> JoinSegments(List<Curve2> segments, double tolerance) => App.Geometry.GeometryExtensions.MergeCloseChains(segments, tolerance);
    }

    public static class CurveOps
    {
        public static CompositeCurve Transform(CompositeCurve chain, Matrix4x4 transform) =>
            new CompositeCurve { Curves = chain.Curves.Select(curve => App.Geometry.GeometryExtensions2.TransformItem(curve, transform)).ToList() };
    }

    public static class GeometryExtensions
    {
        /// <summary>A chain is closed when its last end meets its first start within the tolerance.</summary>
        public static bool IsClosed(CompositeCurve chain, double tolerance)
        {
            var start = App.Geometry.GeometryExtensions3.GetValue(chain);
            var end = App.Geometry.GeometryExtensions3.EndPoint(chain);
            return start != null && end != null && App.Geometry.GeometryExtensions3.Distance(start, end) <= tolerance;
        }
    }

    public class Pair<T1, T2>
    {
        public T1 First { get; set; }

        public T2 Second { get; set; }
    }
}

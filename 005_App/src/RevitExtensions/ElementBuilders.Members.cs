// The unit conversions and id/point conversions of ElementBuilders that the MEP commands and the
// element filters call.
using Autodesk.Revit.DB;
using Geometry;

namespace RevitExtensions
{
    public static partial class ElementBuilders
    {
        /// <summary>A value in internal units in the given unit (no unit: unchanged).</summary>
        public static double ConvertFromInternal(double value, ForgeTypeId unit) => unit == null ? value : UnitUtils.ConvertFromInternalUnits(value, unit);

        /// <summary>A value of the spec in internal units in metric units (metres, square and cubic metres); other specs unchanged.</summary>
        public static double FromInternalUnits(this double value, ForgeTypeId spec)
        {
            if (spec == SpecTypeId.Length) return UnitUtils.ConvertFromInternalUnits(value, UnitTypeId.Meters);
            if (spec == SpecTypeId.Area) return UnitUtils.ConvertFromInternalUnits(value, UnitTypeId.SquareMeters);
            if (spec == SpecTypeId.Volume) return UnitUtils.ConvertFromInternalUnits(value, UnitTypeId.CubicMeters);
            return value;
        }

        /// <summary>The inverse of FromInternalUnits: a metric value (metres, square and cubic metres) in internal units.</summary>
        public static double MetroToFoot(this double value, ForgeTypeId spec)
        {
            if (spec == SpecTypeId.Length) return UnitUtils.ConvertToInternalUnits(value, UnitTypeId.Meters);
            if (spec == SpecTypeId.Area) return UnitUtils.ConvertToInternalUnits(value, UnitTypeId.SquareMeters);
            if (spec == SpecTypeId.Volume) return UnitUtils.ConvertToInternalUnits(value, UnitTypeId.CubicMeters);
            return value;
        }

        /// <summary>A host box as a box of 005's geometry in millimetres.</summary>
        public static BoundingVolume ToMillimeters(this BoundingBoxXYZ box) => new BoundingVolume { Min = ToMillimeterPoint(box.Min), Max = ToMillimeterPoint(box.Max) };

        private static Point2 ToMillimeterPoint(XYZ point) => new Point2
        {
            X = UnitUtils.ConvertFromInternalUnits(point.X, UnitTypeId.Millimeters),
            Y = UnitUtils.ConvertFromInternalUnits(point.Y, UnitTypeId.Millimeters),
            Z = UnitUtils.ConvertFromInternalUnits(point.Z, UnitTypeId.Millimeters)
        };

        /// <summary>The host id of a stored id number.</summary>
        public static ElementId ToElementId(long id) => new ElementId(id);

        /// <summary>A point of 005's geometry as a host point (same coordinates).</summary>
        public static XYZ ToXyz(Point2 point) => new XYZ(point.X, point.Y, point.Z);
    }
}

// Stand-in for the host's unit identifiers and conversion (Autodesk.Revit.DB): lengths are stored in
// feet internally, as the host stores them.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class ForgeTypeId
    {
        public ForgeTypeId(string typeId) { TypeId = typeId; }
        public string TypeId { get; }
        public override bool Equals(object obj) => obj is ForgeTypeId other && other.TypeId == TypeId;
        public override int GetHashCode() => TypeId?.GetHashCode() ?? 0;
        public override string ToString() => TypeId;
        public static bool operator ==(ForgeTypeId a, ForgeTypeId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ForgeTypeId a, ForgeTypeId b) => !(a == b);
    }

    public static class SpecTypeId
    {
        public static ForgeTypeId Length { get; } = new ForgeTypeId("autodesk.spec.aec:length-2.0.0");
    }

    public static class UnitTypeId
    {
        public static ForgeTypeId Feet { get; } = new ForgeTypeId("autodesk.unit.unit:feet-1.0.1");
        public static ForgeTypeId Inches { get; } = new ForgeTypeId("autodesk.unit.unit:inches-1.0.1");
        public static ForgeTypeId Meters { get; } = new ForgeTypeId("autodesk.unit.unit:meters-1.0.1");
        public static ForgeTypeId Centimeters { get; } = new ForgeTypeId("autodesk.unit.unit:centimeters-1.0.1");
        public static ForgeTypeId Millimeters { get; } = new ForgeTypeId("autodesk.unit.unit:millimeters-1.0.1");
    }

    public static class UnitUtils
    {
        /// <summary>How many of each unit make one internal unit (one foot).</summary>
        private static readonly Dictionary<ForgeTypeId, double> PerFoot = new Dictionary<ForgeTypeId, double>
        {
            [UnitTypeId.Feet] = 1.0, [UnitTypeId.Inches] = 12.0, [UnitTypeId.Meters] = 0.3048,
            [UnitTypeId.Centimeters] = 30.48, [UnitTypeId.Millimeters] = 304.8,
        };

        public static double ConvertFromInternalUnits(double value, ForgeTypeId unitTypeId) => value * Factor(unitTypeId);
        public static double ConvertToInternalUnits(double value, ForgeTypeId unitTypeId) => value / Factor(unitTypeId);
        public static double Convert(double value, ForgeTypeId currentUnitTypeId, ForgeTypeId desiredUnitTypeId) =>
            ConvertFromInternalUnits(ConvertToInternalUnits(value, currentUnitTypeId), desiredUnitTypeId);

        private static double Factor(ForgeTypeId unitTypeId) => PerFoot.TryGetValue(unitTypeId, out double f)
            ? f : throw new Autodesk.Revit.Exceptions.ArgumentException("The unit is not a length unit known here.");
    }
}

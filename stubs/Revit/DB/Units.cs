// Stand-in for the host's unit identifiers and conversion (Autodesk.Revit.DB): lengths are stored in
// feet internally, as the host stores them.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class ForgeTypeId
    {
        public ForgeTypeId(string typeId) { TypeId = typeId; }
        public string TypeId { get; }
        public override bool Equals(object obj) => obj is ForgeTypeId other && other.TypeId == TypeId;
        public override int GetHashCode() => TypeId?.GetHashCode() ?? 0;
        public override string ToString() => TypeId;
        public static bool operator ==(ForgeTypeId a, ForgeTypeId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ForgeTypeId a, ForgeTypeId b) => !(a == b);
    }

    public static partial class SpecTypeId
    {
        public static ForgeTypeId Length { get; } = new ForgeTypeId("autodesk.spec.aec:length-2.0.0");
        public static ForgeTypeId Number { get; } = new ForgeTypeId("autodesk.spec.aec:number-2.0.0");
        public static ForgeTypeId Area { get; } = new ForgeTypeId("autodesk.spec.aec:area-2.0.0");
        public static ForgeTypeId Volume { get; } = new ForgeTypeId("autodesk.spec.aec:volume-2.0.0");
        public static ForgeTypeId Angle { get; } = new ForgeTypeId("autodesk.spec.aec:angle-2.0.0");
        public static ForgeTypeId Flow { get; } = new ForgeTypeId("autodesk.spec.aec.piping:flow-2.0.0");
        public static ForgeTypeId AirFlow { get; } = new ForgeTypeId("autodesk.spec.aec.hvac:airFlow-2.0.0");
        public static ForgeTypeId HvacPressure { get; } = new ForgeTypeId("autodesk.spec.aec.hvac:pressure-2.0.0");
        public static ForgeTypeId PipingPressure { get; } = new ForgeTypeId("autodesk.spec.aec.piping:pressure-2.0.0");
        public static ForgeTypeId PipeInsulationThickness { get; } = new ForgeTypeId("autodesk.spec.aec.piping:pipeInsulationThickness-2.0.0");
        public static class Boolean
        {
            public static ForgeTypeId YesNo { get; } = new ForgeTypeId("autodesk.spec:spec.bool-1.0.0");
        }
    }

    public static partial class UnitTypeId
    {
        public static ForgeTypeId Feet { get; } = new ForgeTypeId("autodesk.unit.unit:feet-1.0.1");
        public static ForgeTypeId Inches { get; } = new ForgeTypeId("autodesk.unit.unit:inches-1.0.1");
        public static ForgeTypeId Meters { get; } = new ForgeTypeId("autodesk.unit.unit:meters-1.0.1");
        public static ForgeTypeId Centimeters { get; } = new ForgeTypeId("autodesk.unit.unit:centimeters-1.0.1");
        public static ForgeTypeId Millimeters { get; } = new ForgeTypeId("autodesk.unit.unit:millimeters-1.0.1");
        public static ForgeTypeId FractionalInches { get; } = new ForgeTypeId("autodesk.unit.unit:fractionalInches-1.0.0");
        public static ForgeTypeId FeetFractionalInches { get; } = new ForgeTypeId("autodesk.unit.unit:feetFractionalInches-1.0.0");
        public static ForgeTypeId General { get; } = new ForgeTypeId("autodesk.unit.unit:general-1.0.1");
        /// <summary>No unit: a value typed in whatever unit the user chose.</summary>
        public static ForgeTypeId Custom { get; } = new ForgeTypeId("autodesk.unit.unit:custom-1.0.0");
        public static ForgeTypeId SquareFeet { get; } = new ForgeTypeId("autodesk.unit.unit:squareFeet-1.0.1");
        public static ForgeTypeId SquareMeters { get; } = new ForgeTypeId("autodesk.unit.unit:squareMeters-1.0.1");
        public static ForgeTypeId CubicFeet { get; } = new ForgeTypeId("autodesk.unit.unit:cubicFeet-1.0.1");
        public static ForgeTypeId CubicMeters { get; } = new ForgeTypeId("autodesk.unit.unit:cubicMeters-1.0.1");
        public static ForgeTypeId Radians { get; } = new ForgeTypeId("autodesk.unit.unit:radians-1.0.1");
        public static ForgeTypeId Degrees { get; } = new ForgeTypeId("autodesk.unit.unit:degrees-1.0.1");
        public static ForgeTypeId CubicFeetPerSecond { get; } = new ForgeTypeId("autodesk.unit.unit:cubicFeetPerSecond-1.0.1");
        public static ForgeTypeId LitersPerSecond { get; } = new ForgeTypeId("autodesk.unit.unit:litersPerSecond-1.0.1");
        public static ForgeTypeId CubicMetersPerHour { get; } = new ForgeTypeId("autodesk.unit.unit:cubicMetersPerHour-1.0.1");
        /// <summary>The internal pressure unit (kilograms per foot-second squared).</summary>
        public static ForgeTypeId KilogramsPerFootSecondSquared { get; } = new ForgeTypeId("autodesk.unit.unit:kilogramsPerFootSecondSquared-1.0.0");
        public static ForgeTypeId Pascals { get; } = new ForgeTypeId("autodesk.unit.unit:pascals-1.0.1");
    }

    public static class UnitUtils
    {
        /// <summary>How many of each unit make one internal unit (one foot).</summary>
        private static readonly Dictionary<ForgeTypeId, double> PerFoot = new Dictionary<ForgeTypeId, double>
        {
            [UnitTypeId.Feet] = 1.0, [UnitTypeId.Inches] = 12.0, [UnitTypeId.Meters] = 0.3048,
            [UnitTypeId.Centimeters] = 30.48, [UnitTypeId.Millimeters] = 304.8,
            [UnitTypeId.FractionalInches] = 12.0, [UnitTypeId.FeetFractionalInches] = 1.0, [UnitTypeId.General] = 1.0,
            // Other specs: how many of each unit make one internal unit of its spec.
            [UnitTypeId.SquareFeet] = 1.0, [UnitTypeId.SquareMeters] = 0.09290304, [UnitTypeId.CubicFeet] = 1.0, [UnitTypeId.CubicMeters] = 0.028316846592,
            [UnitTypeId.Radians] = 1.0, [UnitTypeId.Degrees] = 180.0 / System.Math.PI,
            [UnitTypeId.CubicFeetPerSecond] = 1.0, [UnitTypeId.LitersPerSecond] = 28.316846592, [UnitTypeId.CubicMetersPerHour] = 101.9406477312,
            [UnitTypeId.KilogramsPerFootSecondSquared] = 1.0, [UnitTypeId.Pascals] = 1.0 / 0.3048,
        };

        /// <summary>The measurable specs and the units each accepts, the first being its default. Add a spec in one line.</summary>
        private static readonly Dictionary<ForgeTypeId, ForgeTypeId[]> ValidUnits = new Dictionary<ForgeTypeId, ForgeTypeId[]>
        {
            [SpecTypeId.Length] = new[] { UnitTypeId.Feet, UnitTypeId.FeetFractionalInches, UnitTypeId.Inches, UnitTypeId.FractionalInches, UnitTypeId.Meters, UnitTypeId.Centimeters, UnitTypeId.Millimeters },
            [SpecTypeId.Number] = new[] { UnitTypeId.General },
            [SpecTypeId.Area] = new[] { UnitTypeId.SquareFeet, UnitTypeId.SquareMeters },
            [SpecTypeId.Volume] = new[] { UnitTypeId.CubicFeet, UnitTypeId.CubicMeters },
            [SpecTypeId.Angle] = new[] { UnitTypeId.Degrees, UnitTypeId.Radians },
            [SpecTypeId.Flow] = new[] { UnitTypeId.LitersPerSecond, UnitTypeId.CubicFeetPerSecond, UnitTypeId.CubicMetersPerHour },
            [SpecTypeId.AirFlow] = new[] { UnitTypeId.LitersPerSecond, UnitTypeId.CubicFeetPerSecond, UnitTypeId.CubicMetersPerHour },
            [SpecTypeId.HvacPressure] = new[] { UnitTypeId.Pascals, UnitTypeId.KilogramsPerFootSecondSquared },
            [SpecTypeId.PipingPressure] = new[] { UnitTypeId.Pascals, UnitTypeId.KilogramsPerFootSecondSquared },
            [SpecTypeId.PipeInsulationThickness] = new[] { UnitTypeId.Millimeters, UnitTypeId.Feet, UnitTypeId.Inches, UnitTypeId.Meters, UnitTypeId.Centimeters },
        };

        public static bool IsMeasurableSpec(ForgeTypeId specTypeId) => specTypeId != null && ValidUnits.ContainsKey(specTypeId);
        public static IList<ForgeTypeId> GetAllMeasurableSpecs() => ValidUnits.Keys.ToList();
        public static bool IsUnit(ForgeTypeId typeId) => typeId != null && ValidUnits.Values.Any(units => units.Contains(typeId));

        public static IList<ForgeTypeId> GetValidUnits(ForgeTypeId specTypeId) => IsMeasurableSpec(specTypeId)
            ? ValidUnits[specTypeId].ToList() : throw new Autodesk.Revit.Exceptions.ArgumentException("The spec is not measurable.");

        public static double ConvertFromInternalUnits(double value, ForgeTypeId unitTypeId) => value * Factor(unitTypeId);
        public static double ConvertToInternalUnits(double value, ForgeTypeId unitTypeId) => value / Factor(unitTypeId);
        public static double Convert(double value, ForgeTypeId currentUnitTypeId, ForgeTypeId desiredUnitTypeId) =>
            ConvertFromInternalUnits(ConvertToInternalUnits(value, currentUnitTypeId), desiredUnitTypeId);

        private static double Factor(ForgeTypeId unitTypeId) => PerFoot.TryGetValue(unitTypeId, out double f)
            ? f : throw new Autodesk.Revit.Exceptions.ArgumentException("The unit is not a unit known here.");
    }

    /// <summary>A document's display units: one format (unit, rounding) per measurable spec, the spec's default unit until set.</summary>
    public class Units
    {
        private readonly Dictionary<ForgeTypeId, FormatOptions> formats = new Dictionary<ForgeTypeId, FormatOptions>();

        public FormatOptions GetFormatOptions(ForgeTypeId specTypeId) => formats.TryGetValue(specTypeId, out FormatOptions f)
            ? f : new FormatOptions(UnitUtils.GetValidUnits(specTypeId)[0]);

        public void SetFormatOptions(ForgeTypeId specTypeId, FormatOptions options)
        {
            if (!UnitUtils.GetValidUnits(specTypeId).Contains(options.GetUnitTypeId())) throw new Autodesk.Revit.Exceptions.ArgumentException("The unit is not valid for the spec.");
            formats[specTypeId] = options;
        }
    }

    public partial class FormatOptions
    {
        private ForgeTypeId unitTypeId;
        public FormatOptions(ForgeTypeId unitTypeId, double accuracy = 0.01) { this.unitTypeId = unitTypeId; Accuracy = accuracy; }
        public double Accuracy { get; set; }
        public ForgeTypeId GetUnitTypeId() => unitTypeId;
        public void SetUnitTypeId(ForgeTypeId value) => unitTypeId = value;
    }

    public partial class Document
    {
        private readonly Units units = new Units();
        public Units GetUnits() => units;
    }

    public partial class Parameter
    {
        /// <summary>The unit the document shows this parameter's spec in; throws for a spec that is not measurable.</summary>
        public ForgeTypeId GetUnitTypeId() => Element.Document.GetUnits().GetFormatOptions(Definition.GetDataType()).GetUnitTypeId();
    }

    /// <summary>Display labels: the stand-in has no localized texts, so a label is the identifier's own name.</summary>
    public static partial class LabelUtils
    {
        public static string GetLabelFor(BuiltInCategory category) => category.ToString().Replace("OST_", string.Empty);
        public static string GetLabelFor(BuiltInParameter parameter) => parameter.ToString();
        public static string GetLabelForSpec(ForgeTypeId specTypeId) => NameOf(specTypeId);
        public static string GetLabelForUnit(ForgeTypeId unitTypeId) => NameOf(unitTypeId);

        private static string NameOf(ForgeTypeId id)
        {
            string name = id.TypeId.Substring(id.TypeId.IndexOf(':') + 1);
            name = name.Contains('-') ? name.Substring(0, name.LastIndexOf('-')) : name;
            return name.Length == 0 ? name : char.ToUpperInvariant(name[0]) + name.Substring(1);
        }
    }
}

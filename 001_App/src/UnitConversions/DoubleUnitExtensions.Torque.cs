/*
 * Extension methods on double that convert temperature differences, absolute temperatures, thermal
 * resistance, torque and volume values by calling UnitsNet's UnitConverter with fixed source and
 * target units. Most fixed converters come in pairs to and from one unit per quantity: kelvin for
 * temperatures, square meter kelvin per watt, newton meter and cubic meter. The object-based
 * converters take a unit given as a string or as a settings enum value and resolve it through a
 * private parser for that quantity. They then convert to or from kelvin (temperature delta),
 * degree Celsius (absolute temperature) or newton meter (torque). Those converters log a
 * StringTable message and return NaN both for NaN or infinite input and for a unit that cannot be
 * resolved, so callers see the same NaN for either failure. The methods hold no shared state and
 * need no call order.
 */
using System;
using Diagnostics;
using Resources;

namespace UnitConversions
{
    public static partial class DoubleUnitExtensions
    {
        /// <summary>
        /// Converts a temperature difference, not a reading, from degrees Celsius to kelvin, so no
        /// 273.15 offset is applied: 5 becomes 5, not 278.15.
        /// </summary>
        public static double ConvertTemperatureDelta1To8(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
           UnitsNet.Units.TemperatureDeltaUnit.DegreeCelsius, UnitsNet.Units.TemperatureDeltaUnit.Kelvin);
        }

        /// <summary>
        /// Only the 9/5 scale factor applies to a difference, so a kelvin difference of 10 becomes
        /// a Fahrenheit difference of 18.
        /// </summary>
        public static double ConvertTemperatureDelta8To3(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
           UnitsNet.Units.TemperatureDeltaUnit.Kelvin, UnitsNet.Units.TemperatureDeltaUnit.DegreeFahrenheit);
        }

        /// <summary>
        /// Inverse of the method above: a Fahrenheit difference of 18 becomes 10 kelvin.
        /// </summary>
        public static double ConvertTemperatureDelta3To8(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
           UnitsNet.Units.TemperatureDeltaUnit.DegreeFahrenheit, UnitsNet.Units.TemperatureDeltaUnit.Kelvin);
        }

        /// <summary>
        /// Resolves fromUnit with ParseTemperatureDeltaUnit and converts the difference into
        /// kelvin, e.g. 9 with a unit resolving to DegreeFahrenheit gives 5.
        /// </summary>
        public static double ConvertTemperatureDeltaFromObjectTo8(this double value, object fromUnit)
        {
            // The value is checked before the unit is parsed, so a bad value paired with a bad
            // unit logs only the invalid-input message.
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                Logger.Log(StringTable.InvalidInputMessage());
                return double.NaN;
            }

            var valueToConvert = (UnitsNet.QuantityValue)value;
            var toUnit = UnitsNet.Units.TemperatureDeltaUnit.Kelvin;
            var knownFromUnit = ParseTemperatureDeltaUnit(fromUnit);

            // A null from the parser covers null, unknown text, unmapped enum values and other
            // types alike, and all of them end in the invalid-unit log below.
            if (knownFromUnit != null)
                return UnitsNet.UnitConverter.Convert(valueToConvert, knownFromUnit.Value, toUnit);

            Logger.Log(StringTable.InvalidUnitMessage());
            return double.NaN;
        }

        /// <summary>
        /// Mirror of the method above: the kelvin difference 5 with a unit resolving to
        /// DegreeFahrenheit gives 9, and the same NaN rules apply.
        /// </summary>
        public static double ConvertTemperatureDeltaFrom8ToObject(this double value, object toUnit)
        {
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                Logger.Log(StringTable.InvalidInputMessage());
                return double.NaN;
            }

            var valueToConvert = (UnitsNet.QuantityValue)value;
            var fromUnit = UnitsNet.Units.TemperatureDeltaUnit.Kelvin;
            var knownToUnit = ParseTemperatureDeltaUnit(toUnit);

            if (knownToUnit != null)
                return UnitsNet.UnitConverter.Convert(valueToConvert, fromUnit, knownToUnit.Value);

            Logger.Log(StringTable.InvalidUnitMessage());
            return double.NaN;
        }

        /// <summary>
        /// Accepts null, a string or a ViewDisplayStyle value, and returns the matching
        /// TemperatureDeltaUnit or null when nothing matches.
        /// </summary>
        private static UnitsNet.Units.TemperatureDeltaUnit? ParseTemperatureDeltaUnit(object obj)
        {
            if (obj == null) return null;
            // Later steps call ToString() again and lowercase it, so an override returning null is
            // turned away here before it can throw.
            if (obj.ToString() is null) return null;

            // The exact type test means only strings are rewritten, while enum values go to the
            // switch unchanged and any other type falls through to its default.
            if (obj.GetType() == typeof(string))
            {
                // Enum.TryParse here is case-sensitive and also accepts numeric strings, so
                // "Style1" or a number becomes an enum value for the switch, and any other text is
                // lowercased for the key comparisons.
                if (Enum.TryParse(obj.ToString(), out Settings.Options.ViewDisplayStyle unitEnum))
                    obj = unitEnum;
                else
                    obj = obj.ToString().ToLower();
            }

            // Only lowercased text reaches this branch, because a parsed enum name has already
            // replaced obj, and each test is an exact ordinal match against a StringTable key.
            if (obj is string text)
            {
                // Through text only four units can be reached, while the enum switch below covers
                // nine.
                if (text == StringTable.CelsiusKey())
                    return UnitsNet.Units.TemperatureDeltaUnit.DegreeCelsius;
                if (text == StringTable.FahrenheitKey())
                    return UnitsNet.Units.TemperatureDeltaUnit.DegreeFahrenheit;
                if (text == StringTable.RankineKey())
                    return UnitsNet.Units.TemperatureDeltaUnit.DegreeRankine;
                if (text == StringTable.KelvinKey())
                    return UnitsNet.Units.TemperatureDeltaUnit.Kelvin;
                return null;
            }

            // Constant patterns on an object match only a boxed ViewDisplayStyle with that value,
            // so a boxed integer with the same number does not match.
            switch (obj)
            {
                case Settings.Options.ViewDisplayStyle.Style1:
                    return UnitsNet.Units.TemperatureDeltaUnit.DegreeCelsius;

                case Settings.Options.ViewDisplayStyle.Style2:
                    return UnitsNet.Units.TemperatureDeltaUnit.DegreeDelisle;

                case Settings.Options.ViewDisplayStyle.Style3:
                    return UnitsNet.Units.TemperatureDeltaUnit.DegreeFahrenheit;

                case Settings.Options.ViewDisplayStyle.Style4:
                    return UnitsNet.Units.TemperatureDeltaUnit.DegreeNewton;

                case Settings.Options.ViewDisplayStyle.Style5:
                    return UnitsNet.Units.TemperatureDeltaUnit.DegreeRankine;

                case Settings.Options.ViewDisplayStyle.Style6:
                    return UnitsNet.Units.TemperatureDeltaUnit.DegreeReaumur;

                case Settings.Options.ViewDisplayStyle.Style7:
                    return UnitsNet.Units.TemperatureDeltaUnit.DegreeRoemer;

                case Settings.Options.ViewDisplayStyle.Style8:
                    return UnitsNet.Units.TemperatureDeltaUnit.Kelvin;

                case Settings.Options.ViewDisplayStyle.Style9:
                    return UnitsNet.Units.TemperatureDeltaUnit.MillidegreeCelsius;

                default: return null;
            }
        }

        /// <summary>
        /// An absolute reading does take the offset, so 273.15 K becomes 0 °C.
        /// </summary>
        public static double ConvertTemperature8To1(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
           UnitsNet.Units.TemperatureUnit.Kelvin, UnitsNet.Units.TemperatureUnit.DegreeCelsius);
        }

        /// <summary>
        /// 0 °C becomes 273.15 K.
        /// </summary>
        public static double ConvertTemperature1To8(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
           UnitsNet.Units.TemperatureUnit.DegreeCelsius, UnitsNet.Units.TemperatureUnit.Kelvin);
        }

        /// <summary>
        /// 273.15 K becomes 32 °F.
        /// </summary>
        public static double ConvertTemperature8To3(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
           UnitsNet.Units.TemperatureUnit.Kelvin, UnitsNet.Units.TemperatureUnit.DegreeFahrenheit);
        }

        /// <summary>
        /// 212 °F becomes 373.15 K.
        /// </summary>
        public static double ConvertTemperature3To8(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
           UnitsNet.Units.TemperatureUnit.DegreeFahrenheit, UnitsNet.Units.TemperatureUnit.Kelvin);
        }

        /// <summary>
        /// Unlike the fixed temperature converters, which pair with kelvin, this pair converts to
        /// and from degrees Celsius, e.g. 212 with a unit resolving to DegreeFahrenheit gives 100.
        /// </summary>
        public static double ConvertTemperatureFromObjectTo1(this double value, object fromUnit)
        {
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                Logger.Log(StringTable.InvalidInputMessage());
                return double.NaN;
            }

            var valueToConvert = (UnitsNet.QuantityValue)value;
            var toUnit = UnitsNet.Units.TemperatureUnit.DegreeCelsius;
            var knownFromUnit = ParseTemperatureUnit(fromUnit);

            if (knownFromUnit != null)
                return UnitsNet.UnitConverter.Convert(valueToConvert, knownFromUnit.Value, toUnit);

            Logger.Log(StringTable.InvalidUnitMessage());
            return double.NaN;
        }

        /// <summary>
        /// 100 with a unit resolving to Kelvin gives 373.15, and NaN or infinite input or an
        /// unresolved unit gives NaN after a log entry.
        /// </summary>
        public static double ConvertTemperatureFrom1ToObject(this double value, object toUnit)
        {
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                Logger.Log(StringTable.InvalidInputMessage());
                return double.NaN;
            }

            var valueToConvert = (UnitsNet.QuantityValue)value;
            var fromUnit = UnitsNet.Units.TemperatureUnit.DegreeCelsius;
            var knownToUnit = ParseTemperatureUnit(toUnit);

            if (knownToUnit != null)
                return UnitsNet.UnitConverter.Convert(valueToConvert, fromUnit, knownToUnit.Value);

            Logger.Log(StringTable.InvalidUnitMessage());
            return double.NaN;
        }
        /// <summary>
        /// Same steps as ParseTemperatureDeltaUnit, but it parses names of the TextAlignment enum,
        /// accepts two text keys per unit and has one more enum case.
        /// </summary>
        private static UnitsNet.Units.TemperatureUnit? ParseTemperatureUnit(object obj)
        {
            if (obj == null) return null;
            if (obj.ToString() is null) return null;

            if (obj.GetType() == typeof(string))
            {
                // A successful parse of a TextAlignment name or number sends obj to the switch,
                // and otherwise the lowercased text is matched against the key pairs below.
                if (Enum.TryParse(obj.ToString(), out Settings.Options.TextAlignment unitEnum))
                    obj = unitEnum;
                else
                    obj = obj.ToString().ToLower();
            }

            if (obj is string text)
            {
                // Either the alternate key or the plain key selects the unit, and text matching
                // neither key of any pair returns null.
                if (text == StringTable.CelsiusAltKey() || text == StringTable.CelsiusKey())
                    return UnitsNet.Units.TemperatureUnit.DegreeCelsius;
                if (text == StringTable.FahrenheitAltKey() || text == StringTable.FahrenheitKey())
                    return UnitsNet.Units.TemperatureUnit.DegreeFahrenheit;
                if (text == StringTable.RankineAltKey() || text == StringTable.RankineKey())
                    return UnitsNet.Units.TemperatureUnit.DegreeRankine;
                if (text == StringTable.KelvinAltKey() || text == StringTable.KelvinKey())
                    return UnitsNet.Units.TemperatureUnit.Kelvin;
                return null;
            }

            // Ten enum values map to TemperatureUnit members, and any other value, including an
            // undefined number accepted by TryParse, returns null.
            switch (obj)
            {
                case Settings.Options.TextAlignment.Align1:
                    return UnitsNet.Units.TemperatureUnit.DegreeCelsius;

                case Settings.Options.TextAlignment.Align2:
                    return UnitsNet.Units.TemperatureUnit.DegreeDelisle;

                case Settings.Options.TextAlignment.Align3:
                    return UnitsNet.Units.TemperatureUnit.DegreeFahrenheit;

                case Settings.Options.TextAlignment.Align4:
                    return UnitsNet.Units.TemperatureUnit.DegreeNewton;

                case Settings.Options.TextAlignment.Align5:
                    return UnitsNet.Units.TemperatureUnit.DegreeRankine;

                case Settings.Options.TextAlignment.Align6:
                    return UnitsNet.Units.TemperatureUnit.DegreeReaumur;

                case Settings.Options.TextAlignment.Align7:
                    return UnitsNet.Units.TemperatureUnit.DegreeRoemer;

                case Settings.Options.TextAlignment.Align8:
                    return UnitsNet.Units.TemperatureUnit.Kelvin;

                case Settings.Options.TextAlignment.Align9:
                    return UnitsNet.Units.TemperatureUnit.MillidegreeCelsius;

                case Settings.Options.TextAlignment.Align10:
                    return UnitsNet.Units.TemperatureUnit.SolarTemperature;

                default: return null;
            }
        }

        /// <summary>
        /// Converts square meter kelvin per watt to hour square foot degree Fahrenheit per Btu,
        /// where 1 becomes about 5.678.
        /// </summary>
        public static double ConvertThermalResistance6To1(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
            UnitsNet.Units.ThermalResistanceUnit.SquareMeterKelvinPerWatt, UnitsNet.Units.ThermalResistanceUnit.HourSquareFeetDegreeFahrenheitPerBtu);
        }

        /// <summary>
        /// Inverse of the method above: about 5.678 becomes 1.
        /// </summary>
        public static double ConvertThermalResistance1To6(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
            UnitsNet.Units.ThermalResistanceUnit.HourSquareFeetDegreeFahrenheitPerBtu, UnitsNet.Units.ThermalResistanceUnit.SquareMeterKelvinPerWatt);
        }
        /// <summary>
        /// Treats the input as the reciprocal of a thermal resistance: it inverts it, converts that
        /// as a resistance, then inverts the result, so the factor is applied as its inverse. For
        /// example, 2 becomes 0.5, then about 2.839, and the result is about 0.352.
        /// </summary>
        public static double ConvertReciprocalThermalResistance6To1(this double value)
        {
            var newValue = 1 / value;
            return 1 / newValue.ConvertThermalResistance6To1();
        }
        /// <summary>
        /// Same three steps in the other direction: about 0.352 becomes about 2.839, then 0.5, and
        /// the result is 2.
        /// </summary>
        public static double ConvertReciprocalThermalResistance1To6(this double value)
        {
            var newValue = 1 / value;
            return 1 / newValue.ConvertThermalResistance1To6();
        }

        /// <summary>
        /// Every fixed torque converter pairs newton meter with one other unit. Here 1 N·m becomes
        /// about 10.197 kgf·cm, because 1 kgf·m is 9.80665 N·m.
        /// </summary>
        public static double ConvertTorque18To4(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
            UnitsNet.Units.TorqueUnit.NewtonMeter, UnitsNet.Units.TorqueUnit.KilogramForceCentimeter);
        }

        public static double ConvertTorque4To18(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
            UnitsNet.Units.TorqueUnit.KilogramForceCentimeter, UnitsNet.Units.TorqueUnit.NewtonMeter);
        }

        /// <summary>
        /// 9.80665 N·m becomes 1 kgf·m.
        /// </summary>
        public static double ConvertTorque18To5(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
            UnitsNet.Units.TorqueUnit.NewtonMeter, UnitsNet.Units.TorqueUnit.KilogramForceMeter);
        }

        public static double ConvertTorque5To18(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
            UnitsNet.Units.TorqueUnit.KilogramForceMeter, UnitsNet.Units.TorqueUnit.NewtonMeter);
        }

        /// <summary>
        /// 1 N·m becomes about 101.97 kgf·mm.
        /// </summary>
        public static double ConvertTorque18To6(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
            UnitsNet.Units.TorqueUnit.NewtonMeter, UnitsNet.Units.TorqueUnit.KilogramForceMillimeter);
        }

        public static double ConvertTorque6To18(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
            UnitsNet.Units.TorqueUnit.KilogramForceMillimeter, UnitsNet.Units.TorqueUnit.NewtonMeter);
        }

        /// <summary>
        /// 1 N·m is 0.001 kN·m, which is 0.1 kN·cm.
        /// </summary>
        public static double ConvertTorque18To7(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
            UnitsNet.Units.TorqueUnit.NewtonMeter, UnitsNet.Units.TorqueUnit.KilonewtonCentimeter);
        }

        public static double ConvertTorque7To18(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
            UnitsNet.Units.TorqueUnit.KilonewtonCentimeter, UnitsNet.Units.TorqueUnit.NewtonMeter);
        }

        /// <summary>
        /// 1000 N·m becomes 1 kN·m.
        /// </summary>
        public static double ConvertTorque18To8(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
            UnitsNet.Units.TorqueUnit.NewtonMeter, UnitsNet.Units.TorqueUnit.KilonewtonMeter);
        }

        public static double ConvertTorque8To18(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
            UnitsNet.Units.TorqueUnit.KilonewtonMeter, UnitsNet.Units.TorqueUnit.NewtonMeter);
        }

        /// <summary>
        /// The kilo and milli factors cancel, so 1 N·m is also 1 kN·mm.
        /// </summary>
        public static double ConvertTorque18To9(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
            UnitsNet.Units.TorqueUnit.NewtonMeter, UnitsNet.Units.TorqueUnit.KilonewtonMillimeter);
        }

        public static double ConvertTorque9To18(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
            UnitsNet.Units.TorqueUnit.KilonewtonMillimeter, UnitsNet.Units.TorqueUnit.NewtonMeter);
        }

        /// <summary>
        /// 1 N·m is about 0.7376 lbf·ft, which is about 0.0007376 kip·ft.
        /// </summary>
        public static double ConvertTorque18To10(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
            UnitsNet.Units.TorqueUnit.NewtonMeter, UnitsNet.Units.TorqueUnit.KilopoundForceFoot);
        }

        public static double ConvertTorque10To18(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
            UnitsNet.Units.TorqueUnit.KilopoundForceFoot, UnitsNet.Units.TorqueUnit.NewtonMeter);
        }

        /// <summary>
        /// 1 N·m is about 8.851 lbf·in, which is about 0.008851 kip·in.
        /// </summary>
        public static double ConvertTorque18To11(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
            UnitsNet.Units.TorqueUnit.NewtonMeter, UnitsNet.Units.TorqueUnit.KilopoundForceInch);
        }

        public static double ConvertTorque11To18(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
            UnitsNet.Units.TorqueUnit.KilopoundForceInch, UnitsNet.Units.TorqueUnit.NewtonMeter);
        }

        /// <summary>
        /// 1 N·m becomes 100 N·cm.
        /// </summary>
        public static double ConvertTorque18To17(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
            UnitsNet.Units.TorqueUnit.NewtonMeter, UnitsNet.Units.TorqueUnit.NewtonCentimeter);
        }

        public static double ConvertTorque17To18(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
            UnitsNet.Units.TorqueUnit.NewtonCentimeter, UnitsNet.Units.TorqueUnit.NewtonMeter);
        }

        /// <summary>
        /// 1 N·m becomes 1000 N·mm.
        /// </summary>
        public static double ConvertTorque18To19(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
            UnitsNet.Units.TorqueUnit.NewtonMeter, UnitsNet.Units.TorqueUnit.NewtonMillimeter);
        }

        public static double ConvertTorque19To18(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
            UnitsNet.Units.TorqueUnit.NewtonMillimeter, UnitsNet.Units.TorqueUnit.NewtonMeter);
        }

        /// <summary>
        /// 1 N·m becomes about 0.7376 lbf·ft.
        /// </summary>
        public static double ConvertTorque18To21(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
            UnitsNet.Units.TorqueUnit.NewtonMeter, UnitsNet.Units.TorqueUnit.PoundForceFoot);
        }

        public static double ConvertTorque21To18(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
            UnitsNet.Units.TorqueUnit.PoundForceFoot, UnitsNet.Units.TorqueUnit.NewtonMeter);
        }

        /// <summary>
        /// 1 N·m becomes about 8.851 lbf·in.
        /// </summary>
        public static double ConvertTorque18To22(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
            UnitsNet.Units.TorqueUnit.NewtonMeter, UnitsNet.Units.TorqueUnit.PoundForceInch);
        }

        public static double ConvertTorque22To18(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
            UnitsNet.Units.TorqueUnit.PoundForceInch, UnitsNet.Units.TorqueUnit.NewtonMeter);
        }

        /// <summary>
        /// One tonne-force is 9806.65 N, so 1 N·m is about 0.0001020 tf·m, which is about 0.01020
        /// tf·cm.
        /// </summary>
        public static double ConvertTorque18To23(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
            UnitsNet.Units.TorqueUnit.NewtonMeter, UnitsNet.Units.TorqueUnit.TonneForceCentimeter);
        }

        public static double ConvertTorque23To18(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
            UnitsNet.Units.TorqueUnit.TonneForceCentimeter, UnitsNet.Units.TorqueUnit.NewtonMeter);
        }

        public static double ConvertTorque18To24(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
            UnitsNet.Units.TorqueUnit.NewtonMeter, UnitsNet.Units.TorqueUnit.TonneForceMeter);
        }

        public static double ConvertTorque24To18(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
            UnitsNet.Units.TorqueUnit.TonneForceMeter, UnitsNet.Units.TorqueUnit.NewtonMeter);
        }

        /// <summary>
        /// 1 N·m becomes about 0.1020 tf·mm.
        /// </summary>
        public static double ConvertTorque18To25(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
            UnitsNet.Units.TorqueUnit.NewtonMeter, UnitsNet.Units.TorqueUnit.TonneForceMillimeter);
        }

        public static double ConvertTorque25To18(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
            UnitsNet.Units.TorqueUnit.TonneForceMillimeter, UnitsNet.Units.TorqueUnit.NewtonMeter);
        }

        /// <summary>
        /// Resolves fromUnit with ParseTorqueUnit and converts into newton meters. It uses the same
        /// NaN and infinity check and the same NaN-plus-log result for an unresolved unit as the
        /// temperature converters.
        /// </summary>
        public static double ConvertTorqueFromObjectTo18(this double value, object fromUnit)
        {
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                Logger.Log(StringTable.InvalidInputMessage());
                return double.NaN;
            }

            var valueToConvert = (UnitsNet.QuantityValue)value;
            var toUnit = UnitsNet.Units.TorqueUnit.NewtonMeter;
            var knownFromUnit = ParseTorqueUnit(fromUnit);

            if (knownFromUnit != null)
                return UnitsNet.UnitConverter.Convert(valueToConvert, knownFromUnit.Value, toUnit);

            Logger.Log(StringTable.InvalidUnitMessage());
            return double.NaN;
        }
        /// <summary>
        /// Converts newton meters into the unit resolved from toUnit, e.g. 1 with the unit mapped
        /// to PoundForceFoot gives about 0.7376.
        /// </summary>
        public static double ConvertTorqueFrom18ToObject(this double value, object toUnit)
        {
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                Logger.Log(StringTable.InvalidInputMessage());
                return double.NaN;
            }
            var valueToConvert = (UnitsNet.QuantityValue)value;
            var fromUnit = UnitsNet.Units.TorqueUnit.NewtonMeter;
            var knownToUnit = ParseTorqueUnit(toUnit);

            if (knownToUnit != null)
                return UnitsNet.UnitConverter.Convert(valueToConvert, fromUnit, knownToUnit.Value);

            Logger.Log(StringTable.InvalidUnitMessage());
            return double.NaN;
        }

        /// <summary>
        /// Follows the same null and string steps as the temperature parsers, but has no text-key
        /// branch, so only a ViewDetailLevel2 value or a string that Enum.TryParse accepts for it
        /// can resolve.
        /// </summary>
        private static UnitsNet.Units.TorqueUnit? ParseTorqueUnit(object obj)
        {
            if (obj == null) return null;
            if (obj.ToString() is null) return null;

            if (obj.GetType() == typeof(string))
            {
                // A string that fails to parse is lowercased and left as a string, which matches
                // no enum case in the switch and so reaches the default null.
                if (Enum.TryParse(obj.ToString(), out Settings.Options.ViewDetailLevel2 unitEnum))
                    obj = unitEnum;
                else
                    obj = obj.ToString().ToLower();
            }

            // Twenty-one enum values map one-to-one onto TorqueUnit members, including mega units
            // that have no fixed converter above.
            switch (obj)
            {
                case Settings.Options.ViewDetailLevel2.Level1:
                    return UnitsNet.Units.TorqueUnit.KilogramForceCentimeter;

                case Settings.Options.ViewDetailLevel2.Level2:
                    return UnitsNet.Units.TorqueUnit.KilogramForceMeter;

                case Settings.Options.ViewDetailLevel2.Level3:
                    return UnitsNet.Units.TorqueUnit.KilogramForceMillimeter;

                case Settings.Options.ViewDetailLevel2.Level4:
                    return UnitsNet.Units.TorqueUnit.KilonewtonCentimeter;

                case Settings.Options.ViewDetailLevel2.Level5:
                    return UnitsNet.Units.TorqueUnit.KilonewtonMeter;

                case Settings.Options.ViewDetailLevel2.Level6:
                    return UnitsNet.Units.TorqueUnit.KilonewtonMillimeter;

                case Settings.Options.ViewDetailLevel2.Level7:
                    return UnitsNet.Units.TorqueUnit.KilopoundForceFoot;

                case Settings.Options.ViewDetailLevel2.Level8:
                    return UnitsNet.Units.TorqueUnit.KilopoundForceInch;

                case Settings.Options.ViewDetailLevel2.Level9:
                    return UnitsNet.Units.TorqueUnit.MeganewtonCentimeter;

                case Settings.Options.ViewDetailLevel2.Level10:
                    return UnitsNet.Units.TorqueUnit.MeganewtonMeter;

                case Settings.Options.ViewDetailLevel2.Level11:
                    return UnitsNet.Units.TorqueUnit.MeganewtonMillimeter;

                case Settings.Options.ViewDetailLevel2.Level12:
                    return UnitsNet.Units.TorqueUnit.MegapoundForceFoot;

                case Settings.Options.ViewDetailLevel2.Level13:
                    return UnitsNet.Units.TorqueUnit.MegapoundForceInch;

                case Settings.Options.ViewDetailLevel2.Level14:
                    return UnitsNet.Units.TorqueUnit.NewtonCentimeter;

                case Settings.Options.ViewDetailLevel2.Level15:
                    return UnitsNet.Units.TorqueUnit.NewtonMeter;

                case Settings.Options.ViewDetailLevel2.Level16:
                    return UnitsNet.Units.TorqueUnit.NewtonMillimeter;

                case Settings.Options.ViewDetailLevel2.Level17:
                    return UnitsNet.Units.TorqueUnit.PoundForceFoot;

                case Settings.Options.ViewDetailLevel2.Level18:
                    return UnitsNet.Units.TorqueUnit.PoundForceInch;

                case Settings.Options.ViewDetailLevel2.Level19:
                    return UnitsNet.Units.TorqueUnit.TonneForceCentimeter;

                case Settings.Options.ViewDetailLevel2.Level20:
                    return UnitsNet.Units.TorqueUnit.TonneForceMeter;

                case Settings.Options.ViewDetailLevel2.Level21:
                    return UnitsNet.Units.TorqueUnit.TonneForceMillimeter;

                default: return null;
            }
        }

        /// <summary>
        /// 1 m³ becomes 1,000,000 cm³.
        /// </summary>
        public static double ConvertVolume11To5(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
            UnitsNet.Units.VolumeUnit.CubicMeter, UnitsNet.Units.VolumeUnit.CubicCentimeter);
        }

        /// <summary>
        /// 1,000,000 cm³ becomes 1 m³.
        /// </summary>
        public static double ConvertVolume5To11(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
            UnitsNet.Units.VolumeUnit.CubicCentimeter, UnitsNet.Units.VolumeUnit.CubicMeter);
        }

        /// <summary>
        /// 1 m³ becomes about 35.315 ft³, and this file has no converter for the other direction.
        /// </summary>
        public static double ConvertVolume11To7(this double value)
        {
            return (double)UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value,
            UnitsNet.Units.VolumeUnit.CubicMeter, UnitsNet.Units.VolumeUnit.CubicFoot);
        }
    }
}

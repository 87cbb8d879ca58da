/*
 * Converts double values between thermal resistance, torque and volume units through the UnitsNet
 * UnitConverter, as extension methods on a static partial class. Fixed-pair methods convert
 * between one chosen unit and a base unit (NewtonMeter for torque, CubicMeter for volume), and two
 * reciprocal methods invert a value around a thermal resistance conversion. The named-unit methods
 * take the target or source unit as an object, resolve it through a private parser into a nullable
 * UnitsNet unit, then convert to or from the base unit. Non-finite input or an unresolved unit is
 * logged and turned into NaN instead of throwing, so callers must test the result with
 * double.IsNaN.
 */
using System;
using Contouring.Text;
using UnitsNet;
using UnitsNet.Units;

namespace UnitConversion {

    public static partial class UnitConversionExtensions {

        //Thermal resistance
        /// <summary>
        /// Convert a thermal resistance value From ThermalResistanceUnit 1 To ThermalResistanceUnit 6
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertThermalResistanceUnit1To6(this double value) {
            // Both units are integers cast straight to ThermalResistanceUnit, and a C# enum cast
            // accepts any integer, so which units are meant depends only on the numbering of that
            // enum in the referenced UnitsNet build. The overload used takes and returns plain
            // doubles.
            double result = UnitConverter.Convert(value, (UnitsNet.Units.ThermalResistanceUnit)1,(UnitsNet.Units.ThermalResistanceUnit)6);
            // Unlike the named-unit methods below, there is no finiteness check here, so NaN or an
            // infinity goes straight into UnitConverter and its result is returned unchanged.
            return result;
        }

        /// <summary>
        /// Invert the value, convert it From ThermalResistanceUnit 6 To ThermalResistanceUnit 1 and invert the result
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ReciprocalThermalConversion(this double value) {
            // Double division never throws: a value of 0 gives positive infinity (negative
            // infinity for -0.0), and NaN stays NaN; whatever comes out is passed to the
            // conversion as it is.
            var inverse = 1 / value;
            // The inverse is converted from unit 6 to unit 1 by ConvertThermalResistanceUnit6To1
            // and then inverted again. For a conversion that multiplies by a factor k, the result
            // is 1/(k/value) = value/k; for example, with k = 2 and value 4, the inverse is 0.25,
            // the converted value is 0.5 and the result is 2. A quantity that is the reciprocal of
            // a thermal resistance is therefore scaled in the opposite direction to the resistance
            // itself.
            var result = 1 / ConvertThermalResistanceUnit6To1(inverse);
            // If the converted inverse is infinite, the final division yields 0, and if it is 0,
            // the result is infinite; neither case is reported.
            return result;
        }

        /// <summary>
        /// Invert the value, convert it From ThermalResistanceUnit 1 To ThermalResistanceUnit 6 and invert the result
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ReciprocalThermalResistanceConversion(this double value) {
            // This mirrors ReciprocalThermalConversion with the conversion direction swapped, so
            // chaining the two returns the starting value, within floating-point rounding,
            // whenever the unit 1→6 and 6→1 conversions are exact inverses.
            var inverse = 1 / value;
            // ConvertThermalResistanceUnit1To6 is applied to the inverse. With a factor k for the
            // 1→6 conversion, the result is value/k; for example, with k = 10 and value 5, the
            // inverse is 0.2, the converted value is 2 and the result is 0.5.
            var result = 1 / ConvertThermalResistanceUnit1To6(inverse);
            // Like its sibling, this performs no NaN or infinity check, so a zero input comes back
            // as 1 divided by the converted infinity.
            return result;
        }

        //Torque
        /// <summary>
        /// Convert From UnitsNet.Units.TorqueUnit.NewtonMeter To UnitsNet.Units.TorqueUnit.KilogramForceCentimeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertTorqueUnit18To4(this double value) => UnitConverter.Convert(value, TorqueUnit.NewtonMeter, TorqueUnit.KilogramForceCentimeter);

        /// <summary>
        /// Convert From UnitsNet.Units.TorqueUnit.KilogramForceCentimeter To UnitsNet.Units.TorqueUnit.NewtonMeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertTorqueUnit4To18(this double value) => UnitConverter.Convert(value, TorqueUnit.KilogramForceCentimeter, TorqueUnit.NewtonMeter);

        /// <summary>
        /// Convert From UnitsNet.Units.TorqueUnit.NewtonMeter To UnitsNet.Units.TorqueUnit.KilogramForceMeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertTorqueUnit18To5(this double value) => UnitConverter.Convert(value, TorqueUnit.NewtonMeter, TorqueUnit.KilogramForceMeter);

        /// <summary>
        /// Convert From UnitsNet.Units.TorqueUnit.KilogramForceMeter To UnitsNet.Units.TorqueUnit.NewtonMeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertTorqueUnit5To18(this double value) => UnitConverter.Convert(value, TorqueUnit.KilogramForceMeter, TorqueUnit.NewtonMeter);

        /// <summary>
        /// Convert From UnitsNet.Units.TorqueUnit.NewtonMeter To UnitsNet.Units.TorqueUnit.KilogramForceMillimeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertTorqueUnit18To6(this double value) => UnitConverter.Convert(value, TorqueUnit.NewtonMeter, TorqueUnit.KilogramForceMillimeter);

        /// <summary>
        /// Convert From UnitsNet.Units.TorqueUnit.KilogramForceMillimeter To UnitsNet.Units.TorqueUnit.NewtonMeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertTorqueUnit6To18(this double value) => UnitConverter.Convert(value, TorqueUnit.KilogramForceMillimeter, TorqueUnit.NewtonMeter);

        /// <summary>
        /// Convert From UnitsNet.Units.TorqueUnit.NewtonMeter To UnitsNet.Units.TorqueUnit.KilonewtonCentimeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertTorqueUnit18To7(this double value) => UnitConverter.Convert(value, TorqueUnit.NewtonMeter, TorqueUnit.KilonewtonCentimeter);

        /// <summary>
        /// Convert From UnitsNet.Units.TorqueUnit.KilonewtonCentimeter To UnitsNet.Units.TorqueUnit.NewtonMeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertTorqueUnit7To18(this double value) => UnitConverter.Convert(value, TorqueUnit.KilonewtonCentimeter, TorqueUnit.NewtonMeter);

        /// <summary>
        /// Convert From UnitsNet.Units.TorqueUnit.NewtonMeter To UnitsNet.Units.TorqueUnit.KilonewtonMeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertTorqueUnit18To8(this double value) => UnitConverter.Convert(value, TorqueUnit.NewtonMeter, TorqueUnit.KilonewtonMeter);

        /// <summary>
        /// Convert From UnitsNet.Units.TorqueUnit.KilonewtonMeter To UnitsNet.Units.TorqueUnit.NewtonMeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertTorqueUnit8To18(this double value) => UnitConverter.Convert(value, TorqueUnit.KilonewtonMeter, TorqueUnit.NewtonMeter);

        /// <summary>
        /// Convert From UnitsNet.Units.TorqueUnit.NewtonMeter To UnitsNet.Units.TorqueUnit.KilonewtonMillimeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertTorqueUnit18To9(this double value) => UnitConverter.Convert(value, TorqueUnit.NewtonMeter, TorqueUnit.KilonewtonMillimeter);

        /// <summary>
        /// Convert From UnitsNet.Units.TorqueUnit.KilonewtonMillimeter To UnitsNet.Units.TorqueUnit.NewtonMeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertTorqueUnit9To18(this double value) => UnitConverter.Convert(value, TorqueUnit.KilonewtonMillimeter, TorqueUnit.NewtonMeter);

        /// <summary>
        /// Convert From UnitsNet.Units.TorqueUnit.NewtonMeter To UnitsNet.Units.TorqueUnit.KilopoundForceFoot
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertTorqueUnit18To10(this double value) => UnitConverter.Convert(value, TorqueUnit.NewtonMeter, TorqueUnit.KilopoundForceFoot);

        /// <summary>
        /// Convert From UnitsNet.Units.TorqueUnit.KilopoundForceFoot To UnitsNet.Units.TorqueUnit.NewtonMeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertTorqueUnit10To18(this double value) => UnitConverter.Convert(value, TorqueUnit.KilopoundForceFoot, TorqueUnit.NewtonMeter);

        /// <summary>
        /// Convert From UnitsNet.Units.TorqueUnit.NewtonMeter To UnitsNet.Units.TorqueUnit.KilopoundForceInch
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertTorqueUnit18To11(this double value) => UnitConverter.Convert(value, TorqueUnit.NewtonMeter, TorqueUnit.KilopoundForceInch);

        /// <summary>
        /// Convert From UnitsNet.Units.TorqueUnit.KilopoundForceInch To UnitsNet.Units.TorqueUnit.NewtonMeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertTorqueUnit11To18(this double value) => UnitConverter.Convert(value, TorqueUnit.KilopoundForceInch, TorqueUnit.NewtonMeter);

        /// <summary>
        /// Convert From UnitsNet.Units.TorqueUnit.NewtonMeter To UnitsNet.Units.TorqueUnit.NewtonCentimeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertTorqueUnit18To17(this double value) => UnitConverter.Convert(value, TorqueUnit.NewtonMeter, TorqueUnit.NewtonCentimeter);

        /// <summary>
        /// Convert From UnitsNet.Units.TorqueUnit.NewtonCentimeter To UnitsNet.Units.TorqueUnit.NewtonMeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertTorqueUnit17To18(this double value) => UnitConverter.Convert(value, TorqueUnit.NewtonCentimeter, TorqueUnit.NewtonMeter);

        /// <summary>
        /// Convert From UnitsNet.Units.TorqueUnit.NewtonMeter To UnitsNet.Units.TorqueUnit.NewtonMillimeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertTorqueUnit18To19(this double value) => UnitConverter.Convert(value, TorqueUnit.NewtonMeter, TorqueUnit.NewtonMillimeter);

        /// <summary>
        /// Convert From UnitsNet.Units.TorqueUnit.NewtonMillimeter To UnitsNet.Units.TorqueUnit.NewtonMeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertTorqueUnit19To18(this double value) => UnitConverter.Convert(value, TorqueUnit.NewtonMillimeter, TorqueUnit.NewtonMeter);

        /// <summary>
        /// Convert From UnitsNet.Units.TorqueUnit.NewtonMeter To UnitsNet.Units.TorqueUnit.PoundForceFoot
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertTorqueUnit18To21(this double value) => UnitConverter.Convert(value, TorqueUnit.NewtonMeter, TorqueUnit.PoundForceFoot);

        /// <summary>
        /// Convert From UnitsNet.Units.TorqueUnit.PoundForceFoot To UnitsNet.Units.TorqueUnit.NewtonMeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertTorqueUnit21To18(this double value) => UnitConverter.Convert(value, TorqueUnit.PoundForceFoot, TorqueUnit.NewtonMeter);

        /// <summary>
        /// Convert From UnitsNet.Units.TorqueUnit.NewtonMeter To UnitsNet.Units.TorqueUnit.PoundForceInch
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertTorqueUnit18To22(this double value) => UnitConverter.Convert(value, TorqueUnit.NewtonMeter, TorqueUnit.PoundForceInch);

        /// <summary>
        /// Convert From UnitsNet.Units.TorqueUnit.PoundForceInch To UnitsNet.Units.TorqueUnit.NewtonMeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertTorqueUnit22To18(this double value) => UnitConverter.Convert(value, TorqueUnit.PoundForceInch, TorqueUnit.NewtonMeter);

        /// <summary>
        /// Convert From UnitsNet.Units.TorqueUnit.NewtonMeter To UnitsNet.Units.TorqueUnit.TonneForceCentimeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertTorqueUnit18To23(this double value) => UnitConverter.Convert(value, TorqueUnit.NewtonMeter, TorqueUnit.TonneForceCentimeter);

        /// <summary>
        /// Convert From UnitsNet.Units.TorqueUnit.TonneForceCentimeter To UnitsNet.Units.TorqueUnit.NewtonMeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertTorqueUnit23To18(this double value) => UnitConverter.Convert(value, TorqueUnit.TonneForceCentimeter, TorqueUnit.NewtonMeter);

        /// <summary>
        /// Convert From UnitsNet.Units.TorqueUnit.NewtonMeter To UnitsNet.Units.TorqueUnit.TonneForceMeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertTorqueUnit18To24(this double value) => UnitConverter.Convert(value, TorqueUnit.NewtonMeter, TorqueUnit.TonneForceMeter);

        /// <summary>
        /// Convert From UnitsNet.Units.TorqueUnit.TonneForceMeter To UnitsNet.Units.TorqueUnit.NewtonMeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertTorqueUnit24To18(this double value) => UnitConverter.Convert(value, TorqueUnit.TonneForceMeter, TorqueUnit.NewtonMeter);

        /// <summary>
        /// Convert From UnitsNet.Units.TorqueUnit.NewtonMeter To UnitsNet.Units.TorqueUnit.TonneForceMillimeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertTorqueUnit18To25(this double value) => UnitConverter.Convert(value, TorqueUnit.NewtonMeter, TorqueUnit.TonneForceMillimeter);

        /// <summary>
        /// Convert From UnitsNet.Units.TorqueUnit.TonneForceMillimeter To UnitsNet.Units.TorqueUnit.NewtonMeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertTorqueUnit25To18(this double value) => UnitConverter.Convert(value, TorqueUnit.TonneForceMillimeter, TorqueUnit.NewtonMeter);

        /// <summary>
        /// Convert From (double in units Object) To UnitsNet.Units.TorqueUnit.NewtonMeter
        /// </summary>
        /// <param name="value"></param>
        /// <param name="unit">Torque Unit</param>
        /// <returns></returns>
        public static double ConvertTorqueFromNamedUnit(this double value, object unit) {
            // Both infinities and NaN are rejected before the unit is parsed. With a non-finite
            // value and an unknown unit, only the non-finite message is logged.
            if (double.IsNaN(value) || double.IsInfinity(value)) {
                // The message text comes from StringTable. The error is logged, not thrown, so
                // execution continues to the return below.
                Diagnostics.Logger.LogError(StringTable.NonFiniteValueMessage());
                // NaN is the failure result on both error paths of this method, so the log entry
                // is the only way to tell a bad value from an unknown unit.
                return double.NaN;
            }
            // The implicit conversion to QuantityValue fits the UnitConverter.Convert overload
            // that takes its units as Enum values, which is what allows a unit chosen at run time.
            var quantity = ((UnitsNet.QuantityValue)(value));
            // Every named-unit torque conversion goes through NewtonMeter. Calling
            // ConvertTorqueFromNamedUnit and then ConvertTorqueToNamedUnit converts between any
            // two units the parser resolves.
            var baseUnit = UnitsNet.Units.TorqueUnit.NewtonMeter;
            // A null result means the object was null, not a recognised name, or not one of the
            // members listed in the parser's switch.
            var fromUnit = ParseTorqueUnit(unit);
            if (fromUnit.HasValue) {
                // The nullable unit is boxed as its underlying TorqueUnit value because HasValue
                // is true here. For example, a name that resolves to KilonewtonMeter with value 2
                // returns 2000 N·m.
                return UnitsNet.UnitConverter.Convert(quantity, fromUnit, baseUnit);
            } else {
                // An unresolved unit is logged rather than raised, which keeps this extension
                // callable from code that does not catch exceptions.
                Diagnostics.Logger.LogError(StringTable.UnknownUnitMessage());
                // The same NaN as the non-finite case; callers cannot tell which failure happened
                // from the return value alone.
                return double.NaN;
            }
        }

        /// <summary>
        /// Convert From UnitsNet.Units.TorqueUnit.NewtonMeter To (double in units Object)
        /// </summary>
        /// <param name="value"></param>
        /// <param name="unit">Torque Unit</param>
        /// <returns></returns>
        public static double ConvertTorqueToNamedUnit(this double value, object unit) {
            // Same guard as ConvertTorqueFromNamedUnit: NaN and both infinities stop here, before
            // the unit is parsed, with only the non-finite message logged.
            if (double.IsNaN(value) || double.IsInfinity(value)) {
                Diagnostics.Logger.LogError(StringTable.NonFiniteValueMessage());
                return double.NaN;
            }
            // The value is read as newton-metres, because the base unit below is the source of the
            // conversion, not its target.
            var quantity = ((UnitsNet.QuantityValue)(value));
            var baseUnit = UnitsNet.Units.TorqueUnit.NewtonMeter;
            // The same parser resolves the target unit, so any name accepted by
            // ConvertTorqueFromNamedUnit is also accepted here.
            var toUnit = ParseTorqueUnit(unit);
            if (toUnit.HasValue) {
                // The conversion runs from the base unit to the parsed unit. For example, 2000 N·m
                // with a name that resolves to KilonewtonMeter returns 2, the inverse of the
                // example in ConvertTorqueFromNamedUnit.
                return UnitsNet.UnitConverter.Convert(quantity, baseUnit, toUnit);
            } else {
                // An unknown target unit produces the same log entry and NaN result as an unknown
                // source unit.
                Diagnostics.Logger.LogError(StringTable.UnknownUnitMessage());
                return double.NaN;
            }
        }

        /// <summary>
        /// The parser accepts null, a string, or a boxed TorqueUnitName, and returns a nullable
        /// TorqueUnit. A string yields a unit only when Enum.TryParse turns it into a member that
        /// appears in the switch. Any other object, including a boxed UnitsNet TorqueUnit or an
        /// int, is not matched and yields null.
        /// </summary>
        private static UnitsNet.Units.TorqueUnit? ParseTorqueUnit(object bFromUnits) {
            // Returning null here prevents the ToString calls below from throwing on a null
            // argument.
            if (bFromUnits == null)
                return null;
            // An override of ToString may return null. Checking it here keeps the later
            // ToString-based parsing from dereferencing null.
            if (bFromUnits.ToString() is null)
                return null;
            // The exact-type test applies only to string; other objects skip parsing and go
            // straight to the enum pattern.
            if (bFromUnits.GetType() == typeof(string)) {
                // This Enum.TryParse overload is case-sensitive and also accepts numeric text, so
                // a digit string parses to the member with that underlying value, or to an
                // undefined value that then matches no case and gives null.
                if (Enum.TryParse(bFromUnits.ToString(), out UnitNameEnums.TorqueUnitName parsed)) {
                    // The argument is replaced by the parsed enum so that strings and callers who
                    // pass a boxed TorqueUnitName share the single switch below.
                    bFromUnits = parsed;
                } else {
                    bFromUnits = bFromUnits.ToString().ToLower();
                }
            }
            // The type pattern matches only a boxed TorqueUnitName. Any other object stored in the
            // argument falls through to the final null.
            if (bFromUnits is UnitNameEnums.TorqueUnitName unitName) {
                // Each case maps one TorqueUnitName member to a fixed UnitsNet unit; members
                // without a case leave the switch and reach the null return.
                switch (unitName) {
                    case UnitNameEnums.TorqueUnitName.TC:
                        return UnitsNet.Units.TorqueUnit.KilogramForceCentimeter;

                    case UnitNameEnums.TorqueUnitName.Tc:
                        return UnitsNet.Units.TorqueUnit.KilogramForceMeter;

                    case UnitNameEnums.TorqueUnitName.TD:
                        return UnitsNet.Units.TorqueUnit.KilogramForceMillimeter;

                    case UnitNameEnums.TorqueUnitName.Td:
                        return UnitsNet.Units.TorqueUnit.KilonewtonCentimeter;

                    case UnitNameEnums.TorqueUnitName.TE:
                        return UnitsNet.Units.TorqueUnit.KilonewtonMeter;

                    case UnitNameEnums.TorqueUnitName.Te:
                        return UnitsNet.Units.TorqueUnit.KilonewtonMillimeter;

                    case UnitNameEnums.TorqueUnitName.TF:
                        return UnitsNet.Units.TorqueUnit.KilopoundForceFoot;

                    case UnitNameEnums.TorqueUnitName.Tf:
                        return UnitsNet.Units.TorqueUnit.KilopoundForceInch;

                    case UnitNameEnums.TorqueUnitName.TG:
                        return UnitsNet.Units.TorqueUnit.MeganewtonCentimeter;

                    case UnitNameEnums.TorqueUnitName.Tg:
                        return UnitsNet.Units.TorqueUnit.MeganewtonMeter;

                    case UnitNameEnums.TorqueUnitName.TH:
                        return UnitsNet.Units.TorqueUnit.MeganewtonMillimeter;

                    case UnitNameEnums.TorqueUnitName.Th:
                        return UnitsNet.Units.TorqueUnit.MegapoundForceFoot;

                    case UnitNameEnums.TorqueUnitName.TI:
                        return UnitsNet.Units.TorqueUnit.MegapoundForceInch;

                    case UnitNameEnums.TorqueUnitName.Ti:
                        return UnitsNet.Units.TorqueUnit.NewtonCentimeter;

                    // This case resolves to the base unit itself, so a named-unit conversion
                    // through it returns the value unchanged, for example 5 stays 5.
                    case UnitNameEnums.TorqueUnitName.TJ:
                        return UnitsNet.Units.TorqueUnit.NewtonMeter;

                    case UnitNameEnums.TorqueUnitName.Tj:
                        return UnitsNet.Units.TorqueUnit.NewtonMillimeter;

                    case UnitNameEnums.TorqueUnitName.TK:
                        return UnitsNet.Units.TorqueUnit.PoundForceFoot;

                    case UnitNameEnums.TorqueUnitName.Tk:
                        return UnitsNet.Units.TorqueUnit.PoundForceInch;

                    case UnitNameEnums.TorqueUnitName.TL:
                        return UnitsNet.Units.TorqueUnit.TonneForceCentimeter;

                    case UnitNameEnums.TorqueUnitName.Tl:
                        return UnitsNet.Units.TorqueUnit.TonneForceMeter;

                    case UnitNameEnums.TorqueUnitName.TM:
                        return UnitsNet.Units.TorqueUnit.TonneForceMillimeter;
                }
            }
            // Null tells both named-unit methods to log the unknown-unit message and return NaN.
            return null;
        }

        #region Volume
        /// <summary>
        /// Convert From UnitsNet.Units.VolumeUnit.CubicMeter To UnitsNet.Units.VolumeUnit.CubicCentimeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertVolumeUnit11To5(this double value) => UnitConverter.Convert(value, VolumeUnit.CubicMeter, VolumeUnit.CubicCentimeter);

        /// <summary>
        /// Convert From UnitsNet.Units.VolumeUnit.CubicCentimeter To UnitsNet.Units.VolumeUnit.CubicMeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertVolumeUnit5To11(this double value) => UnitConverter.Convert(value, VolumeUnit.CubicCentimeter, VolumeUnit.CubicMeter);

        /// <summary>
        /// Convert From UnitsNet.Units.VolumeUnit.CubicMeter To UnitsNet.Units.VolumeUnit.CubicFoot
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertVolumeUnit11To7(this double value) => UnitConverter.Convert(value, VolumeUnit.CubicMeter, VolumeUnit.CubicFoot);

        /// <summary>
        /// Convert From UnitsNet.Units.VolumeUnit.CubicFoot To UnitsNet.Units.VolumeUnit.CubicMeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertVolumeUnit7To11(this double value) => UnitConverter.Convert(value, VolumeUnit.CubicFoot, VolumeUnit.CubicMeter);

        /// <summary>
        /// Convert From UnitsNet.Units.VolumeUnit.CubicMeter To UnitsNet.Units.VolumeUnit.CubicInch
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertVolumeUnit11To9(this double value) => UnitConverter.Convert(value, VolumeUnit.CubicMeter, VolumeUnit.CubicInch);

        /// <summary>
        /// Convert From UnitsNet.Units.VolumeUnit.CubicInch To UnitsNet.Units.VolumeUnit.CubicMeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertVolumeUnit9To11(this double value) => UnitConverter.Convert(value, VolumeUnit.CubicInch, VolumeUnit.CubicMeter);

        /// <summary>
        /// Convert From UnitsNet.Units.VolumeUnit.CubicMeter To UnitsNet.Units.VolumeUnit.CubicKilometer
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertVolumeUnit11To10(this double value) => UnitConverter.Convert(value, VolumeUnit.CubicMeter, VolumeUnit.CubicKilometer);

        /// <summary>
        /// Convert From UnitsNet.Units.VolumeUnit.CubicKilometer To UnitsNet.Units.VolumeUnit.CubicMeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertVolumeUnit10To11(this double value) => UnitConverter.Convert(value, VolumeUnit.CubicKilometer, VolumeUnit.CubicMeter);

        /// <summary>
        /// Convert From UnitsNet.Units.VolumeUnit.CubicMeter To UnitsNet.Units.VolumeUnit.CubicMillimeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertVolumeUnit11To14(this double value) => UnitConverter.Convert(value, VolumeUnit.CubicMeter, VolumeUnit.CubicMillimeter);

        /// <summary>
        /// Convert From UnitsNet.Units.VolumeUnit.CubicMillimeter To UnitsNet.Units.VolumeUnit.CubicMeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertVolumeUnit14To11(this double value) => UnitConverter.Convert(value, VolumeUnit.CubicMillimeter, VolumeUnit.CubicMeter);

        /// <summary>
        /// Convert From UnitsNet.Units.VolumeUnit.CubicMeter To UnitsNet.Units.VolumeUnit.CubicYard
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertVolumeUnit11To15(this double value) => UnitConverter.Convert(value, VolumeUnit.CubicMeter, VolumeUnit.CubicYard);

        /// <summary>
        /// Convert From UnitsNet.Units.VolumeUnit.CubicYard To UnitsNet.Units.VolumeUnit.CubicMeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertVolumeUnit15To11(this double value) => UnitConverter.Convert(value, VolumeUnit.CubicYard, VolumeUnit.CubicMeter);

        /// <summary>
        /// Convert From UnitsNet.Units.VolumeUnit.CubicMeter To UnitsNet.Units.VolumeUnit.ImperialGallon
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertVolumeUnit11To25(this double value) => UnitConverter.Convert(value, VolumeUnit.CubicMeter, VolumeUnit.ImperialGallon);

        /// <summary>
        /// Convert From UnitsNet.Units.VolumeUnit.ImperialGallon To UnitsNet.Units.VolumeUnit.CubicMeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertVolumeUnit25To11(this double value) => UnitConverter.Convert(value, VolumeUnit.ImperialGallon, VolumeUnit.CubicMeter);

        /// <summary>
        /// Convert From UnitsNet.Units.VolumeUnit.CubicMeter To UnitsNet.Units.VolumeUnit.Liter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertVolumeUnit11To33(this double value) => UnitConverter.Convert(value, VolumeUnit.CubicMeter, VolumeUnit.Liter);

        /// <summary>
        /// Convert From UnitsNet.Units.VolumeUnit.Liter To UnitsNet.Units.VolumeUnit.CubicMeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertVolumeUnit33To11(this double value) => UnitConverter.Convert(value, VolumeUnit.Liter, VolumeUnit.CubicMeter);

        /// <summary>
        /// Convert From UnitsNet.Units.VolumeUnit.CubicMeter To UnitsNet.Units.VolumeUnit.UsGallon
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertVolumeUnit11To46(this double value) => UnitConverter.Convert(value, VolumeUnit.CubicMeter, VolumeUnit.UsGallon);

        /// <summary>
        /// Convert From UnitsNet.Units.VolumeUnit.UsGallon To UnitsNet.Units.VolumeUnit.CubicMeter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertVolumeUnit46To11(this double value) => UnitConverter.Convert(value, VolumeUnit.UsGallon, VolumeUnit.CubicMeter);

        /// <summary>
        /// Convert From (double in units Object) To UnitsNet.Units.VolumeUnit.CubicMeter
        /// </summary>
        /// <param name="value"></param>
        /// <param name="unit">Volume Units</param>
        /// <returns></returns>
        public static double ConvertVolumeFromNamedUnit(this double value, object unit) {
            // The volume methods follow the same steps as the torque ones. Non-finite values are
            // logged and rejected before ParseVolumeUnit is called.
            if (double.IsNaN(value) || double.IsInfinity(value)) {
                Diagnostics.Logger.LogError(StringTable.NonFiniteValueMessage());
                return double.NaN;
            }
            // The QuantityValue conversion fits the Enum-typed UnitConverter.Convert overload, so
            // the units can be chosen at run time.
            var quantity = ((UnitsNet.QuantityValue)(value));
            // CubicMeter is the hub for every named-unit volume conversion, so chaining
            // ConvertVolumeFromNamedUnit and ConvertVolumeToNamedUnit links any two resolved
            // units.
            var baseUnit = UnitsNet.Units.VolumeUnit.CubicMeter;
            // ParseVolumeUnit also accepts lowercase aliases from StringTable as well as enum
            // names, so it resolves more string inputs than the torque parser does.
            var fromUnit = ParseVolumeUnit(unit);
            if (fromUnit.HasValue) {
                // For example, a unit that resolves to Liter with value 250 returns 0.25 cubic
                // metres.
                return UnitsNet.UnitConverter.Convert(quantity, fromUnit, baseUnit);
            } else {
                // An unresolved unit is logged, not thrown.
                Diagnostics.Logger.LogError(StringTable.UnknownUnitMessage());
                // NaN here cannot be told apart from the non-finite-input NaN above without the
                // log.
                return double.NaN;
            }
        }

        /// <summary>
        /// Convert From UnitsNet.Units.VolumeUnit.CubicMeter To (double in units Object)
        /// </summary>
        /// <param name="value"></param>
        /// <param name="unit">Volume Units</param>
        /// <returns></returns>
        public static double ConvertVolumeToNamedUnit(this double value, object unit) {
            // Same non-finite guard as ConvertVolumeFromNamedUnit, checked before the unit is
            // parsed.
            if (double.IsNaN(value) || double.IsInfinity(value)) {
                Diagnostics.Logger.LogError(StringTable.NonFiniteValueMessage());
                return double.NaN;
            }
            // The input is taken to be in cubic metres, the source unit of this conversion.
            var quantity = ((UnitsNet.QuantityValue)(value));
            var baseUnit = UnitsNet.Units.VolumeUnit.CubicMeter;
            // The same parser as the From method, so the set of accepted names and aliases is
            // identical in both directions.
            var toUnit = ParseVolumeUnit(unit);
            if (toUnit.HasValue) {
                // For example, 0.25 cubic metres to a unit that resolves to Liter returns 250,
                // reversing the From example.
                return UnitsNet.UnitConverter.Convert(quantity, baseUnit, toUnit);
            } else {
                // The unknown-unit path matches the torque methods: log, then return NaN.
                Diagnostics.Logger.LogError(StringTable.UnknownUnitMessage());
                return double.NaN;
            }
        }

        /// <summary>
        /// Like ParseTorqueUnit, but a string that is not an enum member name is lowercased and
        /// checked against StringTable aliases before the enum switch. Returns null when nothing
        /// matches, which the callers turn into NaN.
        /// </summary>
        private static UnitsNet.Units.VolumeUnit? ParseVolumeUnit(object bFromVolumeUnits) {
            // A null check first, so the ToString calls below cannot throw on a null argument.
            if (bFromVolumeUnits == null)
                return null;
            // Guards against a ToString override returning null, which would otherwise make the
            // ToLower call below throw.
            if (bFromVolumeUnits.ToString() is null)
                return null;
            // This if has no braces, so it governs the whole if/else that follows; non-string
            // objects skip both branches.
            if (bFromVolumeUnits.GetType() == typeof(string))
                if (Enum.TryParse(bFromVolumeUnits.ToString(), out UnitNameEnums.VolumeUnitName parsed)) {
                    // A string that parses, case-sensitively, as a VolumeUnitName becomes that
                    // enum value and skips all the alias cases below.
                    bFromVolumeUnits = parsed;
                } else {
                    // Strings that are not member names are lowercased, so the alias comparisons
                    // see only lowered text. Because string == is ordinal, an alias matches only
                    // when it equals that lowered text exactly.
                    bFromVolumeUnits = bFromVolumeUnits.ToString().ToLower();
                }
            // Case guards are tried in order and the first match wins. Enum values and other
            // non-string objects fail every string pattern and reach default.
            switch (bFromVolumeUnits) {
                // Three different alias strings resolve to the same unit, so adding another
                // spelling means adding another comparison here.
                case string text when text == StringTable.VolumeAlias1() || text == StringTable.VolumeAlias2() || text == StringTable.VolumeAlias3():
                    return UnitsNet.Units.VolumeUnit.AcreFoot;

                // This alias resolves to a unit that an enum member in the default branch also
                // resolves to, so either form of input gives the same conversion.
                case string text when text == StringTable.VolumeAlias4():
                    return UnitsNet.Units.VolumeUnit.CubicInch;

                // This alias resolves to the base unit, so a named-unit conversion through it
                // returns the value unchanged.
                case string text when text == StringTable.VolumeAlias5():
                    return UnitsNet.Units.VolumeUnit.CubicMeter;

                // Because input is lowercased before the comparison, different letter cases of the
                // input resolve here only if the alias text itself is lowercase.
                case string text when text == StringTable.VolumeAlias6():
                    return UnitsNet.Units.VolumeUnit.Liter;

                // Default receives the parsed enum, any string that matched no alias, and any
                // other object; only the enum is resolved below.
                default:
                    {
                        // Only a boxed VolumeUnitName matches. A lowercased string that missed
                        // every alias fails this pattern and yields null.
                        if (bFromVolumeUnits is UnitNameEnums.VolumeUnitName unitName) {
                            // Each case maps one VolumeUnitName member to a fixed UnitsNet
                            // VolumeUnit; any member without a case, or an undefined numeric
                            // value, leaves the switch and reaches null.
                            switch (unitName) {
                                case UnitNameEnums.VolumeUnitName.TN:
                                    return UnitsNet.Units.VolumeUnit.AcreFoot;

                                case UnitNameEnums.VolumeUnitName.Tn:
                                    return UnitsNet.Units.VolumeUnit.AuTablespoon;

                                case UnitNameEnums.VolumeUnitName.TO:
                                    return UnitsNet.Units.VolumeUnit.Centiliter;

                                case UnitNameEnums.VolumeUnitName.To:
                                    return UnitsNet.Units.VolumeUnit.CubicCentimeter;

                                case UnitNameEnums.VolumeUnitName.TP:
                                    return UnitsNet.Units.VolumeUnit.CubicDecimeter;

                                case UnitNameEnums.VolumeUnitName.Tp:
                                    return UnitsNet.Units.VolumeUnit.CubicFoot;

                                case UnitNameEnums.VolumeUnitName.TQ:
                                    return UnitsNet.Units.VolumeUnit.CubicHectometer;

                                case UnitNameEnums.VolumeUnitName.Tq:
                                    return UnitsNet.Units.VolumeUnit.CubicInch;

                                case UnitNameEnums.VolumeUnitName.TR:
                                    return UnitsNet.Units.VolumeUnit.CubicKilometer;

                                case UnitNameEnums.VolumeUnitName.Tr:
                                    // This member resolves to CubicMeter, the base unit, so
                                    // conversions through it leave the value unchanged: 3 stays 3.
                                    return UnitsNet.Units.VolumeUnit.CubicMeter;

                                case UnitNameEnums.VolumeUnitName.TS:
                                    return UnitsNet.Units.VolumeUnit.CubicMicrometer;

                                case UnitNameEnums.VolumeUnitName.Ts:
                                    return UnitsNet.Units.VolumeUnit.CubicMile;

                                case UnitNameEnums.VolumeUnitName.TT:
                                    return UnitsNet.Units.VolumeUnit.CubicMillimeter;

                                case UnitNameEnums.VolumeUnitName.Tt:
                                    return UnitsNet.Units.VolumeUnit.CubicYard;

                                case UnitNameEnums.VolumeUnitName.TU:
                                    return UnitsNet.Units.VolumeUnit.DecausGallon;

                                case UnitNameEnums.VolumeUnitName.Tu:
                                    return UnitsNet.Units.VolumeUnit.Deciliter;

                                case UnitNameEnums.VolumeUnitName.TV:
                                    return UnitsNet.Units.VolumeUnit.DeciusGallon;

                                case UnitNameEnums.VolumeUnitName.Tv:
                                    return UnitsNet.Units.VolumeUnit.HectocubicFoot;

                                case UnitNameEnums.VolumeUnitName.TW:
                                    return UnitsNet.Units.VolumeUnit.HectocubicMeter;

                                case UnitNameEnums.VolumeUnitName.Tw:
                                    return UnitsNet.Units.VolumeUnit.Hectoliter;

                                case UnitNameEnums.VolumeUnitName.TX:
                                    return UnitsNet.Units.VolumeUnit.HectousGallon;

                                case UnitNameEnums.VolumeUnitName.Tx:
                                    return UnitsNet.Units.VolumeUnit.ImperialBeerBarrel;

                                case UnitNameEnums.VolumeUnitName.TY:
                                    return UnitsNet.Units.VolumeUnit.ImperialGallon;

                                case UnitNameEnums.VolumeUnitName.Ty:
                                    return UnitsNet.Units.VolumeUnit.ImperialOunce;

                                case UnitNameEnums.VolumeUnitName.TZ:
                                    return UnitsNet.Units.VolumeUnit.ImperialPint;

                                case UnitNameEnums.VolumeUnitName.Tz:
                                    return UnitsNet.Units.VolumeUnit.KilocubicFoot;

                                case UnitNameEnums.VolumeUnitName.tA:
                                    return UnitsNet.Units.VolumeUnit.KilocubicMeter;

                                case UnitNameEnums.VolumeUnitName.ta:
                                    return UnitsNet.Units.VolumeUnit.KiloimperialGallon;

                                case UnitNameEnums.VolumeUnitName.tB:
                                    return UnitsNet.Units.VolumeUnit.Kiloliter;

                                case UnitNameEnums.VolumeUnitName.tb:
                                    return UnitsNet.Units.VolumeUnit.KilousGallon;

                                case UnitNameEnums.VolumeUnitName.tC:
                                    return UnitsNet.Units.VolumeUnit.Liter;

                                case UnitNameEnums.VolumeUnitName.tc:
                                    return UnitsNet.Units.VolumeUnit.MegacubicFoot;

                                case UnitNameEnums.VolumeUnitName.tD:
                                    return UnitsNet.Units.VolumeUnit.MegaimperialGallon;

                                case UnitNameEnums.VolumeUnitName.td:
                                    return UnitsNet.Units.VolumeUnit.Megaliter;

                                case UnitNameEnums.VolumeUnitName.tE:
                                    return UnitsNet.Units.VolumeUnit.MegausGallon;

                                case UnitNameEnums.VolumeUnitName.te:
                                    return UnitsNet.Units.VolumeUnit.MetricCup;

                                case UnitNameEnums.VolumeUnitName.tF:
                                    return UnitsNet.Units.VolumeUnit.MetricTeaspoon;

                                case UnitNameEnums.VolumeUnitName.tf:
                                    return UnitsNet.Units.VolumeUnit.Microliter;

                                case UnitNameEnums.VolumeUnitName.tG:
                                    return UnitsNet.Units.VolumeUnit.Milliliter;

                                case UnitNameEnums.VolumeUnitName.tg:
                                    return UnitsNet.Units.VolumeUnit.OilBarrel;

                                case UnitNameEnums.VolumeUnitName.tH:
                                    return UnitsNet.Units.VolumeUnit.UkTablespoon;

                                case UnitNameEnums.VolumeUnitName.th:
                                    return UnitsNet.Units.VolumeUnit.UsBeerBarrel;

                                case UnitNameEnums.VolumeUnitName.tI:
                                    return UnitsNet.Units.VolumeUnit.UsCustomaryCup;

                                case UnitNameEnums.VolumeUnitName.ti:
                                    return UnitsNet.Units.VolumeUnit.UsGallon;

                                case UnitNameEnums.VolumeUnitName.tJ:
                                    return UnitsNet.Units.VolumeUnit.UsLegalCup;

                                case UnitNameEnums.VolumeUnitName.tj:
                                    return UnitsNet.Units.VolumeUnit.UsOunce;

                                case UnitNameEnums.VolumeUnitName.tK:
                                    return UnitsNet.Units.VolumeUnit.UsPint;

                                case UnitNameEnums.VolumeUnitName.tk:
                                    return UnitsNet.Units.VolumeUnit.UsQuart;

                                case UnitNameEnums.VolumeUnitName.tL:
                                    return UnitsNet.Units.VolumeUnit.UsTablespoon;

                                case UnitNameEnums.VolumeUnitName.tl:
                                    return UnitsNet.Units.VolumeUnit.UsTeaspoon;
                            }
                        }
                        // The cast to the nullable type types the null literal as VolumeUnit?.
                        // Null makes both callers log the unknown-unit message and return NaN.
                        return (UnitsNet.Units.VolumeUnit?)null;
                    }
            }
        }
        #endregion Volume
    }
}

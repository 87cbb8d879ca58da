/*
 * Extends double with unit conversions for area, thermal expansion coefficient, density and
 * duration, each a thin call into the UnitsNet UnitConverter. The fixed-pair methods convert
 * between a base unit (square meters, per kelvin or kilograms per cubic meter) and one other unit,
 * and do no input checks. The named-unit methods first reject NaN and infinite values. They then
 * resolve an object argument to a unit through a parser and convert to or from the base unit, or
 * log a message and return NaN. The parsers accept an enum value or a string naming one, and the
 * density parser also takes alias strings from the string table. No fields exist, so calls share
 * no state.
 */
using System;
using UnitsNet;
using UnitsNet.Units;
using Settings.Options;

namespace UnitConversions
{
    
    public static partial class DoubleUnitExtensions
    {
        /// <summary>
        /// Converts square meters to square miles. A square mile is 2,589,988.110336 square meters,
        /// so that input returns 1. NaN and infinity go straight to the converter with no logging,
        /// unlike the named-unit methods below.
        /// </summary>
        public static double ConvertArea8To10(
            this double value)
            {
                return UnitConverter.Convert(
                    value,
                    AreaUnit.SquareMeter,
                    AreaUnit.SquareMile );
            }

        /// <summary>
        /// Inverse of the previous method: 1 square mile returns about 2,589,988.11 square meters.
        /// </summary>
        public static double ConvertArea10To8(
            this double value)
            {
                return UnitConverter.Convert(
                    value,
                    AreaUnit.SquareMile,
                    AreaUnit.SquareMeter );
            }

        /// <summary>
        /// Square meters to square millimeters, a factor of 1,000,000: 0.5 returns 500,000.
        /// </summary>
        public static double ConvertArea8To11(
                this double value)
             {
                return UnitConverter.Convert(
                    value,
                    AreaUnit.SquareMeter,
                    AreaUnit.SquareMillimeter );
            }
        
        /// <summary>
        /// Square millimeters back to square meters: 250,000 returns 0.25.
        /// </summary>
        public static double ConvertArea11To8(
            this double value)
        {
            return UnitConverter.Convert(
                value,
                AreaUnit.SquareMillimeter,
                AreaUnit.SquareMeter);
        }

        /// <summary>
        /// Square meters to square nautical miles. A nautical mile is 1852 m, so 3,429,904 square
        /// meters return 1.
        /// </summary>
        public static double ConvertArea8To12(
           this double value)
        {
            return UnitConverter.Convert(
                value,
                AreaUnit.SquareMeter,
                AreaUnit.SquareNauticalMile);
        }

        /// <summary>
        /// Square nautical miles to square meters: 2 returns 6,859,808.
        /// </summary>
        public static double ConvertArea12To8(
            this double value)
        {
            return UnitConverter.Convert(
                value,
                AreaUnit.SquareNauticalMile,
                AreaUnit.SquareMeter);
        }

        /// <summary>
        /// Square meters to square yards. A square yard is 0.83612736 square meters, so 1 square
        /// meter returns about 1.196.
        /// </summary>
        public static double ConvertArea8To13(
            this double value)
        {
            return UnitConverter.Convert(
                value,
                AreaUnit.SquareMeter,
                AreaUnit.SquareYard);
        }

        /// <summary>
        /// Square yards to square meters: 10 returns 8.3612736.
        /// </summary>
        public static double ConvertArea13To8(
                    this double value)
        {
            return UnitConverter.Convert(
                value,
                AreaUnit.SquareYard,
                AreaUnit.SquareMeter);
        }

        /// <summary>
        /// Converts a thermal expansion coefficient in the unit named by unit into per kelvin.
        /// Non-finite input and an unrecognized unit each log a message and return NaN instead of
        /// throwing, so callers must test the result with double.IsNaN. Example: 1e-5 with a unit
        /// that resolves to per degree Fahrenheit returns 1.8e-5 per kelvin, because one kelvin
        /// step spans 1.8 Fahrenheit degrees.
        /// </summary>
        public static double ConvertThermalExpansionFromNamedUnit(
            this double value,
            object unit)
        {
            // The value check runs first, so an invalid number is reported even when the unit is
            // also unknown, and the parser is not called for it.
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                Diagnostics.Logger.Log(
                    Resources.StringTable.InvalidNumberMessage());
                return double.NaN;
            }
            else
            {
                // A null result means the parser could not map the argument to any unit.
                var coefficientOfThermalExpansionUnit
                = ParseThermalExpansionUnit(
                    unit);

                if (coefficientOfThermalExpansionUnit == null)
                {
                    Diagnostics.Logger.Log(
                        Resources.StringTable.UnknownUnitMessage());
                    return double.NaN;
                }
                else
                    return UnitConverter.Convert(
                        value,
                        coefficientOfThermalExpansionUnit,
                        CoefficientOfThermalExpansionUnit.PerKelvin);
            }
        }

        /// <summary>
        /// Mirror of the method above: the value is taken as per kelvin and converted into the
        /// named unit, with the same NaN returns for non-finite input and an unknown unit. Example:
        /// 1.8e-5 per kelvin to a unit resolving to per degree Fahrenheit returns 1e-5.
        /// </summary>
        public static double ConvertThermalExpansionToNamedUnit(
            this double value,
            object unit)
        {
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                Diagnostics.Logger.Log(
                    Resources.StringTable.InvalidNumberMessage());
                return double.NaN;
            }
            else
            {
                var coefficientOfThermalExpansionUnit
                = ParseThermalExpansionUnit(
                    unit);

                // Same failure path as the From method, so the two behave alike on bad units.
                if (coefficientOfThermalExpansionUnit == null)
                {
                    Diagnostics.Logger.Log(
                        Resources.StringTable.UnknownUnitMessage());
                    return double.NaN;
                }
                else
                    return UnitConverter.Convert(
                        value,
                        CoefficientOfThermalExpansionUnit.PerKelvin,
                        coefficientOfThermalExpansionUnit);
            }
        }

        /// <summary>
        /// Maps an object to a thermal expansion unit, or to null when it cannot. Only SheetState
        /// State1, State2 and State3 are matched, giving per degree Celsius, per degree Fahrenheit
        /// and per kelvin. A string is first parsed with Enum.TryParse, which is case-sensitive
        /// here and also accepts numeric text; a number that matches none of the three members
        /// falls to the default branch. Other types, such as a boxed int, do not match the enum
        /// constant patterns and yield null.
        /// </summary>
        static CoefficientOfThermalExpansionUnit? ParseThermalExpansionUnit(
            object unitValue)
        {
            // A null argument, or an object whose ToString returns null, counts as unknown instead
            // of failing later.
            if (unitValue == null
                || unitValue.ToString() == null)
                return null;
            SheetState parsedState;
            
            // Exact type test: only a real string is parsed, and an enum value passes straight to
            // the switch.
            if (unitValue.GetType() == typeof(string))
            {
                // On success the string is replaced by the enum value so the switch below can
                // match it.
                if (Enum.TryParse( unitValue.ToString(), out parsedState))
                    unitValue = parsedState;
                else
                    unitValue = unitValue.ToString().ToLower();
            }

            // Constant patterns on an object match only a boxed SheetState with that exact value.
            switch (unitValue)
            {
                case SheetState.State1:
                    return CoefficientOfThermalExpansionUnit.PerDegreeCelsius;
                case SheetState.State2:
                    return CoefficientOfThermalExpansionUnit.PerDegreeFahrenheit;
                case SheetState.State3:
                    return CoefficientOfThermalExpansionUnit.PerKelvin;
                // Catches every other enum value, every other type and every string that did not
                // parse.
                default:
                    return null;
            }
    }

        /// <summary>
        /// Per kelvin to per degree Celsius. Both scales have equal steps, so 2.3e-5 stays 2.3e-5.
        /// </summary>
        public static double ConvertThermalExpansion13To9(
            this double value)
        {
            return UnitConverter.Convert(
                value,
                CoefficientOfThermalExpansionUnit.PerKelvin,
                CoefficientOfThermalExpansionUnit.PerDegreeCelsius);
        }

        /// <summary>
        /// Per degree Celsius to per kelvin, again a one-to-one factor.
        /// </summary>
        public static double ConvertThermalExpansion9To13(
            this double value)
        {
            return UnitConverter.Convert(
                value,
                CoefficientOfThermalExpansionUnit.PerDegreeCelsius,
                CoefficientOfThermalExpansionUnit.PerKelvin);
        }

        /// <summary>
        /// Per kelvin to per degree Fahrenheit, dividing by 1.8: 1.8e-5 returns 1e-5.
        /// </summary>
        public static double ConvertThermalExpansion13To11(
            this double value)
        {
            return UnitConverter.Convert(
                value,
                CoefficientOfThermalExpansionUnit.PerKelvin,
                CoefficientOfThermalExpansionUnit.PerDegreeFahrenheit);
        }

        /// <summary>
        /// Per degree Fahrenheit to per kelvin, multiplying by 1.8: 6.5e-6 returns 1.17e-5.
        /// </summary>
        public static double ConvertThermalExpansion11To13(
            this double value)
        {
            return UnitConverter.Convert(
                value,
                CoefficientOfThermalExpansionUnit.PerDegreeFahrenheit,
                CoefficientOfThermalExpansionUnit.PerKelvin);
        }

        /// <summary>
        /// Converts a density in the unit named by unit into kilograms per cubic meter. It logs and
        /// returns NaN when the value is not finite or the unit is not recognized. Example: 1.2
        /// with a unit that resolves to grams per cubic centimeter returns 1200.
        /// </summary>
        public static double ConvertDensityFromNamedUnit (
                        this double value,
                        object unit)
        {
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                Diagnostics.Logger.Log(
                    Resources.StringTable.InvalidNumberMessage());
                return double.NaN;
            }
            else
            {
                // The parser resolves enum values, enum names and the string-table aliases; null
                // means none of them matched.
                var densityUnit = ParseDensityUnit(unit);

                if (densityUnit == null)
                {
                    Diagnostics.Logger.Log(
                        Resources.StringTable.UnknownUnitMessage());
                    return double.NaN;
                }
                else
                    return UnitConverter.Convert(
                        value,
                        densityUnit,
                        DensityUnit.KilogramPerCubicMeter );
            }
        }

        /// <summary>
        /// Converts a density in kilograms per cubic meter into the named unit, with the same NaN
        /// handling as the From method. Example: 1000 to a unit resolving to pounds per cubic foot
        /// returns about 62.43.
        /// </summary>
        public static double ConvertDensityToNamedUnit(
            this double value,
            object unit)
        {
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                Diagnostics.Logger.Log(
                    Resources.StringTable.InvalidNumberMessage());
                return double.NaN;
            }
            else
            {
                var densityUnit = ParseDensityUnit(unit);

                if (densityUnit == null)
                {
                    Diagnostics.Logger.Log(
                        Resources.StringTable.UnknownUnitMessage());
                    return double.NaN;
                }
                else
                    return UnitConverter.Convert(
                        value,
                        DensityUnit.KilogramPerCubicMeter,
                        densityUnit );
            }
        }

        /// <summary>
        /// Maps an object to a density unit or null. Each ParameterId member from Id1 to Id40 maps
        /// to one DensityUnit. Four alias strings read from the string table map to kilopound per
        /// cubic foot, milligram per liter, pound per cubic foot and pound per cubic inch. A string
        /// is tried as an enum name or number first; only if that fails is it kept, lowercased, for
        /// the alias comparisons at the end. Values of any other type give null.
        /// </summary>
        static DensityUnit? ParseDensityUnit(
            object unitValue)
        {
            // Same null guard as the thermal expansion parser.
            if (unitValue == null
                || unitValue.ToString() == null)
                return null;
            ParameterId parsedId;
            
            // Only a string is parsed; a ParameterId value already has the type the switch matches
            // on.
            if (unitValue.GetType() == typeof(string))
            {
                // Without ignoreCase, TryParse needs exact member names. Numeric text parses even
                // when it names no member, and then matches no case below.
                if (Enum.TryParse( unitValue.ToString(), out parsedId))
                    unitValue = parsedId;
                else
                    unitValue = unitValue.ToString().ToLower();
            }

            // A match returns at once; anything unmatched falls through to the alias checks after
            // the switch.
            switch (unitValue)
            {
                case ParameterId.Id1:
                    return DensityUnit.CentigramPerDeciliter;
                case ParameterId.Id2:
                    return DensityUnit.CentigramPerLiter;
                case ParameterId.Id3:
                    return DensityUnit.CentigramPerMilliliter;
                case ParameterId.Id4:
                    return DensityUnit.DecigramPerDeciliter;
                case ParameterId.Id5:
                    return DensityUnit.DecigramPerLiter;
                case ParameterId.Id6:
                    return DensityUnit.DecigramPerMilliliter;
                case ParameterId.Id7:
                    return DensityUnit.GramPerCubicCentimeter;
                case ParameterId.Id8:
                    return DensityUnit.GramPerCubicMeter;
                case ParameterId.Id9:
                    return DensityUnit.GramPerCubicMillimeter;
                case ParameterId.Id10:
                    return DensityUnit.GramPerDeciliter;
                case ParameterId.Id11:
                    return DensityUnit.GramPerLiter;
                case ParameterId.Id12:
                    return DensityUnit.GramPerMilliliter;
                case ParameterId.Id13:
                    return DensityUnit.KilogramPerCubicCentimeter;
                // Id14 resolves to the base unit, so a conversion with it leaves the value
                // unchanged.
                case ParameterId.Id14:
                    return DensityUnit.KilogramPerCubicMeter;
                case ParameterId.Id15:
                    return DensityUnit.KilogramPerCubicMillimeter;
                case ParameterId.Id16:
                    return DensityUnit.KilogramPerLiter;
                case ParameterId.Id17:
                    return DensityUnit.KilopoundPerCubicFoot;
                case ParameterId.Id18:
                    return DensityUnit.KilopoundPerCubicInch;
                case ParameterId.Id19:
                    return DensityUnit.MicrogramPerCubicMeter;
                case ParameterId.Id20:
                    return DensityUnit.MicrogramPerDeciliter;
                case ParameterId.Id21:
                    return DensityUnit.MicrogramPerLiter;
                case ParameterId.Id22:
                    return DensityUnit.MicrogramPerMilliliter;
                case ParameterId.Id23:
                    return DensityUnit.MilligramPerCubicMeter;
                case ParameterId.Id24:
                    return DensityUnit.MilligramPerDeciliter;
                case ParameterId.Id25:
                    return DensityUnit.MilligramPerLiter;
                case ParameterId.Id26:
                    return DensityUnit.MilligramPerMilliliter;
                case ParameterId.Id27:
                    return DensityUnit.NanogramPerDeciliter;
                case ParameterId.Id28:
                    return DensityUnit.NanogramPerLiter;
                case ParameterId.Id29:
                    return DensityUnit.NanogramPerMilliliter;
                case ParameterId.Id30:
                    return DensityUnit.PicogramPerDeciliter;
                case ParameterId.Id31:
                    return DensityUnit.PicogramPerLiter;
                case ParameterId.Id32:
                    return DensityUnit.PicogramPerMilliliter;
                case ParameterId.Id33:
                    return DensityUnit.PoundPerCubicFoot;
                case ParameterId.Id34:
                    return DensityUnit.PoundPerCubicInch;
                case ParameterId.Id35:
                    return DensityUnit.PoundPerImperialGallon;
                case ParameterId.Id36:
                    return DensityUnit.PoundPerUSGallon;
                case ParameterId.Id37:
                    return DensityUnit.SlugPerCubicFoot;
                case ParameterId.Id38:
                    return DensityUnit.TonnePerCubicCentimeter;
                case ParameterId.Id39:
                    return DensityUnit.TonnePerCubicMeter;
                case ParameterId.Id40:
                    return DensityUnit.TonnePerCubicMillimeter;
            }

            // The value here is either the lowercased string or a non-string object. The as cast
            // turns the non-string case, including a parsed but unmatched ParameterId, into null.
            var unitAlias = unitValue as string;
            if (unitAlias == null)
                return null;
            // Aliases use ordinal string equality, so a string-table text matches only when it
            // equals the lowercased input exactly. The checks run in order and the first equal
            // alias wins.
            if (unitAlias == Resources.StringTable.KilopoundPerCubicFootAlias())
                return DensityUnit.KilopoundPerCubicFoot;
            if (unitAlias == Resources.StringTable.MilligramPerLiterAlias())
                return DensityUnit.MilligramPerLiter;
            if (unitAlias == Resources.StringTable.PoundPerCubicFootAlias())
                return DensityUnit.PoundPerCubicFoot;
            if (unitAlias == Resources.StringTable.PoundPerCubicInchAlias())
                return DensityUnit.PoundPerCubicInch;
            // Neither an enum member nor an alias matched.
            return null;
        }

        /// <summary>
        /// kg/m³ to g/cm³, dividing by 1000: 7850 returns 7.85.
        /// </summary>
        public static double ConvertDensity16To7(
            this double value)
        {
            return UnitConverter.Convert(
                value,
                DensityUnit.KilogramPerCubicMeter,
                DensityUnit.GramPerCubicCentimeter);
        }

        /// <summary>
        /// g/cm³ to kg/m³: 1.0 returns 1000.
        /// </summary>
        public static double ConvertDensity7To16(
            this double value)
        {
            return UnitConverter.Convert(
                value,
                DensityUnit.GramPerCubicCentimeter,
                DensityUnit.KilogramPerCubicMeter);
        }

        /// <summary>
        /// Same unit pair as ConvertDensity16To7: 2700 returns 2.7.
        /// </summary>
        public static double ConvertDensity16To7Again(
            this double value)
        {
            return UnitConverter.Convert(
                value,
                DensityUnit.KilogramPerCubicMeter,
                DensityUnit.GramPerCubicCentimeter);
        }

        /// <summary>
        /// Same unit pair as ConvertDensity7To16: 0.92 returns 920.
        /// </summary>
        public static double ConvertDensity7To16Again(
            this double value)
        {
            return UnitConverter.Convert(
                value,
                DensityUnit.GramPerCubicCentimeter,
                DensityUnit.KilogramPerCubicMeter);
        }

        /// <summary>
        /// kg/m³ to g/mm³. One g/mm³ is 1,000,000 kg/m³, so 8000 returns 0.008.
        /// </summary>
        public static double ConvertDensity16To11(
            this double value)
        {
            return UnitConverter.Convert(
                value,
                DensityUnit.KilogramPerCubicMeter,
                DensityUnit.GramPerCubicMillimeter);
        }
        
        /// <summary>
        /// g/mm³ to kg/m³: 0.0027 returns 2700.
        /// </summary>
        public static double ConvertDensity11To16(
            this double value)
        {
            return UnitConverter.Convert(
                value,
                DensityUnit.GramPerCubicMillimeter,
                DensityUnit.KilogramPerCubicMeter);
        }

        /// <summary>
        /// kg/m³ to g/L, a one-to-one factor: 1.225 stays 1.225.
        /// </summary>
        public static double ConvertDensity16To13(
            this double value)
        {
            return UnitConverter.Convert(
                value,
                DensityUnit.KilogramPerCubicMeter,
                DensityUnit.GramPerLiter);
        }

        /// <summary>
        /// g/L to kg/m³, also one-to-one.
        /// </summary>
        public static double ConvertDensity13To16(
            this double value)
        {
            return UnitConverter.Convert(
                value,
                DensityUnit.GramPerLiter,
                DensityUnit.KilogramPerCubicMeter);
        }

        /// <summary>
        /// kg/m³ to g/mL, dividing by 1000: 998 returns 0.998.
        /// </summary>
        public static double ConvertDensity16To14(
            this double value)
        {
            return UnitConverter.Convert(
                value,
                DensityUnit.KilogramPerCubicMeter,
                DensityUnit.GramPerMilliliter);
        }

        /// <summary>
        /// g/mL to kg/m³: 1.03 returns 1030.
        /// </summary>
        public static double ConvertDensity14To16(
            this double value)
        {
            return UnitConverter.Convert(
                value,
                DensityUnit.GramPerMilliliter,
                DensityUnit.KilogramPerCubicMeter);
        }

        /// <summary>
        /// kg/m³ to kg/cm³. A cubic meter holds 1,000,000 cubic centimeters, so 7850 returns
        /// 0.00785.
        /// </summary>
        public static double ConvertDensity16To15(
                    this double value)
        {
            return UnitConverter.Convert(
                value,
                DensityUnit.KilogramPerCubicMeter,
                DensityUnit.KilogramPerCubicCentimeter);
        }

        /// <summary>
        /// kg/cm³ to kg/m³: 0.001 returns 1000.
        /// </summary>
        public static double ConvertDensity15To16(
                    this double value)
        {
            return UnitConverter.Convert(
                value,
                DensityUnit.KilogramPerCubicCentimeter,
                DensityUnit.KilogramPerCubicMeter);
        }

        /// <summary>
        /// kg/m³ to kg/mm³, dividing by 1e9: 1e9 returns 1.
        /// </summary>
        public static double ConvertDensity16To17(
                    this double value)
        {
            return UnitConverter.Convert(
                value,
                DensityUnit.KilogramPerCubicMeter,
                DensityUnit.KilogramPerCubicMillimeter);
        }
        
        /// <summary>
        /// kg/mm³ to kg/m³: 2.7e-6 returns 2700.
        /// </summary>
        public static double ConvertDensity17To16(
                this double value)
        {
            return UnitConverter.Convert(
                value,
                DensityUnit.KilogramPerCubicMillimeter,
                DensityUnit.KilogramPerCubicMeter);
        }

        /// <summary>
        /// kg/m³ to kg/L, dividing by 1000: 1000 returns 1.
        /// </summary>
        public static double ConvertDensity16To18(
                    this double value)
        {
            return UnitConverter.Convert(
                value,
                DensityUnit.KilogramPerCubicMeter,
                DensityUnit.KilogramPerLiter);
        }
        
        /// <summary>
        /// kg/L to kg/m³: 0.8 returns 800.
        /// </summary>
        public static double ConvertDensity18To16(
                    this double value)
        {
            return UnitConverter.Convert(
                value,
                DensityUnit.KilogramPerLiter,
                DensityUnit.KilogramPerCubicMeter);
        }

        /// <summary>
        /// kg/m³ to µg/L. 1 kg/m³ equals 1 g/L, so 0.002 returns 2000.
        /// </summary>
        public static double ConvertDensity16To23(
                    this double value)
        {
            return UnitConverter.Convert(
                value,
                DensityUnit.KilogramPerCubicMeter,
                DensityUnit.MicrogramPerLiter);
        }

        /// <summary>
        /// µg/L to kg/m³: 5 returns 5e-6.
        /// </summary>
        public static double ConvertDensity23To16(
            this double value)
        {
            return UnitConverter.Convert(
                value,
                DensityUnit.MicrogramPerLiter,
                DensityUnit.KilogramPerCubicMeter);
        }

        /// <summary>
        /// kg/m³ to mg/L, multiplying by 1000: 0.25 returns 250.
        /// </summary>
        public static double ConvertDensity16To27(
            this double value)
        {
            return UnitConverter.Convert(
                value,
                DensityUnit.KilogramPerCubicMeter,
                DensityUnit.MilligramPerLiter);
        }

        /// <summary>
        /// mg/L to kg/m³: 500 returns 0.5.
        /// </summary>
        public static double ConvertDensity27To16(
            this double value)
        {
            return UnitConverter.Convert(
                value,
                DensityUnit.MilligramPerLiter,
                DensityUnit.KilogramPerCubicMeter);
        }

        /// <summary>
        /// kg/m³ to lb/ft³. One lb/ft³ is about 16.018 kg/m³, so 1000 returns about 62.43.
        /// </summary>
        public static double ConvertDensity16To36(
            this double value)
        {
            return UnitConverter.Convert(
                value,
                DensityUnit.KilogramPerCubicMeter,
                DensityUnit.PoundPerCubicFoot);
        }

        /// <summary>
        /// lb/ft³ to kg/m³: 62.43 returns about 1000.
        /// </summary>
        public static double ConvertDensity36To16(
            this double value)
        {
            return UnitConverter.Convert(
                value,
                DensityUnit.PoundPerCubicFoot,
                DensityUnit.KilogramPerCubicMeter);
        }

        /// <summary>
        /// kg/m³ to lb/in³. One lb/in³ is about 27,680 kg/m³, so 7850 returns about 0.2836.
        /// </summary>
        public static double ConvertDensity16To37(
            this double value)
        {
            return UnitConverter.Convert(
                value,
                DensityUnit.KilogramPerCubicMeter,
                DensityUnit.PoundPerCubicInch);
        }

        /// <summary>
        /// lb/in³ to kg/m³: 0.1 returns about 2768.
        /// </summary>
        public static double ConvertDensity37To16(
            this double value)
        {
            return UnitConverter.Convert(
                value,
                DensityUnit.PoundPerCubicInch,
                DensityUnit.KilogramPerCubicMeter);
        }

        /// <summary>
        /// kg/m³ to pounds per imperial gallon. One such unit is about 99.78 kg/m³, so 1000 returns
        /// about 10.02.
        /// </summary>
        public static double ConvertDensity16To40(
            this double value)
        {
            return UnitConverter.Convert(
                value,
                DensityUnit.KilogramPerCubicMeter,
                DensityUnit.PoundPerImperialGallon);
        }

        /// <summary>
        /// Pounds per imperial gallon to kg/m³: 10 returns about 997.8.
        /// </summary>
        public static double ConvertDensity40To16(
            this double value)
        {
            return UnitConverter.Convert(
                value,
                DensityUnit.PoundPerImperialGallon,
                DensityUnit.KilogramPerCubicMeter);
        }

        /// <summary>
        /// kg/m³ to pounds per US gallon. One such unit is about 119.83 kg/m³, so 1000 returns
        /// about 8.345.
        /// </summary>
        public static double ConvertDensity16To41(
            this double value)
        {
            return UnitConverter.Convert(
                value,
                DensityUnit.KilogramPerCubicMeter,
                DensityUnit.PoundPerUSGallon);
        }

        /// <summary>
        /// Pounds per US gallon to kg/m³: 8.345 returns about 1000.
        /// </summary>
        public static double ConvertDensity41To16(
            this double value)
        {
            return UnitConverter.Convert(
                value,
                DensityUnit.PoundPerUSGallon,
                DensityUnit.KilogramPerCubicMeter);
        }

        /// <summary>
        /// kg/m³ to t/cm³, dividing by 1e9: 7850 returns 7.85e-6.
        /// </summary>
        public static double ConvertDensity16To47(
            this double value)
        {
            return UnitConverter.Convert(
                value,
                DensityUnit.KilogramPerCubicMeter,
                DensityUnit.TonnePerCubicCentimeter);
        }

        /// <summary>
        /// t/cm³ to kg/m³: 1e-6 returns 1000.
        /// </summary>
        public static double ConvertDensity47To16(
            this double value)
        {
            return UnitConverter.Convert(
                value,
                DensityUnit.TonnePerCubicCentimeter,
                DensityUnit.KilogramPerCubicMeter);
        }

        /// <summary>
        /// kg/m³ to t/m³, dividing by 1000: 2400 returns 2.4.
        /// </summary>
        public static double ConvertDensity16To50(
            this double value)
        {
            return UnitConverter.Convert(
                value,
                DensityUnit.KilogramPerCubicMeter,
                DensityUnit.TonnePerCubicMeter);
        }

        /// <summary>
        /// t/m³ to kg/m³: 1.5 returns 1500.
        /// </summary>
        public static double ConvertDensity50To16(
            this double value)
        {
            return UnitConverter.Convert(
                value,
                DensityUnit.TonnePerCubicMeter,
                DensityUnit.KilogramPerCubicMeter);
        }

        /// <summary>
        /// kg/m³ to t/mm³, dividing by 1e12: 1e12 returns 1.
        /// </summary>
        public static double ConvertDensity16To51(
            this double value)
        {
            return UnitConverter.Convert(
                value,
                DensityUnit.KilogramPerCubicMeter,
                DensityUnit.TonnePerCubicMillimeter);
        }

        /// <summary>
        /// t/mm³ to kg/m³: 2e-12 returns 2.
        /// </summary>
        public static double ConvertDensity51To16(
            this double value)
        {
            return UnitConverter.Convert(
                value,
                DensityUnit.TonnePerCubicMillimeter,
                DensityUnit.KilogramPerCubicMeter);
        }

        /// <summary>
        /// Converts a duration in the unit named by unit into seconds, following the same pattern
        /// as the density and thermal expansion methods. Non-finite input, or a unit the parser
        /// cannot resolve, is logged and returns NaN. Example: 2.5 with a unit that resolves to
        /// minutes returns 150.
        /// </summary>
        public static double ConvertDurationFromNamedUnit(
             this double value,
             object unit)
        {
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                Diagnostics.Logger.Log(
                    Resources.StringTable.InvalidNumberMessage());
                return double.NaN;
            }
            else
            {
                // A null result from ParseDurationUnit is treated as an unknown unit by the test
                // below.
                var durationUnit
                = ParseDurationUnit(
                unit);

                if (durationUnit == null)
                {
                    Diagnostics.Logger.Log(
                        Resources.StringTable.UnknownUnitMessage());
                    return double.NaN;
                }
                else
                    return UnitConverter.Convert(
                        value,
                        durationUnit,
                        DurationUnit.Second);
            }
        }

        /// <summary>
        /// Converts seconds into the named duration unit with the same checks as the From method.
        /// Example: 7200 with a unit resolving to hours returns 2.
        /// </summary>
        public static double ConvertDurationToNamedUnit(
            this double value,
            object unit)
        {
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                Diagnostics.Logger.Log(
                    Resources.StringTable.InvalidNumberMessage());
                return double.NaN;
            }
            else
            {
                var durationUnit
                    = ParseDurationUnit(
                    unit);

                // Past this check the unit is resolved, and the converter receives it as the
                // target unit.
                if (durationUnit == null)
                {
                    Diagnostics.Logger.Log(
                        Resources.StringTable.UnknownUnitMessage());
                    return double.NaN;
                }
                else
                    return UnitConverter.Convert(
                        value,
                        DurationUnit.Second,
                        durationUnit);
            }
        }
    }
}

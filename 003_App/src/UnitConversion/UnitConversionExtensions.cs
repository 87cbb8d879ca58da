/*
 * Converts plain double values between a fixed base unit per physical quantity and other units,
 * using the UnitsNet library's UnitConverter. For each quantity a parse helper maps a unit
 * argument, either a UnitNameEnums member or its exact name as a string, onto the matching
 * UnitsNet enum, or null when nothing matches. The FromNamedUnit and ToNamedUnit methods use that
 * helper to convert into or out of the base unit. They report failure by logging through
 * Diagnostics.Logger and returning NaN rather than throwing. The Convert…To… one-liners hard-code
 * both units and skip the finite-value guard, the parsing and the logging.
 */
using System;
using Contouring.Text;
using UnitsNet;
using UnitsNet.Units;

namespace UnitConversion
{
    public static partial class UnitConversionExtensions
    {
        /// <summary>
        /// Converts a value given in the named unit into meters per second squared, so 1 with
        /// FootPerSecondSquared yields 0.3048. On every failure path the caller gets NaN and the
        /// reason exists only in the log.
        /// </summary>
        public static double AccelerationFromNamedUnit(this double value, object unit)
        {
            // NaN and both infinities are rejected before any unit lookup, so a bad value is
            // reported as a value error even when the unit is also invalid.
            if ((double.IsNaN(value) || double.IsInfinity(value)))
            {
                Diagnostics.Logger.LogError(StringTable.DoubleNaNInfNotAccepted());
                return Double.NaN;
            }
            // The double converts implicitly to UnitsNet's QuantityValue, the type that
            // UnitConverter.Convert takes.
            QuantityValue quantityValue = value;
            AccelerationUnit baseUnit = AccelerationUnit.MeterPerSecondSquared;
            AccelerationUnit? unitToConvert = ParseAccelerationUnit(unit);
            // A non-null result is passed as source unit and the base unit as target, so the
            // conversion runs from the named unit into the base.
            if (unitToConvert is not null)
                return UnitConverter.Convert(quantityValue, unitToConvert, baseUnit);
            // Reached for a null, unrecognised or unmapped unit argument, which are all logged
            // with the same message.
            Diagnostics.Logger.LogError(StringTable.IncompatibleUnits());
            return Double.NaN;
        }

        /// <summary>
        /// The inverse of AccelerationFromNamedUnit: the base unit is the source and the parsed
        /// unit the target, so 0.3048 m/s² with FootPerSecondSquared yields 1. The guards and
        /// failure results are identical.
        /// </summary>
        public static double AccelerationToNamedUnit(this double value, object unit)
        {
            if ((double.IsNaN(value) || double.IsInfinity(value)))
            {
                Diagnostics.Logger.LogError(StringTable.DoubleNaNInfNotAccepted());
                return Double.NaN;
            }
            QuantityValue quantityValue = value;
            AccelerationUnit baseUnit = AccelerationUnit.MeterPerSecondSquared;
            AccelerationUnit? unitToConvert = ParseAccelerationUnit(unit);
            if (unitToConvert is not null)
                return UnitConverter.Convert(quantityValue, baseUnit, unitToConvert);
            Diagnostics.Logger.LogError(StringTable.IncompatibleUnits());
            return Double.NaN;
        }
        /// <summary>
        /// Returns null rather than throwing, so the public callers can turn a bad unit into a
        /// logged NaN.
        /// </summary>
        private static AccelerationUnit? ParseAccelerationUnit(object value)
        {
            // The second test also catches objects whose ToString override returns null, which the
            // string handling below could not work with.
            if (value == null || value.ToString() is null)
                return null;

            // The exact-type test means only real strings are parsed. Enum.TryParse without an
            // ignore-case flag is case-sensitive, so "meterpersecondsquared" fails. A numeric
            // string such as "42" parses to that integer cast to the enum even if no member has
            // that value. A failed parse leaves a lowercased string, which the enum test below
            // rejects.
            if (value.GetType() == typeof(string))
                if (Enum.TryParse(value.ToString(), out UnitNameEnums.AccelerationUnitName parsedValue))
                    value = parsedValue;
                else
                    value = value.ToString().ToLower();

            // Works both for a member passed directly and for one produced by the parse above. Any
            // other boxed type, for example an int, falls through to null.
            if (value is UnitNameEnums.AccelerationUnitName)
                switch ((UnitNameEnums.AccelerationUnitName)value)
                {
                    case UnitNameEnums.AccelerationUnitName.CentimeterPerSecondSquared:
                        return AccelerationUnit.CentimeterPerSecondSquared;
                    case UnitNameEnums.AccelerationUnitName.DecimeterPerSecondSquared:
                        return AccelerationUnit.DecimeterPerSecondSquared;
                    case UnitNameEnums.AccelerationUnitName.FootPerSecondSquared:
                        return AccelerationUnit.FootPerSecondSquared;
                    case UnitNameEnums.AccelerationUnitName.InchPerSecondSquared:
                        return AccelerationUnit.InchPerSecondSquared;
                    case UnitNameEnums.AccelerationUnitName.KilometerPerSecondSquared:
                        return AccelerationUnit.KilometerPerSecondSquared;
                    case UnitNameEnums.AccelerationUnitName.KnotPerHour:
                        return AccelerationUnit.KnotPerHour;
                    case UnitNameEnums.AccelerationUnitName.KnotPerMinute:
                        return AccelerationUnit.KnotPerMinute;
                    case UnitNameEnums.AccelerationUnitName.KnotPerSecond:
                        return AccelerationUnit.KnotPerSecond;
                    case UnitNameEnums.AccelerationUnitName.MeterPerSecondSquared:
                        return AccelerationUnit.MeterPerSecondSquared;
                    case UnitNameEnums.AccelerationUnitName.MicrometerPerSecondSquared:
                        return AccelerationUnit.MicrometerPerSecondSquared;
                    case UnitNameEnums.AccelerationUnitName.MillimeterPerSecondSquared:
                        return AccelerationUnit.MillimeterPerSecondSquared;
                    case UnitNameEnums.AccelerationUnitName.NanometerPerSecondSquared:
                        return AccelerationUnit.NanometerPerSecondSquared;
                    case UnitNameEnums.AccelerationUnitName.StandardGravity:
                        return AccelerationUnit.StandardGravity;
                }

            // Also reached by an enum value with no case in the switch, such as one produced from
            // a numeric string.
            return null;
        }
        /// <summary>
        /// Each shortcut pair converts one way and back between meters per second squared and one
        /// other unit. For example, 1 m/s² gives about 3.28084 ft/s². The value is not checked for
        /// NaN or infinity first.
        /// </summary>
        public static double ConvertAcceleration9To3(this double value) => UnitConverter.Convert(value, AccelerationUnit.MeterPerSecondSquared, AccelerationUnit.FootPerSecondSquared);
        public static double ConvertAcceleration3To9(this double value) => UnitConverter.Convert(value, AccelerationUnit.FootPerSecondSquared, AccelerationUnit.MeterPerSecondSquared);

        public static double ConvertAcceleration9To4(this double value) => UnitConverter.Convert(value, AccelerationUnit.MeterPerSecondSquared, AccelerationUnit.InchPerSecondSquared);
        public static double ConvertAcceleration4To9(this double value) => UnitConverter.Convert(value, AccelerationUnit.InchPerSecondSquared, AccelerationUnit.MeterPerSecondSquared);

        /// <summary>
        /// One standard gravity equals 9.80665 m/s², so 9.80665 passed here gives 1, and 1 passed
        /// to the reverse method gives 9.80665.
        /// </summary>
        public static double ConvertAcceleration9To14(this double value) => UnitConverter.Convert(value, AccelerationUnit.MeterPerSecondSquared, AccelerationUnit.StandardGravity);
        public static double ConvertAcceleration14To9(this double value) => UnitConverter.Convert(value, AccelerationUnit.StandardGravity, AccelerationUnit.MeterPerSecondSquared);

        /// <summary>
        /// Base unit is the radian, so 180 with Degree yields π, about 3.14159. Input and error
        /// handling match the acceleration pair.
        /// </summary>
        public static double AngleFromNamedUnit(this double value, object unit)
        {
            if ((double.IsNaN(value) || double.IsInfinity(value)))
            {
                Diagnostics.Logger.LogError(StringTable.DoubleNaNInfNotAccepted());
                return Double.NaN;
            }
            QuantityValue quantityValue = value;
            AngleUnit baseUnit = AngleUnit.Radian;
            AngleUnit? unitToConvert = ParseAngleUnit(unit);
            if (unitToConvert is not null)
                return UnitConverter.Convert(quantityValue, unitToConvert, baseUnit);
            Diagnostics.Logger.LogError(StringTable.IncompatibleUnits());
            return Double.NaN;
        }

        /// <summary>
        /// Reverses the direction: π radians with Degree yields 180, and 1 radian with Revolution
        /// yields about 0.159155.
        /// </summary>
        public static double AngleToNamedUnit(this double value, object unit)
        {
            if ((double.IsNaN(value) || double.IsInfinity(value)))
            {
                Diagnostics.Logger.LogError(StringTable.DoubleNaNInfNotAccepted());
                return Double.NaN;
            }
            QuantityValue quantityValue = value;
            AngleUnit baseUnit = AngleUnit.Radian;
            AngleUnit? unitToConvert = ParseAngleUnit(unit);
            if (unitToConvert is not null)
                return UnitConverter.Convert(quantityValue, baseUnit, unitToConvert);
            Diagnostics.Logger.LogError(StringTable.IncompatibleUnits());
            return Double.NaN;
        }

        /// <summary>
        /// Unlike the other parse helpers, this one also accepts text aliases for degree, radian
        /// and revolution after an exact enum-name match fails.
        /// </summary>
        private static AngleUnit? ParseAngleUnit(object value)
        {
            if (value == null || value.ToString() is null)
                return null;

            // When the exact, case-sensitive enum parse fails, the text is lowercased here, and
            // only that lowercased form is compared against the aliases further down.
            if (value.GetType() == typeof(string))
                if (Enum.TryParse(value.ToString(), out UnitNameEnums.AngleUnitName parsedValue))
                    value = parsedValue;
                else
                    value = value.ToString().ToLower();


            // Once the value is an enum member, the method returns from this block, so a numeric
            // string such as "99" that parses to an undefined member yields null and never reaches
            // the alias checks.
            if (value is UnitNameEnums.AngleUnitName)
            {
                switch ((UnitNameEnums.AngleUnitName)value)
                {
                    case UnitNameEnums.AngleUnitName.Arcminute:
                        return AngleUnit.Arcminute;
                    case UnitNameEnums.AngleUnitName.Arcsecond:
                        return AngleUnit.Arcsecond;
                    case UnitNameEnums.AngleUnitName.Centiradian:
                        return AngleUnit.Centiradian;
                    case UnitNameEnums.AngleUnitName.Deciradian:
                        return AngleUnit.Deciradian;
                    case UnitNameEnums.AngleUnitName.Degree:
                        return AngleUnit.Degree;
                    case UnitNameEnums.AngleUnitName.Gradian:
                        return AngleUnit.Gradian;
                    case UnitNameEnums.AngleUnitName.Microdegree:
                        return AngleUnit.Microdegree;
                    case UnitNameEnums.AngleUnitName.Microradian:
                        return AngleUnit.Microradian;
                    case UnitNameEnums.AngleUnitName.Millidegree:
                        return AngleUnit.Millidegree;
                    case UnitNameEnums.AngleUnitName.Milliradian:
                        return AngleUnit.Milliradian;
                    case UnitNameEnums.AngleUnitName.Nanodegree:
                        return AngleUnit.Nanodegree;
                    case UnitNameEnums.AngleUnitName.Nanoradian:
                        return AngleUnit.Nanoradian;
                    case UnitNameEnums.AngleUnitName.Radian:
                        return AngleUnit.Radian;
                    case UnitNameEnums.AngleUnitName.Revolution:
                        return AngleUnit.Revolution;
                }

                return null;
            }

            // Only text that failed the enum parse gets here, already lowercased. A mixed-case
            // input can therefore match only an alias that StringTable itself returns in
            // lowercase.
            if (value is string text)
            {
                // The three groups are tested in order and the first match wins, so a string that
                // appears in two groups resolves to the earlier one.
                if (text == StringTable.DegreeAlias1() || text == StringTable.DegreeAlias2() || text == StringTable.DegreeAlias3())
                    return AngleUnit.Degree;
                if (text == StringTable.RadianAlias1() || text == StringTable.RadianAlias2() || text == StringTable.RadianAlias3())
                    return AngleUnit.Radian;
                if (text == StringTable.RevolutionAlias1() || text == StringTable.RevolutionAlias2() || text == StringTable.RevolutionAlias3())
                    return AngleUnit.Revolution;
            }

            return null;
        }

        /// <summary>
        /// These pairs convert between radians and arcminutes, arcseconds or degrees. For example,
        /// 1 radian gives about 3437.75 arcminutes, about 206264.8 arcseconds or about 57.2958
        /// degrees. There is no NaN or infinity guard.
        /// </summary>
        public static double ConvertAngle14To1(this double value) => UnitConverter.Convert(value, AngleUnit.Radian, AngleUnit.Arcminute);
        public static double ConvertAngle1To14(this double value) => UnitConverter.Convert(value, AngleUnit.Arcminute, AngleUnit.Radian);
        public static double ConvertAngle14To2(this double value) => UnitConverter.Convert(value, AngleUnit.Radian, AngleUnit.Arcsecond);
        public static double ConvertAngle2To14(this double value) => UnitConverter.Convert(value, AngleUnit.Arcsecond, AngleUnit.Radian);
        public static double ConvertAngle14To5(this double value) => UnitConverter.Convert(value, AngleUnit.Radian, AngleUnit.Degree);
        public static double ConvertAngle5To14(this double value) => UnitConverter.Convert(value, AngleUnit.Degree, AngleUnit.Radian);

        /// <summary>
        /// Base unit is meter to the fourth, so 1 with CentimeterToTheFourth yields 1e-8, because
        /// (0.01 m)^4 = 1e-8 m^4.
        /// </summary>
        public static double AreaMomentOfInertiaFromNamedUnit(this double value, object unit)
        {
            // Same finite-value guard as the other named-unit methods, logging and returning NaN
            // before the unit is parsed.
            if ((double.IsNaN(value) || double.IsInfinity(value)))
            {
                Diagnostics.Logger.LogError(StringTable.DoubleNaNInfNotAccepted());
                return Double.NaN;
            }
            QuantityValue quantityValue = value;
            AreaMomentOfInertiaUnit baseUnit = AreaMomentOfInertiaUnit.MeterToTheFourth;
            AreaMomentOfInertiaUnit? unitToConvert = ParseAreaMomentOfInertiaUnit(unit);
            if (unitToConvert is not null)
                return UnitConverter.Convert(quantityValue, unitToConvert, baseUnit);
            Diagnostics.Logger.LogError(StringTable.IncompatibleUnits());
            return Double.NaN;
        }

        /// <summary>
        /// Converts out of meters to the fourth: 1 m^4 with MillimeterToTheFourth yields 1e12,
        /// because a meter is 1000 mm and 1000^4 = 1e12.
        /// </summary>
        public static double AreaMomentOfInertiaToNamedUnit(this double value, object unit)
        {
            if ((double.IsNaN(value) || double.IsInfinity(value)))
            {
                Diagnostics.Logger.LogError(StringTable.DoubleNaNInfNotAccepted());
                return Double.NaN;
            }
            QuantityValue quantityValue = value;
            AreaMomentOfInertiaUnit baseUnit = AreaMomentOfInertiaUnit.MeterToTheFourth;
            AreaMomentOfInertiaUnit? unitToConvert = ParseAreaMomentOfInertiaUnit(unit);
            if (unitToConvert is not null)
                return UnitConverter.Convert(quantityValue, baseUnit, unitToConvert);
            Diagnostics.Logger.LogError(StringTable.IncompatibleUnits());
            return Double.NaN;
        }
        /// <summary>
        /// Maps six units. Besides strings, the same enum's members are accepted directly, and
        /// everything else yields null.
        /// </summary>
        private static AreaMomentOfInertiaUnit? ParseAreaMomentOfInertiaUnit(object value)
        {
            if (value == null || value.ToString() is null)
                return null;

            if (value.GetType() == typeof(string))
                if (Enum.TryParse(value.ToString(), out UnitNameEnums.AreaMomentOfInertiaUnitName parsedValue))
                    value = parsedValue;
                else
                    value = value.ToString().ToLower();

            // This early return gives the same result as the nested test in the other helpers.
            // Non-members, including lowercased failed strings, yield null before the switch.
            if (value is not UnitNameEnums.AreaMomentOfInertiaUnitName)
                return null;
            switch ((UnitNameEnums.AreaMomentOfInertiaUnitName)value)
            {
                case UnitNameEnums.AreaMomentOfInertiaUnitName.CentimeterToTheFourth:
                    return AreaMomentOfInertiaUnit.CentimeterToTheFourth;
                case UnitNameEnums.AreaMomentOfInertiaUnitName.DecimeterToTheFourth:
                    return AreaMomentOfInertiaUnit.DecimeterToTheFourth;
                case UnitNameEnums.AreaMomentOfInertiaUnitName.FootToTheFourth:
                    return AreaMomentOfInertiaUnit.FootToTheFourth;
                case UnitNameEnums.AreaMomentOfInertiaUnitName.InchToTheFourth:
                    return AreaMomentOfInertiaUnit.InchToTheFourth;
                case UnitNameEnums.AreaMomentOfInertiaUnitName.MeterToTheFourth:
                    return AreaMomentOfInertiaUnit.MeterToTheFourth;
                case UnitNameEnums.AreaMomentOfInertiaUnitName.MillimeterToTheFourth:
                    return AreaMomentOfInertiaUnit.MillimeterToTheFourth;
            }

            // Reached when the enum value is not one of the six mapped members.
            return null;
        }
        /// <summary>
        /// Fourth powers make these factors large. For example, 1 m^4 gives 1e8 cm^4 and 1 in^4
        /// gives about 4.162e-7 m^4, because 0.0254^4 ≈ 4.162e-7.
        /// </summary>
        public static double ConvertAreaMomentOfInertia5To1(this double value) => UnitConverter.Convert(value, AreaMomentOfInertiaUnit.MeterToTheFourth, AreaMomentOfInertiaUnit.CentimeterToTheFourth);
        public static double ConvertAreaMomentOfInertia1To5(this double value) => UnitConverter.Convert(value, AreaMomentOfInertiaUnit.CentimeterToTheFourth, AreaMomentOfInertiaUnit.MeterToTheFourth);
        public static double ConvertAreaMomentOfInertia5To3(this double value) => UnitConverter.Convert(value, AreaMomentOfInertiaUnit.MeterToTheFourth, AreaMomentOfInertiaUnit.FootToTheFourth);
        public static double ConvertAreaMomentOfInertia3To5(this double value) => UnitConverter.Convert(value, AreaMomentOfInertiaUnit.FootToTheFourth, AreaMomentOfInertiaUnit.MeterToTheFourth);
        public static double ConvertAreaMomentOfInertia5To4(this double value) => UnitConverter.Convert(value, AreaMomentOfInertiaUnit.MeterToTheFourth, AreaMomentOfInertiaUnit.InchToTheFourth);
        public static double ConvertAreaMomentOfInertia4To5(this double value) => UnitConverter.Convert(value, AreaMomentOfInertiaUnit.InchToTheFourth, AreaMomentOfInertiaUnit.MeterToTheFourth);
        public static double ConvertAreaMomentOfInertia5To6(this double value) => UnitConverter.Convert(value, AreaMomentOfInertiaUnit.MeterToTheFourth, AreaMomentOfInertiaUnit.MillimeterToTheFourth);
        public static double ConvertAreaMomentOfInertia6To5(this double value) => UnitConverter.Convert(value, AreaMomentOfInertiaUnit.MillimeterToTheFourth, AreaMomentOfInertiaUnit.MeterToTheFourth);

        /// <summary>
        /// One acre is 4046.8564224 m², so 1 passed to the reverse method gives that number and
        /// 4046.8564224 passed here gives 1.
        /// </summary>
        public static double ConvertArea8To1(this double value) => UnitConverter.Convert(value, AreaUnit.SquareMeter, AreaUnit.Acre);
        public static double ConvertArea1To8(this double value) => UnitConverter.Convert(value, AreaUnit.Acre, AreaUnit.SquareMeter);

        /// <summary>
        /// Base unit is the square meter, so 2 with Hectare yields 20000. A NaN or infinite value,
        /// or an unparsed unit, yields NaN with a logged error.
        /// </summary>
        public static double AreaFromNamedUnit(this double value, object unit)
        {
            if ((double.IsNaN(value) || double.IsInfinity(value)))
            {
                Diagnostics.Logger.LogError(StringTable.DoubleNaNInfNotAccepted());
                return Double.NaN;
            }
            QuantityValue quantityValue = value;
            AreaUnit baseUnit = AreaUnit.SquareMeter;
            AreaUnit? unitToConvert = ParseAreaUnit(unit);
            if (unitToConvert is not null)
                return UnitConverter.Convert(quantityValue, unitToConvert, baseUnit);
            Diagnostics.Logger.LogError(StringTable.IncompatibleUnits());
            return Double.NaN;
        }

        /// <summary>
        /// Converts out of square meters: 20000 m² with Hectare yields 2, and 1 m² with SquareFoot
        /// yields about 10.7639.
        /// </summary>
        public static double AreaToNamedUnit(this double value, object unit)
        {
            if ((double.IsNaN(value) || double.IsInfinity(value)))
            {
                Diagnostics.Logger.LogError(StringTable.DoubleNaNInfNotAccepted());
                return Double.NaN;
            }
            QuantityValue quantityValue = value;
            AreaUnit baseUnit = AreaUnit.SquareMeter;
            AreaUnit? unitToConvert = ParseAreaUnit(unit);
            if (unitToConvert is not null)
                return UnitConverter.Convert(quantityValue, baseUnit, unitToConvert);
            Diagnostics.Logger.LogError(StringTable.IncompatibleUnits());
            return Double.NaN;
        }
        /// <summary>
        /// Maps fourteen area units. UsSurveySquareFoot is a separate library unit from SquareFoot,
        /// so results for the two differ slightly.
        /// </summary>
        private static AreaUnit? ParseAreaUnit(object value)
        {
            if (value == null || value.ToString() is null)
                return null;

            // Exact-name string parsing only, case-sensitive. A lowercased leftover string cannot
            // pass the enum test that follows, so it ends as null.
            if (value.GetType() == typeof(string))
                if (Enum.TryParse(value.ToString(), out UnitNameEnums.AreaUnitName parsedValue))
                    value = parsedValue;
                else
                    value = value.ToString().ToLower();


            // A value that is a member but has no case in the switch falls through to the shared
            // null return.
            if (value is UnitNameEnums.AreaUnitName)
                switch ((UnitNameEnums.AreaUnitName)value)
                {
                    case UnitNameEnums.AreaUnitName.Acre:
                        return AreaUnit.Acre;
                    case UnitNameEnums.AreaUnitName.Hectare:
                        return AreaUnit.Hectare;
                    case UnitNameEnums.AreaUnitName.SquareCentimeter:
                        return AreaUnit.SquareCentimeter;
                    case UnitNameEnums.AreaUnitName.SquareDecimeter:
                        return AreaUnit.SquareDecimeter;
                    case UnitNameEnums.AreaUnitName.SquareFoot:
                        return AreaUnit.SquareFoot;
                    case UnitNameEnums.AreaUnitName.SquareInch:
                        return AreaUnit.SquareInch;
                    case UnitNameEnums.AreaUnitName.SquareKilometer:
                        return AreaUnit.SquareKilometer;
                    case UnitNameEnums.AreaUnitName.SquareMeter:
                        return AreaUnit.SquareMeter;
                    case UnitNameEnums.AreaUnitName.SquareMicrometer:
                        return AreaUnit.SquareMicrometer;
                    case UnitNameEnums.AreaUnitName.SquareMile:
                        return AreaUnit.SquareMile;
                    case UnitNameEnums.AreaUnitName.SquareMillimeter:
                        return AreaUnit.SquareMillimeter;
                    case UnitNameEnums.AreaUnitName.SquareNauticalMile:
                        return AreaUnit.SquareNauticalMile;
                    case UnitNameEnums.AreaUnitName.SquareYard:
                        return AreaUnit.SquareYard;
                    case UnitNameEnums.AreaUnitName.UsSurveySquareFoot:
                        return AreaUnit.UsSurveySquareFoot;
                }

            return null;
        }
        /// <summary>
        /// 1 hectare is 10000 m², so 10000 passed here gives 1. Also, 1 m² gives 10000 cm² in the
        /// next pair.
        /// </summary>
        public static double ConvertArea8To2(this double value) => UnitConverter.Convert(value, AreaUnit.SquareMeter, AreaUnit.Hectare);
        public static double ConvertArea2To8(this double value) => UnitConverter.Convert(value, AreaUnit.Hectare, AreaUnit.SquareMeter);
        public static double ConvertArea8To3(this double value) => UnitConverter.Convert(value, AreaUnit.SquareMeter, AreaUnit.SquareCentimeter);
        public static double ConvertArea3To8(this double value) => UnitConverter.Convert(value, AreaUnit.SquareCentimeter, AreaUnit.SquareMeter);
        public static double ConvertArea8To5(this double value) => UnitConverter.Convert(value, AreaUnit.SquareMeter, AreaUnit.SquareFoot);
        public static double ConvertArea5To8(this double value) => UnitConverter.Convert(value, AreaUnit.SquareFoot, AreaUnit.SquareMeter);
        public static double ConvertArea8To6(this double value) => UnitConverter.Convert(value, AreaUnit.SquareMeter, AreaUnit.SquareInch);
        public static double ConvertArea6To8(this double value) => UnitConverter.Convert(value, AreaUnit.SquareInch, AreaUnit.SquareMeter);

        /// <summary>
        /// 1 km² is 1e6 m², so this divides by a million and its reverse multiplies by a million.
        /// </summary>
        public static double ConvertArea8To7(this double value) => UnitConverter.Convert(value, AreaUnit.SquareMeter, AreaUnit.SquareKilometer);

        public static double ConvertArea7To8(this double value) => UnitConverter.Convert(value, AreaUnit.SquareKilometer, AreaUnit.SquareMeter);
        /// <summary>
        /// One square mile is about 2.59e6 m², so 1 m² gives roughly 3.861e-7 square miles.
        /// </summary>
        public static double ConvertArea8To10(this double value) => UnitConverter.Convert(value, AreaUnit.SquareMeter, AreaUnit.SquareMile);

        public static double ConvertArea10To8(this double value) => UnitConverter.Convert(value, AreaUnit.SquareMile, AreaUnit.SquareMeter);
        public static double ConvertArea8To11(this double value) => UnitConverter.Convert(value, AreaUnit.SquareMeter, AreaUnit.SquareMillimeter);
        public static double ConvertArea11To8(this double value) => UnitConverter.Convert(value, AreaUnit.SquareMillimeter, AreaUnit.SquareMeter);
        /// <summary>
        /// One nautical mile is 1852 m, so one square nautical mile is 3429904 m², and that value
        /// passed here gives 1.
        /// </summary>
        public static double ConvertArea8To12(this double value) => UnitConverter.Convert(value, AreaUnit.SquareMeter, AreaUnit.SquareNauticalMile);
        public static double ConvertArea12To8(this double value) => UnitConverter.Convert(value, AreaUnit.SquareNauticalMile, AreaUnit.SquareMeter);
        public static double ConvertArea8To13(this double value) => UnitConverter.Convert(value, AreaUnit.SquareMeter, AreaUnit.SquareYard);
        public static double ConvertArea13To8(this double value) => UnitConverter.Convert(value, AreaUnit.SquareYard, AreaUnit.SquareMeter);

        /// <summary>
        /// Converts into ppm per kelvin. The guard and the logging of an unparsed unit follow the
        /// same pattern as the other FromNamedUnit methods.
        /// </summary>
        public static double CoefficientOfThermalExpansionFromNamedUnit(this double value, object unit)
        {
            if ((double.IsNaN(value) || double.IsInfinity(value)))
            {
                Diagnostics.Logger.LogError(StringTable.DoubleNaNInfNotAccepted());
                return Double.NaN;
            }
            QuantityValue quantityValue = value;
            // Base unit is parts per million per kelvin, so a value of 1 in a per-kelvin unit
            // becomes 1e6 here.
            CoefficientOfThermalExpansionUnit baseUnit = CoefficientOfThermalExpansionUnit.PpmPerKelvin;
            // A null result from the parse helper leads to the logged IncompatibleUnits error and
            // NaN below.
            CoefficientOfThermalExpansionUnit? unitToConvert = ParseThermalExpansionUnit(unit);
            if (unitToConvert is not null)
                return UnitConverter.Convert(quantityValue, unitToConvert, baseUnit);
            Diagnostics.Logger.LogError(StringTable.IncompatibleUnits());
            return Double.NaN;
        }
    }
}

/*
 * Converts plain double values between pressure, speed, torque-per-length and temperature-delta
 * units by wrapping each value in a UnitsNet QuantityValue and passing it, with a source and a
 * target unit, to UnitConverter.Convert. Most methods are fixed pairs with pascals on one side
 * (meters per second for speed), so going between two other units takes two calls that pass
 * through pascals. The Parsed variants take the other unit at run time as an object and resolve it
 * through a private parser that maps parameter-group enum members, or their names as strings, onto
 * UnitsNet units. When the number is not finite or the unit cannot be resolved, those variants log
 * a message and return NaN instead of converting. None of the methods keeps state of its own, so
 * they can be called in any order.
 */
using System;
using Diagnostics;
using Resources;
using Settings.Options;
using UnitsNet;
using UnitsNet.Units;

namespace UnitConversions
{
    public static partial class DoubleUnitExtensions
    {
        /// <summary>
        /// Converts a torque-per-length value from tonne-force meters per meter to newton meters
        /// per meter. For example, 1 tf·m/m gives about 9806.65 N·m/m, because one tonne-force is
        /// 1000 kgf at 9.80665 N each. There is no NaN or infinity guard here, so what happens with
        /// such input is left to UnitsNet.
        /// </summary>
        public static double ConvertTorquePerLength20To15(this double a)
        {
            // The explicit QuantityValue cast selects the UnitsNet overload that takes a value
            // plus two boxed Enum units and returns a double.
            var quantity = (QuantityValue) a;
            return UnitConverter.Convert(quantity,
                (Enum) TorquePerLengthUnit.TonneForceMeterPerMeter, (Enum) TorquePerLengthUnit.NewtonMeterPerMeter);
        }

        #region Pressure extension helper.

        #region Atmosphere - atm

        /// <summary>
        /// Converts pascals to standard atmospheres, so 101325 Pa gives 1 atm. Like every fixed
        /// pair in this file, it does not validate its input and never logs.
        /// </summary>
        public static double ConvertPressure38To1(this double a)
        {
            var quantity = (QuantityValue) a;
            return UnitConverter.Convert(quantity, (Enum) PressureUnit.Pascal,
                (Enum) PressureUnit.Atmosphere);
        }

        /// <summary>
        /// Inverse of the pascal-to-atmosphere method: 1 atm gives 101325 Pa, and 2 atm gives
        /// 202650 Pa.
        /// </summary>
        public static double ConvertPressure1To38(this double a)
        {
            var quantity = (QuantityValue) a;
            return UnitConverter.Convert(quantity, (Enum) PressureUnit.Atmosphere,
                (Enum) PressureUnit.Pascal);
        }

        #endregion Atmosphere - atm

        #region Bar

        /// <summary>
        /// Converts pascals to bar, which scales by 100000, so 250000 Pa gives 2.5 bar.
        /// </summary>
        public static double ConvertPressure38To2(this double a)
        {
            var quantity = (QuantityValue) a;
            return UnitConverter.Convert(quantity, (Enum) PressureUnit.Pascal,
                (Enum) PressureUnit.Bar);
        }

        /// <summary>
        /// Converts bar to pascals; 2.5 bar gives 250000 Pa. Chaining this with the
        /// pascal-to-atmosphere method converts bar to atmospheres in two steps.
        /// </summary>
        public static double ConvertPressure2To38(this double a)
        {
            var quantity = (QuantityValue) a;
            return UnitConverter.Convert(quantity, (Enum) PressureUnit.Bar,
                (Enum) PressureUnit.Pascal);
        }

        #endregion Bar

        #region KilogramForcePerSquareCentimeter - kgf/cm2

        /// <summary>
        /// Converts pascals to kilogram-force per square centimeter, where 1 kgf/cm2 is 98066.5 Pa,
        /// so 196133 Pa gives 2.
        /// </summary>
        public static double ConvertPressure38To14(this double a)
        {
            var quantity = (QuantityValue) a;
            return UnitConverter.Convert(quantity, (Enum) PressureUnit.Pascal,
                (Enum) PressureUnit.KilogramForcePerSquareCentimeter);
        }

        /// <summary>
        /// Converts kilogram-force per square centimeter to pascals; 1 gives 98066.5 Pa.
        /// </summary>
        public static double ConvertPressure14To38(this double a)
        {
            var quantity = (QuantityValue) a;
            return UnitConverter.Convert(quantity, (Enum) PressureUnit.KilogramForcePerSquareCentimeter,
                (Enum) PressureUnit.Pascal);
        }

        #endregion KilogramForcePerSquareCentimeter - kgf/cm2

        #region KilogramForcePerSquareMeter - kgf/m2

        /// <summary>
        /// Converts pascals to kilogram-force per square meter, where 1 kgf/m2 is 9.80665 Pa, so
        /// 98.0665 Pa gives about 10.
        /// </summary>
        public static double ConvertPressure38To15(this double a)
        {
            var quantity = (QuantityValue) a;
            return UnitConverter.Convert(quantity, (Enum) PressureUnit.Pascal,
                (Enum) PressureUnit.KilogramForcePerSquareMeter);
        }

        /// <summary>
        /// Converts kilogram-force per square meter to pascals; 10 gives about 98.0665 Pa.
        /// </summary>
        public static double ConvertPressure15To38(this double a)
        {
            var quantity = (QuantityValue) a;
            return UnitConverter.Convert(quantity, (Enum) PressureUnit.KilogramForcePerSquareMeter,
                (Enum) PressureUnit.Pascal);
        }

        #endregion KilogramForcePerSquareMeter - kgf/m2

        #region KilogramForcePerSquareMillimeter - kgf/mm2

        /// <summary>
        /// Converts pascals to kilogram-force per square millimeter, where 1 kgf/mm2 is 9806650 Pa,
        /// so the result is tiny for ordinary pressures.
        /// </summary>
        public static double ConvertPressure38To16(this double a)
        {
            var quantity = (QuantityValue) a;
            return UnitConverter.Convert(quantity, (Enum) PressureUnit.Pascal,
                (Enum) PressureUnit.KilogramForcePerSquareMillimeter);
        }

        /// <summary>
        /// Converts kilogram-force per square millimeter to pascals; 1 gives 9806650 Pa.
        /// </summary>
        public static double ConvertPressure16To38(this double a)
        {
            var quantity = (QuantityValue) a;
            return UnitConverter.Convert(quantity, (Enum) PressureUnit.KilogramForcePerSquareMillimeter,
                (Enum) PressureUnit.Pascal);
        }

        #endregion KilogramForcePerSquareMillimeter - kgf/mm2

        #region KilonewtonPerSquareCentimeter - kN/cm2

        /// <summary>
        /// Converts pascals to kilonewtons per square centimeter, where 1 kN/cm2 is 10^7 Pa, so
        /// 5,000,000 Pa gives 0.5.
        /// </summary>
        public static double ConvertPressure38To17(this double a)
        {
            var quantity = (QuantityValue) a;
            return UnitConverter.Convert(quantity, (Enum) PressureUnit.Pascal,
                (Enum) PressureUnit.KilonewtonPerSquareCentimeter);
        }

        /// <summary>
        /// Converts kilonewtons per square centimeter to pascals; 0.5 gives 5,000,000 Pa.
        /// </summary>
        public static double ConvertPressure17To38(this double a)
        {
            var quantity = (QuantityValue) a;
            return UnitConverter.Convert(quantity, (Enum) PressureUnit.KilonewtonPerSquareCentimeter,
                (Enum) PressureUnit.Pascal);
        }

        #endregion KilonewtonPerSquareCentimeter - kN/cm2

        #region KilonewtonPerSquareMeter - kN/m2

        /// <summary>
        /// Converts pascals to kilonewtons per square meter, which divides by 1000, so 2500 Pa
        /// gives 2.5.
        /// </summary>
        public static double ConvertPressure38To18(this double a)
        {
            var quantity = (QuantityValue) a;
            return UnitConverter.Convert(quantity, (Enum) PressureUnit.Pascal,
                (Enum) PressureUnit.KilonewtonPerSquareMeter);
        }

        /// <summary>
        /// Converts kilonewtons per square meter to pascals by multiplying by 1000.
        /// </summary>
        public static double ConvertPressure18To38(this double a)
        {
            var quantity = (QuantityValue) a;
            return UnitConverter.Convert(quantity, (Enum) PressureUnit.KilonewtonPerSquareMeter,
                (Enum) PressureUnit.Pascal);
        }

        #endregion KilonewtonPerSquareMeter - kN/m2

        #region KilonewtonPerSquareMillimeter - kN/mm2

        /// <summary>
        /// Converts pascals to kilonewtons per square millimeter, where 1 kN/mm2 is 10^9 Pa.
        /// </summary>
        public static double ConvertPressure38To19(this double a)
        {
            var quantity = (QuantityValue) a;
            return UnitConverter.Convert(quantity, (Enum) PressureUnit.Pascal,
                (Enum) PressureUnit.KilonewtonPerSquareMillimeter);
        }

        /// <summary>
        /// Converts kilonewtons per square millimeter to pascals; 0.2 gives 2 × 10^8 Pa.
        /// </summary>
        public static double ConvertPressure19To38(this double a)
        {
            var quantity = (QuantityValue) a;
            return UnitConverter.Convert(quantity, (Enum) PressureUnit.KilonewtonPerSquareMillimeter,
                (Enum) PressureUnit.Pascal);
        }

        #endregion KilonewtonPerSquareMillimeter - kN/mm2

        #region KilopoundForcePerSquareFoot - kipf/ft2

        /// <summary>
        /// Converts pascals to kilopound-force per square foot, where one unit is roughly 47880 Pa.
        /// </summary>
        public static double ConvertPressure38To21(this double a)
        {
            var quantity = (QuantityValue) a;
            return UnitConverter.Convert(quantity, (Enum) PressureUnit.Pascal,
                (Enum) PressureUnit.KilopoundForcePerSquareFoot);
        }

        /// <summary>
        /// Converts kilopound-force per square foot to pascals; 1 gives roughly 47880 Pa.
        /// </summary>
        public static double ConvertPressure21To38(this double a)
        {
            var quantity = (QuantityValue) a;
            return UnitConverter.Convert(quantity, (Enum) PressureUnit.KilopoundForcePerSquareFoot,
                (Enum) PressureUnit.Pascal);
        }

        #endregion KilopoundForcePerSquareFoot - kipf/ft2

        #region KilopoundForcePerSquareInch - ksi

        /// <summary>
        /// Converts pascals to kilopound-force per square inch (ksi), where 1 ksi is roughly 6.895
        /// × 10^6 Pa.
        /// </summary>
        public static double ConvertPressure38To22(this double a)
        {
            var quantity = (QuantityValue) a;
            return UnitConverter.Convert(quantity, (Enum) PressureUnit.Pascal,
                (Enum) PressureUnit.KilopoundForcePerSquareInch);
        }

        /// <summary>
        /// Converts ksi to pascals; 36 ksi gives roughly 2.48 × 10^8 Pa.
        /// </summary>
        public static double ConvertPressure22To38(this double a)
        {
            var quantity = (QuantityValue) a;
            return UnitConverter.Convert(quantity, (Enum) PressureUnit.KilopoundForcePerSquareInch,
                (Enum) PressureUnit.Pascal);
        }

        #endregion KilopoundForcePerSquareInch - ksi

        #region NewtonPerSquareCentimeter - N/cm2

        /// <summary>
        /// Converts pascals to newtons per square centimeter, which divides by 10^4, so 30000 Pa
        /// gives 3.
        /// </summary>
        public static double ConvertPressure38To35(this double a)
        {
            var quantity = (QuantityValue) a;
            return UnitConverter.Convert(quantity, (Enum) PressureUnit.Pascal,
                (Enum) PressureUnit.NewtonPerSquareCentimeter);
        }

        /// <summary>
        /// Converts newtons per square centimeter to pascals by multiplying by 10^4.
        /// </summary>
        public static double ConvertPressure35To38(this double a)
        {
            var quantity = (QuantityValue) a;
            return UnitConverter.Convert(quantity, (Enum) PressureUnit.NewtonPerSquareCentimeter,
                (Enum) PressureUnit.Pascal);
        }

        #endregion NewtonPerSquareCentimeter - N/cm2

        #region NewtonPerSquareMillimeter - N/mm2

        /// <summary>
        /// Converts pascals to newtons per square millimeter, which divides by 10^6, so 2.5 × 10^8
        /// Pa gives 250.
        /// </summary>
        public static double ConvertPressure38To37(this double a)
        {
            var quantity = (QuantityValue) a;
            return UnitConverter.Convert(quantity, (Enum) PressureUnit.Pascal,
                (Enum) PressureUnit.NewtonPerSquareMillimeter);
        }

        /// <summary>
        /// Converts newtons per square millimeter to pascals; 250 gives 2.5 × 10^8 Pa.
        /// </summary>
        public static double ConvertPressure37To38(this double a)
        {
            var quantity = (QuantityValue) a;
            return UnitConverter.Convert(quantity, (Enum) PressureUnit.NewtonPerSquareMillimeter,
                (Enum) PressureUnit.Pascal);
        }

        #endregion NewtonPerSquareMillimeter - N/mm2

        #region PoundForcePerSquareFoot - lbf/ft2

        /// <summary>
        /// Converts pascals to pound-force per square foot, where 1 lbf/ft2 is roughly 47.88 Pa.
        /// </summary>
        public static double ConvertPressure38To39(this double a)
        {
            var quantity = (QuantityValue) a;
            return UnitConverter.Convert(quantity, (Enum) PressureUnit.Pascal,
                (Enum) PressureUnit.PoundForcePerSquareFoot);
        }

        /// <summary>
        /// Converts pound-force per square foot to pascals; 100 gives roughly 4788 Pa.
        /// </summary>
        public static double ConvertPressure39To38(this double a)
        {
            var quantity = (QuantityValue) a;
            return UnitConverter.Convert(quantity, (Enum) PressureUnit.PoundForcePerSquareFoot,
                (Enum) PressureUnit.Pascal);
        }

        #endregion PoundForcePerSquareFoot - lbf/ft2

        #region PoundForcePerSquareInch - psi

        /// <summary>
        /// Converts pascals to pound-force per square inch, where 1 psi is roughly 6894.76 Pa, so
        /// 101325 Pa gives about 14.7 psi.
        /// </summary>
        public static double ConvertPressure38To40(this double a)
        {
            var quantity = (QuantityValue) a;
            return UnitConverter.Convert(quantity, (Enum) PressureUnit.Pascal,
                (Enum) PressureUnit.PoundForcePerSquareInch);
        }

        /// <summary>
        /// Converts psi to pascals; 14.7 psi gives about 101353 Pa.
        /// </summary>
        public static double ConvertPressure40To38(this double a)
        {
            var quantity = (QuantityValue) a;
            return UnitConverter.Convert(quantity, (Enum) PressureUnit.PoundForcePerSquareInch,
                (Enum) PressureUnit.Pascal);
        }

        #endregion PoundForcePerSquareInch - psi

        /// <summary>
        /// Converts a value given in a unit chosen at run time into pascals. The number is checked
        /// before the unit, so a NaN value with an unknown unit logs only the invalid-value
        /// message. Either failure returns NaN rather than throwing, so callers must test the
        /// result with double.IsNaN. For example, 2 with a unit that resolves to Bar returns
        /// 200000.
        /// </summary>
        public static double ConvertParsedPressureTo38(this double a, object from)
        {
            // Filters out NaN and both infinities before any UnitsNet call, so such input never
            // reaches UnitConverter.
            if (double.IsNaN(a) || double.IsInfinity(a))
            {
                Logger.Info(StringTable.InvalidValueMessage());
                return double.NaN;
            }

            var quantity = (QuantityValue) a;
            var TO = PressureUnit.Pascal;
            // The parser runs as an extension call, which is legal even when from is null because
            // extension methods are static; the null check inside the parser then returns no unit.
            var FROM = from.ParsePressureUnit();
            // An unresolved unit becomes NaN with a log entry, so bad unit input never produces an
            // exception.
            if (!FROM.HasValue)
            {
                Logger.Info(StringTable.UnknownUnitMessage());
                return double.NaN;
            }

            // FROM is a nullable that has passed the HasValue check; casting it to Enum boxes the
            // underlying PressureUnit, so the converter receives a real unit and never null.
            return UnitConverter.Convert(quantity, (Enum) FROM, (Enum) TO);
        }

        /// <summary>
        /// Mirror of the method above: it converts pascals into a unit chosen at run time, with the
        /// same finite check first and the same NaN-plus-log result for unknown units. For example,
        /// 101325 with a unit that resolves to Atmosphere returns 1.
        /// </summary>
        public static double ConvertPressure38ToParsed(this double a, object to)
        {
            if (double.IsNaN(a) || double.IsInfinity(a))
            {
                Logger.Info(StringTable.InvalidValueMessage());
                return double.NaN;
            }

            var quantity = (QuantityValue) a;
            var FROM = PressureUnit.Pascal;
            // The target unit is resolved only after the value passes the finite check, so a bad
            // value never reaches the parser.
            var TO = to.ParsePressureUnit();
            if (!TO.HasValue)
            {
                Logger.Info(StringTable.UnknownUnitMessage());
                return double.NaN;
            }

            return UnitConverter.Convert(quantity, (Enum) FROM, (Enum) TO);
        }

        /// <summary>
        /// Resolves a run-time unit token to a UnitsNet pressure unit, returning null when it
        /// cannot. It accepts either a boxed BuiltInParameterGroup2 member or a string naming one.
        /// Any other type reaches the default branch, because the enum constant patterns match only
        /// values of that exact enum type.
        /// </summary>
        private static PressureUnit? ParsePressureUnit(this object value)
        {
            // Guards against a null argument and against a ToString override that returns null,
            // since later steps call ToString again.
            if (value == null || value.ToString() == null)
                return null;

            // Receives the parsed enum member when the string form is accepted by Enum.TryParse.
            BuiltInParameterGroup2 unit;

            // Enum.TryParse is case-sensitive in this overload, so "Param2" becomes the enum
            // member while "param2" does not. A numeric string also parses, and it then matches a
            // case only if it equals that member's underlying value.
            if (value.GetType() == typeof(string))
                if (Enum.TryParse(value.ToString(), out unit))
                    value = unit;
                else
                    value = value.ToString().ToLower();

            // The switch compares the boxed value against each enum constant. A string left over
            // from the lowercasing branch matches none of them and falls through to default,
            // giving null.
            switch (value)
            {
                // Each case maps exactly one enum member to one PressureUnit. For example, Param34
                // yields Pascal, so converting with it leaves the number unchanged.
                case BuiltInParameterGroup2.Param1:
                    return PressureUnit.Atmosphere;

                case BuiltInParameterGroup2.Param2:
                    return PressureUnit.Bar;

                case BuiltInParameterGroup2.Param3:
                    return PressureUnit.Centibar;

                case BuiltInParameterGroup2.Param4:
                    return PressureUnit.Decapascal;

                case BuiltInParameterGroup2.Param5:
                    return PressureUnit.Decibar;

                case BuiltInParameterGroup2.Param6:
                    return PressureUnit.DynePerSquareCentimeter;

                case BuiltInParameterGroup2.Param7:
                    return PressureUnit.FootOfHead;

                case BuiltInParameterGroup2.Param8:
                    return PressureUnit.Gigapascal;

                case BuiltInParameterGroup2.Param9:
                    return PressureUnit.Hectopascal;

                case BuiltInParameterGroup2.Param10:
                    return PressureUnit.InchOfMercury;

                case BuiltInParameterGroup2.Param11:
                    return PressureUnit.InchOfWaterColumn;

                case BuiltInParameterGroup2.Param12:
                    return PressureUnit.Kilobar;

                case BuiltInParameterGroup2.Param13:
                    return PressureUnit.KilogramForcePerSquareCentimeter;

                case BuiltInParameterGroup2.Param14:
                    return PressureUnit.KilogramForcePerSquareMeter;

                case BuiltInParameterGroup2.Param15:
                    return PressureUnit.KilogramForcePerSquareMillimeter;

                case BuiltInParameterGroup2.Param16:
                    return PressureUnit.KilonewtonPerSquareCentimeter;

                case BuiltInParameterGroup2.Param17:
                    return PressureUnit.KilonewtonPerSquareMeter;

                case BuiltInParameterGroup2.Param18:
                    return PressureUnit.KilonewtonPerSquareMillimeter;

                case BuiltInParameterGroup2.Param19:
                    return PressureUnit.Kilopascal;

                case BuiltInParameterGroup2.Param20:
                    return PressureUnit.KilopoundForcePerSquareFoot;

                case BuiltInParameterGroup2.Param21:
                    return PressureUnit.KilopoundForcePerSquareInch;

                case BuiltInParameterGroup2.Param22:
                    return PressureUnit.Megabar;

                case BuiltInParameterGroup2.Param23:
                    return PressureUnit.MeganewtonPerSquareMeter;

                case BuiltInParameterGroup2.Param24:
                    return PressureUnit.Megapascal;

                case BuiltInParameterGroup2.Param25:
                    return PressureUnit.MeterOfHead;

                case BuiltInParameterGroup2.Param26:
                    return PressureUnit.Microbar;

                case BuiltInParameterGroup2.Param27:
                    return PressureUnit.Micropascal;

                case BuiltInParameterGroup2.Param28:
                    return PressureUnit.Millibar;

                case BuiltInParameterGroup2.Param29:
                    return PressureUnit.MillimeterOfMercury;

                case BuiltInParameterGroup2.Param30:
                    return PressureUnit.Millipascal;

                case BuiltInParameterGroup2.Param31:
                    return PressureUnit.NewtonPerSquareCentimeter;

                case BuiltInParameterGroup2.Param32:
                    return PressureUnit.NewtonPerSquareMeter;

                case BuiltInParameterGroup2.Param33:
                    return PressureUnit.NewtonPerSquareMillimeter;

                case BuiltInParameterGroup2.Param34:
                    return PressureUnit.Pascal;

                case BuiltInParameterGroup2.Param35:
                    return PressureUnit.PoundForcePerSquareFoot;

                case BuiltInParameterGroup2.Param36:
                    return PressureUnit.PoundForcePerSquareInch;

                case BuiltInParameterGroup2.Param37:
                    return PressureUnit.PoundPerInchSecondSquared;

                case BuiltInParameterGroup2.Param38:
                    return PressureUnit.TechnicalAtmosphere;

                case BuiltInParameterGroup2.Param39:
                    return PressureUnit.TonneForcePerSquareCentimeter;

                case BuiltInParameterGroup2.Param40:
                    return PressureUnit.TonneForcePerSquareMeter;

                case BuiltInParameterGroup2.Param41:
                    return PressureUnit.TonneForcePerSquareMillimeter;

                case BuiltInParameterGroup2.Param42:
                    return PressureUnit.Torr;

                // Unlisted members and every unmatched input end here, and the public callers turn
                // this null into a logged NaN.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Same conversion pattern as the block methods above, written as expression bodies. The
        /// PressureUnit arguments convert implicitly to Enum by boxing, so no explicit cast is
        /// needed. This one converts pascals to technical atmospheres, where 1 at is 98066.5 Pa.
        /// </summary>
        public static double ConvertPressure38To43(this double a) =>
            UnitConverter.Convert((QuantityValue) a, PressureUnit.Pascal, PressureUnit.TechnicalAtmosphere);

        /// <summary>
        /// Converts technical atmospheres to pascals; 1 at gives 98066.5 Pa, the same value as 1
        /// kgf/cm2.
        /// </summary>
        public static double ConvertPressure43To38(this double a) =>
            UnitConverter.Convert((QuantityValue) a, PressureUnit.TechnicalAtmosphere, PressureUnit.Pascal);

        /// <summary>
        /// Converts pascals to tonne-force per square centimeter, where one unit is 1000 kgf/cm2,
        /// or 98066500 Pa.
        /// </summary>
        public static double ConvertPressure38To44(this double a) =>
            UnitConverter.Convert((QuantityValue) a, PressureUnit.Pascal, PressureUnit.TonneForcePerSquareCentimeter);

        /// <summary>
        /// Converts tonne-force per square centimeter to pascals; 1 gives 98066500 Pa.
        /// </summary>
        public static double ConvertPressure44To38(this double a) =>
            UnitConverter.Convert((QuantityValue) a, PressureUnit.TonneForcePerSquareCentimeter, PressureUnit.Pascal);

        /// <summary>
        /// Converts pascals to tonne-force per square meter, where one unit is 9806.65 Pa.
        /// </summary>
        public static double ConvertPressure38To45(this double a) =>
            UnitConverter.Convert((QuantityValue) a, PressureUnit.Pascal, PressureUnit.TonneForcePerSquareMeter);

        /// <summary>
        /// Converts tonne-force per square meter to pascals; 2 gives 19613.3 Pa.
        /// </summary>
        public static double ConvertPressure45To38(this double a) =>
            UnitConverter.Convert((QuantityValue) a, PressureUnit.TonneForcePerSquareMeter, PressureUnit.Pascal);

        /// <summary>
        /// Converts pascals to tonne-force per square millimeter, where one unit is 9.80665 × 10^9
        /// Pa.
        /// </summary>
        public static double ConvertPressure38To46(this double a) =>
            UnitConverter.Convert((QuantityValue) a, PressureUnit.Pascal, PressureUnit.TonneForcePerSquareMillimeter);

        /// <summary>
        /// Converts tonne-force per square millimeter to pascals; 1 gives 9.80665 × 10^9 Pa.
        /// </summary>
        public static double ConvertPressure46To38(this double a) =>
            UnitConverter.Convert((QuantityValue) a, PressureUnit.TonneForcePerSquareMillimeter, PressureUnit.Pascal);

        #endregion Pressure extension helper.

        #region Speed extension helper.

        #region FootPerSecond - ft/s

        /// <summary>
        /// Converts meters per second to feet per second, where 1 ft/s is exactly 0.3048 m/s, so
        /// 0.3048 m/s gives 1 and 1 m/s gives about 3.2808.
        /// </summary>
        public static double ConvertSpeed18To8(this double a)
        {
            var quantity = (QuantityValue) a;
            return UnitConverter.Convert(quantity, (Enum) SpeedUnit.MeterPerSecond, (Enum) SpeedUnit.FootPerSecond);
        }

        /// <summary>
        /// Converts feet per second to meters per second; 10 ft/s gives 3.048 m/s.
        /// </summary>
        public static double ConvertSpeed8To18(this double a)
        {
            var quantity = (QuantityValue) a;
            return UnitConverter.Convert(quantity, (Enum) SpeedUnit.FootPerSecond, (Enum) SpeedUnit.MeterPerSecond);
        }

        #endregion FootPerSecond - ft/s

        #region InchPerSecond - in/s

        /// <summary>
        /// Converts meters per second to inches per second, where 1 in/s is 0.0254 m/s, so 1 m/s
        /// gives about 39.37.
        /// </summary>
        public static double ConvertSpeed18To11(this double a)
        {
            var quantity = (QuantityValue) a;
            return UnitConverter.Convert(quantity, (Enum) SpeedUnit.MeterPerSecond, (Enum) SpeedUnit.InchPerSecond);
        }

        /// <summary>
        /// Converts inches per second to meters per second; 100 in/s gives 2.54 m/s.
        /// </summary>
        public static double ConvertSpeed11To18(this double a)
        {
            var quantity = (QuantityValue) a;
            return UnitConverter.Convert(quantity, (Enum) SpeedUnit.InchPerSecond, (Enum) SpeedUnit.MeterPerSecond);
        }

        #endregion InchPerSecond - in/s

        /// <summary>
        /// Speed counterpart of the pressure method that takes its source unit at run time: it
        /// converts into meters per second and returns NaN after logging for a non-finite value or
        /// an unresolved unit. For example, 36 with a unit that resolves to KilometerPerHour
        /// returns 10.
        /// </summary>
        public static double ConvertParsedSpeedTo18(this double a, object from)
        {
            if (double.IsNaN(a) || double.IsInfinity(a))
            {
                Logger.Info(StringTable.InvalidValueMessage());
                return double.NaN;
            }

            var quantity = (QuantityValue) a;
            var TO = SpeedUnit.MeterPerSecond;
            // ParseSpeedUnit is a plain static method here, not an extension, but it handles a
            // null argument the same way the pressure parser does.
            var FROM = ParseSpeedUnit(from);
            if (!FROM.HasValue)
            {
                Logger.Info(StringTable.UnknownUnitMessage());
                return double.NaN;
            }

            return UnitConverter.Convert(quantity, (Enum) FROM, (Enum) TO);
        }

        /// <summary>
        /// Converts meters per second into a unit chosen at run time, under the same guards and NaN
        /// result as the method above. For example, 10 with a unit that resolves to
        /// KilometerPerHour returns 36.
        /// </summary>
        public static double ConvertSpeed18ToParsed(this double a, object to)
        {
            if (double.IsNaN(a) || double.IsInfinity(a))
            {
                Logger.Info(StringTable.InvalidValueMessage());
                return double.NaN;
            }

            var quantity = (QuantityValue) a;
            var FROM = SpeedUnit.MeterPerSecond;
            var TO = ParseSpeedUnit(to);
            if (!TO.HasValue)
            {
                Logger.Info(StringTable.UnknownUnitMessage());
                return double.NaN;
            }

            return UnitConverter.Convert(quantity, (Enum) FROM, (Enum) TO);
        }

        /// <summary>
        /// Maps a ParameterGroup member, or a string naming one, onto a SpeedUnit, or returns null.
        /// It follows the same parsing steps as the pressure parser but uses a separate enum type,
        /// so pressure and speed tokens are not interchangeable.
        /// </summary>
        private static SpeedUnit? ParseSpeedUnit(object value)
        {
            if (value == null || value.ToString() == null)
                return null;

            // Receives the enum member when the string is accepted by the case-sensitive
            // Enum.TryParse.
            ParameterGroup unit;

            // A string that is not a member name (or a numeric value) is lowercased. As a plain
            // string it can match no case below, so it ends in the default branch.
            if (value.GetType() == typeof(string))
                if (Enum.TryParse(value.ToString(), out unit))
                    value = unit;
                else
                    value = value.ToString().ToLower();

            // Group18 resolves to MeterPerSecond, so passing it to either public speed method
            // returns the input unchanged.
            switch (value)
            {
                case ParameterGroup.Group1:
                    return SpeedUnit.CentimeterPerHour;

                case ParameterGroup.Group2:
                    return SpeedUnit.CentimeterPerMinute;

                case ParameterGroup.Group3:
                    return SpeedUnit.CentimeterPerSecond;

                case ParameterGroup.Group4:
                    return SpeedUnit.DecimeterPerMinute;

                case ParameterGroup.Group5:
                    return SpeedUnit.DecimeterPerSecond;

                case ParameterGroup.Group6:
                    return SpeedUnit.FootPerHour;

                case ParameterGroup.Group7:
                    return SpeedUnit.FootPerMinute;

                case ParameterGroup.Group8:
                    return SpeedUnit.FootPerSecond;

                case ParameterGroup.Group9:
                    return SpeedUnit.InchPerHour;

                case ParameterGroup.Group10:
                    return SpeedUnit.InchPerMinute;

                case ParameterGroup.Group11:
                    return SpeedUnit.InchPerSecond;

                case ParameterGroup.Group12:
                    return SpeedUnit.KilometerPerHour;

                case ParameterGroup.Group13:
                    return SpeedUnit.KilometerPerMinute;

                case ParameterGroup.Group14:
                    return SpeedUnit.KilometerPerSecond;

                case ParameterGroup.Group15:
                    return SpeedUnit.Knot;

                case ParameterGroup.Group16:
                    return SpeedUnit.MeterPerHour;

                case ParameterGroup.Group17:
                    return SpeedUnit.MeterPerMinute;

                case ParameterGroup.Group18:
                    return SpeedUnit.MeterPerSecond;

                case ParameterGroup.Group19:
                    return SpeedUnit.MicrometerPerMinute;

                case ParameterGroup.Group20:
                    return SpeedUnit.MicrometerPerSecond;

                case ParameterGroup.Group21:
                    return SpeedUnit.MilePerHour;

                case ParameterGroup.Group22:
                    return SpeedUnit.MillimeterPerHour;

                case ParameterGroup.Group23:
                    return SpeedUnit.MillimeterPerMinute;

                case ParameterGroup.Group24:
                    return SpeedUnit.MillimeterPerSecond;

                case ParameterGroup.Group25:
                    return SpeedUnit.NanometerPerMinute;

                case ParameterGroup.Group26:
                    return SpeedUnit.NanometerPerSecond;

                case ParameterGroup.Group27:
                    return SpeedUnit.UsSurveyFootPerHour;

                case ParameterGroup.Group28:
                    return SpeedUnit.UsSurveyFootPerMinute;

                case ParameterGroup.Group29:
                    return SpeedUnit.UsSurveyFootPerSecond;

                case ParameterGroup.Group30:
                    return SpeedUnit.YardPerHour;

                case ParameterGroup.Group31:
                    return SpeedUnit.YardPerMinute;

                case ParameterGroup.Group32:
                    return SpeedUnit.YardPerSecond;

                // Null here makes the public speed methods log the unknown-unit message and return
                // NaN.
                default:
                    return null;
            }
        }

        #endregion Speed extension helper.

        #region TemperatureDelta extension helper.

        #region DegreeCelsius

        /// <summary>
        /// Converts a temperature difference from kelvins to degrees Celsius. A delta has no
        /// offset, so the number is unchanged: a 5 K rise gives a 5 °C rise, unlike absolute
        /// temperatures, where 5 K would be -268.15 °C.
        /// </summary>
        public static double ConvertTemperatureDelta8To1(this double a)
        {
            var quantity = (QuantityValue) a;
            return UnitConverter.Convert(quantity, (Enum) TemperatureDeltaUnit.Kelvin,
                (Enum) TemperatureDeltaUnit.DegreeCelsius);
        }

        #endregion DegreeCelsius

        #endregion TemperatureDelta extension helper.
    }
}

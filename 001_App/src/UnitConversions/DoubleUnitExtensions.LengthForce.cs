/*
 * Extension methods on double that convert force-per-length, force and length values through the
 * UnitsNet UnitConverter, each fixed-pair method hard-wiring one source and one destination unit.
 * The four unit-object methods instead resolve a caller-supplied unit at run time and convert
 * between it and a base unit: newtons for force, meters for length. ParseForceUnit and
 * ParseLengthUnit do that resolution. They map an enum value, an enum name in a string, or a
 * lowercased string alias onto a UnitsNet unit, and return null when nothing matches. Callers turn
 * that null, or a non-finite input, into a logged message and NaN. No state is kept, so calls can
 * be made in any order.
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
        /// Converts newtons per meter to kilopound-force per inch; the double is widened to
        /// QuantityValue for UnitConverter and comes back as a double. Unlike the unit-object
        /// methods further down, there is no finiteness check, so NaN or infinity is passed to the
        /// converter unchanged.
        /// </summary>
        public static double ForcePerLength31To17(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) ForcePerLengthUnit.NewtonPerMeter, (System.Enum) ForcePerLengthUnit.KilopoundForcePerInch);
        }

        /// <summary>
        /// Reverse of the method above, so a round trip through both returns the input up to
        /// floating-point rounding.
        /// </summary>
        public static double ForcePerLength17To31(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) ForcePerLengthUnit.KilopoundForcePerInch, (System.Enum) ForcePerLengthUnit.NewtonPerMeter);
        }

        /// <summary>
        /// Newtons per meter to newtons per centimeter: 250 N/m gives 2.5 N/cm, because a
        /// centimeter is a hundredth of a meter.
        /// </summary>
        public static double ForcePerLength31To30(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) ForcePerLengthUnit.NewtonPerMeter,
                (System.Enum) ForcePerLengthUnit.NewtonPerCentimeter);
        }

        /// <summary>
        /// Reverse direction: 2.5 N/cm gives 250 N/m.
        /// </summary>
        public static double ForcePerLength30To31(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) ForcePerLengthUnit.NewtonPerCentimeter,
                (System.Enum) ForcePerLengthUnit.NewtonPerMeter);
        }

        /// <summary>
        /// Newtons per meter to newtons per millimeter: 1000 N/m gives 1 N/mm.
        /// </summary>
        public static double ForcePerLength31To32(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) ForcePerLengthUnit.NewtonPerMeter,
                (System.Enum) ForcePerLengthUnit.NewtonPerMillimeter);
        }

        /// <summary>
        /// Reverse direction: 1 N/mm gives 1000 N/m.
        /// </summary>
        public static double ForcePerLength32To31(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) ForcePerLengthUnit.NewtonPerMillimeter,
                (System.Enum) ForcePerLengthUnit.NewtonPerMeter);
        }

        /// <summary>
        /// Newtons per meter to pound-force per foot; the next method is its inverse.
        /// </summary>
        public static double ForcePerLength31To33(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) ForcePerLengthUnit.NewtonPerMeter,
                (System.Enum) ForcePerLengthUnit.PoundForcePerFoot);
        }

        public static double ForcePerLength33To31(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) ForcePerLengthUnit.PoundForcePerFoot,
                (System.Enum) ForcePerLengthUnit.NewtonPerMeter);
        }

        /// <summary>
        /// Newtons per meter to pound-force per inch; the next method is its inverse.
        /// </summary>
        public static double ForcePerLength31To34(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) ForcePerLengthUnit.NewtonPerMeter,
                (System.Enum) ForcePerLengthUnit.PoundForcePerInch);
        }

        public static double ForcePerLength34To31(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) ForcePerLengthUnit.PoundForcePerInch,
                (System.Enum) ForcePerLengthUnit.NewtonPerMeter);
        }

        /// <summary>
        /// Newtons per meter to pound-force per yard; the next method is its inverse.
        /// </summary>
        public static double ForcePerLength31To35(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) ForcePerLengthUnit.NewtonPerMeter,
                (System.Enum) ForcePerLengthUnit.PoundForcePerYard);
        }

        public static double ForcePerLength35To31(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) ForcePerLengthUnit.PoundForcePerYard,
                (System.Enum) ForcePerLengthUnit.NewtonPerMeter);
        }

        /// <summary>
        /// Newtons per meter to tonne-force per centimeter. The input is scaled by both the force
        /// and the length factor, so results are much smaller than the newton-per-meter input.
        /// </summary>
        public static double ForcePerLength31To36(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) ForcePerLengthUnit.NewtonPerMeter,
                (System.Enum) ForcePerLengthUnit.TonneForcePerCentimeter);
        }

        public static double ForcePerLength36To31(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) ForcePerLengthUnit.TonneForcePerCentimeter,
                (System.Enum) ForcePerLengthUnit.NewtonPerMeter);
        }

        /// <summary>
        /// Newtons per meter to tonne-force per meter: only the force part changes, so about
        /// 9806.65 N/m gives 1.
        /// </summary>
        public static double ForcePerLength31To37(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) ForcePerLengthUnit.NewtonPerMeter,
                (System.Enum) ForcePerLengthUnit.TonneForcePerMeter);
        }

        public static double ForcePerLength37To31(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) ForcePerLengthUnit.TonneForcePerMeter,
                (System.Enum) ForcePerLengthUnit.NewtonPerMeter);
        }

        /// <summary>
        /// Newtons per meter to tonne-force per millimeter, with the inverse directly below.
        /// </summary>
        public static double ForcePerLength31To38(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) ForcePerLengthUnit.NewtonPerMeter,
                (System.Enum) ForcePerLengthUnit.TonneForcePerMillimeter);
        }

        public static double ForcePerLength38To31(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) ForcePerLengthUnit.TonneForcePerMillimeter,
                (System.Enum) ForcePerLengthUnit.NewtonPerMeter);
        }

        /// <summary>
        /// Treats value as measured in the unit that unit resolves to and returns it in newtons.
        /// For example, 2 with a unit that resolves to Kilonewton returns 2000. Bad input of either
        /// kind yields NaN with a logged message: the two messages differ, but the return value
        /// alone does not say which case occurred.
        /// </summary>
        public static double ForceFromUnitObject(this double value, object unit)
        {
            // The finiteness check runs before parsing, so a non-finite value is reported as such
            // even when the unit is also unrecognized.
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                Logger.Log(StringTable.NonFiniteValueMessage());
                return double.NaN;
            }

            QuantityValue quantityValue = (QuantityValue) value;
            ForceUnit destination = ForceUnit.Newton;
            ForceUnit? nullable = DoubleUnitExtensions.ParseForceUnit(unit);
            // HasValue is true here, so the cast boxes the resolved ForceUnit and UnitConverter
            // gets a real enum value.
            if (nullable.HasValue)
                return UnitConverter.Convert(quantityValue, (System.Enum) nullable, (System.Enum) destination);
            Logger.Log(StringTable.UnknownUnitMessage());
            return double.NaN;
        }

        /// <summary>
        /// Mirror of ForceFromUnitObject: value is taken as newtons and returned in the resolved
        /// unit. For example, 2000 with a kilonewton unit returns 2. It uses the same NaN-and-log
        /// handling for non-finite values and unknown units.
        /// </summary>
        public static double ForceToUnitObject(this double value, object unit)
        {
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                Logger.Log(StringTable.NonFiniteValueMessage());
                return double.NaN;
            }

            QuantityValue quantityValue = (QuantityValue) value;
            ForceUnit source = ForceUnit.Newton;
            ForceUnit? nullable = DoubleUnitExtensions.ParseForceUnit(unit);
            if (nullable.HasValue)
                return UnitConverter.Convert(quantityValue, (System.Enum) source, (System.Enum) nullable);
            Logger.Log(StringTable.UnknownUnitMessage());
            return double.NaN;
        }

        /// <summary>
        /// Resolves unit into a ForceUnit, or into an empty nullable when nothing matches. Only
        /// boxed ElementKind values and strings can match. A string that parses as an ElementKind
        /// is treated exactly like that enum value.
        /// </summary>
        private static ForceUnit? ParseForceUnit(object unit)
        {
            // A null unit, or one whose ToString returns null, yields no unit; the callers then
            // log and return NaN.
            if (unit == null || unit.ToString() == null)
                return new ForceUnit?();
            ElementKind result;
            // Only an object whose runtime type is exactly string enters this branch.
            // Enum.TryParse here is case-sensitive and also accepts numeric text, which becomes an
            // ElementKind even when no member has that value; such a value then falls to default.
            if (unit.GetType() == typeof (string))
            {
                if (Enum.TryParse<ElementKind>(unit.ToString(), out result))
                    unit = (object) result;
                else
                    unit = (object) unit.ToString().ToLower();
            }

            // Enum cases match only a boxed ElementKind, so a ForceUnit, an int or any other type
            // reaches default. The string cases are tried top to bottom, so if two alias methods
            // return the same text the earlier unit wins.
            switch (unit)
            {
                case ElementKind.Kind1:
                    return new ForceUnit?(ForceUnit.Decanewton);
                case ElementKind.Kind2:
                    return new ForceUnit?(ForceUnit.Dyn);
                case ElementKind.Kind3:
                    return new ForceUnit?(ForceUnit.KilogramForce);
                // Kilonewton, KilopoundForce and PoundForce are the only units that also accept
                // string aliases; every other force unit here is reachable only by an ElementKind
                // value or name.
                case ElementKind.Kind4:
                case string text when text == StringTable.KilonewtonAlias():
                    return new ForceUnit?(ForceUnit.Kilonewton);
                case ElementKind.Kind5:
                    return new ForceUnit?(ForceUnit.KiloPond);
                case ElementKind.Kind6:
                case string text when text == StringTable.KipAlias():
                    return new ForceUnit?(ForceUnit.KilopoundForce);
                case ElementKind.Kind7:
                    return new ForceUnit?(ForceUnit.Meganewton);
                case ElementKind.Kind8:
                    return new ForceUnit?(ForceUnit.Micronewton);
                case ElementKind.Kind9:
                    return new ForceUnit?(ForceUnit.Millinewton);
                case ElementKind.Kind10:
                    return new ForceUnit?(ForceUnit.Newton);
                case ElementKind.Kind11:
                    return new ForceUnit?(ForceUnit.OunceForce);
                case ElementKind.Kind12:
                    return new ForceUnit?(ForceUnit.Poundal);
                case ElementKind.Kind13:
                case string text when text == StringTable.PoundForceAlias1() || text == StringTable.PoundForceAlias2():
                    return new ForceUnit?(ForceUnit.PoundForce);
                case ElementKind.Kind14:
                    return new ForceUnit?(ForceUnit.TonneForce);
                // An unmatched input returns an empty nullable rather than throwing, which leaves
                // reporting to the caller.
                default:
                    return new ForceUnit?();
            }
        }

        /// <summary>
        /// Newtons to kilogram-force: about 9.80665 N gives 1. Force3To10 reverses it.
        /// </summary>
        public static double Force10To3(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) ForceUnit.Newton, (System.Enum) ForceUnit.KilogramForce);
        }

        public static double Force3To10(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) ForceUnit.KilogramForce, (System.Enum) ForceUnit.Newton);
        }

        /// <summary>
        /// Newtons to kilonewtons: 1500 N gives 1.5 kN.
        /// </summary>
        public static double Force10To4(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) ForceUnit.Newton, (System.Enum) ForceUnit.Kilonewton);
        }

        public static double Force4To10(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) ForceUnit.Kilonewton, (System.Enum) ForceUnit.Newton);
        }

        /// <summary>
        /// Newtons to kilopound-force, where one unit is 1000 pound-force: about 4448.22 N gives 1.
        /// </summary>
        public static double Force10To6(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) ForceUnit.Newton, (System.Enum) ForceUnit.KilopoundForce);
        }

        public static double Force6To10(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) ForceUnit.KilopoundForce, (System.Enum) ForceUnit.Newton);
        }

        /// <summary>
        /// Newtons to meganewtons: 2,500,000 N gives 2.5.
        /// </summary>
        public static double Force10To7(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) ForceUnit.Newton, (System.Enum) ForceUnit.Meganewton);
        }

        public static double Force7To10(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) ForceUnit.Meganewton, (System.Enum) ForceUnit.Newton);
        }

        /// <summary>
        /// Newtons to ounce-force, with the inverse directly below.
        /// </summary>
        public static double Force10To11(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) ForceUnit.Newton, (System.Enum) ForceUnit.OunceForce);
        }

        public static double Force11To10(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) ForceUnit.OunceForce, (System.Enum) ForceUnit.Newton);
        }

        /// <summary>
        /// Newtons to pound-force: about 4.448 N gives 1.
        /// </summary>
        public static double Force10To13(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) ForceUnit.Newton, (System.Enum) ForceUnit.PoundForce);
        }

        public static double Force13To10(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) ForceUnit.PoundForce, (System.Enum) ForceUnit.Newton);
        }

        /// <summary>
        /// Newtons to tonne-force: about 9806.65 N gives 1.
        /// </summary>
        public static double Force10To15(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) ForceUnit.Newton, (System.Enum) ForceUnit.TonneForce);
        }

        public static double Force15To10(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) ForceUnit.TonneForce, (System.Enum) ForceUnit.Newton);
        }

        /// <summary>
        /// Plain division with no unit library: 3e10 gives 3. MultiplyByTenBillion reverses it up
        /// to floating-point rounding.
        /// </summary>
        public static double DivideByTenBillion(this double value)
        {
            return value / 10000000000.0;
        }

        /// <summary>
        /// Plain multiplication: 3 gives 3e10. It has no finiteness check, so very large inputs can
        /// overflow to infinity.
        /// </summary>
        public static double MultiplyByTenBillion(this double value)
        {
            return value * 10000000000.0;
        }

        /// <summary>
        /// Meters to centimeters: 1.25 m gives 125 cm.
        /// </summary>
        public static double Length21To3(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) LengthUnit.Meter, (System.Enum) LengthUnit.Centimeter);
        }

        public static double Length3To21(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) LengthUnit.Centimeter, (System.Enum) LengthUnit.Meter);
        }

        /// <summary>
        /// Meters to feet: 0.3048 m gives exactly 1 ft by definition, up to floating-point
        /// rounding.
        /// </summary>
        public static double Length21To11(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) LengthUnit.Meter, (System.Enum) LengthUnit.Foot);
        }

        public static double Length11To21(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) LengthUnit.Foot, (System.Enum) LengthUnit.Meter);
        }

        /// <summary>
        /// Meters to inches: 0.0254 m gives 1 in.
        /// </summary>
        public static double Length21To14(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) LengthUnit.Meter, (System.Enum) LengthUnit.Inch);
        }

        public static double Length14To21(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) LengthUnit.Inch, (System.Enum) LengthUnit.Meter);
        }

        /// <summary>
        /// Meters to kilometers: 1500 m gives 1.5 km.
        /// </summary>
        public static double Length21To16(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) LengthUnit.Meter, (System.Enum) LengthUnit.Kilometer);
        }

        public static double Length16To21(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) LengthUnit.Kilometer, (System.Enum) LengthUnit.Meter);
        }

        /// <summary>
        /// Length counterpart of ForceFromUnitObject, with meters as the base unit. For example, 12
        /// with a unit that resolves to Inch returns 0.3048. Non-finite input and unknown units
        /// both yield NaN after logging.
        /// </summary>
        public static double LengthFromUnitObject(this double value, object unit)
        {
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                Logger.Log(StringTable.NonFiniteValueMessage());
                return double.NaN;
            }

            QuantityValue quantityValue = (QuantityValue) value;
            LengthUnit destination = LengthUnit.Meter;
            LengthUnit? nullable = DoubleUnitExtensions.ParseLengthUnit(unit);
            if (nullable.HasValue)
                return UnitConverter.Convert(quantityValue, (System.Enum) nullable, (System.Enum) destination);
            Logger.Log(StringTable.UnknownUnitMessage());
            return double.NaN;
        }

        /// <summary>
        /// Takes value as meters and returns it in the resolved unit. For example, 1 with a foot
        /// unit returns about 3.2808. Error handling matches LengthFromUnitObject.
        /// </summary>
        public static double LengthToUnitObject(this double value, object unit)
        {
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                Logger.Log(StringTable.NonFiniteValueMessage());
                return double.NaN;
            }

            QuantityValue quantityValue = (QuantityValue) value;
            LengthUnit source = LengthUnit.Meter;
            LengthUnit? nullable = DoubleUnitExtensions.ParseLengthUnit(unit);
            if (nullable.HasValue)
                return UnitConverter.Convert(quantityValue, (System.Enum) source, (System.Enum) nullable);
            Logger.Log(StringTable.UnknownUnitMessage());
            return double.NaN;
        }

        /// <summary>
        /// Uses the same resolution scheme as ParseForceUnit, but with ElementClass as the enum. A
        /// string that parses as an ElementClass name or number is matched as that enum value;
        /// other text is lowercased and compared with the length aliases.
        /// </summary>
        private static LengthUnit? ParseLengthUnit(object unit)
        {
            if (unit == null || unit.ToString() == null)
                return new LengthUnit?();
            ElementClass result;
            if (unit.GetType() == typeof (string))
            {
                if (Enum.TryParse<ElementClass>(unit.ToString(), out result))
                    unit = (object) result;
                else
                    unit = (object) unit.ToString().ToLower();
            }

            // Only the ElementClass members listed below are handled. Any other member, including
            // numeric values with no named member, returns an empty nullable.
            switch (unit)
            {
                // Centimeter, Chain, Foot, Inch, Kilometer, Meter, Mile, Millimeter and Yard also
                // accept aliases, with three each for foot and inch. Decimeter, Fathom,
                // Hectometer, Microinch, Micrometer, Mil and Nanometer are reachable only by enum
                // value or name.
                case ElementClass.Class2:
                case string text when text == StringTable.CentimeterAlias():
                    return new LengthUnit?(LengthUnit.Centimeter);
                case ElementClass.Class3:
                case string text when text == StringTable.ChainAlias():
                    return new LengthUnit?(LengthUnit.Chain);
                case ElementClass.Class4:
                    return new LengthUnit?(LengthUnit.Decimeter);
                case ElementClass.Class7:
                    return new LengthUnit?(LengthUnit.Fathom);
                case ElementClass.Class8:
                case string text when text == StringTable.FootAlias1() || text == StringTable.FootAlias2() || text == StringTable.FootAlias3():
                    return new LengthUnit?(LengthUnit.Foot);
                case ElementClass.Class10:
                    return new LengthUnit?(LengthUnit.Hectometer);
                case ElementClass.Class11:
                case string text when text == StringTable.InchAlias1() || text == StringTable.InchAlias2() || text == StringTable.InchAlias3():
                    return new LengthUnit?(LengthUnit.Inch);
                case ElementClass.Class13:
                case string text when text == StringTable.KilometerAlias():
                    return new LengthUnit?(LengthUnit.Kilometer);
                case ElementClass.Class18:
                case string text when text == StringTable.MeterAlias():
                    return new LengthUnit?(LengthUnit.Meter);
                case ElementClass.Class19:
                    return new LengthUnit?(LengthUnit.Microinch);
                case ElementClass.Class20:
                    return new LengthUnit?(LengthUnit.Micrometer);
                case ElementClass.Class21:
                    return new LengthUnit?(LengthUnit.Mil);
                case ElementClass.Class22:
                case string text when text == StringTable.MileAlias():
                    return new LengthUnit?(LengthUnit.Mile);
                case ElementClass.Class23:
                case string text when text == StringTable.MillimeterAlias():
                    return new LengthUnit?(LengthUnit.Millimeter);
                case ElementClass.Class24:
                    return new LengthUnit?(LengthUnit.Nanometer);
                case ElementClass.Class33:
                case string text when text == StringTable.YardAlias():
                    return new LengthUnit?(LengthUnit.Yard);
                // An unmatched input gives no unit, and the calling method turns that into a
                // logged NaN.
                default:
                    return new LengthUnit?();
            }
        }

        /// <summary>
        /// Meters to micrometers: 1 m gives 1,000,000.
        /// </summary>
        public static double Length21To23(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) LengthUnit.Meter, (System.Enum) LengthUnit.Micrometer);
        }

        public static double Length23To21(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) LengthUnit.Micrometer, (System.Enum) LengthUnit.Meter);
        }

        /// <summary>
        /// Meters to statute miles: 1609.344 m gives 1 mile.
        /// </summary>
        public static double Length21To25(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) LengthUnit.Meter, (System.Enum) LengthUnit.Mile);
        }

        public static double Length25To21(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) LengthUnit.Mile, (System.Enum) LengthUnit.Meter);
        }

        /// <summary>
        /// Meters to millimeters: 1 m gives 1000 mm.
        /// </summary>
        public static double Length21To26(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) LengthUnit.Meter, (System.Enum) LengthUnit.Millimeter);
        }

        public static double Length26To21(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) LengthUnit.Millimeter, (System.Enum) LengthUnit.Meter);
        }

        /// <summary>
        /// Meters to nanometers: 1 m gives 1e9. Large inputs give very large results, but they stay
        /// within double range for ordinary lengths.
        /// </summary>
        public static double Length21To27(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) LengthUnit.Meter, (System.Enum) LengthUnit.Nanometer);
        }

        public static double Length27To21(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) LengthUnit.Nanometer, (System.Enum) LengthUnit.Meter);
        }

        /// <summary>
        /// Meters to nautical miles: 1852 m gives 1.
        /// </summary>
        public static double Length21To28(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) LengthUnit.Meter, (System.Enum) LengthUnit.NauticalMile);
        }

        public static double Length28To21(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) LengthUnit.NauticalMile, (System.Enum) LengthUnit.Meter);
        }

        /// <summary>
        /// Meters to yards: 0.9144 m gives 1 yd. Like the other fixed-pair methods, it does no NaN
        /// or infinity check.
        /// </summary>
        public static double Length21To36(this double value)
        {
            return UnitConverter.Convert((QuantityValue) value, (System.Enum) LengthUnit.Meter, (System.Enum) LengthUnit.Yard);
        }
    }
}

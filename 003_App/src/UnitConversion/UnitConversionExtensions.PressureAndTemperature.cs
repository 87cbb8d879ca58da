/*
 * Converts double values between UnitsNet pressure, speed, temperature-delta, temperature and
 * thermal-resistance units. There are two kinds of entry point. Fixed-pair extension methods
 * hardwire the source and target enum values and call UnitConverter.Convert directly. Parsed-unit
 * methods accept any object, turn it into a unit through a private parser, and convert between
 * that unit and a fixed base unit for the quantity. Each parser tries a string as a name in its
 * alias enum, translates alias values through a switch, and returns null for anything it does not
 * recognise. Parsed-unit methods turn bad values or unparsable units into a logged error and a NaN
 * result rather than an exception; no method here keeps state.
 */
namespace UnitConversion
{
    using System;
    using UnitsNet;
    using UnitsNet.Units;

    public static partial class UnitConversionExtensions
    {
        /// <summary>
        /// Turns an input into a nullable PressureUnit in two stages: a string is first tried as a
        /// PressureUnitAlias name, and an alias value, whether passed in or parsed, is then
        /// translated by the switch. It is declared as an extension on object, so it can be called
        /// as someValue.ParsePressureUnit() inside this class. Every other input returns null,
        /// including numbers, other enum types and PressureUnit values themselves.
        /// </summary>
        private static System.Nullable<UnitsNet.Units.PressureUnit> ParsePressureUnit(this object unit)
        {
            // A null input, or an object whose ToString returns null, is treated as "no unit" and
            // yields null. This keeps the ToString calls below from failing.
            if (unit == null || unit.ToString() == null) return default(System.Nullable<UnitsNet.Units.PressureUnit>);
            // This is an exact type test, and because string is sealed it behaves like "unit is
            // string". Only strings are reparsed; an alias value passed in directly goes straight
            // to the switch.
            if (unit.GetType() == typeof(string))
            {
                UnitNameEnums.PressureUnitAlias alias;
                // Enum.TryParse is case-sensitive here. It also accepts numeric text, so "3"
                // succeeds as alias value 3 even if no member has that value, and such a value
                // matches no case and ends as null. On failure, unit becomes the lowercased
                // string, which is not an alias, so the type test below fails and the result is
                // null.
                if (System.Enum.TryParse<UnitNameEnums.PressureUnitAlias>(unit.ToString(), out alias)) unit = alias; else unit = unit.ToString().ToLower();
            }

            // The pattern test both checks and unboxes: a boxed PressureUnitAlias passes, whether
            // it came from the caller or from TryParse. Anything else skips the switch entirely.
            if (unit is UnitNameEnums.PressureUnitAlias)
                switch ((UnitNameEnums.PressureUnitAlias)unit)
                {
                    // Each case casts a raw integer to PressureUnit. The targets rise with the
                    // order of the cases but skip some integers (rX gives 6, rx gives 8), so check
                    // each mapping on its own when editing rather than assuming a sequence.
                    case UnitNameEnums.PressureUnitAlias.ru:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)1);
                    case UnitNameEnums.PressureUnitAlias.rV:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)2);
                    case UnitNameEnums.PressureUnitAlias.rv:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)3);
                    case UnitNameEnums.PressureUnitAlias.rW:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)4);
                    case UnitNameEnums.PressureUnitAlias.rw:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)5);
                    case UnitNameEnums.PressureUnitAlias.rX:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)6);
                    case UnitNameEnums.PressureUnitAlias.rx:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)8);
                    case UnitNameEnums.PressureUnitAlias.rY:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)9);
                    case UnitNameEnums.PressureUnitAlias.ry:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)10);
                    case UnitNameEnums.PressureUnitAlias.rZ:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)11);
                    case UnitNameEnums.PressureUnitAlias.rz:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)12);
                    case UnitNameEnums.PressureUnitAlias.SA:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)13);
                    case UnitNameEnums.PressureUnitAlias.Sa:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)14);
                    case UnitNameEnums.PressureUnitAlias.SB:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)15);
                    case UnitNameEnums.PressureUnitAlias.Sb:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)16);
                    case UnitNameEnums.PressureUnitAlias.SC:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)17);
                    case UnitNameEnums.PressureUnitAlias.Sc:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)18);
                    case UnitNameEnums.PressureUnitAlias.SD:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)19);
                    case UnitNameEnums.PressureUnitAlias.Sd:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)20);
                    case UnitNameEnums.PressureUnitAlias.SE:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)21);
                    case UnitNameEnums.PressureUnitAlias.Se:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)22);
                    case UnitNameEnums.PressureUnitAlias.SF:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)24);
                    case UnitNameEnums.PressureUnitAlias.Sf:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)25);
                    case UnitNameEnums.PressureUnitAlias.SG:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)26);
                    case UnitNameEnums.PressureUnitAlias.Sg:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)28);
                    case UnitNameEnums.PressureUnitAlias.SH:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)29);
                    case UnitNameEnums.PressureUnitAlias.Sh:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)30);
                    case UnitNameEnums.PressureUnitAlias.SI:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)31);
                    case UnitNameEnums.PressureUnitAlias.Si:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)32);
                    case UnitNameEnums.PressureUnitAlias.SJ:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)34);
                    case UnitNameEnums.PressureUnitAlias.Sj:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)35);
                    case UnitNameEnums.PressureUnitAlias.SK:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)36);
                    case UnitNameEnums.PressureUnitAlias.Sk:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)37);
                    case UnitNameEnums.PressureUnitAlias.SL:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)38);
                    case UnitNameEnums.PressureUnitAlias.Sl:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)39);
                    case UnitNameEnums.PressureUnitAlias.SM:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)40);
                    case UnitNameEnums.PressureUnitAlias.Sm:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)42);
                    case UnitNameEnums.PressureUnitAlias.SN:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)43);
                    case UnitNameEnums.PressureUnitAlias.Sn:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)44);
                    case UnitNameEnums.PressureUnitAlias.SO:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)45);
                    case UnitNameEnums.PressureUnitAlias.So:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)46);
                    case UnitNameEnums.PressureUnitAlias.SP:
                        return new System.Nullable<UnitsNet.Units.PressureUnit>((UnitsNet.Units.PressureUnit)47);
                }

            // Reached for any input that is not an alias, and for alias values with no case, such
            // as undefined numeric ones produced by TryParse.
            return default(System.Nullable<UnitsNet.Units.PressureUnit>);
        }

        /// <summary>
        /// Each fixed-pair converter wraps the double as a QuantityValue and hands it to
        /// UnitConverter.Convert with hardwired PressureUnit values. Unit 38 is the shared end of
        /// every pressure pair here, with 43 to 46 on the other side, and each pair appears in both
        /// directions. These paths have no NaN guard and write no log.
        /// </summary>
        public static double ConvertPressureUnit38To43(this double value) => UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value, (System.Enum)(UnitsNet.Units.PressureUnit)38, (System.Enum)(UnitsNet.Units.PressureUnit)43);

        /// <summary>
        /// This is the inverse of the method above, so a round trip through both gives back the
        /// input up to floating-point rounding.
        /// </summary>
        public static double ConvertPressureUnit43To38(this double value) => UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value, (System.Enum)(UnitsNet.Units.PressureUnit)43, (System.Enum)(UnitsNet.Units.PressureUnit)38);

        public static double ConvertPressureUnit38To44(this double value) => UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value, (System.Enum)(UnitsNet.Units.PressureUnit)38, (System.Enum)(UnitsNet.Units.PressureUnit)44);

        public static double ConvertPressureUnit44To38(this double value) => UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value, (System.Enum)(UnitsNet.Units.PressureUnit)44, (System.Enum)(UnitsNet.Units.PressureUnit)38);

        public static double ConvertPressureUnit38To45(this double value) => UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value, (System.Enum)(UnitsNet.Units.PressureUnit)38, (System.Enum)(UnitsNet.Units.PressureUnit)45);

        public static double ConvertPressureUnit45To38(this double value) => UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value, (System.Enum)(UnitsNet.Units.PressureUnit)45, (System.Enum)(UnitsNet.Units.PressureUnit)38);

        public static double ConvertPressureUnit38To46(this double value) => UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value, (System.Enum)(UnitsNet.Units.PressureUnit)38, (System.Enum)(UnitsNet.Units.PressureUnit)46);

        public static double ConvertPressureUnit46To38(this double value) => UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value, (System.Enum)(UnitsNet.Units.PressureUnit)46, (System.Enum)(UnitsNet.Units.PressureUnit)38);
        
        /// <summary>
        /// Speed pairs use 18 as the shared unit, the same base the parsed-unit speed methods use.
        /// Alias St maps to 8, so ConvertSpeedFromParsedUnit(v, "St") performs exactly this
        /// conversion, from 18's partner 8... rather, ConvertSpeedUnit8To18(v) equals it.
        /// </summary>
        public static double ConvertSpeedUnit18To8(this double value) => UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value, (System.Enum)(UnitsNet.Units.SpeedUnit)18, (System.Enum)(UnitsNet.Units.SpeedUnit)8);

        public static double ConvertSpeedUnit8To18(this double value) => UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value, (System.Enum)(UnitsNet.Units.SpeedUnit)8, (System.Enum)(UnitsNet.Units.SpeedUnit)18);

        /// <summary>
        /// Alias SV maps to 11 and conversions "to parsed" run from base 18 into the parsed unit.
        /// So ConvertSpeedToParsedUnit(v, "SV") performs this same 18-to-11 conversion.
        /// </summary>
        public static double ConvertSpeedUnit18To11(this double value) => UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value, (System.Enum)(UnitsNet.Units.SpeedUnit)18, (System.Enum)(UnitsNet.Units.SpeedUnit)11);

        public static double ConvertSpeedUnit11To18(this double value) => UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value, (System.Enum)(UnitsNet.Units.SpeedUnit)11, (System.Enum)(UnitsNet.Units.SpeedUnit)18);

        /// <summary>
        /// Converts a value given in the caller-named unit into speed base unit 18. The steps run
        /// in a fixed order: value guard, unit parse, then conversion. A failure at either guard
        /// logs and returns NaN, so callers must test the result with double.IsNaN rather than
        /// catch exceptions.
        /// </summary>
        public static double ConvertSpeedFromParsedUnit(this double value, object unit)
        {
            // NaN and both infinities are rejected before the unit is parsed, so a bad value is
            // reported even when the unit is also bad. This path logs a different table entry from
            // the unit-failure path.
            if (double.IsNaN(value) || double.IsInfinity(value)) { Diagnostics.Logger.LogError(Contouring.Text.StringTable.GetString2774()); return double.NaN; }
            UnitsNet.QuantityValue quantity = (UnitsNet.QuantityValue)value;
            // The base unit is shared with ConvertSpeedToParsedUnit. Changing it here without
            // changing the twin would stop the two methods from being inverses of each other.
            UnitsNet.Units.SpeedUnit baseUnit = (UnitsNet.Units.SpeedUnit)18;
            System.Nullable<UnitsNet.Units.SpeedUnit> parsedUnit = ParseSpeedUnit(unit);
            // The parsed unit is the source and the base is the target, the reverse of
            // ConvertSpeedToParsedUnit. Since HasValue is true, casting the nullable to Enum boxes
            // the underlying SpeedUnit. For example, "Sy" parses to 18, which equals the base, so
            // source and target are the same unit.
            if (parsedUnit.HasValue) return UnitsNet.UnitConverter.Convert(quantity, (System.Enum)parsedUnit, (System.Enum)baseUnit);
            // Null input, unknown text and objects that are not aliases all end here with the same
            // log entry. The log does not say which of them occurred.
            Diagnostics.Logger.LogError(Contouring.Text.StringTable.GetString2775());
            return double.NaN;
        }

        /// <summary>
        /// Mirrors ConvertSpeedFromParsedUnit with the same guards and the same base unit 18, but
        /// the conversion runs from the base into the parsed unit.
        /// </summary>
        public static double ConvertSpeedToParsedUnit(this double value, object unit)
        {
            if (double.IsNaN(value) || double.IsInfinity(value)) { Diagnostics.Logger.LogError(Contouring.Text.StringTable.GetString2774()); return double.NaN; }
            UnitsNet.QuantityValue quantity = (UnitsNet.QuantityValue)value;
            UnitsNet.Units.SpeedUnit baseUnit = (UnitsNet.Units.SpeedUnit)18;
            System.Nullable<UnitsNet.Units.SpeedUnit> parsedUnit = ParseSpeedUnit(unit);
            if (parsedUnit.HasValue) return UnitsNet.UnitConverter.Convert(quantity, (System.Enum)baseUnit, (System.Enum)parsedUnit);
            Diagnostics.Logger.LogError(Contouring.Text.StringTable.GetString2775());
            return double.NaN;
        }

        /// <summary>
        /// Uses the same two-stage scheme as the pressure parser, over SpeedUnitAlias, but as a
        /// plain static method rather than an extension. The lowercased fallback is never compared
        /// against any text. So only exact alias names, or numeric strings of defined alias values,
        /// can succeed.
        /// </summary>
        private static System.Nullable<UnitsNet.Units.SpeedUnit> ParseSpeedUnit(object unit)
        {
            if (unit == null || unit.ToString() == null) return default(System.Nullable<UnitsNet.Units.SpeedUnit>);
            if (unit.GetType() == typeof(string))
            {
                UnitNameEnums.SpeedUnitAlias alias;
                if (System.Enum.TryParse<UnitNameEnums.SpeedUnitAlias>(unit.ToString(), out alias)) unit = alias; else unit = unit.ToString().ToLower();
            }

            if (unit is UnitNameEnums.SpeedUnitAlias)
                switch ((UnitNameEnums.SpeedUnitAlias)unit)
                {
                    // Cases come in upper-case/lower-case alias pairs that map to consecutive
                    // SpeedUnit values 1 to 32. The casing of a string therefore decides the unit:
                    // "SQ" gives 1 while "Sq" gives 2.
                    case UnitNameEnums.SpeedUnitAlias.SQ:
                        return new System.Nullable<UnitsNet.Units.SpeedUnit>((UnitsNet.Units.SpeedUnit)1);
                    case UnitNameEnums.SpeedUnitAlias.Sq:
                        return new System.Nullable<UnitsNet.Units.SpeedUnit>((UnitsNet.Units.SpeedUnit)2);
                    case UnitNameEnums.SpeedUnitAlias.SR:
                        return new System.Nullable<UnitsNet.Units.SpeedUnit>((UnitsNet.Units.SpeedUnit)3);
                    case UnitNameEnums.SpeedUnitAlias.Sr:
                        return new System.Nullable<UnitsNet.Units.SpeedUnit>((UnitsNet.Units.SpeedUnit)4);
                    case UnitNameEnums.SpeedUnitAlias.SS:
                        return new System.Nullable<UnitsNet.Units.SpeedUnit>((UnitsNet.Units.SpeedUnit)5);
                    case UnitNameEnums.SpeedUnitAlias.Ss:
                        return new System.Nullable<UnitsNet.Units.SpeedUnit>((UnitsNet.Units.SpeedUnit)6);
                    case UnitNameEnums.SpeedUnitAlias.ST:
                        return new System.Nullable<UnitsNet.Units.SpeedUnit>((UnitsNet.Units.SpeedUnit)7);
                    case UnitNameEnums.SpeedUnitAlias.St:
                        return new System.Nullable<UnitsNet.Units.SpeedUnit>((UnitsNet.Units.SpeedUnit)8);
                    case UnitNameEnums.SpeedUnitAlias.SU:
                        return new System.Nullable<UnitsNet.Units.SpeedUnit>((UnitsNet.Units.SpeedUnit)9);
                    case UnitNameEnums.SpeedUnitAlias.Su:
                        return new System.Nullable<UnitsNet.Units.SpeedUnit>((UnitsNet.Units.SpeedUnit)10);
                    case UnitNameEnums.SpeedUnitAlias.SV:
                        return new System.Nullable<UnitsNet.Units.SpeedUnit>((UnitsNet.Units.SpeedUnit)11);
                    case UnitNameEnums.SpeedUnitAlias.Sv:
                        return new System.Nullable<UnitsNet.Units.SpeedUnit>((UnitsNet.Units.SpeedUnit)12);
                    case UnitNameEnums.SpeedUnitAlias.SW:
                        return new System.Nullable<UnitsNet.Units.SpeedUnit>((UnitsNet.Units.SpeedUnit)13);
                    case UnitNameEnums.SpeedUnitAlias.Sw:
                        return new System.Nullable<UnitsNet.Units.SpeedUnit>((UnitsNet.Units.SpeedUnit)14);
                    case UnitNameEnums.SpeedUnitAlias.SX:
                        return new System.Nullable<UnitsNet.Units.SpeedUnit>((UnitsNet.Units.SpeedUnit)15);
                    case UnitNameEnums.SpeedUnitAlias.Sx:
                        return new System.Nullable<UnitsNet.Units.SpeedUnit>((UnitsNet.Units.SpeedUnit)16);
                    case UnitNameEnums.SpeedUnitAlias.SY:
                        return new System.Nullable<UnitsNet.Units.SpeedUnit>((UnitsNet.Units.SpeedUnit)17);
                    case UnitNameEnums.SpeedUnitAlias.Sy:
                        return new System.Nullable<UnitsNet.Units.SpeedUnit>((UnitsNet.Units.SpeedUnit)18);
                    case UnitNameEnums.SpeedUnitAlias.SZ:
                        return new System.Nullable<UnitsNet.Units.SpeedUnit>((UnitsNet.Units.SpeedUnit)19);
                    case UnitNameEnums.SpeedUnitAlias.Sz:
                        return new System.Nullable<UnitsNet.Units.SpeedUnit>((UnitsNet.Units.SpeedUnit)20);
                    case UnitNameEnums.SpeedUnitAlias.sA:
                        return new System.Nullable<UnitsNet.Units.SpeedUnit>((UnitsNet.Units.SpeedUnit)21);
                    case UnitNameEnums.SpeedUnitAlias.sa:
                        return new System.Nullable<UnitsNet.Units.SpeedUnit>((UnitsNet.Units.SpeedUnit)22);
                    case UnitNameEnums.SpeedUnitAlias.sB:
                        return new System.Nullable<UnitsNet.Units.SpeedUnit>((UnitsNet.Units.SpeedUnit)23);
                    case UnitNameEnums.SpeedUnitAlias.sb:
                        return new System.Nullable<UnitsNet.Units.SpeedUnit>((UnitsNet.Units.SpeedUnit)24);
                    case UnitNameEnums.SpeedUnitAlias.sC:
                        return new System.Nullable<UnitsNet.Units.SpeedUnit>((UnitsNet.Units.SpeedUnit)25);
                    case UnitNameEnums.SpeedUnitAlias.sc:
                        return new System.Nullable<UnitsNet.Units.SpeedUnit>((UnitsNet.Units.SpeedUnit)26);
                    case UnitNameEnums.SpeedUnitAlias.sD:
                        return new System.Nullable<UnitsNet.Units.SpeedUnit>((UnitsNet.Units.SpeedUnit)27);
                    case UnitNameEnums.SpeedUnitAlias.sd:
                        return new System.Nullable<UnitsNet.Units.SpeedUnit>((UnitsNet.Units.SpeedUnit)28);
                    case UnitNameEnums.SpeedUnitAlias.sE:
                        return new System.Nullable<UnitsNet.Units.SpeedUnit>((UnitsNet.Units.SpeedUnit)29);
                    case UnitNameEnums.SpeedUnitAlias.se:
                        return new System.Nullable<UnitsNet.Units.SpeedUnit>((UnitsNet.Units.SpeedUnit)30);
                    case UnitNameEnums.SpeedUnitAlias.sF:
                        return new System.Nullable<UnitsNet.Units.SpeedUnit>((UnitsNet.Units.SpeedUnit)31);
                    case UnitNameEnums.SpeedUnitAlias.sf:
                        return new System.Nullable<UnitsNet.Units.SpeedUnit>((UnitsNet.Units.SpeedUnit)32);
                }

            // Reached for non-alias input and for alias values that have no case.
            return default(System.Nullable<UnitsNet.Units.SpeedUnit>);
        }

        /// <summary>
        /// Temperature-delta pairs share unit 8, which is also the base of the parsed-unit delta
        /// methods. Alias sg maps to 1, so ConvertTemperatureDeltaFromParsedUnit(v, "sg") converts
        /// 1 to 8 just like ConvertTemperatureDeltaUnit1To8(v).
        /// </summary>
        public static double ConvertTemperatureDeltaUnit8To1(this double value) => UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value, (System.Enum)(UnitsNet.Units.TemperatureDeltaUnit)8, (System.Enum)(UnitsNet.Units.TemperatureDeltaUnit)1);

        public static double ConvertTemperatureDeltaUnit1To8(this double value) => UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value, (System.Enum)(UnitsNet.Units.TemperatureDeltaUnit)1, (System.Enum)(UnitsNet.Units.TemperatureDeltaUnit)8);

        /// <summary>
        /// The partner unit 3 is also reachable through alias sh or through the second text entry
        /// in ParseTemperatureDeltaUnit.
        /// </summary>
        public static double ConvertTemperatureDeltaUnit8To3(this double value) => UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value, (System.Enum)(UnitsNet.Units.TemperatureDeltaUnit)8, (System.Enum)(UnitsNet.Units.TemperatureDeltaUnit)3);

        public static double ConvertTemperatureDeltaUnit3To8(this double value) => UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value, (System.Enum)(UnitsNet.Units.TemperatureDeltaUnit)3, (System.Enum)(UnitsNet.Units.TemperatureDeltaUnit)8);

        /// <summary>
        /// Converts a value given in the parsed unit into delta base unit 8. It uses the same guard
        /// order and the same NaN-plus-log failure result as the speed methods.
        /// </summary>
        public static double ConvertTemperatureDeltaFromParsedUnit(this double value, object unit)
        {
            if (double.IsNaN(value) || double.IsInfinity(value)) { Diagnostics.Logger.LogError(Contouring.Text.StringTable.GetString2774()); return double.NaN; }
            UnitsNet.QuantityValue quantity = (UnitsNet.QuantityValue)value;
            // Shared with ConvertTemperatureDeltaToParsedUnit; keep the two in step so they remain
            // inverses.
            UnitsNet.Units.TemperatureDeltaUnit baseUnit = (UnitsNet.Units.TemperatureDeltaUnit)8;
            System.Nullable<UnitsNet.Units.TemperatureDeltaUnit> parsedUnit = ParseTemperatureDeltaUnit(unit);
            // The parsed unit is the source and base 8 is the target;
            // ConvertTemperatureDeltaToParsedUnit swaps these two arguments.
            if (parsedUnit.HasValue) return UnitsNet.UnitConverter.Convert(quantity, (System.Enum)parsedUnit, (System.Enum)baseUnit);
            Diagnostics.Logger.LogError(Contouring.Text.StringTable.GetString2775());
            return double.NaN;
        }

        /// <summary>
        /// Mirror of ConvertTemperatureDeltaFromParsedUnit: it converts from base 8 into the parsed
        /// unit.
        /// </summary>
        public static double ConvertTemperatureDeltaToParsedUnit(this double value, object unit)
        {
            if (double.IsNaN(value) || double.IsInfinity(value)) { Diagnostics.Logger.LogError(Contouring.Text.StringTable.GetString2774()); return double.NaN; }
            UnitsNet.QuantityValue quantity = (UnitsNet.QuantityValue)value;
            UnitsNet.Units.TemperatureDeltaUnit baseUnit = (UnitsNet.Units.TemperatureDeltaUnit)8;
            System.Nullable<UnitsNet.Units.TemperatureDeltaUnit> parsedUnit = ParseTemperatureDeltaUnit(unit);
            if (parsedUnit.HasValue) return UnitsNet.UnitConverter.Convert(quantity, (System.Enum)baseUnit, (System.Enum)parsedUnit);
            Diagnostics.Logger.LogError(Contouring.Text.StringTable.GetString2775());
            return double.NaN;
        }

        /// <summary>
        /// Adds a text branch to the alias scheme. A string that TryParse rejects is lowercased and
        /// compared with four table strings, giving 1, 3, 5 or 8. Alias values go to the switch
        /// further down. Strings never reach that switch, and aliases never reach the text checks.
        /// </summary>
        private static System.Nullable<UnitsNet.Units.TemperatureDeltaUnit> ParseTemperatureDeltaUnit(object unit)
        {
            if (unit == null || unit.ToString() == null) return default(System.Nullable<UnitsNet.Units.TemperatureDeltaUnit>);
            UnitNameEnums.TemperatureDeltaUnitAlias alias;
            // Without braces, the else binds to the inner if. Non-strings stay unchanged, and only
            // a string that fails TryParse is lowercased, which is the same behaviour as the
            // braced form in the other parsers.
            if (unit.GetType() == typeof(string)) if (System.Enum.TryParse<UnitNameEnums.TemperatureDeltaUnitAlias>(unit.ToString(), out alias)) unit = alias; else unit = unit.ToString().ToLower();
            // unit is still a string here only if TryParse failed, so text is always lowercased.
            // ToLower uses the current culture, so characters whose casing depends on the culture
            // can lower differently between machines.
            string text = unit as string;
            if (text != null)
            {
                // The == operator compares ordinally and is case-sensitive, and the input is
                // already lowercase. A table entry containing uppercase letters could therefore
                // never match. The first matching check wins.
                if (text == Contouring.Text.StringTable.GetString2816())
                {
                    return new System.Nullable<UnitsNet.Units.TemperatureDeltaUnit>((UnitsNet.Units.TemperatureDeltaUnit)1);
                }

                if (text == Contouring.Text.StringTable.GetString2817())
                {
                    return new System.Nullable<UnitsNet.Units.TemperatureDeltaUnit>((UnitsNet.Units.TemperatureDeltaUnit)3);
                }

                if (text == Contouring.Text.StringTable.GetString1360())
                {
                    return new System.Nullable<UnitsNet.Units.TemperatureDeltaUnit>((UnitsNet.Units.TemperatureDeltaUnit)5);
                }

                if (text == Contouring.Text.StringTable.GetString1400())
                {
                    return new System.Nullable<UnitsNet.Units.TemperatureDeltaUnit>((UnitsNet.Units.TemperatureDeltaUnit)8);
                }

                // Text that matches none of the four entries returns null here, without falling
                // through to the alias switch.
                return default(System.Nullable<UnitsNet.Units.TemperatureDeltaUnit>);
            }

            // A non-string object that is not an alias returns null; this covers numbers and
            // TemperatureDeltaUnit values themselves.
            if (!(unit is UnitNameEnums.TemperatureDeltaUnitAlias))
            {
                return default(System.Nullable<UnitsNet.Units.TemperatureDeltaUnit>);
            }

            // Alias values map in order to TemperatureDeltaUnit 1 through 9, from sg as 1 to sk as
            // 9. sK gives 8, the base unit, so converting with it leaves the unit unchanged.
            switch ((UnitNameEnums.TemperatureDeltaUnitAlias)unit)
            {
                case UnitNameEnums.TemperatureDeltaUnitAlias.sg:
                    return new System.Nullable<UnitsNet.Units.TemperatureDeltaUnit>((UnitsNet.Units.TemperatureDeltaUnit)1);
                case UnitNameEnums.TemperatureDeltaUnitAlias.sH:
                    return new System.Nullable<UnitsNet.Units.TemperatureDeltaUnit>((UnitsNet.Units.TemperatureDeltaUnit)2);
                case UnitNameEnums.TemperatureDeltaUnitAlias.sh:
                    return new System.Nullable<UnitsNet.Units.TemperatureDeltaUnit>((UnitsNet.Units.TemperatureDeltaUnit)3);
                case UnitNameEnums.TemperatureDeltaUnitAlias.sI:
                    return new System.Nullable<UnitsNet.Units.TemperatureDeltaUnit>((UnitsNet.Units.TemperatureDeltaUnit)4);
                case UnitNameEnums.TemperatureDeltaUnitAlias.si:
                    return new System.Nullable<UnitsNet.Units.TemperatureDeltaUnit>((UnitsNet.Units.TemperatureDeltaUnit)5);
                case UnitNameEnums.TemperatureDeltaUnitAlias.sJ:
                    return new System.Nullable<UnitsNet.Units.TemperatureDeltaUnit>((UnitsNet.Units.TemperatureDeltaUnit)6);
                case UnitNameEnums.TemperatureDeltaUnitAlias.sj:
                    return new System.Nullable<UnitsNet.Units.TemperatureDeltaUnit>((UnitsNet.Units.TemperatureDeltaUnit)7);
                case UnitNameEnums.TemperatureDeltaUnitAlias.sK:
                    return new System.Nullable<UnitsNet.Units.TemperatureDeltaUnit>((UnitsNet.Units.TemperatureDeltaUnit)8);
                case UnitNameEnums.TemperatureDeltaUnitAlias.sk:
                    return new System.Nullable<UnitsNet.Units.TemperatureDeltaUnit>((UnitsNet.Units.TemperatureDeltaUnit)9);
                // Undefined alias values land here, for example one produced by a numeric string
                // that TryParse accepted.
                default:
                    return default(System.Nullable<UnitsNet.Units.TemperatureDeltaUnit>);
            }
        }

        /// <summary>
        /// Temperature pairs share unit 8, but the parsed-unit temperature methods use 1 as their
        /// base. Alias sP maps to 8, so ConvertTemperatureFromParsedUnit(v, "sP") equals
        /// ConvertTemperatureUnit8To1(v).
        /// </summary>
        public static double ConvertTemperatureUnit8To1(this double value) => UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value, (System.Enum)(UnitsNet.Units.TemperatureUnit)8, (System.Enum)(UnitsNet.Units.TemperatureUnit)1);

        public static double ConvertTemperatureUnit1To8(this double value) => UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value, (System.Enum)(UnitsNet.Units.TemperatureUnit)1, (System.Enum)(UnitsNet.Units.TemperatureUnit)8);

        /// <summary>
        /// Unit 3 is also what the text "f" and alias sm yield in ParseTemperatureUnit.
        /// </summary>
        public static double ConvertTemperatureUnit8To3(this double value) => UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value, (System.Enum)(UnitsNet.Units.TemperatureUnit)8, (System.Enum)(UnitsNet.Units.TemperatureUnit)3);

        public static double ConvertTemperatureUnit3To8(this double value) => UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value, (System.Enum)(UnitsNet.Units.TemperatureUnit)3, (System.Enum)(UnitsNet.Units.TemperatureUnit)8);

        /// <summary>
        /// Converts a value given in the parsed unit into temperature base unit 1, with the same
        /// value guard, unit guard and NaN-plus-log failure result as the other parsed-unit
        /// methods.
        /// </summary>
        public static double ConvertTemperatureFromParsedUnit(this double value, object unit)
        {
            if (double.IsNaN(value) || double.IsInfinity(value)) { Diagnostics.Logger.LogError(Contouring.Text.StringTable.GetString2774()); return double.NaN; }
            UnitsNet.QuantityValue quantity = (UnitsNet.QuantityValue)value;
            // The base here is 1, not the 8 shared by the fixed-pair temperature methods above.
            // The text "c" and alias sl both map to 1, so using either makes source and target the
            // same unit.
            UnitsNet.Units.TemperatureUnit baseUnit = (UnitsNet.Units.TemperatureUnit)1;
            System.Nullable<UnitsNet.Units.TemperatureUnit> parsedUnit = ParseTemperatureUnit(unit);
            if (parsedUnit.HasValue) return UnitsNet.UnitConverter.Convert(quantity, (System.Enum)parsedUnit, (System.Enum)baseUnit);
            Diagnostics.Logger.LogError(Contouring.Text.StringTable.GetString2775());
            return double.NaN;
        }

        /// <summary>
        /// Mirror of ConvertTemperatureFromParsedUnit: it converts from base 1 into the parsed
        /// unit, so the unit "k" turns it into a 1-to-8 conversion.
        /// </summary>
        public static double ConvertTemperatureToParsedUnit(this double value, object unit)
        {
            if (double.IsNaN(value) || double.IsInfinity(value)) { Diagnostics.Logger.LogError(Contouring.Text.StringTable.GetString2774()); return double.NaN; }
            UnitsNet.QuantityValue quantity = (UnitsNet.QuantityValue)value;
            UnitsNet.Units.TemperatureUnit baseUnit = (UnitsNet.Units.TemperatureUnit)1;
            System.Nullable<UnitsNet.Units.TemperatureUnit> parsedUnit = ParseTemperatureUnit(unit);
            if (parsedUnit.HasValue) return UnitsNet.UnitConverter.Convert(quantity, (System.Enum)baseUnit, (System.Enum)parsedUnit);
            Diagnostics.Logger.LogError(Contouring.Text.StringTable.GetString2775());
            return double.NaN;
        }

        /// <summary>
        /// Uses the same alias-then-text scheme as the delta parser. Its text branch dispatches
        /// first on length and then, where needed, on the first character before any full string
        /// comparison.
        /// </summary>
        private static System.Nullable<UnitsNet.Units.TemperatureUnit> ParseTemperatureUnit(object unit)
        {
            if (unit == null || unit.ToString() == null) return default(System.Nullable<UnitsNet.Units.TemperatureUnit>);
            UnitNameEnums.TemperatureUnitAlias alias;
            // The else again binds to the inner if, so only a string that fails TryParse as a
            // TemperatureUnitAlias is lowercased.
            if (unit.GetType() == typeof(string)) if (System.Enum.TryParse<UnitNameEnums.TemperatureUnitAlias>(unit.ToString(), out alias)) unit = alias; else unit = unit.ToString().ToLower();
            string text = unit as string;
            if (text != null)
            {
                // Switching on Length limits each case to one or two candidate comparisons. A
                // table string whose length differs from its case label can never match, so the
                // labels must track the table contents.
                switch (text.Length)
                {
                    case 7:
                        // The first-character test is a cheap filter in front of the full
                        // comparison. Both tests must hold, so the table entry has to start with
                        // that letter for this branch to succeed.
                        if (text[0] == 'c' && text == Contouring.Text.StringTable.GetString2818())
                        {
                            return new System.Nullable<UnitsNet.Units.TemperatureUnit>((UnitsNet.Units.TemperatureUnit)1);
                        }

                        if (text[0] == 'r' && text == Contouring.Text.StringTable.GetString1758())
                        {
                            return new System.Nullable<UnitsNet.Units.TemperatureUnit>((UnitsNet.Units.TemperatureUnit)5);
                        }

                        // Seven-character text that starts with any other letter, or that fails
                        // both comparisons, returns null.
                        return default(System.Nullable<UnitsNet.Units.TemperatureUnit>);
                    // Single letters are matched literally: 'c' gives 1, 'f' gives 3, 'k' gives 8
                    // and 'r' gives 5. An input "C" also lands here as 'c' when it is not an alias
                    // name, because it was lowercased first.
                    case 1:
                        switch (text[0])
                        {
                            case 'c':
                                return new System.Nullable<UnitsNet.Units.TemperatureUnit>((UnitsNet.Units.TemperatureUnit)1);
                            case 'f':
                                return new System.Nullable<UnitsNet.Units.TemperatureUnit>((UnitsNet.Units.TemperatureUnit)3);
                            case 'k':
                                return new System.Nullable<UnitsNet.Units.TemperatureUnit>((UnitsNet.Units.TemperatureUnit)8);
                            case 'r':
                                return new System.Nullable<UnitsNet.Units.TemperatureUnit>((UnitsNet.Units.TemperatureUnit)5);
                        }

                        // Any other single character, such as a digit whose value is not an alias,
                        // returns null.
                        return default(System.Nullable<UnitsNet.Units.TemperatureUnit>);
                    // Ten-character text can only mean unit 3, and six-character text below can
                    // only mean unit 8, each through one exact table comparison.
                    case 10:
                        if (text == Contouring.Text.StringTable.GetString1752())
                        {
                            return new System.Nullable<UnitsNet.Units.TemperatureUnit>((UnitsNet.Units.TemperatureUnit)3);
                        }

                        return default(System.Nullable<UnitsNet.Units.TemperatureUnit>);
                    case 6:
                        if (text == Contouring.Text.StringTable.GetString2819())
                        {
                            return new System.Nullable<UnitsNet.Units.TemperatureUnit>((UnitsNet.Units.TemperatureUnit)8);
                        }

                        return default(System.Nullable<UnitsNet.Units.TemperatureUnit>);
                    // Lengths other than 1, 6, 7 and 10 never match, including the empty string.
                    default:
                        return default(System.Nullable<UnitsNet.Units.TemperatureUnit>);
                }
            }

            // A non-string object that is not a TemperatureUnitAlias returns null, so passing a
            // TemperatureUnit value directly does not work.
            if (!(unit is UnitNameEnums.TemperatureUnitAlias))
            {
                return default(System.Nullable<UnitsNet.Units.TemperatureUnit>);
            }

            // Alias values map in case order to TemperatureUnit 1 through 10, from sl as 1 to sQ
            // as 10. sl gives base 1 and sP gives 8, the hub of the fixed-pair methods.
            switch ((UnitNameEnums.TemperatureUnitAlias)unit)
            {
                case UnitNameEnums.TemperatureUnitAlias.sl:
                    return new System.Nullable<UnitsNet.Units.TemperatureUnit>((UnitsNet.Units.TemperatureUnit)1);
                case UnitNameEnums.TemperatureUnitAlias.sM:
                    return new System.Nullable<UnitsNet.Units.TemperatureUnit>((UnitsNet.Units.TemperatureUnit)2);
                case UnitNameEnums.TemperatureUnitAlias.sm:
                    return new System.Nullable<UnitsNet.Units.TemperatureUnit>((UnitsNet.Units.TemperatureUnit)3);
                case UnitNameEnums.TemperatureUnitAlias.sN:
                    return new System.Nullable<UnitsNet.Units.TemperatureUnit>((UnitsNet.Units.TemperatureUnit)4);
                case UnitNameEnums.TemperatureUnitAlias.sn:
                    return new System.Nullable<UnitsNet.Units.TemperatureUnit>((UnitsNet.Units.TemperatureUnit)5);
                case UnitNameEnums.TemperatureUnitAlias.sO:
                    return new System.Nullable<UnitsNet.Units.TemperatureUnit>((UnitsNet.Units.TemperatureUnit)6);
                case UnitNameEnums.TemperatureUnitAlias.so:
                    return new System.Nullable<UnitsNet.Units.TemperatureUnit>((UnitsNet.Units.TemperatureUnit)7);
                case UnitNameEnums.TemperatureUnitAlias.sP:
                    return new System.Nullable<UnitsNet.Units.TemperatureUnit>((UnitsNet.Units.TemperatureUnit)8);
                case UnitNameEnums.TemperatureUnitAlias.sp:
                    return new System.Nullable<UnitsNet.Units.TemperatureUnit>((UnitsNet.Units.TemperatureUnit)9);
                case UnitNameEnums.TemperatureUnitAlias.sQ:
                    return new System.Nullable<UnitsNet.Units.TemperatureUnit>((UnitsNet.Units.TemperatureUnit)10);
                // Undefined alias values, for example from numeric strings that TryParse accepted,
                // return null.
                default:
                    return default(System.Nullable<UnitsNet.Units.TemperatureUnit>);
            }
        }

        /// <summary>
        /// A one-way conversion from ThermalResistanceUnit 6 to 1. Like the other fixed-pair
        /// methods, it has no NaN guard and writes no log.
        /// </summary>
        public static double ConvertThermalResistanceUnit6To1(this double value) => UnitsNet.UnitConverter.Convert((UnitsNet.QuantityValue)value, (System.Enum)(UnitsNet.Units.ThermalResistanceUnit)6, (System.Enum)(UnitsNet.Units.ThermalResistanceUnit)1);
    }
}

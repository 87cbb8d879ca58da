/*
 * Converts double values between force, length, mass-fraction and mass units by wrapping
 * UnitsNet's UnitConverter. Two styles sit side by side. Fixed-pair extension methods hard-wire
 * both units. The ConvertXFrom/ConvertXTo methods take the unit as an object and convert to or
 * from a base unit (meter, kilogram per kilogram, kilogram). They resolve that object through a
 * private ParseXUnit helper that accepts an enum code or a string. They log and return NaN when
 * the number is NaN or infinite or the unit cannot be resolved. No fields are shared, so calls
 * need no particular order.
 */
using System;
using UnitsNet;
using UnitsNet.Units;

namespace UnitConversion
{
    public static partial class UnitConversionExtensions
    {
        /// <summary>
        /// Resolves a force unit argument to a UnitsNet ForceUnit, or null when it cannot. An enum
        /// code is mapped directly. A string is first tried as an enum member name and otherwise
        /// matched, lowercased, against a few text entries.
        /// </summary>
        private static System.Nullable<UnitsNet.Units.ForceUnit> ParseForceUnit(object a)
        {
            // Guards both a null argument and an object whose ToString yields null. Either case
            // returns null, which leaves the caller to decide how to report the failure.
            if (a == null || a.ToString() == null) return null;
            // Uses an exact type test, so only real strings go through name parsing. An enum code
            // passed as a value skips this block and goes straight to the switch.
            if (a.GetType() == typeof(string))
            {
                UnitNameEnums.ForceUnitCode b;
                // Enum.TryParse here is case-sensitive. That matters because codes such as RU and
                // Ru differ only by case and map to different units. A numeric string like "3"
                // also parses, to whatever code has that value. When parsing fails, the lowercased
                // text replaces the argument for the string table comparison below.
                if (System.Enum.TryParse(a.ToString(), out b)) a = b; else a = a.ToString().ToLower();
            }
            // Any code value not listed in this switch, including an undefined numeric value from
            // TryParse, falls through to the final return null.
            if (a is UnitNameEnums.ForceUnitCode)
            {
                switch ((UnitNameEnums.ForceUnitCode)a)
                {
                    // The string "RU" reaches this case through TryParse. The string "ru" does not
                    // match a member name, so it is lowercased and compared against the text table
                    // instead.
                    case UnitNameEnums.ForceUnitCode.RU:
                        return UnitsNet.Units.ForceUnit.Decanewton;
                    case UnitNameEnums.ForceUnitCode.Ru:
                        return UnitsNet.Units.ForceUnit.Dyn;
                    case UnitNameEnums.ForceUnitCode.RV:
                        return UnitsNet.Units.ForceUnit.KilogramForce;
                    case UnitNameEnums.ForceUnitCode.Rv:
                        return UnitsNet.Units.ForceUnit.Kilonewton;
                    case UnitNameEnums.ForceUnitCode.RW:
                        return UnitsNet.Units.ForceUnit.KiloPond;
                    case UnitNameEnums.ForceUnitCode.Rw:
                        return UnitsNet.Units.ForceUnit.KilopoundForce;
                    case UnitNameEnums.ForceUnitCode.RX:
                        return UnitsNet.Units.ForceUnit.Meganewton;
                    case UnitNameEnums.ForceUnitCode.Rx:
                        return UnitsNet.Units.ForceUnit.Micronewton;
                    case UnitNameEnums.ForceUnitCode.RY:
                        return UnitsNet.Units.ForceUnit.Millinewton;
                    case UnitNameEnums.ForceUnitCode.Ry:
                        return UnitsNet.Units.ForceUnit.Newton;
                    case UnitNameEnums.ForceUnitCode.RZ:
                        return UnitsNet.Units.ForceUnit.OunceForce;
                    case UnitNameEnums.ForceUnitCode.Rz:
                        return UnitsNet.Units.ForceUnit.Poundal;
                    case UnitNameEnums.ForceUnitCode.rA:
                        return UnitsNet.Units.ForceUnit.PoundForce;
                    case UnitNameEnums.ForceUnitCode.ra:
                        return UnitsNet.Units.ForceUnit.TonneForce;
                }
            }
            else if (a is string)
            {
                // Only three force units can be reached by free text: kilonewton, kilopound-force
                // and pound-force. Every other force unit must be given as an enum code or its
                // exact member name.
                string s = a as string;
                if (s == Contouring.Text.StringTable.aau())
                    return UnitsNet.Units.ForceUnit.Kilonewton;
                if (s == Contouring.Text.StringTable.qt())
                    return UnitsNet.Units.ForceUnit.KilopoundForce;
                // Two different text entries both resolve to pound-force.
                if (s == Contouring.Text.StringTable.qs() || s == Contouring.Text.StringTable.aaV())
                    return UnitsNet.Units.ForceUnit.PoundForce;
            }
            // Also reached for arguments that are neither a string nor a ForceUnitCode, such as a
            // boxed int.
            return null;
        }

        /// <summary>
        /// Newtons to kilogram-force. For example, 9.80665 N gives 1 kgf. This method and the other
        /// fixed-pair methods skip the NaN/infinity check and logging that the
        /// ConvertXFrom/ConvertXTo methods perform.
        /// </summary>
        public static double ConvertForceFrom10To3(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.ForceUnit.Newton, UnitsNet.Units.ForceUnit.KilogramForce);
        public static double ConvertForceFrom3To10(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.ForceUnit.KilogramForce, UnitsNet.Units.ForceUnit.Newton);

        /// <summary>
        /// Newtons to kilonewtons. For example, 2500 N gives 2.5 kN.
        /// </summary>
        public static double ConvertForceFrom10To4(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.ForceUnit.Newton, UnitsNet.Units.ForceUnit.Kilonewton);
        public static double ConvertForceFrom4To10(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.ForceUnit.Kilonewton, UnitsNet.Units.ForceUnit.Newton);

        /// <summary>
        /// Newtons to kilopound-force, where one kilopound-force is about 4448.22 N.
        /// </summary>
        public static double ConvertForceFrom10To6(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.ForceUnit.Newton, UnitsNet.Units.ForceUnit.KilopoundForce);
        public static double ConvertForceFrom6To10(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.ForceUnit.KilopoundForce, UnitsNet.Units.ForceUnit.Newton);

        /// <summary>
        /// Newtons to meganewtons. For example, 3,000,000 N gives 3 MN.
        /// </summary>
        public static double ConvertForceFrom10To7(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.ForceUnit.Newton, UnitsNet.Units.ForceUnit.Meganewton);
        public static double ConvertForceFrom7To10(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.ForceUnit.Meganewton, UnitsNet.Units.ForceUnit.Newton);

        /// <summary>
        /// Newtons to ounce-force, where one ounce-force is one sixteenth of a pound-force.
        /// </summary>
        public static double ConvertForceFrom10To11(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.ForceUnit.Newton, UnitsNet.Units.ForceUnit.OunceForce);
        public static double ConvertForceFrom11To10(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.ForceUnit.OunceForce, UnitsNet.Units.ForceUnit.Newton);

        /// <summary>
        /// Newtons to pound-force. For example, about 4.448 N gives 1 lbf.
        /// </summary>
        public static double ConvertForceFrom10To13(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.ForceUnit.Newton, UnitsNet.Units.ForceUnit.PoundForce);
        public static double ConvertForceFrom13To10(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.ForceUnit.PoundForce, UnitsNet.Units.ForceUnit.Newton);

        /// <summary>
        /// Newtons to tonne-force. For example, 9806.65 N gives 1 tonne-force.
        /// </summary>
        public static double ConvertForceFrom10To15(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.ForceUnit.Newton, UnitsNet.Units.ForceUnit.TonneForce);
        public static double ConvertForceFrom15To10(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.ForceUnit.TonneForce, UnitsNet.Units.ForceUnit.Newton);

        /// <summary>
        /// Plain scaling by 1e10 without UnitsNet. For example, 5e10 gives 5. MultiplyByTenBillion
        /// reverses it.
        /// </summary>
        public static double DivideByTenBillion(this double a) => a / (double)10000000000;
        public static double MultiplyByTenBillion(this double a) => a * 10000000000;

        /// <summary>
        /// Meters to centimeters. For example, 1.5 m gives 150 cm.
        /// </summary>
        public static double ConvertLengthFrom21To3(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.LengthUnit.Meter, UnitsNet.Units.LengthUnit.Centimeter);
        public static double ConvertLengthFrom3To21(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.LengthUnit.Centimeter, UnitsNet.Units.LengthUnit.Meter);

        /// <summary>
        /// Meters to feet. For example, 0.3048 m gives 1 ft.
        /// </summary>
        public static double ConvertLengthFrom21To11(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.LengthUnit.Meter, UnitsNet.Units.LengthUnit.Foot);
        public static double ConvertLengthFrom11To21(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.LengthUnit.Foot, UnitsNet.Units.LengthUnit.Meter);

        /// <summary>
        /// Meters to inches. For example, 0.0254 m gives 1 in.
        /// </summary>
        public static double ConvertLengthFrom21To14(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.LengthUnit.Meter, UnitsNet.Units.LengthUnit.Inch);
        public static double ConvertLengthFrom14To21(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.LengthUnit.Inch, UnitsNet.Units.LengthUnit.Meter);

        /// <summary>
        /// Meters to kilometers. For example, 1500 m gives 1.5 km.
        /// </summary>
        public static double ConvertLengthFrom21To16(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.LengthUnit.Meter, UnitsNet.Units.LengthUnit.Kilometer);
        public static double ConvertLengthFrom16To21(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.LengthUnit.Kilometer, UnitsNet.Units.LengthUnit.Meter);

        /// <summary>
        /// Converts a value given in the unit named by the second argument into meters. For
        /// example, 2 with the kilometer code gives 2000.
        /// </summary>
        public static double ConvertLengthFrom(this double a, object b)
        {
            // Rejects NaN and infinite input before any unit lookup. It logs an error and returns
            // NaN rather than throwing.
            if (double.IsNaN(a) || double.IsInfinity(a))
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.aaJ());
                return double.NaN;
            }
            // QuantityValue is UnitsNet's numeric wrapper, filled here by implicit conversion from
            // double.
            QuantityValue a2 = (double)a;
            UnitsNet.Units.LengthUnit baseUnit = UnitsNet.Units.LengthUnit.Meter;
            var unit = ParseLengthUnit(b);
            if (unit != null)
            {
                // Converts from the parsed unit into the meter base. ConvertLengthTo swaps these
                // two arguments.
                return UnitsNet.UnitConverter.Convert(a2, unit.Value, baseUnit);
            }
            // A unit that cannot be resolved is logged with a different message from the
            // NaN/infinity case, and NaN is again returned.
            Diagnostics.Logger.LogError(Contouring.Text.StringTable.aaj());
            return double.NaN;
        }

        /// <summary>
        /// Converts a value in meters into the unit named by the second argument. For example, 1500
        /// with the kilometer code gives 1.5.
        /// </summary>
        public static double ConvertLengthTo(this double a, object b)
        {
            if (double.IsNaN(a) || double.IsInfinity(a))
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.aaJ());
                return double.NaN;
            }
            QuantityValue a2 = (double)a;
            UnitsNet.Units.LengthUnit baseUnit = UnitsNet.Units.LengthUnit.Meter;
            var unit = ParseLengthUnit(b);
            if (unit != null)
            {
                // Base unit first, target unit second, which is the reverse of ConvertLengthFrom.
                return UnitsNet.UnitConverter.Convert(a2, baseUnit, unit.Value);
            }
            Diagnostics.Logger.LogError(Contouring.Text.StringTable.aaj());
            return double.NaN;
        }

        /// <summary>
        /// Resolves a length unit argument to a UnitsNet LengthUnit, or null. It has the same shape
        /// as ParseForceUnit, except that strings are tested before enum codes.
        /// </summary>
        private static System.Nullable<UnitsNet.Units.LengthUnit> ParseLengthUnit(object a)
        {
            if (a == null || a.ToString() == null) return null;
            if (a.GetType() == typeof(string))
            {
                UnitNameEnums.LengthUnitCode b;
                // A string matching a member name becomes the enum code. Any other string is
                // lowercased for the text table, so that comparison works on lowercase input.
                if (System.Enum.TryParse(a.ToString(), out b)) a = b; else a = a.ToString().ToLower();
            }
            // Free text reaches only nine units. Decimeter, fathom, hectometer, microinch,
            // micrometer, mil and nanometer are available only through enum codes.
            if (a is string)
            {
                string s = a as string;
                if (s == Contouring.Text.StringTable.aav())
                    return UnitsNet.Units.LengthUnit.Centimeter;
                if (s == Contouring.Text.StringTable.aaZ())
                    return UnitsNet.Units.LengthUnit.Chain;
                // Three different text entries all resolve to feet.
                if (s == Contouring.Text.StringTable.aaW() || s == Contouring.Text.StringTable.qR() || s == Contouring.Text.StringTable.qq())
                    return UnitsNet.Units.LengthUnit.Foot;
                // Three different text entries all resolve to inches.
                if (s == Contouring.Text.StringTable.aaw() || s == Contouring.Text.StringTable.qQ() || s == Contouring.Text.StringTable.aaz())
                    return UnitsNet.Units.LengthUnit.Inch;
                if (s == Contouring.Text.StringTable.aaX())
                    return UnitsNet.Units.LengthUnit.Kilometer;
                if (s == Contouring.Text.StringTable.aBA())
                    return UnitsNet.Units.LengthUnit.Meter;
                if (s == Contouring.Text.StringTable.aax())
                    return UnitsNet.Units.LengthUnit.Mile;
                if (s == Contouring.Text.StringTable.aaY())
                    return UnitsNet.Units.LengthUnit.Millimeter;
                if (s == Contouring.Text.StringTable.aay())
                    return UnitsNet.Units.LengthUnit.Yard;
            }
            else if (a is UnitNameEnums.LengthUnitCode)
            {
                // Code values not listed here fall through to return null.
                switch ((UnitNameEnums.LengthUnitCode)a)
                {
                    case UnitNameEnums.LengthUnitCode.rb:
                        return UnitsNet.Units.LengthUnit.Centimeter;
                    case UnitNameEnums.LengthUnitCode.rC:
                        return UnitsNet.Units.LengthUnit.Chain;
                    case UnitNameEnums.LengthUnitCode.rc:
                        return UnitsNet.Units.LengthUnit.Decimeter;
                    case UnitNameEnums.LengthUnitCode.rD:
                        return UnitsNet.Units.LengthUnit.Fathom;
                    case UnitNameEnums.LengthUnitCode.rd:
                        return UnitsNet.Units.LengthUnit.Foot;
                    case UnitNameEnums.LengthUnitCode.rE:
                        return UnitsNet.Units.LengthUnit.Hectometer;
                    case UnitNameEnums.LengthUnitCode.re:
                        return UnitsNet.Units.LengthUnit.Inch;
                    case UnitNameEnums.LengthUnitCode.rF:
                        return UnitsNet.Units.LengthUnit.Kilometer;
                    case UnitNameEnums.LengthUnitCode.rf:
                        return UnitsNet.Units.LengthUnit.Meter;
                    case UnitNameEnums.LengthUnitCode.rG:
                        return UnitsNet.Units.LengthUnit.Microinch;
                    case UnitNameEnums.LengthUnitCode.rg:
                        return UnitsNet.Units.LengthUnit.Micrometer;
                    case UnitNameEnums.LengthUnitCode.rH:
                        return UnitsNet.Units.LengthUnit.Mil;
                    case UnitNameEnums.LengthUnitCode.rh:
                        return UnitsNet.Units.LengthUnit.Mile;
                    case UnitNameEnums.LengthUnitCode.rI:
                        return UnitsNet.Units.LengthUnit.Millimeter;
                    case UnitNameEnums.LengthUnitCode.ri:
                        return UnitsNet.Units.LengthUnit.Nanometer;
                    case UnitNameEnums.LengthUnitCode.rJ:
                        return UnitsNet.Units.LengthUnit.Yard;
                }
            }
            // Reached for unmatched text, unlisted codes and argument types that are neither
            // string nor LengthUnitCode.
            return null;
        }

        /// <summary>
        /// Meters to micrometers. For example, 0.001 m gives 1000 µm.
        /// </summary>
        public static double ConvertLengthFrom21To23(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.LengthUnit.Meter, UnitsNet.Units.LengthUnit.Micrometer);
        public static double ConvertLengthFrom23To21(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.LengthUnit.Micrometer, UnitsNet.Units.LengthUnit.Meter);

        /// <summary>
        /// Meters to miles. For example, 1609.344 m gives 1 mile.
        /// </summary>
        public static double ConvertLengthFrom21To25(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.LengthUnit.Meter, UnitsNet.Units.LengthUnit.Mile);
        public static double ConvertLengthFrom25To21(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.LengthUnit.Mile, UnitsNet.Units.LengthUnit.Meter);

        /// <summary>
        /// Meters to millimeters. For example, 0.25 m gives 250 mm.
        /// </summary>
        public static double ConvertLengthFrom21To26(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.LengthUnit.Meter, UnitsNet.Units.LengthUnit.Millimeter);
        public static double ConvertLengthFrom26To21(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.LengthUnit.Millimeter, UnitsNet.Units.LengthUnit.Meter);

        /// <summary>
        /// Meters to nanometers, a factor of 1e9.
        /// </summary>
        public static double ConvertLengthFrom21To27(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.LengthUnit.Meter, UnitsNet.Units.LengthUnit.Nanometer);
        public static double ConvertLengthFrom27To21(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.LengthUnit.Nanometer, UnitsNet.Units.LengthUnit.Meter);

        /// <summary>
        /// Meters to nautical miles. For example, 1852 m gives 1 nautical mile.
        /// </summary>
        public static double ConvertLengthFrom21To28(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.LengthUnit.Meter, UnitsNet.Units.LengthUnit.NauticalMile);
        public static double ConvertLengthFrom28To21(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.LengthUnit.NauticalMile, UnitsNet.Units.LengthUnit.Meter);

        /// <summary>
        /// Meters to yards. For example, 0.9144 m gives 1 yd.
        /// </summary>
        public static double ConvertLengthFrom21To36(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.LengthUnit.Meter, UnitsNet.Units.LengthUnit.Yard);
        public static double ConvertLengthFrom36To21(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.LengthUnit.Yard, UnitsNet.Units.LengthUnit.Meter);

        /// <summary>
        /// Kilogram per kilogram to centigram per kilogram, a factor of 100,000. For example, 0.002
        /// gives 200.
        /// </summary>
        public static double ConvertMassFractionFrom13To2(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.MassFractionUnit.KilogramPerKilogram, UnitsNet.Units.MassFractionUnit.CentigramPerKilogram);
        public static double ConvertMassFractionFrom2To13(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.MassFractionUnit.CentigramPerKilogram, UnitsNet.Units.MassFractionUnit.KilogramPerKilogram);

        /// <summary>
        /// Kilogram per kilogram to decigram per kilogram, a factor of 10,000.
        /// </summary>
        public static double ConvertMassFractionFrom13To6(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.MassFractionUnit.KilogramPerKilogram, UnitsNet.Units.MassFractionUnit.DecigramPerKilogram);
        public static double ConvertMassFractionFrom6To13(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.MassFractionUnit.DecigramPerKilogram, UnitsNet.Units.MassFractionUnit.KilogramPerKilogram);

        /// <summary>
        /// Kilogram per kilogram to gram per kilogram, a factor of 1000. For example, 0.002 gives
        /// 2.
        /// </summary>
        public static double ConvertMassFractionFrom13To9(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.MassFractionUnit.KilogramPerKilogram, UnitsNet.Units.MassFractionUnit.GramPerKilogram);
        public static double ConvertMassFractionFrom9To13(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.MassFractionUnit.GramPerKilogram, UnitsNet.Units.MassFractionUnit.KilogramPerKilogram);

        /// <summary>
        /// Converts a mass fraction given in the named unit into kilogram per kilogram. The NaN
        /// checks and logging follow the same pattern as ConvertLengthFrom.
        /// </summary>
        public static double ConvertMassFractionFrom(this double a, object b)
        {
            if (double.IsNaN(a) || double.IsInfinity(a))
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.aaJ());
                return double.NaN;
            }
            QuantityValue a2 = (double)a;
            UnitsNet.Units.MassFractionUnit baseUnit = UnitsNet.Units.MassFractionUnit.KilogramPerKilogram;
            var unit = ParseMassFractionUnit(b);
            if (unit != null)
            {
                // Parsed unit to base unit. For example, 200 with the centigram-per-kilogram code
                // gives 0.002.
                return UnitsNet.UnitConverter.Convert(a2, unit.Value, baseUnit);
            }
            Diagnostics.Logger.LogError(Contouring.Text.StringTable.aaj());
            return double.NaN;
        }

        /// <summary>
        /// Converts from kilogram per kilogram into the named mass-fraction unit. For example,
        /// 0.002 with the gram-per-kilogram code gives 2.
        /// </summary>
        public static double ConvertMassFractionTo(this double a, object b)
        {
            if (double.IsNaN(a) || double.IsInfinity(a))
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.aaJ());
                return double.NaN;
            }
            QuantityValue a2 = (double)a;
            UnitsNet.Units.MassFractionUnit baseUnit = UnitsNet.Units.MassFractionUnit.KilogramPerKilogram;
            var unit = ParseMassFractionUnit(b);
            if (unit != null)
            {
                return UnitsNet.UnitConverter.Convert(a2, baseUnit, unit.Value);
            }
            Diagnostics.Logger.LogError(Contouring.Text.StringTable.aaj());
            return double.NaN;
        }

        /// <summary>
        /// Resolves a mass-fraction argument to a UnitsNet MassFractionUnit, or null. Unlike the
        /// force and length parsers, it has no text table. A string must exactly match a
        /// MassFractionCode member name, or be a numeric string that TryParse accepts.
        /// </summary>
        private static System.Nullable<UnitsNet.Units.MassFractionUnit> ParseMassFractionUnit(object a)
        {
            if (a == null || a.ToString() == null) return null;
            if (a.GetType() == typeof(string))
            {
                UnitNameEnums.MassFractionCode b;
                // The lowercased fallback string is never compared against anything afterwards.
                // Any string that fails TryParse therefore ends at return null.
                if (System.Enum.TryParse(a.ToString(), out b)) a = b; else a = a.ToString().ToLower();
            }
            // The seven listed codes cover nanogram through kilogram per kilogram. Other code
            // values return null.
            if (a is UnitNameEnums.MassFractionCode)
            {
                switch ((UnitNameEnums.MassFractionCode)a)
                {
                    case UnitNameEnums.MassFractionCode.rK:
                        return UnitsNet.Units.MassFractionUnit.NanogramPerKilogram;
                    case UnitNameEnums.MassFractionCode.rk:
                        return UnitsNet.Units.MassFractionUnit.MicrogramPerKilogram;
                    case UnitNameEnums.MassFractionCode.rL:
                        return UnitsNet.Units.MassFractionUnit.MilligramPerKilogram;
                    case UnitNameEnums.MassFractionCode.rl:
                        return UnitsNet.Units.MassFractionUnit.CentigramPerKilogram;
                    case UnitNameEnums.MassFractionCode.rM:
                        return UnitsNet.Units.MassFractionUnit.DecigramPerKilogram;
                    case UnitNameEnums.MassFractionCode.rm:
                        return UnitsNet.Units.MassFractionUnit.GramPerKilogram;
                    case UnitNameEnums.MassFractionCode.rN:
                        return UnitsNet.Units.MassFractionUnit.KilogramPerKilogram;
                }
            }
            return null;
        }

        /// <summary>
        /// Kilogram per kilogram to microgram per kilogram, a factor of 1e9.
        /// </summary>
        public static double ConvertMassFractionFrom13To15(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.MassFractionUnit.KilogramPerKilogram, UnitsNet.Units.MassFractionUnit.MicrogramPerKilogram);
        public static double ConvertMassFractionFrom15To13(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.MassFractionUnit.MicrogramPerKilogram, UnitsNet.Units.MassFractionUnit.KilogramPerKilogram);

        /// <summary>
        /// Kilogram per kilogram to milligram per kilogram, a factor of 1e6. For example, 0.5 gives
        /// 500,000.
        /// </summary>
        public static double ConvertMassFractionFrom13To17(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.MassFractionUnit.KilogramPerKilogram, UnitsNet.Units.MassFractionUnit.MilligramPerKilogram);
        public static double ConvertMassFractionFrom17To13(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.MassFractionUnit.MilligramPerKilogram, UnitsNet.Units.MassFractionUnit.KilogramPerKilogram);

        /// <summary>
        /// Kilogram per kilogram to nanogram per kilogram, a factor of 1e12.
        /// </summary>
        public static double ConvertMassFractionFrom13To19(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.MassFractionUnit.KilogramPerKilogram, UnitsNet.Units.MassFractionUnit.NanogramPerKilogram);
        public static double ConvertMassFractionFrom19To13(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.MassFractionUnit.NanogramPerKilogram, UnitsNet.Units.MassFractionUnit.KilogramPerKilogram);

        /// <summary>
        /// Kilograms to grams. For example, 2.5 kg gives 2500 g.
        /// </summary>
        public static double ConvertMassFrom8To6(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.MassUnit.Kilogram, UnitsNet.Units.MassUnit.Gram);
        public static double ConvertMassFrom6To8(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.MassUnit.Gram, UnitsNet.Units.MassUnit.Kilogram);

        /// <summary>
        /// Kilograms to long tons, where one long ton is 1016.0469088 kg.
        /// </summary>
        public static double ConvertMassFrom8To12(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.MassUnit.Kilogram, UnitsNet.Units.MassUnit.LongTon);
        public static double ConvertMassFrom12To8(this double a) => UnitsNet.UnitConverter.Convert(a, UnitsNet.Units.MassUnit.LongTon, UnitsNet.Units.MassUnit.Kilogram);

        /// <summary>
        /// Converts a mass in the named unit into kilograms, with unit resolution done by
        /// ParseMassUnit. A null result from that parser is logged and turned into NaN, as are NaN
        /// or infinite input values.
        /// </summary>
        public static double ConvertMassFrom(this double a, object b)
        {
            if (double.IsNaN(a) || double.IsInfinity(a))
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.aaJ());
                return double.NaN;
            }
            QuantityValue a2 = (double)a;
            UnitsNet.Units.MassUnit baseUnit = UnitsNet.Units.MassUnit.Kilogram;
            var unit = ParseMassUnit(b);
            if (unit != null)
            {
                return UnitsNet.UnitConverter.Convert(a2, unit.Value, baseUnit);
            }
            Diagnostics.Logger.LogError(Contouring.Text.StringTable.aaj());
            return double.NaN;
        }

        /// <summary>
        /// Converts kilograms into the unit resolved by ParseMassUnit. For example, 2.5 with a gram
        /// unit gives 2500. Failures return NaN after logging, as in the other ConvertXTo methods.
        /// </summary>
        public static double ConvertMassTo(this double a, object b)
        {
            if (double.IsNaN(a) || double.IsInfinity(a))
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.aaJ());
                return double.NaN;
            }
            QuantityValue a2 = (double)a;
            UnitsNet.Units.MassUnit baseUnit = UnitsNet.Units.MassUnit.Kilogram;
            var unit = ParseMassUnit(b);
            if (unit != null)
            {
                return UnitsNet.UnitConverter.Convert(a2, baseUnit, unit.Value);
            }
            Diagnostics.Logger.LogError(Contouring.Text.StringTable.aaj());
            return double.NaN;
        }
    }
}

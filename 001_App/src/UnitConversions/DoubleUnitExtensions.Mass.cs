/*
 * Converts double values between units of length, mass fraction, mass, molality and torque per
 * length, as extension methods on double that call the UnitsNet UnitConverter. The fixed-pair
 * methods wrap the raw number in a QuantityValue and convert between two hard-coded units, with no
 * input checks. The named-unit methods take an extra object that names a unit and pass it to a
 * private parse helper for that quantity. Each quantity has one base unit: kilogram per kilogram,
 * kilogram, mole per gram or newton meter per meter, and the named-unit methods convert into or
 * out of it. A non-finite value or a unit that cannot be resolved is written to Logger and gives
 * NaN instead of throwing. The methods shown keep no state, so they can be called in any order.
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
        #region Length

        /// <summary>
        /// Converts yards to meters, where one yard is 0.9144 meters, so 10 becomes 9.144. NaN and
        /// infinity are not screened here and go straight to the converter.
        /// </summary>
        public static double ConvertLength36ToLength21(this double a)
        {
            // The explicit cast wraps the double in a QuantityValue, which is the value type
            // UnitConverter.Convert takes. The converted result comes back as a double.
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, LengthUnit.Yard, LengthUnit.Meter);
        }
        #endregion

        #region MassFraction

        /// <summary>
        /// A kilogram holds 100,000 centigrams, so 0.002 kg/kg becomes 200 cg/kg.
        /// </summary>
        public static double ConvertMassFraction13To2(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, MassFractionUnit.KilogramPerKilogram, MassFractionUnit.CentigramPerKilogram);
        }
        /// <summary>
        /// Reverses the method above, so 200 cg/kg gives back 0.002 kg/kg, up to floating-point
        /// rounding.
        /// </summary>
        public static double ConvertMassFraction2To13(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, MassFractionUnit.CentigramPerKilogram, MassFractionUnit.KilogramPerKilogram);
        }

        /// <summary>
        /// A kilogram holds 10,000 decigrams, so 0.05 kg/kg becomes 500 dg/kg.
        /// </summary>
        public static double ConvertMassFraction13To6(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, MassFractionUnit.KilogramPerKilogram, MassFractionUnit.DecigramPerKilogram);
        }
        /// <summary>
        /// Divides by the same factor of 10,000, so 500 dg/kg becomes 0.05 kg/kg.
        /// </summary>
        public static double ConvertMassFraction6To13(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, MassFractionUnit.DecigramPerKilogram, MassFractionUnit.KilogramPerKilogram);
        }

        /// <summary>
        /// Multiplies by 1,000, so 0.25 kg/kg becomes 250 g/kg.
        /// </summary>
        public static double ConvertMassFraction13To9(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, MassFractionUnit.KilogramPerKilogram, MassFractionUnit.GramPerKilogram);
        }
        /// <summary>
        /// Divides by 1,000, so 250 g/kg becomes 0.25 kg/kg.
        /// </summary>
        public static double ConvertMassFraction9To13(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, MassFractionUnit.GramPerKilogram, MassFractionUnit.KilogramPerKilogram);
        }

        /// <summary>
        /// Converts a value in the unit that b names into kilograms per kilogram. b goes through
        /// ParseMassFractionUnit, so it must be a PatternType value or a string holding a
        /// PatternType member name. For example, 5 with Pattern6, which maps to gram per kilogram,
        /// gives 0.005.
        /// </summary>
        public static double ConvertMassFractionFromNamedUnit(this double a, object b)
        {
            // Non-finite input is logged and returned as NaN before b is examined. A caller
            // therefore gets NaN for a bad value and for a bad unit alike, and only the logged
            // message tells the two apart.
            if ((Double.IsNaN(a) || Double.IsInfinity(a))) { Logger.WriteLine(StringTable.NonFiniteValueMessage()); return double.NaN; }
            QuantityValue conv_value = a;
            // Only the source unit varies. The target is always the base unit for this quantity.
            MassFractionUnit newmulti = MassFractionUnit.KilogramPerKilogram;
            MassFractionUnit? intern = ParseMassFractionUnit(b);
            if (intern != null)
            {
                return UnitConverter.Convert(conv_value, (MassFractionUnit)intern, newmulti);
            }
            else
            {
                // An unresolved unit is reported through the log and answered with NaN rather than
                // an exception.
                Logger.WriteLine(StringTable.IncompatibleUnitMessage());
                return double.NaN;
            }
        }

        /// <summary>
        /// Mirrors the method above: it starts in kilograms per kilogram and converts into the unit
        /// b names, so 0.005 with Pattern6 gives 5.
        /// </summary>
        public static double ConvertMassFractionToNamedUnit(this double a, object b)
        {
            if ((Double.IsNaN(a) || Double.IsInfinity(a))) { Logger.WriteLine(StringTable.NonFiniteValueMessage()); return double.NaN; }
            QuantityValue conv_value = a;
            MassFractionUnit multi = MassFractionUnit.KilogramPerKilogram;
            MassFractionUnit? newmulti = ParseMassFractionUnit(b);
            if (newmulti != null)
            {
                return UnitConverter.Convert(conv_value, multi, (MassFractionUnit)newmulti);
            }
            else
            {
                Logger.WriteLine(StringTable.IncompatibleUnitMessage());
                return double.NaN;
            }
        }

        /// <summary>
        /// Resolves an object to a MassFractionUnit, or to null when it names none. Only
        /// PatternType values lead to a unit. A string is first tried as a PatternType member name
        /// through Enum.TryParse, which is case-sensitive and also accepts numeric strings. A
        /// string that fails is lowercased but then matches no case and ends as null, and any other
        /// runtime type ends as null too.
        /// </summary>
        private static MassFractionUnit? ParseMassFractionUnit(object UnitMultiSymbol)
        {
            if (UnitMultiSymbol == null) return null;
            // Guards against a ToString override that returns null, so the later
            // ToString().ToLower() call never runs on null.
            if (UnitMultiSymbol.ToString() == null) return null;
            if (UnitMultiSymbol.GetType() == typeof(string))
            {
                if (Enum.TryParse(UnitMultiSymbol.ToString(), out PatternType theenum))
                    UnitMultiSymbol = theenum;
                else
                    UnitMultiSymbol = UnitMultiSymbol.ToString().ToLower();
            }
            // Dispatches on the runtime type of the value, which by now is either the original
            // object, a parsed PatternType or a lowercased string.
            switch (UnitMultiSymbol)
            {
                case PatternType pattern:
                    switch (pattern)
                    {
                        case PatternType.Pattern1:
                            return MassFractionUnit.NanogramPerKilogram;
                        case PatternType.Pattern2:
                            return MassFractionUnit.MicrogramPerKilogram;
                        case PatternType.Pattern3:
                            return MassFractionUnit.MilligramPerKilogram;
                        case PatternType.Pattern4:
                            return MassFractionUnit.CentigramPerKilogram;
                        case PatternType.Pattern5:
                            return MassFractionUnit.DecigramPerKilogram;
                        case PatternType.Pattern6:
                            return MassFractionUnit.GramPerKilogram;
                        case PatternType.Pattern7:
                            return MassFractionUnit.KilogramPerKilogram;
                        // Catches PatternType values outside the seven listed members, such as an
                        // undefined number that Enum.TryParse accepted from a numeric string.
                        default:
                            return null;
                    }

            }
            // Reached by lowercased strings and by every type other than PatternType.
            return null;
        }

        /// <summary>
        /// A kilogram holds 1,000,000,000 micrograms, so 0.000002 kg/kg becomes 2,000 µg/kg.
        /// </summary>
        public static double ConvertMassFraction13To15(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, MassFractionUnit.KilogramPerKilogram, MassFractionUnit.MicrogramPerKilogram);
        }
        /// <summary>
        /// Divides by 1,000,000,000, so 2,000 µg/kg becomes 0.000002 kg/kg.
        /// </summary>
        public static double ConvertMassFraction15To13(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, MassFractionUnit.MicrogramPerKilogram, MassFractionUnit.KilogramPerKilogram);
        }

        /// <summary>
        /// Multiplies by 1,000,000, so 0.003 kg/kg becomes 3,000 mg/kg.
        /// </summary>
        public static double ConvertMassFraction13To17(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, MassFractionUnit.KilogramPerKilogram, MassFractionUnit.MilligramPerKilogram);
        }
        /// <summary>
        /// Divides by 1,000,000, so 3,000 mg/kg becomes 0.003 kg/kg.
        /// </summary>
        public static double ConvertMassFraction17To13(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, MassFractionUnit.MilligramPerKilogram, MassFractionUnit.KilogramPerKilogram);
        }

        /// <summary>
        /// Multiplies by 1,000,000,000,000, so 0.000000001 kg/kg becomes 1,000 ng/kg.
        /// </summary>
        public static double ConvertMassFraction13To19(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, MassFractionUnit.KilogramPerKilogram, MassFractionUnit.NanogramPerKilogram);
        }
        /// <summary>
        /// Divides by 1,000,000,000,000, so 1,000 ng/kg becomes 0.000000001 kg/kg.
        /// </summary>
        public static double ConvertMassFraction19To13(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, MassFractionUnit.NanogramPerKilogram, MassFractionUnit.KilogramPerKilogram);
        }
        #endregion

        #region Mass

        /// <summary>
        /// Multiplies by 1,000, so 2.5 kg becomes 2,500 g.
        /// </summary>
        public static double ConvertMass8ToMass6(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, MassUnit.Kilogram, MassUnit.Gram);
        }
        /// <summary>
        /// Divides by 1,000, so 2,500 g becomes 2.5 kg.
        /// </summary>
        public static double ConvertMass6ToMass8(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, MassUnit.Gram, MassUnit.Kilogram);
        }
        /// <summary>
        /// One long ton is 1016.0469088 kg, so 2032.0938176 kg becomes 2 long tons.
        /// </summary>
        public static double ConvertMass8ToMass12(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, MassUnit.Kilogram, MassUnit.LongTon);
        }
        /// <summary>
        /// Multiplies by 1016.0469088, so 2 long tons become 2032.0938176 kg.
        /// </summary>
        public static double ConvertMass12ToMass8(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, MassUnit.LongTon, MassUnit.Kilogram);
        }

        /// <summary>
        /// Converts a value in the unit that b names into kilograms. b may be a ViewScaleMode
        /// value, the name of a ViewScaleMode member, or a unit symbol string. For example, 500
        /// with the gram symbol gives 0.5.
        /// </summary>
        public static double ConvertMassFromNamedUnit(this double a, object b)
        {
            // Same screening as the other named-unit methods: a non-finite value is logged and
            // answered with NaN before b is parsed.
            if ((Double.IsNaN(a) || Double.IsInfinity(a))) { Logger.WriteLine(StringTable.NonFiniteValueMessage()); return double.NaN; }
            QuantityValue conv_value = a;
            MassUnit newmulti = MassUnit.Kilogram;
            MassUnit? intern = ParseMassUnit(b);
            if (intern != null)
            {
                return UnitConverter.Convert(conv_value, (MassUnit)intern, newmulti);
            }
            else
            {
                Logger.WriteLine(StringTable.IncompatibleUnitMessage());
                return double.NaN;
            }
        }

        /// <summary>
        /// Starts in kilograms and converts into the unit that b names, so 0.5 with the gram symbol
        /// gives 500.
        /// </summary>
        public static double ConvertMassToNamedUnit(this double a, object b)
        {
            if ((Double.IsNaN(a) || Double.IsInfinity(a))) { Logger.WriteLine(StringTable.NonFiniteValueMessage()); return double.NaN; }
            QuantityValue conv_value = a;
            MassUnit multi = MassUnit.Kilogram;
            MassUnit? newmulti = ParseMassUnit(b);
            if (newmulti != null)
            {
                return UnitConverter.Convert(conv_value, multi, (MassUnit)newmulti);
            }
            else
            {
                Logger.WriteLine(StringTable.IncompatibleUnitMessage());
                return double.NaN;
            }
        }

        /// <summary>
        /// Offers two routes to a MassUnit. The ViewScaleMode route covers eight units, including
        /// LongTon and ShortTon. The symbol route covers six units and reaches neither ton. Null, a
        /// null ToString result and any other type all give null.
        /// </summary>
        private static MassUnit? ParseMassUnit(object UnitMultiSymbol)
        {
            if (UnitMultiSymbol == null) return null;
            if (UnitMultiSymbol.ToString() == null) return null;
            if (UnitMultiSymbol.GetType() == typeof(string))
            {
                // The member-name match is tried before any symbol comparison. A string that is
                // both a ViewScaleMode member name and a symbol therefore resolves through the
                // enum.
                if (Enum.TryParse(UnitMultiSymbol.ToString(), out ViewScaleMode theenum))
                    UnitMultiSymbol = theenum;
                else
                    UnitMultiSymbol = UnitMultiSymbol.ToString().ToLower();
            }
            switch (UnitMultiSymbol)
            {
                // The symbol has already been lowercased, so each check succeeds only when the
                // StringTable symbol equals that lowercased text exactly. The checks run in order
                // and the first match wins.
                case string symbol:
                    if (symbol == StringTable.GramSymbol())
                        return MassUnit.Gram;
                    // Two different symbols both resolve to kilogram.
                    if (symbol == StringTable.KilogramSymbol() || symbol == StringTable.KilogramAltSymbol())
                        return MassUnit.Kilogram;
                    if (symbol == StringTable.MilligramSymbol())
                        return MassUnit.Milligram;
                    if (symbol == StringTable.OunceSymbol())
                        return MassUnit.Ounce;
                    if (symbol == StringTable.PoundSymbol())
                        return MassUnit.Pound;
                    if (symbol == StringTable.TonneSymbol())
                        return MassUnit.Tonne;
                    return null;
                // Handles both a ViewScaleMode passed in directly and one parsed from its member
                // name.
                case ViewScaleMode mode:
                    switch (mode)
                    {
                        case ViewScaleMode.Scale1:
                            return MassUnit.Gram;
                        case ViewScaleMode.Scale2:
                            return MassUnit.Kilogram;
                        case ViewScaleMode.Scale3:
                            return MassUnit.LongTon;
                        case ViewScaleMode.Scale4:
                            return MassUnit.Milligram;
                        case ViewScaleMode.Scale5:
                            return MassUnit.Ounce;
                        case ViewScaleMode.Scale6:
                            return MassUnit.Pound;
                        case ViewScaleMode.Scale7:
                            return MassUnit.ShortTon;
                        case ViewScaleMode.Scale8:
                            return MassUnit.Tonne;
                    }
                    // Reached by ViewScaleMode values outside the eight listed members, such as an
                    // undefined number parsed from a numeric string.
                    return null;
                default:
                    // Any other runtime type, such as a boxed number, resolves to no unit.
                    return null;
            }
        }

        /// <summary>
        /// One pound is 0.45359237 kg, so 1 kg becomes about 2.2046 lb.
        /// </summary>
        public static double ConvertMass8ToMass19(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, MassUnit.Kilogram, MassUnit.Pound);
        }
        /// <summary>
        /// Multiplies by 0.45359237, so 10 lb become 4.5359237 kg.
        /// </summary>
        public static double ConvertMass19ToMass8(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, MassUnit.Pound, MassUnit.Kilogram);
        }
        /// <summary>
        /// One short ton is 907.18474 kg, so 1814.36948 kg becomes 2 short tons.
        /// </summary>
        public static double ConvertMass8ToMass21(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, MassUnit.Kilogram, MassUnit.ShortTon);
        }
        /// <summary>
        /// Multiplies by 907.18474, so 2 short tons become 1814.36948 kg.
        /// </summary>
        public static double ConvertMass21ToMass8(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, MassUnit.ShortTon, MassUnit.Kilogram);
        }
        #endregion

        #region Molality

        /// <summary>
        /// A kilogram holds 1,000 grams, so 0.002 mol/g becomes 2 mol/kg.
        /// </summary>
        public static double ConvertMolality1ToMolality2(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, MolalityUnit.MolePerGram, MolalityUnit.MolePerKilogram);
        }
        /// <summary>
        /// Divides by 1,000, so 2 mol/kg becomes 0.002 mol/g.
        /// </summary>
        public static double ConvertMolality2ToMolality1(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, MolalityUnit.MolePerKilogram, MolalityUnit.MolePerGram);
        }

        /// <summary>
        /// Converts into mole per gram, which is the base unit for molality here; kilograms are
        /// not. For example, 2 with Fill3, which maps to mole per kilogram, gives 0.002.
        /// </summary>
        public static double ConvertMolalityFromNamedUnit(this double a, object b)
        {
            if ((Double.IsNaN(a) || Double.IsInfinity(a))) { Logger.WriteLine(StringTable.NonFiniteValueMessage()); return double.NaN; }
            QuantityValue conv_value = a;
            MolalityUnit newmulti = MolalityUnit.MolePerGram;
            MolalityUnit? intern = ParseMolalityUnit(b);
            if (intern != null)
            {
                return UnitConverter.Convert(conv_value, (MolalityUnit)intern, newmulti);
            }
            else
            {
                Logger.WriteLine(StringTable.IncompatibleUnitMessage());
                return double.NaN;
            }
        }

        /// <summary>
        /// Starts in mole per gram and converts into the unit that b names, so 0.002 with Fill2,
        /// which maps to millimole per kilogram, gives 2,000.
        /// </summary>
        public static double ConvertMolalityToNamedUnit(this double a, object b)
        {
            // For non-finite input this method logs InvalidParameterMessage, where the other
            // named-unit methods log NonFiniteValueMessage. The result is NaN either way.
            if ((Double.IsNaN(a) || Double.IsInfinity(a))) { Logger.WriteLine(StringTable.InvalidParameterMessage()); return double.NaN; }
            QuantityValue conv_value = a;
            MolalityUnit multi = MolalityUnit.MolePerGram;
            MolalityUnit? newmulti = ParseMolalityUnit(b);
            if (newmulti != null)
            {
                return UnitConverter.Convert(conv_value, multi, (MolalityUnit)newmulti);
            }
            else
            {
                Logger.WriteLine(StringTable.IncompatibleUnitMessage());
                return double.NaN;
            }
        }

        /// <summary>
        /// Only FillMode values resolve, and only three members map to units. Strings go through
        /// the same member-name-then-lowercase handling as in ParseMassFractionUnit, so a string
        /// that is not a member name ends as null.
        /// </summary>
        private static MolalityUnit? ParseMolalityUnit(object UnitMultiSymbol)
        {
            if (UnitMultiSymbol == null) return null;
            if (UnitMultiSymbol.ToString() == null) return null;
            if (UnitMultiSymbol.GetType() == typeof(string))
            {
                if (Enum.TryParse(UnitMultiSymbol.ToString(), out FillMode theenum))
                    UnitMultiSymbol = theenum;
                else
                    UnitMultiSymbol = UnitMultiSymbol.ToString().ToLower();
            }
            switch (UnitMultiSymbol)
            {
                case FillMode fill:
                    switch (fill)
                    {
                        case FillMode.Fill2:
                            return MolalityUnit.MillimolePerKilogram;
                        case FillMode.Fill1:
                            return MolalityUnit.MolePerGram;
                        case FillMode.Fill3:
                            return MolalityUnit.MolePerKilogram;
                        default:
                            return null;
                    }

            }
            return null;
        }

        /// <summary>
        /// Multiplies by 1,000,000, so 0.0005 mol/g becomes 500 mmol/kg.
        /// </summary>
        public static double ConvertMolality1ToMolality4(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, MolalityUnit.MolePerGram, MolalityUnit.MillimolePerKilogram);
        }
        /// <summary>
        /// Divides by 1,000,000, so 500 mmol/kg becomes 0.0005 mol/g.
        /// </summary>
        public static double ConvertMolality4ToMolality1(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, MolalityUnit.MillimolePerKilogram, MolalityUnit.MolePerGram);
        }

        #endregion

        #region TorquePerLength

        /// <summary>
        /// One kilogram-force meter per meter is 9.80665 N·m/m, so 9.80665 becomes 1.
        /// </summary>
        public static double ConvertTorquePerLength15To2(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, TorquePerLengthUnit.NewtonMeterPerMeter, TorquePerLengthUnit.KilogramForceMeterPerMeter);
        }
        /// <summary>
        /// Multiplies by 9.80665, so 2 kgf·m/m become 19.6133 N·m/m.
        /// </summary>
        public static double ConvertTorquePerLength2To15(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, TorquePerLengthUnit.KilogramForceMeterPerMeter, TorquePerLengthUnit.NewtonMeterPerMeter);
        }

        /// <summary>
        /// Divides by 1,000, so 2,500 N·m/m becomes 2.5 kN·m/m.
        /// </summary>
        public static double ConvertTorquePerLength15To5(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, TorquePerLengthUnit.NewtonMeterPerMeter, TorquePerLengthUnit.KilonewtonMeterPerMeter);
        }
        /// <summary>
        /// Multiplies by 1,000, so 2.5 kN·m/m become 2,500 N·m/m.
        /// </summary>
        public static double ConvertTorquePerLength5To15(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, TorquePerLengthUnit.KilonewtonMeterPerMeter, TorquePerLengthUnit.NewtonMeterPerMeter);
        }

        /// <summary>
        /// One kilopound-force foot per foot is about 4,448.2 N·m/m, because the feet cancel and
        /// leave 1,000 pounds-force in newtons. So 4,448.2 N·m/m becomes about 1.
        /// </summary>
        public static double ConvertTorquePerLength15To7(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, TorquePerLengthUnit.NewtonMeterPerMeter, TorquePerLengthUnit.KilopoundForceFootPerFoot);
        }
        /// <summary>
        /// Multiplies by about 4,448.2, so 1 kilopound-force foot per foot becomes about 4,448.2
        /// N·m/m.
        /// </summary>
        public static double ConvertTorquePerLength7To15(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, TorquePerLengthUnit.KilopoundForceFootPerFoot, TorquePerLengthUnit.NewtonMeterPerMeter);
        }

        /// <summary>
        /// Converts a value in the unit that b names into newton meters per meter. For example, 2
        /// with Sheet5, which maps to kilonewton meter per meter, gives 2,000.
        /// </summary>
        public static double ConvertTorquePerLengthFromNamedUnit(this double a, object b)
        {
            if ((Double.IsNaN(a) || Double.IsInfinity(a))) { Logger.WriteLine(StringTable.NonFiniteValueMessage()); return double.NaN; }
            QuantityValue conv_value = a;
            TorquePerLengthUnit newmulti = TorquePerLengthUnit.NewtonMeterPerMeter;
            TorquePerLengthUnit? intern = ParseTorquePerLengthUnit(b);
            if (intern != null)
            {
                return UnitConverter.Convert(conv_value, (TorquePerLengthUnit)intern, newmulti);
            }
            else
            {
                Logger.WriteLine(StringTable.IncompatibleUnitMessage());
                return double.NaN;
            }
        }

        /// <summary>
        /// Starts in newton meters per meter and converts into the unit that b names, so 2,000 with
        /// Sheet5 gives 2.
        /// </summary>
        public static double ConvertTorquePerLengthToNamedUnit(this double a, object b)
        {
            if ((Double.IsNaN(a) || Double.IsInfinity(a))) { Logger.WriteLine(StringTable.NonFiniteValueMessage()); return double.NaN; }
            QuantityValue conv_value = a;
            TorquePerLengthUnit multi = TorquePerLengthUnit.NewtonMeterPerMeter;
            TorquePerLengthUnit? newmulti = ParseTorquePerLengthUnit(b);
            if (newmulti != null)
            {
                return UnitConverter.Convert(conv_value, multi, (TorquePerLengthUnit)newmulti);
            }
            else
            {
                Logger.WriteLine(StringTable.IncompatibleUnitMessage());
                return double.NaN;
            }
        }

        /// <summary>
        /// Only ViewSheetKind values resolve, and each of the 21 listed members maps to one unit.
        /// Strings are first tried as member names, and all other input ends as null.
        /// </summary>
        private static TorquePerLengthUnit? ParseTorquePerLengthUnit(object UnitMultiSymbol)
        {
            if (UnitMultiSymbol == null) return null;
            if (UnitMultiSymbol.ToString() == null) return null;
            if (UnitMultiSymbol.GetType() == typeof(string))
            {
                if (Enum.TryParse(UnitMultiSymbol.ToString(), out ViewSheetKind theenum))
                    UnitMultiSymbol = theenum;
                else
                    UnitMultiSymbol = UnitMultiSymbol.ToString().ToLower();
            }
            switch (UnitMultiSymbol)
            {
                case ViewSheetKind kind:
                    switch (kind)
                    {
                        case ViewSheetKind.Sheet1:
                            return TorquePerLengthUnit.KilogramForceCentimeterPerMeter;
                        case ViewSheetKind.Sheet2:
                            return TorquePerLengthUnit.KilogramForceMeterPerMeter;
                        case ViewSheetKind.Sheet3:
                            return TorquePerLengthUnit.KilogramForceMillimeterPerMeter;
                        case ViewSheetKind.Sheet4:
                            return TorquePerLengthUnit.KilonewtonCentimeterPerMeter;
                        case ViewSheetKind.Sheet5:
                            return TorquePerLengthUnit.KilonewtonMeterPerMeter;
                        case ViewSheetKind.Sheet6:
                            return TorquePerLengthUnit.KilonewtonMillimeterPerMeter;
                        case ViewSheetKind.Sheet7:
                            return TorquePerLengthUnit.KilopoundForceFootPerFoot;
                        case ViewSheetKind.Sheet8:
                            return TorquePerLengthUnit.KilopoundForceInchPerFoot;
                        case ViewSheetKind.Sheet9:
                            return TorquePerLengthUnit.MeganewtonCentimeterPerMeter;
                        case ViewSheetKind.Sheet10:
                            return TorquePerLengthUnit.MeganewtonMeterPerMeter;
                        case ViewSheetKind.Sheet11:
                            return TorquePerLengthUnit.MeganewtonMillimeterPerMeter;
                        case ViewSheetKind.Sheet12:
                            return TorquePerLengthUnit.MegapoundForceFootPerFoot;
                        case ViewSheetKind.Sheet13:
                            return TorquePerLengthUnit.MegapoundForceInchPerFoot;
                        case ViewSheetKind.Sheet14:
                            return TorquePerLengthUnit.NewtonCentimeterPerMeter;
                        case ViewSheetKind.Sheet15:
                            return TorquePerLengthUnit.NewtonMeterPerMeter;
                        case ViewSheetKind.Sheet16:
                            return TorquePerLengthUnit.NewtonMillimeterPerMeter;
                        case ViewSheetKind.Sheet17:
                            return TorquePerLengthUnit.PoundForceFootPerFoot;
                        case ViewSheetKind.Sheet18:
                            return TorquePerLengthUnit.PoundForceInchPerFoot;
                        case ViewSheetKind.Sheet19:
                            return TorquePerLengthUnit.TonneForceCentimeterPerMeter;
                        case ViewSheetKind.Sheet20:
                            return TorquePerLengthUnit.TonneForceMeterPerMeter;
                        case ViewSheetKind.Sheet21:
                            return TorquePerLengthUnit.TonneForceMillimeterPerMeter;
                    }
                    // Reached by ViewSheetKind values outside the listed members, such as an
                    // undefined number parsed from a numeric string.
                    return null;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Multiplies by 100, so 3 N·m/m becomes 300 N·cm/m.
        /// </summary>
        public static double ConvertTorquePerLength15To14(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, TorquePerLengthUnit.NewtonMeterPerMeter, TorquePerLengthUnit.NewtonCentimeterPerMeter);
        }
        /// <summary>
        /// Divides by 100, so 300 N·cm/m becomes 3 N·m/m.
        /// </summary>
        public static double ConvertTorquePerLength14To15(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, TorquePerLengthUnit.NewtonCentimeterPerMeter, TorquePerLengthUnit.NewtonMeterPerMeter);
        }

        /// <summary>
        /// Multiplies by 1,000, so 3 N·m/m becomes 3,000 N·mm/m.
        /// </summary>
        public static double ConvertTorquePerLength15To16(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, TorquePerLengthUnit.NewtonMeterPerMeter, TorquePerLengthUnit.NewtonMillimeterPerMeter);
        }
        /// <summary>
        /// Divides by 1,000, so 3,000 N·mm/m becomes 3 N·m/m.
        /// </summary>
        public static double ConvertTorquePerLength16To15(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, TorquePerLengthUnit.NewtonMillimeterPerMeter, TorquePerLengthUnit.NewtonMeterPerMeter);
        }

        /// <summary>
        /// One pound-force foot per foot is about 4.448 N·m/m, so 4.448 N·m/m becomes about 1.
        /// </summary>
        public static double ConvertTorquePerLength15To17(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, TorquePerLengthUnit.NewtonMeterPerMeter, TorquePerLengthUnit.PoundForceFootPerFoot);
        }
        /// <summary>
        /// Multiplies by about 4.448, so 10 pound-force feet per foot become about 44.48 N·m/m.
        /// </summary>
        public static double ConvertTorquePerLength17To15(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, TorquePerLengthUnit.PoundForceFootPerFoot, TorquePerLengthUnit.NewtonMeterPerMeter);
        }

        /// <summary>
        /// One tonne-force meter per meter is 9,806.65 N·m/m, so 19,613.3 N·m/m becomes 2.
        /// </summary>
        public static double ConvertTorquePerLength15To20(this double a)
        {
            var qv = (QuantityValue)a;
            return UnitConverter.Convert(qv, TorquePerLengthUnit.NewtonMeterPerMeter, TorquePerLengthUnit.TonneForceMeterPerMeter);
        }
        #endregion


    }
}

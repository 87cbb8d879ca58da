/*
 * Converts double values between units of duration, electric conductivity, energy and force per
 * length, handing all arithmetic to UnitsNet's static UnitConverter. There are two kinds of
 * method. Fixed-pair extension methods convert between a hard-coded source and target unit.
 * Parsed-unit pairs convert between a unit chosen at run time and the quantity's base unit
 * (siemens per meter, joule, newton per meter). A parsed-unit method first rejects NaN and
 * infinite input, then passes the caller's unit object to a private parser that maps an app enum
 * value, or a string naming one, to a UnitsNet unit or null. No state is shared, so the methods
 * can be called in any order.
 */
using UnitsNet.Units;
using UnitsNet;
using System;
using Diagnostics;
using Resources;
using Settings.Options;

namespace UnitConversions
{
    public static partial class DoubleUnitExtensions
    {
        /// <summary>
        /// Maps a LineStyle value, or a string that names one, to a DurationUnit. Style1 to Style4
        /// give millisecond, second, minute and hour; anything else gives null.
        /// </summary>
        private static DurationUnit? ParseDurationUnit(object Unit)
        {
            // A null unit, or an object whose ToString returns null, yields null before any
            // parsing is tried.
            if (Unit == null) return null;
            else if (Unit.ToString() == null) return null;
            else
            {
                // Only an exact string is parsed. A boxed LineStyle goes straight to the switch,
                // and any other type, such as an int, falls to default and yields null.
                if (Unit.GetType() == typeof(string))
                {
                    // The generic Enum.TryParse here is case-sensitive and also accepts numeric
                    // text. A string it rejects is lower-cased, but this switch has no string
                    // cases, so that string ends in null.
                    if (Enum.TryParse(Unit.ToString(), out LineStyle tempUnit)) Unit = tempUnit;
                        else Unit = Unit.ToString().ToLower();
                }

                switch (Unit)
                {
                    case LineStyle.Style1:
                        return DurationUnit.Millisecond;
                    case LineStyle.Style2:
                        return DurationUnit.Second;
                    case LineStyle.Style3:
                        return DurationUnit.Minute;
                    case LineStyle.Style4:
                        return DurationUnit.Hour;
                    default:
                        return null;
                }
            }
        }
        /// <summary>
        /// Convert duration from second to hour
        /// </summary>
        public static double ConvertDurationUnit9ToUnit2(this double p)
        {
            // 7200 seconds gives 2 hours. Unlike the parsed-unit methods, the fixed-pair methods
            // do no NaN or infinity check and no logging, so the value goes straight to
            // UnitConverter.
            QuantityValue quantity = p;
            return UnitConverter.Convert(quantity, DurationUnit.Second, DurationUnit.Hour);
        }

        public static double ConvertDurationUnit2ToUnit9(this double p)
        {
            // 1.5 hours gives 5400 seconds.
            QuantityValue quantity = p;
            return UnitConverter.Convert(quantity, DurationUnit.Hour, DurationUnit.Second);
        }

        public static double ConvertDurationUnit9ToUnit5(this double p)
        {
            // 1.5 seconds gives 1500 milliseconds.
            QuantityValue quantity = p;
            return UnitConverter.Convert(quantity, DurationUnit.Second, DurationUnit.Millisecond);
        }

        public static double ConvertDurationUnit5ToUnit9(this double p)
        {
            // 250 milliseconds gives 0.25 seconds.
            QuantityValue quantity = p;
            return UnitConverter.Convert(quantity, DurationUnit.Millisecond, DurationUnit.Second);
        }

        public static double ConvertDurationUnit9ToUnit6(this double p)
        {
            // 90 seconds gives 1.5 minutes.
            QuantityValue quantity = p;
            return UnitConverter.Convert(quantity, DurationUnit.Second, DurationUnit.Minute);
        }

        public static double ConvertDurationUnit6ToUnit9(this double p)
        {
            // 2 minutes gives 120 seconds.
            QuantityValue quantity = p;
            return UnitConverter.Convert(quantity, DurationUnit.Minute, DurationUnit.Second);
        }
        #region ElectricConductivityUnit

        /// <summary>
        /// Reads a as a value in the parsed unit and returns it in siemens per meter. For example,
        /// 5 with ViewOrientation.Orientation1 (siemens per centimeter) gives 500.
        /// </summary>
        public static double ConvertElectricConductivityFromParsedUnit(this double a, object Unit)
        {
            // NaN or infinite input is logged with StringTable.aAW and returned as NaN without the
            // unit ever being parsed.
            if (double.IsNaN(a) || double.IsInfinity(a))
            {
                Logger.Error(StringTable.aAW());
                return double.NaN;
            }
            else
            {
                QuantityValue quantity = a;

                var baseUnit = ElectricConductivityUnit.SiemensPerMeter;
                // Null here means the unit was null, a non-ViewOrientation object, or a string
                // that does not parse as a ViewOrientation.
                ElectricConductivityUnit? Units = ParseElectricConductivityUnit(Unit);
                // UnitConverter.Convert takes source and then target, so this converts from the
                // parsed unit into the base unit.
                if (Units != null) return UnitConverter.Convert(quantity, Units, baseUnit);

                // An unknown unit is logged with StringTable.aAw rather than aAW. The caller still
                // only sees NaN, the same result as for bad input.
                Logger.Error(StringTable.aAw());
                return double.NaN;
            }
        }

        /// <summary>
        /// This is the inverse of the method above: a is in siemens per meter and the result is in
        /// the parsed unit. For example, 1 with Orientation2 (siemens per inch) gives 0.0254.
        /// </summary>
        public static double ConvertElectricConductivityToParsedUnit(this double a, object Unit)
        {
            if (double.IsNaN(a) || double.IsInfinity(a))
            {
                Logger.Error(StringTable.aAW());
                return double.NaN;
            }
            else
            {
                QuantityValue quantity = a;

                var baseUnit = ElectricConductivityUnit.SiemensPerMeter;
                ElectricConductivityUnit? Units = ParseElectricConductivityUnit(Unit);
                // The base unit comes first here, which is the reverse of the From method.
                if (Units != null) return UnitConverter.Convert(quantity, baseUnit, Units);

                Logger.Error(StringTable.aAw());
                return double.NaN;
            }
        }

        /// <summary>
        /// Maps the four ViewOrientation members to conductivity units. It follows the same null
        /// and string rules as the duration parser, and with no string cases any unparsed text
        /// gives null.
        /// </summary>
        private static ElectricConductivityUnit? ParseElectricConductivityUnit(object Unit)
        {
            if (Unit == null) return null;
            else if (Unit.ToString() == null) return null;
            else
            {
                if (Unit.GetType() == typeof(string))
                {
                    if (Enum.TryParse(Unit.ToString(), out ViewOrientation tempUnit)) Unit = tempUnit;
                    else Unit = Unit.ToString().ToLower();
                }

                switch (Unit)
                {
                    case ViewOrientation.Orientation1:
                        return ElectricConductivityUnit.SiemensPerCentimeter;
                    case ViewOrientation.Orientation2:
                        return ElectricConductivityUnit.SiemensPerInch;
                    case ViewOrientation.Orientation3:
                        return ElectricConductivityUnit.SiemensPerFoot;
                    case ViewOrientation.Orientation4:
                        // Orientation4 is the base unit itself, so both parsed-unit methods return
                        // the input unchanged for it.
                        return ElectricConductivityUnit.SiemensPerMeter;
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Convert electric conductivity from siemens per meter to siemens per centimeter
        /// </summary>
        public static double ConvertElectricConductivityUnit3ToUnit13(this double p)
        {
            QuantityValue quantity = p;
            // 1 S/m gives 0.01 S/cm.
            return UnitConverter.Convert(quantity, ElectricConductivityUnit.SiemensPerMeter, ElectricConductivityUnit.SiemensPerCentimeter);
        }

        public static double ConvertElectricConductivityUnit13ToUnit3(this double p)
        {
            QuantityValue quantity = p;
            // 0.5 S/cm gives 50 S/m.
            return UnitConverter.Convert(quantity, ElectricConductivityUnit.SiemensPerCentimeter, ElectricConductivityUnit.SiemensPerMeter);
        }

        public static double ConvertElectricConductivityUnit3ToUnit1(this double p)
        {
            QuantityValue quantity = p;
            // 1 S/m gives 0.3048 S/ft, because a foot is 0.3048 m.
            return UnitConverter.Convert(quantity, ElectricConductivityUnit.SiemensPerMeter, ElectricConductivityUnit.SiemensPerFoot);
        }

        public static double ConvertElectricConductivityUnit1ToUnit3(this double p)
        {
            QuantityValue quantity = p;
            // 1 S/ft gives about 3.2808 S/m.
            return UnitConverter.Convert(quantity, ElectricConductivityUnit.SiemensPerFoot, ElectricConductivityUnit.SiemensPerMeter);
        }

        public static double ConvertElectricConductivityUnit3ToUnit2(this double p)
        {
            QuantityValue quantity = p;
            // 1 S/m gives 0.0254 S/in, because an inch is 0.0254 m.
            return UnitConverter.Convert(quantity, ElectricConductivityUnit.SiemensPerMeter, ElectricConductivityUnit.SiemensPerInch);
        }

        public static double ConvertElectricConductivityUnit2ToUnit3(this double p)
        {
            QuantityValue quantity = p;
            // 1 S/in gives about 39.37 S/m.
            return UnitConverter.Convert(quantity, ElectricConductivityUnit.SiemensPerInch, ElectricConductivityUnit.SiemensPerMeter);
        }

        #endregion
        #region EnergyUnit

        /// <summary>
        /// Convert energy from joule to British thermal unit
        /// </summary>
        public static double ConvertEnergyUnit15ToUnit1(this double p)
        {
            QuantityValue quantity = p;
            // About 1055.06 joules make one BTU, so 2110.11 J gives about 2.
            return UnitConverter.Convert(quantity, EnergyUnit.Joule, EnergyUnit.BritishThermalUnit);
        }

        public static double ConvertEnergyUnit1ToUnit15(this double p)
        {
            QuantityValue quantity = p;
            // 3 BTU gives about 3165.17 J.
            return UnitConverter.Convert(quantity, EnergyUnit.BritishThermalUnit, EnergyUnit.Joule);
        }

        /// <summary>
        /// Reads a in the parsed energy unit and returns joules. For example, 2 with
        /// ColorScheme.Scheme5 (kilowatt hour) gives 7,200,000.
        /// </summary>
        public static double ConvertEnergyFromParsedUnit(this double a, object Unit)
        {
            // NaN or infinity is logged and returned as NaN before the unit is looked at.
            if (double.IsNaN(a) || double.IsInfinity(a))
            {
                Logger.Error(StringTable.aAW());
                return double.NaN;
            }
            else
            {
                QuantityValue quantity = a;

                // Joule is the base unit for both energy parsed-unit methods.
                var joule = EnergyUnit.Joule;
                EnergyUnit? Units = ParseEnergyUnit(Unit);
                // The parsed unit is the source and joule is the target.
                if (Units != null) return UnitConverter.Convert(quantity, Units, joule);

                Logger.Error(StringTable.aAw());
                return double.NaN;
            }
        }

        /// <summary>
        /// Reads a in joules and returns it in the parsed unit. For example, 3,600,000 with Scheme5
        /// gives 1 kilowatt hour.
        /// </summary>
        public static double ConvertEnergyToParsedUnit(this double a, object Unit)
        {
            if (double.IsNaN(a) || double.IsInfinity(a))
            {
                Logger.Error(StringTable.aAW());
                return double.NaN;
            }
            else
            {
                QuantityValue quantity = a;

                var joule = EnergyUnit.Joule;
                EnergyUnit? Units = ParseEnergyUnit(Unit);
                // Joule is the source here, which is the reverse of ConvertEnergyFromParsedUnit.
                if (Units != null) return UnitConverter.Convert(quantity, joule, Units);

                Logger.Error(StringTable.aAw());
                return double.NaN;
            }
        }

        /// <summary>
        /// Maps the nine ColorScheme members to energy units. Unlike the other parsers, it also
        /// matches strings against string-table aliases.
        /// </summary>
        private static EnergyUnit? ParseEnergyUnit(object Unit)
        {
            if (Unit == null) return null;
            else if (Unit.ToString() == null) return null;
            else
            {
                if (Unit.GetType() == typeof(string))
                {
                    // A string naming a ColorScheme member (case-sensitive) becomes that enum
                    // value. Any other string is lower-cased, so an alias can only match if it is
                    // itself lower case.
                    if (Enum.TryParse(Unit.ToString(), out ColorScheme tempUnit)) Unit = tempUnit;
                    else Unit = Unit.ToString().ToLower();
                }

                // Each case pairs an enum constant with an optional string pattern. Cases are
                // tested in order and the first match wins.
                switch (Unit)
                {
                    case ColorScheme.Scheme1:
                    case string s when s == StringTable.aad():
                        return EnergyUnit.BritishThermalUnit;
                    case ColorScheme.Scheme2:
                    // Joule accepts either of two string aliases.
                    case string s when s == StringTable.aaE() || s == StringTable.aae():
                        return EnergyUnit.Joule;
                    case ColorScheme.Scheme3:
                    case string s when s == StringTable.aaF():
                        return EnergyUnit.KilobritishThermalUnit;
                    case ColorScheme.Scheme4:
                    case string s when s == StringTable.aaf():
                        return EnergyUnit.Kilojoule;
                    case ColorScheme.Scheme5:
                    case string s when s == StringTable.aaG():
                        return EnergyUnit.KilowattHour;
                    case ColorScheme.Scheme6:
                    case string s when s == StringTable.aag():
                        return EnergyUnit.MegabritishThermalUnit;
                    // Megajoule and megawatt hour have no string alias and can only be reached
                    // through Scheme7 and Scheme8.
                    case ColorScheme.Scheme7:
                        return EnergyUnit.Megajoule;
                    case ColorScheme.Scheme8:
                        return EnergyUnit.MegawattHour;
                    case ColorScheme.Scheme9:
                    case string s when s == StringTable.aaH():
                        return EnergyUnit.WattHour;
                    // Unknown strings, other types and undefined enum values give null, which the
                    // callers log and turn into NaN.
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Convert energy from joule to kilowatt hour
        /// </summary>
        public static double ConvertEnergyUnit15ToUnit21(this double p)
        {
            QuantityValue quantity = p;
            // 3,600,000 J gives 1 kWh.
            return UnitConverter.Convert(quantity, EnergyUnit.Joule, EnergyUnit.KilowattHour);
        }

        public static double ConvertEnergyUnit21ToUnit15(this double p)
        {
            QuantityValue quantity = p;
            // 0.5 kWh gives 1,800,000 J.
            return UnitConverter.Convert(quantity, EnergyUnit.KilowattHour, EnergyUnit.Joule);
        }

        public static double ConvertEnergyUnit15ToUnit22(this double p)
        {
            QuantityValue quantity = p;
            // A million BTU is about 1.055 × 10^9 J, so 1,055,055,853 J gives about 1.
            return UnitConverter.Convert(quantity, EnergyUnit.Joule, EnergyUnit.MegabritishThermalUnit);
        }

        public static double ConvertEnergyUnit22ToUnit15(this double p)
        {
            QuantityValue quantity = p;
            // 2 MBtu gives about 2.11 × 10^9 J.
            return UnitConverter.Convert(quantity, EnergyUnit.MegabritishThermalUnit, EnergyUnit.Joule);
        }
        #endregion

        #region ForcePerLengthUnit

        /// <summary>
        /// Reads a in the parsed force-per-length unit and returns newtons per meter. For example,
        /// 3 with ElementCategoryKind.Category14 (kilonewton per meter) gives 3000.
        /// </summary>
        public static double ConvertForcePerLengthFromParsedUnit(this double a, object Unit)
        {
            // NaN or infinity is logged and returned as NaN, and the unit is never parsed.
            if (double.IsNaN(a) || double.IsInfinity(a))
            {
                Logger.Error(StringTable.aAW());
                return double.NaN;
            }
            else
            {
                QuantityValue quantity = a;

                var NewtonPerMeter = ForcePerLengthUnit.NewtonPerMeter;
                ForcePerLengthUnit? Units = ParseForcePerLengthUnit(Unit);
                // Converts from the parsed unit to the newton-per-meter base.
                if (Units != null) return UnitConverter.Convert(quantity, Units, NewtonPerMeter);

                Logger.Error(StringTable.aAw());
                return double.NaN;
            }
        }

        /// <summary>
        /// Reads a in newtons per meter and returns it in the parsed unit. For example, 4903.325
        /// with Category11 (kilogram-force per meter) gives 500.
        /// </summary>
        public static double ConvertForcePerLengthToParsedUnit(this double a, object Unit)
        {
            if (double.IsNaN(a) || double.IsInfinity(a))
            {
                Logger.Error(StringTable.aAW());
                return double.NaN;
            }
            else
            {
                QuantityValue quantity = a;

                var NewtonPerMeter = ForcePerLengthUnit.NewtonPerMeter;
                ForcePerLengthUnit? Units = ParseForcePerLengthUnit(Unit);
                // The base unit is the source here, which is the inverse of the From method.
                if (Units != null) return UnitConverter.Convert(quantity, NewtonPerMeter, Units);

                Logger.Error(StringTable.aAw());
                return double.NaN;
            }
        }

        /// <summary>
        /// Maps the ElementCategoryKind members Category1 through Category38 to force-per-length
        /// units. There are no string aliases, so only enum values or strings naming them succeed;
        /// everything else yields null.
        /// </summary>
        private static ForcePerLengthUnit? ParseForcePerLengthUnit(object Unit)
        {
            if (Unit == null) return null;
            else if (Unit.ToString() == null) return null;
            else
            {
                if (Unit.GetType() == typeof(string))
                {
                    // The parse is case-sensitive, and rejected strings are lower-cased yet can
                    // never match a case in this switch.
                    if (Enum.TryParse(Unit.ToString(), out ElementCategoryKind tempUnit)) Unit = tempUnit;
                    else Unit = Unit.ToString().ToLower();
                }

                switch (Unit)
                {
                    case ElementCategoryKind.Category1:
                        return ForcePerLengthUnit.CentinewtonPerCentimeter;
                    case ElementCategoryKind.Category2:
                        return ForcePerLengthUnit.CentinewtonPerMeter;
                    case ElementCategoryKind.Category3:
                        return ForcePerLengthUnit.CentinewtonPerMillimeter;
                    case ElementCategoryKind.Category4:
                        return ForcePerLengthUnit.DecanewtonPerCentimeter;
                    case ElementCategoryKind.Category5:
                        return ForcePerLengthUnit.DecanewtonPerMeter;
                    case ElementCategoryKind.Category6:
                        return ForcePerLengthUnit.DecanewtonPerMillimeter;
                    case ElementCategoryKind.Category7:
                        return ForcePerLengthUnit.DecinewtonPerCentimeter;
                    case ElementCategoryKind.Category8:
                        return ForcePerLengthUnit.DecinewtonPerMeter;
                    case ElementCategoryKind.Category9:
                        return ForcePerLengthUnit.DecinewtonPerMillimeter;
                    case ElementCategoryKind.Category10:
                        return ForcePerLengthUnit.KilogramForcePerCentimeter;
                    case ElementCategoryKind.Category11:
                        return ForcePerLengthUnit.KilogramForcePerMeter;
                    case ElementCategoryKind.Category12:
                        return ForcePerLengthUnit.KilogramForcePerMillimeter;
                    case ElementCategoryKind.Category13:
                        return ForcePerLengthUnit.KilonewtonPerCentimeter;
                    case ElementCategoryKind.Category14:
                        return ForcePerLengthUnit.KilonewtonPerMeter;
                    case ElementCategoryKind.Category15:
                        return ForcePerLengthUnit.KilonewtonPerMillimeter;
                    case ElementCategoryKind.Category16:
                        return ForcePerLengthUnit.KilopoundForcePerFoot;
                    case ElementCategoryKind.Category17:
                        return ForcePerLengthUnit.KilopoundForcePerInch;
                    case ElementCategoryKind.Category18:
                        return ForcePerLengthUnit.MeganewtonPerCentimeter;
                    case ElementCategoryKind.Category19:
                        return ForcePerLengthUnit.MeganewtonPerMeter;
                    case ElementCategoryKind.Category20:
                        return ForcePerLengthUnit.MeganewtonPerMillimeter;
                    case ElementCategoryKind.Category21:
                        return ForcePerLengthUnit.MicronewtonPerCentimeter;
                    case ElementCategoryKind.Category22:
                        return ForcePerLengthUnit.MicronewtonPerMeter;
                    case ElementCategoryKind.Category23:
                        return ForcePerLengthUnit.MicronewtonPerMillimeter;
                    case ElementCategoryKind.Category24:
                        return ForcePerLengthUnit.MillinewtonPerCentimeter;
                    case ElementCategoryKind.Category25:
                        return ForcePerLengthUnit.MillinewtonPerMeter;
                    case ElementCategoryKind.Category26:
                        return ForcePerLengthUnit.MillinewtonPerMillimeter;
                    case ElementCategoryKind.Category27:
                        return ForcePerLengthUnit.NanonewtonPerCentimeter;
                    case ElementCategoryKind.Category28:
                        return ForcePerLengthUnit.NanonewtonPerMeter;
                    case ElementCategoryKind.Category29:
                        return ForcePerLengthUnit.NanonewtonPerMillimeter;
                    case ElementCategoryKind.Category30:
                        return ForcePerLengthUnit.NewtonPerCentimeter;
                    case ElementCategoryKind.Category31:
                        // Category31 is the newton-per-meter base itself, so conversions with it
                        // leave the value unchanged.
                        return ForcePerLengthUnit.NewtonPerMeter;
                    case ElementCategoryKind.Category32:
                        return ForcePerLengthUnit.NewtonPerMillimeter;
                    case ElementCategoryKind.Category33:
                        return ForcePerLengthUnit.PoundForcePerFoot;
                    case ElementCategoryKind.Category34:
                        return ForcePerLengthUnit.PoundForcePerInch;
                    case ElementCategoryKind.Category35:
                        return ForcePerLengthUnit.PoundForcePerYard;
                    case ElementCategoryKind.Category36:
                        return ForcePerLengthUnit.TonneForcePerCentimeter;
                    case ElementCategoryKind.Category37:
                        return ForcePerLengthUnit.TonneForcePerMeter;
                    case ElementCategoryKind.Category38:
                        return ForcePerLengthUnit.TonneForcePerMillimeter;
                    default:
                        return null;
                }
            }
        }
        public static double ConvertForcePerLengthUnit31ToUnit10(this double p)
        {
            QuantityValue quantity = p;
            // One kilogram-force is 9.80665 N, so 980.665 N/m gives 1 kgf/cm.
            return UnitConverter.Convert(quantity, ForcePerLengthUnit.NewtonPerMeter, ForcePerLengthUnit.KilogramForcePerCentimeter);
        }
        
        public static double ConvertForcePerLengthUnit10ToUnit31(this double p)
        {
            QuantityValue quantity = p;
            // 2 kgf/cm gives 1961.33 N/m.
            return UnitConverter.Convert(quantity, ForcePerLengthUnit.KilogramForcePerCentimeter, ForcePerLengthUnit.NewtonPerMeter);
        }
        
        public static double ConvertForcePerLengthUnit31ToUnit11(this double p)
        {
            QuantityValue quantity = p;
            // 9.80665 N/m gives 1 kgf/m.
            return UnitConverter.Convert(quantity, ForcePerLengthUnit.NewtonPerMeter, ForcePerLengthUnit.KilogramForcePerMeter);
        }
        

        public static double ConvertForcePerLengthUnit11ToUnit31(this double p)
        {
            QuantityValue quantity = p;
            // 10 kgf/m gives 98.0665 N/m.
            return UnitConverter.Convert(quantity, ForcePerLengthUnit.KilogramForcePerMeter, ForcePerLengthUnit.NewtonPerMeter);
        }

        public static double ConvertForcePerLengthUnit31ToUnit12(this double p)
        {
            QuantityValue quantity = p;
            // 9806.65 N/m gives 1 kgf/mm.
            return UnitConverter.Convert(quantity, ForcePerLengthUnit.NewtonPerMeter, ForcePerLengthUnit.KilogramForcePerMillimeter);
        }

        public static double ConvertForcePerLengthUnit12ToUnit31(this double p)
        {
            QuantityValue quantity = p;
            // 0.1 kgf/mm gives 980.665 N/m.
            return UnitConverter.Convert(quantity, ForcePerLengthUnit.KilogramForcePerMillimeter, ForcePerLengthUnit.NewtonPerMeter);
        }

        public static double ConvertForcePerLengthUnit31ToUnit13(this double p)
        {
            QuantityValue quantity = p;
            // 100,000 N/m gives 1 kN/cm.
            return UnitConverter.Convert(quantity, ForcePerLengthUnit.NewtonPerMeter, ForcePerLengthUnit.KilonewtonPerCentimeter);
        }

        public static double ConvertForcePerLengthUnit13ToUnit31(this double p)
        {
            QuantityValue quantity = p;
            // 0.02 kN/cm gives 2000 N/m.
            return UnitConverter.Convert(quantity, ForcePerLengthUnit.KilonewtonPerCentimeter, ForcePerLengthUnit.NewtonPerMeter);
        }

        public static double ConvertForcePerLengthUnit31ToUnit14(this double p)
        {
            QuantityValue quantity = p;
            // 2500 N/m gives 2.5 kN/m.
            return UnitConverter.Convert(quantity, ForcePerLengthUnit.NewtonPerMeter, ForcePerLengthUnit.KilonewtonPerMeter);
        }

        public static double ConvertForcePerLengthUnit14ToUnit31(this double p)
        {
            QuantityValue quantity = p;
            // 1.2 kN/m gives 1200 N/m.
            return UnitConverter.Convert(quantity, ForcePerLengthUnit.KilonewtonPerMeter, ForcePerLengthUnit.NewtonPerMeter);
        }

        public static double ConvertForcePerLengthUnit31ToUnit15(this double p)
        {
            QuantityValue quantity = p;
            // 1,000,000 N/m gives 1 kN/mm.
            return UnitConverter.Convert(quantity, ForcePerLengthUnit.NewtonPerMeter, ForcePerLengthUnit.KilonewtonPerMillimeter);
        }

        public static double ConvertForcePerLengthUnit15ToUnit31(this double p)
        {
            QuantityValue quantity = p;
            // 0.003 kN/mm gives 3000 N/m.
            return UnitConverter.Convert(quantity, ForcePerLengthUnit.KilonewtonPerMillimeter, ForcePerLengthUnit.NewtonPerMeter);
        }

        public static double ConvertForcePerLengthUnit31ToUnit16(this double p)
        {
            QuantityValue quantity = p;
            // One kilopound-force per foot is 1000 lbf over 0.3048 m, about 14,593.9 N/m, so that
            // value gives about 1.
            return UnitConverter.Convert(quantity, ForcePerLengthUnit.NewtonPerMeter, ForcePerLengthUnit.KilopoundForcePerFoot);
        }

        public static double ConvertForcePerLengthUnit16ToUnit31(this double p)
        {
            QuantityValue quantity = p;
            // 2 kilopound-force per foot gives about 29,187.8 N/m.
            return UnitConverter.Convert(quantity, ForcePerLengthUnit.KilopoundForcePerFoot, ForcePerLengthUnit.NewtonPerMeter);
        }
        #endregion



    }
}

/*
 * Extension methods on double that convert physical quantities through the UnitsNet UnitConverter.
 * There are two kinds. Fixed-pair converters each hard-code a source and a target unit and do not
 * check their input. Named-unit converters take a unit identifier object, resolve it through a
 * private resolver, and convert into or out of a base unit: joule, newton per meter or newton.
 * When the value is NaN or infinite, or the unit cannot be resolved, they log an error and return
 * NaN instead of throwing. No state is shared, so calls need no order; chaining FromNamedUnit and
 * then ToNamedUnit converts between any two resolvable units of one quantity.
 */
using System;
using UnitsNet;
using UnitsNet.Units;
using static Diagnostics2.Logger;
using static Contouring.Text.StringTable;
using EnergyUnitCode = UnitNameEnums.EnergyUnitCode;
using ForcePerLengthUnitCode = UnitNameEnums.ForcePerLengthUnitCode;

namespace UnitConversion
{
    public static partial class UnitConversionExtensions
    {


		#region ElectricConductivity

		/// <summary>
		/// Both the numerator and the denominator are scaled by one hundredth, so centisiemens per
		/// centimeter and siemens per meter are the same size. An input of 5 therefore returns 5,
		/// up to floating-point rounding.
		/// </summary>
		public static double ConvertCentisiemensPerCentimeterToSiemensPerMeter(this double a)
        {
            return UnitConverter.Convert(a, ElectricConductivityUnit.CentisiemensPerCentimeter, ElectricConductivityUnit.SiemensPerMeter);
        }
        /// <summary>
        /// A foot is 0.3048 m, so 1 S/m becomes 0.3048 S/ft. The reverse method below divides by
        /// the same factor.
        /// </summary>
        public static double ConvertSiemensPerMeterToSiemensPerFoot(this double a)
        {
            return UnitConverter.Convert(a, ElectricConductivityUnit.SiemensPerMeter, ElectricConductivityUnit.SiemensPerFoot);
        }
        public static double ConvertSiemensPerFootToSiemensPerMeter(this double a)
        {
            return UnitConverter.Convert(a, ElectricConductivityUnit.SiemensPerFoot, ElectricConductivityUnit.SiemensPerMeter);
        }

		/// <summary>
		/// The inch is 0.0254 m, so 1 S/m gives 0.0254 S/in. ConvertSiemensPerInchToSiemensPerMeter
		/// undoes this.
		/// </summary>
		public static double ConvertSiemensPerMeterToSiemensPerInch(this double a)
		{
			return UnitConverter.Convert(a, ElectricConductivityUnit.SiemensPerMeter, ElectricConductivityUnit.SiemensPerInch);
		}
		public static double ConvertSiemensPerInchToSiemensPerMeter(this double a)
		{
			return UnitConverter.Convert(a, ElectricConductivityUnit.SiemensPerInch, ElectricConductivityUnit.SiemensPerMeter);
		}

		#endregion

		#region Energy

		/// <summary>
		/// UnitsNet takes one British thermal unit as about 1055.06 joules, so 1055.06 here returns
		/// about 1. None of the fixed-pair helpers in this file check for NaN or infinity.
		/// </summary>
		public static double ConvertJouleToBritishThermalUnit(this double a)
		{
			return UnitConverter.Convert(a, EnergyUnit.Joule, EnergyUnit.BritishThermalUnit);
		}

		public static double ConvertBritishThermalUnitToJoule(this double a)
		{
			return UnitConverter.Convert(a, EnergyUnit.BritishThermalUnit, EnergyUnit.Joule);
		}


		/// <summary>
		/// Converts a value given in the unit named by b into joules, the base shared by the energy
		/// helpers. Example: 1.0.EnergyFromNamedUnit(EnergyUnitCode.qx) resolves to KilowattHour
		/// and returns 3,600,000.
		/// </summary>
		public static double EnergyFromNamedUnit(this double a, object b)
		{
			// NaN and both infinities are rejected before the unit is looked up, so a bad value is
			// reported even when b is also unresolvable. Zero and negative finite values pass
			// through.
			if (double.IsNaN(a) || double.IsInfinity(a))
			{
				LogError(NotConvertReason());
				return double.NaN;
			}

			// A null result covers several inputs: a null b, an unrecognised string, an enum value
			// outside the mapped members, and any other object type, including an EnergyUnit
			// passed in directly.
			var val1 = ToEnergyUnit(b);
			if (val1 == null)
			{
				// The two error paths log different messages, NotConvertReason for a bad value and
				// NotConvertNaN for an unresolvable unit, so the log shows which check failed.
				LogError(NotConvertNaN());
				return double.NaN;
			}

			var val2 = UnitConverter.Convert(a, val1.Value, EnergyUnit.Joule);

			return val2;
		}

		/// <summary>
		/// Inverse of EnergyFromNamedUnit: a is taken in joules and returned in the unit b names,
		/// so 3,600,000 with EnergyUnitCode.qx gives 1. The same NaN, infinity and unknown-unit
		/// rules apply, and the value check comes first.
		/// </summary>
		public static double EnergyToNamedUnit(this double a, object b)
		{

			if (double.IsNaN(a) || double.IsInfinity(a))
			{
				LogError(NotConvertReason());
				return double.NaN;
			}

			var val1 = ToEnergyUnit(b);
			if (val1 == null)
			{
				LogError(NotConvertNaN());
				return double.NaN;
			}

			var val2 = UnitConverter.Convert(a, EnergyUnit.Joule, val1.Value);

			return val2;
		}


		/// <summary>
		/// Resolves a unit identifier to an EnergyUnit and returns null when it cannot, never
		/// throwing. Both named-unit energy methods rely on that null to log and return NaN.
		/// </summary>
		private static EnergyUnit? ToEnergyUnit(object ob)
		{
			// An object whose ToString returns null is treated like a null reference, because the
			// string path below calls ToString again.
			if (ob == null || ob.ToString() == null)
				return null;

            // The exact type check sends only real strings down this path. Enum.TryParse is
            // case-sensitive here and also accepts numeric text, so a digit string becomes the
            // enum value with that number. A number outside the mapped members later falls to
            // default and yields null. Text that fails to parse is lowercased for the key
            // comparisons below.
            if (ob.GetType() == typeof(string))
            {
                if (Enum.TryParse(ob.ToString(), out EnergyUnitCode enumOBJ))
                    ob = enumOBJ;
                else
                    ob = ob.ToString().ToLower();
            }

            // A string that names an enum member is resolved by the enum branch, so it takes
            // precedence over any key that equals the same text.
            switch (ob)
			{
				case EnergyUnitCode enumV:
					switch (enumV)
					{
						case EnergyUnitCode.qv:
							return EnergyUnit.BritishThermalUnit;
						case EnergyUnitCode.qW:
							return EnergyUnit.Joule;
						case EnergyUnitCode.qw:
							return EnergyUnit.KilobritishThermalUnit;
						case EnergyUnitCode.qX:
							return EnergyUnit.Kilojoule;
						case EnergyUnitCode.qx:
							return EnergyUnit.KilowattHour;
						case EnergyUnitCode.qY:
							return EnergyUnit.MegabritishThermalUnit;
						case EnergyUnitCode.qy:
							return EnergyUnit.Megajoule;
						case EnergyUnitCode.qZ:
							return EnergyUnit.MegawattHour;
						case EnergyUnitCode.qz:
							return EnergyUnit.WattHour;
						default:
							return null;
					}
				// Each key is compared with == against the lowercased input, an exact ordinal
				// match, so a key matches only if it equals that lowercased text. JouleKey and
				// JouleSymbolKey both lead to Joule. Megajoule and MegawattHour have no key here,
				// so they are reachable only through the enum codes.
				case string strV:
					if (strV == BritishThermalUnitKey())
						return EnergyUnit.BritishThermalUnit;
					if (strV == KilowattHourKey())
						return EnergyUnit.KilowattHour;
					if (strV == JouleKey())
						return EnergyUnit.Joule;
					if (strV == MegabritishThermalUnitKey())
						return EnergyUnit.MegabritishThermalUnit;
					if (strV == KilojouleKey())
						return EnergyUnit.Kilojoule;
					if (strV == WattHourKey())
						return EnergyUnit.WattHour;
					if (strV == JouleSymbolKey())
						return EnergyUnit.Joule;
					if (strV == KilobritishThermalUnitKey())
						return EnergyUnit.KilobritishThermalUnit;
					return null;
				default:
					return null;
			}
		}


		/// <summary>
		/// 1 kWh is 3,600,000 J, so 7,200,000 here returns 2.
		/// </summary>
		public static double ConvertJouleToKilowattHour(this double a)
        {
            return UnitConverter.Convert(a, EnergyUnit.Joule, EnergyUnit.KilowattHour);
        }

        public static double ConvertKilowattHourToJoule(this double a)
        {
            return UnitConverter.Convert(a, EnergyUnit.KilowattHour, EnergyUnit.Joule);
        }


        /// <summary>
        /// MegabritishThermalUnit is a million British thermal units, about 1.055 billion joules,
        /// so values shrink by that factor in this direction and grow by it in the reverse method.
        /// </summary>
        public static double ConvertJouleToMegabritishThermalUnit(this double a)
        {
            return UnitConverter.Convert(a, EnergyUnit.Joule, EnergyUnit.MegabritishThermalUnit);
        }

        public static double ConvertMegabritishThermalUnitToJoule(this double a)
        {
            return UnitConverter.Convert(a, EnergyUnit.MegabritishThermalUnit, EnergyUnit.Joule);
        }

		#endregion

		#region ForcePerLength

        /// <summary>
        /// Follows the same pattern as EnergyFromNamedUnit, with newton per meter as the base. For
        /// example, 1.0.ForcePerLengthFromNamedUnit(ForcePerLengthUnitCode.RH) resolves to
        /// KilonewtonPerMeter and returns 1000.
        /// </summary>
        public static double ForcePerLengthFromNamedUnit(this double a, object b)
        {
            if (double.IsNaN(a) || double.IsInfinity(a))
            {
                LogError(NotConvertReason());
                return double.NaN;
            }

            var val1 = ToForcePerLengthUnit(b);
            if (val1 == null)
            {
                LogError(NotConvertNaN());
                return double.NaN;
            }

            var val2 = UnitConverter.Convert(a, val1.Value, ForcePerLengthUnit.NewtonPerMeter);

            return val2;
        }

        /// <summary>
        /// Converts from newton per meter into the unit b names, so 1000 with
        /// ForcePerLengthUnitCode.RH gives 1. The value is checked before the unit.
        /// </summary>
        public static double ForcePerLengthToNamedUnit(this double a, object b)
        {
            if (double.IsNaN(a) || double.IsInfinity(a))
            {
                LogError(NotConvertReason());
                return double.NaN;
            }

            var val1 = ToForcePerLengthUnit(b);
            if (val1 == null)
            {
                LogError(NotConvertNaN());
                return double.NaN;
            }

            var val2 = UnitConverter.Convert(a, ForcePerLengthUnit.NewtonPerMeter, val1.Value);

            return val2;
        }

		/// <summary>
		/// Unlike ToEnergyUnit, this resolver has no string-key branch, so only
		/// ForcePerLengthUnitCode values resolve. Null and null-ToString inputs return null as they
		/// do there.
		/// </summary>
		private static ForcePerLengthUnit? ToForcePerLengthUnit(object ob)
		{
			if (ob == null || ob.ToString() == null)
				return null;

			// Without braces, the else binds to the inner if, so it runs only for strings that
			// fail to parse. Those strings are lowercased but match no case in the switch below
			// and return null. Text input therefore works only as an enum member name or its
			// number.
			if (ob.GetType() == typeof(string))
				if (Enum.TryParse(ob.ToString(), out ForcePerLengthUnitCode enumOBJ))
					ob = enumOBJ;
				else
					ob = ob.ToString().ToLower();

			switch (ob)
			{
				// Each mapped code yields a different ForcePerLengthUnit. A code without a case,
				// such as an out-of-range number, returns null.
				case ForcePerLengthUnitCode enumV:
					switch (enumV)
					{
						case ForcePerLengthUnitCode.Ra:
							return ForcePerLengthUnit.CentinewtonPerCentimeter;
						case ForcePerLengthUnitCode.RB:
							return ForcePerLengthUnit.CentinewtonPerMeter;
						case ForcePerLengthUnitCode.Rb:
							return ForcePerLengthUnit.CentinewtonPerMillimeter;
						case ForcePerLengthUnitCode.RC:
							return ForcePerLengthUnit.DecanewtonPerCentimeter;
						case ForcePerLengthUnitCode.Rc:
							return ForcePerLengthUnit.DecanewtonPerMeter;
						case ForcePerLengthUnitCode.RD:
							return ForcePerLengthUnit.DecanewtonPerMillimeter;
						case ForcePerLengthUnitCode.Rd:
							return ForcePerLengthUnit.DecinewtonPerCentimeter;
						case ForcePerLengthUnitCode.RE:
							return ForcePerLengthUnit.DecinewtonPerMeter;
						case ForcePerLengthUnitCode.Re:
							return ForcePerLengthUnit.DecinewtonPerMillimeter;
						case ForcePerLengthUnitCode.RF:
							return ForcePerLengthUnit.KilogramForcePerCentimeter;
						case ForcePerLengthUnitCode.Rf:
							return ForcePerLengthUnit.KilogramForcePerMeter;
						case ForcePerLengthUnitCode.RG:
							return ForcePerLengthUnit.KilogramForcePerMillimeter;
						case ForcePerLengthUnitCode.Rg:
							return ForcePerLengthUnit.KilonewtonPerCentimeter;
						case ForcePerLengthUnitCode.RH:
							return ForcePerLengthUnit.KilonewtonPerMeter;
						case ForcePerLengthUnitCode.Rh:
							return ForcePerLengthUnit.KilonewtonPerMillimeter;
						case ForcePerLengthUnitCode.RI:
							return ForcePerLengthUnit.KilopoundForcePerFoot;
						case ForcePerLengthUnitCode.Ri:
							return ForcePerLengthUnit.KilopoundForcePerInch;
						case ForcePerLengthUnitCode.RJ:
							return ForcePerLengthUnit.MeganewtonPerCentimeter;
						case ForcePerLengthUnitCode.Rj:
							return ForcePerLengthUnit.MeganewtonPerMeter;
						case ForcePerLengthUnitCode.RK:
							return ForcePerLengthUnit.MeganewtonPerMillimeter;
						case ForcePerLengthUnitCode.Rk:
							return ForcePerLengthUnit.MicronewtonPerCentimeter;
						case ForcePerLengthUnitCode.RL:
							return ForcePerLengthUnit.MicronewtonPerMeter;
						case ForcePerLengthUnitCode.Rl:
							return ForcePerLengthUnit.MicronewtonPerMillimeter;
						case ForcePerLengthUnitCode.RM:
							return ForcePerLengthUnit.MillinewtonPerCentimeter;
						case ForcePerLengthUnitCode.Rm:
							return ForcePerLengthUnit.MillinewtonPerMeter;
						case ForcePerLengthUnitCode.RN:
							return ForcePerLengthUnit.MillinewtonPerMillimeter;
						case ForcePerLengthUnitCode.Rn:
							return ForcePerLengthUnit.NanonewtonPerCentimeter;
						case ForcePerLengthUnitCode.RO:
							return ForcePerLengthUnit.NanonewtonPerMeter;
						case ForcePerLengthUnitCode.Ro:
							return ForcePerLengthUnit.NanonewtonPerMillimeter;
						case ForcePerLengthUnitCode.RP:
							return ForcePerLengthUnit.NewtonPerCentimeter;
						case ForcePerLengthUnitCode.Rp:
							return ForcePerLengthUnit.NewtonPerMeter;
						case ForcePerLengthUnitCode.RQ:
							return ForcePerLengthUnit.NewtonPerMillimeter;
						case ForcePerLengthUnitCode.Rq:
							return ForcePerLengthUnit.PoundForcePerFoot;
						case ForcePerLengthUnitCode.RR:
							return ForcePerLengthUnit.PoundForcePerInch;
						case ForcePerLengthUnitCode.Rr:
							return ForcePerLengthUnit.PoundForcePerYard;
						case ForcePerLengthUnitCode.RS:
							return ForcePerLengthUnit.TonneForcePerCentimeter;
						case ForcePerLengthUnitCode.Rs:
							return ForcePerLengthUnit.TonneForcePerMeter;
						case ForcePerLengthUnitCode.RT:
							return ForcePerLengthUnit.TonneForcePerMillimeter;
						default:
							return null;
					}
				default:
					return null;
			}
		}


		/// <summary>
		/// 1 kgf/cm is 980.665 N/m (standard gravity divided by one hundredth of a meter), so
		/// 980.665 here returns 1.
		/// </summary>
		public static double ConvertNewtonPerMeterToKilogramForcePerCentimeter(this double a)
		{
			return UnitConverter.Convert(a, ForcePerLengthUnit.NewtonPerMeter, ForcePerLengthUnit.KilogramForcePerCentimeter);
		}

		public static double ConvertKilogramForcePerCentimeterToNewtonPerMeter(this double a)
		{
			return UnitConverter.Convert(a, ForcePerLengthUnit.KilogramForcePerCentimeter, ForcePerLengthUnit.NewtonPerMeter);

		}

		/// <summary>
		/// 1 kgf/m is 9.80665 N/m, so values shrink by that factor in this direction. The
		/// per-millimeter pair below uses 9806.65.
		/// </summary>
		public static double ConvertNewtonPerMeterToKilogramForcePerMeter(this double a)
		{
			return UnitConverter.Convert(a, ForcePerLengthUnit.NewtonPerMeter, ForcePerLengthUnit.KilogramForcePerMeter);
		}

		public static double ConvertKilogramForcePerMeterToNewtonPerMeter(this double a)
		{
			return UnitConverter.Convert(a, ForcePerLengthUnit.KilogramForcePerMeter, ForcePerLengthUnit.NewtonPerMeter);
		}

		public static double ConvertNewtonPerMeterToKilogramForcePerMillimeter(this double a)
		{
			return UnitConverter.Convert(a, ForcePerLengthUnit.NewtonPerMeter, ForcePerLengthUnit.KilogramForcePerMillimeter);
		}

		public static double ConvertKilogramForcePerMillimeterToNewtonPerMeter(this double a)
		{
			return UnitConverter.Convert(a, ForcePerLengthUnit.KilogramForcePerMillimeter, ForcePerLengthUnit.NewtonPerMeter);
		}

		/// <summary>
		/// 1 kN/cm is 100,000 N/m, so 100,000 here returns 1. The per-meter and per-millimeter
		/// pairs below use 1000 and 1,000,000.
		/// </summary>
		public static double ConvertNewtonPerMeterToKilonewtonPerCentimeter(this double a)
		{
			return UnitConverter.Convert(a, ForcePerLengthUnit.NewtonPerMeter, ForcePerLengthUnit.KilonewtonPerCentimeter);
		}

		public static double ConvertKilonewtonPerCentimeterToNewtonPerMeter(this double a)
		{
			return UnitConverter.Convert(a, ForcePerLengthUnit.KilonewtonPerCentimeter, ForcePerLengthUnit.NewtonPerMeter);
		}

		public static double ConvertNewtonPerMeterToKilonewtonPerMeter(this double a)
		{
			return UnitConverter.Convert(a, ForcePerLengthUnit.NewtonPerMeter, ForcePerLengthUnit.KilonewtonPerMeter);
		}

		public static double ConvertKilonewtonPerMeterToNewtonPerMeter(this double a)
		{
			return UnitConverter.Convert(a, ForcePerLengthUnit.KilonewtonPerMeter, ForcePerLengthUnit.NewtonPerMeter);
		}

		public static double ConvertNewtonPerMeterToKilonewtonPerMillimeter(this double a)
		{
			return UnitConverter.Convert(a, ForcePerLengthUnit.NewtonPerMeter, ForcePerLengthUnit.KilonewtonPerMillimeter);
		}

		public static double ConvertKilonewtonPerMillimeterToNewtonPerMeter(this double a)
		{
			return UnitConverter.Convert(a, ForcePerLengthUnit.KilonewtonPerMillimeter, ForcePerLengthUnit.NewtonPerMeter);
		}

		/// <summary>
		/// One kilopound-force per foot is a thousand pound-force per foot, about 14,594 N/m. The
		/// per-inch pair below uses about 175,127 N/m.
		/// </summary>
		public static double ConvertNewtonPerMeterToKilopoundForcePerFoot(this double a)
		{
			return UnitConverter.Convert(a, ForcePerLengthUnit.NewtonPerMeter, ForcePerLengthUnit.KilopoundForcePerFoot);
		}

		public static double ConvertKilopoundForcePerFootToNewtonPerMeter(this double a)
		{
			return UnitConverter.Convert(a, ForcePerLengthUnit.KilopoundForcePerFoot, ForcePerLengthUnit.NewtonPerMeter);
		}

		public static double ConvertNewtonPerMeterToKilopoundForcePerInch(this double a)
		{
			return UnitConverter.Convert(a, ForcePerLengthUnit.NewtonPerMeter, ForcePerLengthUnit.KilopoundForcePerInch);
		}

		public static double ConvertKilopoundForcePerInchToNewtonPerMeter(this double a)
		{
			return UnitConverter.Convert(a, ForcePerLengthUnit.KilopoundForcePerInch, ForcePerLengthUnit.NewtonPerMeter);
		}

		/// <summary>
		/// 1 N/cm is 100 N/m, so 100 here returns 1. The millimeter pair below uses a factor of
		/// 1000.
		/// </summary>
		public static double ConvertNewtonPerMeterToNewtonPerCentimeter(this double a)
		{
			return UnitConverter.Convert(a, ForcePerLengthUnit.NewtonPerMeter, ForcePerLengthUnit.NewtonPerCentimeter);
		}

		public static double ConvertNewtonPerCentimeterToNewtonPerMeter(this double a)
		{
			return UnitConverter.Convert(a, ForcePerLengthUnit.NewtonPerCentimeter, ForcePerLengthUnit.NewtonPerMeter);
		}

		public static double ConvertNewtonPerMeterToNewtonPerMillimeter(this double a)
		{
			return UnitConverter.Convert(a, ForcePerLengthUnit.NewtonPerMeter, ForcePerLengthUnit.NewtonPerMillimeter);
		}

		public static double ConvertNewtonPerMillimeterToNewtonPerMeter(this double a)
		{
			return UnitConverter.Convert(a, ForcePerLengthUnit.NewtonPerMillimeter, ForcePerLengthUnit.NewtonPerMeter);
		}

		/// <summary>
		/// 1 lbf/ft is about 14.594 N/m. The inch and yard pairs below use about 175.13 and 4.865
		/// N/m.
		/// </summary>
		public static double ConvertNewtonPerMeterToPoundForcePerFoot(this double a)
		{
			return UnitConverter.Convert(a, ForcePerLengthUnit.NewtonPerMeter, ForcePerLengthUnit.PoundForcePerFoot);
		}

		public static double ConvertPoundForcePerFootToNewtonPerMeter(this double a)
		{
			return UnitConverter.Convert(a, ForcePerLengthUnit.PoundForcePerFoot, ForcePerLengthUnit.NewtonPerMeter);
		}

		public static double ConvertNewtonPerMeterToPoundForcePerInch(this double a)
		{
			return UnitConverter.Convert(a, ForcePerLengthUnit.NewtonPerMeter, ForcePerLengthUnit.PoundForcePerInch);
		}

		public static double ConvertPoundForcePerInchToNewtonPerMeter(this double a)
		{
			return UnitConverter.Convert(a, ForcePerLengthUnit.PoundForcePerInch, ForcePerLengthUnit.NewtonPerMeter);
		}

		public static double ConvertNewtonPerMeterToPoundForcePerYard(this double a)
		{
			return UnitConverter.Convert(a, ForcePerLengthUnit.NewtonPerMeter, ForcePerLengthUnit.PoundForcePerYard);
		}

		public static double ConvertPoundForcePerYardToNewtonPerMeter(this double a)
		{
			return UnitConverter.Convert(a, ForcePerLengthUnit.PoundForcePerYard, ForcePerLengthUnit.NewtonPerMeter);
		}

		/// <summary>
		/// Tonne-force is 1000 kg times 9.80665, so 1 tf/m is 9806.65 N/m and 1 tf/cm is 980,665
		/// N/m.
		/// </summary>
		public static double ConvertNewtonPerMeterToTonneForcePerCentimeter(this double a)
		{
			return UnitConverter.Convert(a, ForcePerLengthUnit.NewtonPerMeter, ForcePerLengthUnit.TonneForcePerCentimeter);
		}

		public static double ConvertTonneForcePerCentimeterToNewtonPerMeter(this double a)
		{
			return UnitConverter.Convert(a, ForcePerLengthUnit.TonneForcePerCentimeter, ForcePerLengthUnit.NewtonPerMeter);
		}

		public static double ConvertNewtonPerMeterToTonneForcePerMeter(this double a)
		{
			return UnitConverter.Convert(a, ForcePerLengthUnit.NewtonPerMeter, ForcePerLengthUnit.TonneForcePerMeter);
		}

		public static double ConvertTonneForcePerMeterToNewtonPerMeter(this double a)
		{
			return UnitConverter.Convert(a, ForcePerLengthUnit.TonneForcePerMeter, ForcePerLengthUnit.NewtonPerMeter);
		}

		public static double ConvertNewtonPerMeterToTonneForcePerMillimeter(this double a)
		{
			return UnitConverter.Convert(a, ForcePerLengthUnit.NewtonPerMeter, ForcePerLengthUnit.TonneForcePerMillimeter);
		}

		public static double ConvertTonneForcePerMillimeterToNewtonPerMeter(this double a)
		{
			return UnitConverter.Convert(a, ForcePerLengthUnit.TonneForcePerMillimeter, ForcePerLengthUnit.NewtonPerMeter);
		}
		#endregion

		#region Force

		/// <summary>
		/// Follows the same NaN, infinity and null-unit rules as the energy and force-per-length
		/// helpers, with newton as the base. Unit resolution is delegated to ParseForceUnit, and
		/// any null it returns becomes a logged NaN.
		/// </summary>
		public static double ForceFromNamedUnit(this double a, object b)
		{
			if (double.IsNaN(a) || double.IsInfinity(a))
			{
				LogError(NotConvertReason());
				return double.NaN;
			}

			var val1 = ParseForceUnit(b);
			if (val1 == null)
			{
				LogError(NotConvertNaN());
				return double.NaN;
			}

			var val2 = UnitConverter.Convert(a, val1.Value, ForceUnit.Newton);

			return val2;
		}

		/// <summary>
		/// Inverse of ForceFromNamedUnit: converts newtons into the unit b names, checking the
		/// value before resolving the unit.
		/// </summary>
		public static double ForceToNamedUnit(this double a, object b)
		{
			if (double.IsNaN(a) || double.IsInfinity(a))
			{
				LogError(NotConvertReason());
				return double.NaN;
			}

			var val1 = ParseForceUnit(b);
			if (val1 == null)
			{
				LogError(NotConvertNaN());
				return double.NaN;
			}

			var val2 = UnitConverter.Convert(a, ForceUnit.Newton, val1.Value);

			return val2;
		}

		#endregion


	}
}

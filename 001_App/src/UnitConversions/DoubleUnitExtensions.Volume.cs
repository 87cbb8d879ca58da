/*
 * Converts volumes between units with UnitsNet, using cubic meters as the common base. Each
 * fixed-pair method calls UnitConverter.Convert with two hard-coded VolumeUnit values, one of them
 * CubicMeter. ConvertFromNamedUnit and ConvertToNamedUnit take the other unit as an object and
 * reject NaN or infinite input. They resolve the unit through ParseVolumeUnit, which accepts an
 * ElementParameterType value, a string naming one, or a lowercased text alias. Any unit it cannot
 * resolve is logged and gives NaN.
 */
using System;
using Diagnostics;
using Resources;
using Settings.Options;
using UnitsNet;
using UnitsNet.Units;

namespace UnitConversions;

public static partial class DoubleUnitExtensions
{
	/// <summary>
	/// Cubic feet to cubic meters: 1 gives about 0.0283168.
	/// </summary>
	public static double ConvertUnit7ToUnit11(this double value)
	{
		return UnitConverter.Convert(value, VolumeUnit.CubicFoot, VolumeUnit.CubicMeter);
	}

	/// <summary>
	/// Cubic meters to cubic inches: 1 gives about 61023.74.
	/// </summary>
	public static double ConvertUnit11ToUnit9(this double value)
	{
		return UnitConverter.Convert(value, VolumeUnit.CubicMeter, VolumeUnit.CubicInch);
	}

	/// <summary>
	/// Inverse of the previous method: 61023.74 cubic inches give about 1 cubic meter.
	/// </summary>
	public static double ConvertUnit9ToUnit11(this double value)
	{
		return UnitConverter.Convert(value, VolumeUnit.CubicInch, VolumeUnit.CubicMeter);
	}

	/// <summary>
	/// Cubic meters to cubic kilometers is a factor of 1e-9, so 5e9 gives 5.
	/// </summary>
	public static double ConvertUnit11ToUnit10(this double value)
	{
		return UnitConverter.Convert(value, VolumeUnit.CubicMeter, VolumeUnit.CubicKilometer);
	}

	/// <summary>
	/// 1 cubic kilometer gives 1e9 cubic meters.
	/// </summary>
	public static double ConvertUnit10ToUnit11(this double value)
	{
		return UnitConverter.Convert(value, VolumeUnit.CubicKilometer, VolumeUnit.CubicMeter);
	}

	/// <summary>
	/// 1 cubic meter gives 1e9 cubic millimeters.
	/// </summary>
	public static double ConvertUnit11ToUnit14(this double value)
	{
		return UnitConverter.Convert(value, VolumeUnit.CubicMeter, VolumeUnit.CubicMillimeter);
	}

	public static double ConvertUnit14ToUnit11(this double value)
	{
		return UnitConverter.Convert(value, VolumeUnit.CubicMillimeter, VolumeUnit.CubicMeter);
	}

	/// <summary>
	/// 1 cubic yard is 0.764554857984 cubic meters, so 1 cubic meter gives about 1.30795.
	/// </summary>
	public static double ConvertUnit11ToUnit15(this double value)
	{
		return UnitConverter.Convert(value, VolumeUnit.CubicMeter, VolumeUnit.CubicYard);
	}

	public static double ConvertUnit15ToUnit11(this double value)
	{
		return UnitConverter.Convert(value, VolumeUnit.CubicYard, VolumeUnit.CubicMeter);
	}

	/// <summary>
	/// 1 imperial gallon is 0.00454609 cubic meters, so 1 cubic meter gives about 219.969.
	/// </summary>
	public static double ConvertUnit11ToUnit25(this double value)
	{
		return UnitConverter.Convert(value, VolumeUnit.CubicMeter, VolumeUnit.ImperialGallon);
	}

	public static double ConvertUnit25ToUnit11(this double value)
	{
		return UnitConverter.Convert(value, VolumeUnit.ImperialGallon, VolumeUnit.CubicMeter);
	}

	/// <summary>
	/// A factor of 1000: 0.25 cubic meters give 250 liters.
	/// </summary>
	public static double ConvertUnit11ToUnit33(this double value)
	{
		return UnitConverter.Convert(value, VolumeUnit.CubicMeter, VolumeUnit.Liter);
	}

	public static double ConvertUnit33ToUnit11(this double value)
	{
		return UnitConverter.Convert(value, VolumeUnit.Liter, VolumeUnit.CubicMeter);
	}

	/// <summary>
	/// 1 US gallon is 0.003785411784 cubic meters, so 1 cubic meter gives about 264.172.
	/// </summary>
	public static double ConvertUnit11ToUnit46(this double value)
	{
		return UnitConverter.Convert(value, VolumeUnit.CubicMeter, VolumeUnit.UsGallon);
	}

	public static double ConvertUnit46ToUnit11(this double value)
	{
		return UnitConverter.Convert(value, VolumeUnit.UsGallon, VolumeUnit.CubicMeter);
	}

	/// <summary>
	/// Treats value as measured in the named unit and returns cubic meters, so 2 with a unit that
	/// resolves to Liter gives 0.002. NaN or infinite input and unknown units both log and return
	/// NaN, so callers must test the result with double.IsNaN.
	/// </summary>
	public static double ConvertFromNamedUnit(this double value, object unit)
	{
		if (double.IsNaN(value) || double.IsInfinity(value))
		{
			Logger.LogError(StringTable.InvalidNumberMessage());
			return double.NaN;
		}
		UnitsNet.Units.VolumeUnit? volumeUnit = ParseVolumeUnit(unit);
		if (!volumeUnit.HasValue)
		{
			Logger.LogError(StringTable.UnknownVolumeUnitMessage());
			return double.NaN;
		}
		return UnitConverter.Convert(value, volumeUnit.GetValueOrDefault(), VolumeUnit.CubicMeter);
	}

	/// <summary>
	/// The reverse of ConvertFromNamedUnit: value is in cubic meters, so 0.002 with Liter gives 2.
	/// </summary>
	public static double ConvertToNamedUnit(this double value, object unit)
	{
		if (double.IsNaN(value) || double.IsInfinity(value))
		{
			Logger.LogError(StringTable.InvalidNumberMessage());
			return double.NaN;
		}
		UnitsNet.Units.VolumeUnit? volumeUnit = ParseVolumeUnit(unit);
		if (!volumeUnit.HasValue)
		{
			Logger.LogError(StringTable.UnknownVolumeUnitMessage());
			return double.NaN;
		}
		return UnitConverter.Convert(value, VolumeUnit.CubicMeter, volumeUnit.GetValueOrDefault());
	}

	/// <summary>
	/// Returns null for null input, for any type other than string or ElementParameterType, and for
	/// any text or enum value it cannot map.
	/// </summary>
	private static VolumeUnit? ParseVolumeUnit(object unit)
	{
		if (unit == null || unit.ToString() == null)
		{
			return null;
		}
		ElementParameterType result;
		if (unit.GetType() == typeof(string))
		{
			// A string is first tried as an ElementParameterType name. This TryParse overload is
			// case-sensitive and also accepts numeric text, whose value then goes to the switch.
			if (Enum.TryParse<ElementParameterType>(unit.ToString(), out result))
			{
				unit = result;
			}
			else
			{
				// Only when that parse fails is the text lowercased and compared with the alias
				// strings.
				unit = unit.ToString().ToLower();
			}
		}
		if (unit is string text)
		{
			// Three aliases map to acre-foot. Only these four units have text aliases; any other
			// text returns null.
			if (text == StringTable.AcreFootAlias1() || text == StringTable.AcreFootAlias2() || text == StringTable.AcreFootAlias3())
			{
				return VolumeUnit.AcreFoot;
			}
			if (text == StringTable.CubicInchAlias())
			{
				return VolumeUnit.CubicInch;
			}
			if (text == StringTable.CubicMeterAlias())
			{
				return VolumeUnit.CubicMeter;
			}
			if (text == StringTable.LiterAlias())
			{
				return VolumeUnit.Liter;
			}
			return null;
		}
		if (!(unit is ElementParameterType))
		{
			return null;
		}
		// Each listed enum case maps to one VolumeUnit. Any other value, including a number parsed
		// from text, falls to default and gives null.
		switch ((ElementParameterType)unit)
		{
		case ElementParameterType.Type1:
			return VolumeUnit.AcreFoot;
		case ElementParameterType.Type2:
			return VolumeUnit.AuTablespoon;
		case ElementParameterType.Type3:
			return VolumeUnit.Centiliter;
		case ElementParameterType.Type4:
			return VolumeUnit.CubicCentimeter;
		case ElementParameterType.Type5:
			return VolumeUnit.CubicDecimeter;
		case ElementParameterType.Type6:
			return VolumeUnit.CubicFoot;
		case ElementParameterType.Type7:
			return VolumeUnit.CubicHectometer;
		case ElementParameterType.Type8:
			return VolumeUnit.CubicInch;
		case ElementParameterType.Type9:
			return VolumeUnit.CubicKilometer;
		case ElementParameterType.Type10:
			return VolumeUnit.CubicMeter;
		case ElementParameterType.Type11:
			return VolumeUnit.CubicMicrometer;
		case ElementParameterType.Type12:
			return VolumeUnit.CubicMile;
		case ElementParameterType.Type13:
			return VolumeUnit.CubicMillimeter;
		case ElementParameterType.Type14:
			return VolumeUnit.CubicYard;
		case ElementParameterType.Type15:
			return VolumeUnit.DecausGallon;
		case ElementParameterType.Type16:
			return VolumeUnit.Deciliter;
		case ElementParameterType.Type17:
			return VolumeUnit.DeciusGallon;
		case ElementParameterType.Type18:
			return VolumeUnit.HectocubicFoot;
		case ElementParameterType.Type19:
			return VolumeUnit.HectocubicMeter;
		case ElementParameterType.Type20:
			return VolumeUnit.Hectoliter;
		case ElementParameterType.Type21:
			return VolumeUnit.HectousGallon;
		case ElementParameterType.Type22:
			return VolumeUnit.ImperialBeerBarrel;
		case ElementParameterType.Type23:
			return VolumeUnit.ImperialGallon;
		case ElementParameterType.Type24:
			return VolumeUnit.ImperialOunce;
		case ElementParameterType.Type25:
			return VolumeUnit.ImperialPint;
		case ElementParameterType.Type26:
			return VolumeUnit.KilocubicFoot;
		case ElementParameterType.Type27:
			return VolumeUnit.KilocubicMeter;
		case ElementParameterType.Type28:
			return VolumeUnit.KiloimperialGallon;
		case ElementParameterType.Type29:
			return VolumeUnit.Kiloliter;
		case ElementParameterType.Type30:
			return VolumeUnit.KilousGallon;
		case ElementParameterType.Type31:
			return VolumeUnit.Liter;
		case ElementParameterType.Type32:
			return VolumeUnit.MegacubicFoot;
		case ElementParameterType.Type33:
			return VolumeUnit.MegaimperialGallon;
		case ElementParameterType.Type34:
			return VolumeUnit.Megaliter;
		case ElementParameterType.Type35:
			return VolumeUnit.MegausGallon;
		case ElementParameterType.Type36:
			return VolumeUnit.MetricCup;
		case ElementParameterType.Type37:
			return VolumeUnit.MetricTeaspoon;
		case ElementParameterType.Type38:
			return VolumeUnit.Microliter;
		case ElementParameterType.Type39:
			return VolumeUnit.Milliliter;
		case ElementParameterType.Type40:
			return VolumeUnit.OilBarrel;
		case ElementParameterType.Type41:
			return VolumeUnit.UkTablespoon;
		case ElementParameterType.Type42:
			return VolumeUnit.UsBeerBarrel;
		case ElementParameterType.Type43:
			return VolumeUnit.UsCustomaryCup;
		case ElementParameterType.Type44:
			return VolumeUnit.UsGallon;
		case ElementParameterType.Type45:
			return VolumeUnit.UsLegalCup;
		case ElementParameterType.Type46:
			return VolumeUnit.UsOunce;
		case ElementParameterType.Type47:
			return VolumeUnit.UsPint;
		case ElementParameterType.Type48:
			return VolumeUnit.UsQuart;
		case ElementParameterType.Type49:
			return VolumeUnit.UsTablespoon;
		case ElementParameterType.Type50:
			return VolumeUnit.UsTeaspoon;
		default:
			return null;
		}
	}
}

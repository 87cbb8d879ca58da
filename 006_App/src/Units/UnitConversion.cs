/*
 * Converts lengths between metres and the active document's display length unit, using Revit's
 * internal feet in between. Every conversion that reads the display unit needs an open active
 * document. It also clamps lengths and angles to fixed ranges.
 */
using Autodesk.Revit.DB;
using System;

namespace Units;

public static class UnitConversion {
    private const double MaxLength = 10000d;
    private const double MinLength = -10000d;
    private const double MaxAngle = 2 * Math.PI;
    private const double MinAngle = -(2 * Math.PI);

    public static ForgeTypeId GetLengthUnit() {
        var formatOptions = Fentetor.App.Instance.ActiveDocument.GetUnits().GetFormatOptions(SpecTypeId.Length);
        var unitTypeId = formatOptions.GetUnitTypeId();
        
        // A feet-and-fractional-inches format is replaced by plain feet so conversions return
        // decimal feet.
        if (unitTypeId.TypeId == UnitTypeId.FeetFractionalInches.TypeId) {
            unitTypeId = UnitTypeId.Feet;
        }
        
        return unitTypeId;
    }

    public static double ClampLength(this double value) {
        // NaN or infinite input becomes 0. Other values are limited to ±10000, so 12000 gives
        // 10000.
        if (double.IsNaN(value) || double.IsInfinity(value)) return 0;
        return Math.Max(MinLength, Math.Min(MaxLength, value));
    }
    
    public static double ClampAngle(this double value) {
        if (double.IsNaN(value) || double.IsInfinity(value)) return 0;
        // The angle limit is ±2π radians, so 7.0 gives about 6.283.
        return Math.Max(MinAngle, Math.Min(MaxAngle, value));
    }
    
    /// <summary>
    /// For example, 1 m becomes 3.28084 ft internally. With a millimetre display unit that gives
    /// 3.28084 × 304.8 ≈ 1000.00003 mm, because 3.28084 is a rounded factor.
    /// </summary>
    public static double ToDisplayLength(double metres) {
        double num1 = metres * 3.28084;
        ForgeTypeId type = GetLengthUnit();
        var num2 = UnitUtils.ConvertFromInternalUnits(num1, type);
        
        return num2;
    }
    
    /// <summary>
    /// This reverses ToDisplayLength: display unit to internal feet, then divided by 3.28084 to get
    /// metres.
    /// </summary>
    public static double ToInternalLength(double value) {
        ForgeTypeId unit = GetLengthUnit();
        var num1 = UnitUtils.ConvertToInternalUnits(value, unit);
        var num2 = num1 / 3.28084;
        return num2;
    }

    public static double MetresToFeet(double metres) {
        return metres * 3.28084;
    }

    public static double FeetToMetres(double feet) {
        return feet / 3.28084;
    }
}

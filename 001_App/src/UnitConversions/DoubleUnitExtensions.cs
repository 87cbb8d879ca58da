/*
 * Converts plain double values between units of acceleration, angle, area moment of inertia and
 * area by wrapping UnitsNet's UnitConverter. Each family has a pair of named-unit methods that
 * convert to or from a fixed base unit: metre per second squared, radian, metre to the fourth, or
 * square metre. Each pair resolves the unit through a private parser that maps a member of a
 * Settings.Options enum, or a string naming one, to a UnitsNet unit. Invalid numbers and
 * unrecognised unit names are logged through Diagnostics.Logger and yield NaN rather than
 * throwing. The remaining methods are fixed one-step conversions between a base unit and one other
 * unit, with no input checks, and the class keeps no state, so calls need no particular order.
 */
using System;
using UnitsNet;
using UnitsNet.Units;

namespace UnitConversions
{
    /// <summary>
    /// Extension helpers (selected families) for common unit conversions.
    /// </summary>
    public static partial class DoubleUnitExtensions  // unit quantity extension methods
    {
        #region Acceleration
        /// <summary>
        /// Treats the receiver as a quantity in the unit named by b and returns it in metres per
        /// second squared. Example: 2.0 with b = "Mode3" parses to Mode3, maps to
        /// FootPerSecondSquared, and yields 2 × 0.3048 = 0.6096.
        /// </summary>
        public static double ConvertAccelerationFromNamedUnit(this double a, object b)
        {
            // The guard logs and returns NaN, so a NaN result from this method means either a bad
            // input value or an unknown unit name; both cases leave a log entry.
            if (double.IsNaN(a) || double.IsInfinity(a))
            {
                Diagnostics.Logger.Log(Resources.StringTable.InvalidNumberMessage());
                return double.NaN;
            }

            // QuantityValue is built by implicit conversion from the double; UnitConverter.Convert
            // takes it with two unit enum values and returns a double.
            var c = (QuantityValue)a;
            var d = AccelerationUnit.MeterPerSecondSquared;

            // A null result means the name was not recognised. A non-null nullable enum is boxed
            // into Convert's Enum parameter, with e as the source unit and d as the target.
            var e = ParseAccelerationUnitName(b);
            if (e != null) return UnitConverter.Convert(c, e, d);
            Diagnostics.Logger.Log(Resources.StringTable.UnknownUnitMessage());
            return double.NaN;
        }

        public static double ConvertAccelerationToNamedUnit(this double a, object b)
        {
            if (double.IsNaN(a) || double.IsInfinity(a))
            {
                Diagnostics.Logger.Log(Resources.StringTable.InvalidNumberMessage());
                return double.NaN;
            }

            var c = (QuantityValue)a;
            var d = AccelerationUnit.MeterPerSecondSquared;

            var e = ParseAccelerationUnitName(b);
            // The argument order is reversed relative to the From method, with the base unit as
            // source and the parsed unit as target, so 1.0 with "Mode3" gives about 3.28084 ft/s².
            if (e != null) return UnitConverter.Convert(c, d, e);
            Diagnostics.Logger.Log(Resources.StringTable.UnknownUnitMessage());
            return double.NaN;
        }

        /// <summary>
        /// Accepts either a ViewFilterMode value or a string. Strings go through Enum.TryParse
        /// without ignoreCase, so "Mode3" matches but "mode3" does not. Numeric strings also parse,
        /// but match only if their value equals a listed member. Any other object type, including
        /// boxed integers or other enums, never matches the constant patterns and yields null.
        /// </summary>
        private static AccelerationUnit? ParseAccelerationUnitName(object a)
        {
            // Rejects null and any object whose ToString returns null, which would otherwise fail
            // at the lowercasing below.
            if (a == null || a.ToString() == null) return null;

            if (a.GetType() == typeof(string))
            {
                // On failure the string is replaced by its current-culture lowercase form. No
                // ViewFilterMode case can match a string, so in this parser that path always ends
                // at the final return null.
                if (Enum.TryParse(a.ToString(), out Settings.Options.ViewFilterMode result))
                    a = result;
                else
                    a = a.ToString().ToLower();
            }

            // Pattern matching on object: each case matches only a boxed ViewFilterMode equal to
            // that constant.
            switch (a)
            {
                case Settings.Options.ViewFilterMode.Mode1: return AccelerationUnit.CentimeterPerSecondSquared;
                case Settings.Options.ViewFilterMode.Mode2: return AccelerationUnit.DecimeterPerSecondSquared;
                case Settings.Options.ViewFilterMode.Mode3: return AccelerationUnit.FootPerSecondSquared;
                case Settings.Options.ViewFilterMode.Mode4: return AccelerationUnit.InchPerSecondSquared;
                case Settings.Options.ViewFilterMode.Mode5: return AccelerationUnit.KilometerPerSecondSquared;
                case Settings.Options.ViewFilterMode.Mode6: return AccelerationUnit.KnotPerHour;
                case Settings.Options.ViewFilterMode.Mode7: return AccelerationUnit.KnotPerMinute;
                case Settings.Options.ViewFilterMode.Mode8: return AccelerationUnit.KnotPerSecond;
                case Settings.Options.ViewFilterMode.Mode9: return AccelerationUnit.MeterPerSecondSquared;
                case Settings.Options.ViewFilterMode.Mode10: return AccelerationUnit.MicrometerPerSecondSquared;
                case Settings.Options.ViewFilterMode.Mode11: return AccelerationUnit.MillimeterPerSecondSquared;
                case Settings.Options.ViewFilterMode.Mode12: return AccelerationUnit.NanometerPerSecondSquared;
                case Settings.Options.ViewFilterMode.Mode13: return AccelerationUnit.StandardGravity;
            }

            // Reached by unparsed strings, by foreign object types, and by enum values not listed,
            // such as a numeric value from TryParse that is not among the cases.
            return null;
        }

        /// <summary>
        /// Fixed metre-per-second-squared to foot-per-second-squared conversion, with no NaN check
        /// or logging, unlike the named-unit methods.
        /// </summary>
        public static double ConvertAcceleration9To3(this double a)
        {
            var b = (QuantityValue)a;
            // One foot is 0.3048 m, so 1.0 becomes about 3.28084.
            return UnitConverter.Convert(b, AccelerationUnit.MeterPerSecondSquared, AccelerationUnit.FootPerSecondSquared);
        }

        /// <summary>
        /// Inverse of ConvertAcceleration9To3: 1.0 ft/s² becomes 0.3048 m/s².
        /// </summary>
        public static double ConvertAcceleration3To9(this double a)
        {
            var b = (QuantityValue)a;
            return UnitConverter.Convert(b, AccelerationUnit.FootPerSecondSquared, AccelerationUnit.MeterPerSecondSquared);
        }

        /// <summary>
        /// An inch is 0.0254 m, so 1.0 m/s² becomes about 39.37 in/s².
        /// </summary>
        public static double ConvertAcceleration9To4(this double a)
        {
            var b = (QuantityValue)a;
            return UnitConverter.Convert(b, AccelerationUnit.MeterPerSecondSquared, AccelerationUnit.InchPerSecondSquared);
        }

        public static double ConvertAcceleration4To9(this double a)
        {
            var b = (QuantityValue)a;
            return UnitConverter.Convert(b, AccelerationUnit.InchPerSecondSquared, AccelerationUnit.MeterPerSecondSquared);
        }

        /// <summary>
        /// Standard gravity is 9.80665 m/s², so an input of 9.80665 returns 1.0.
        /// </summary>
        public static double ConvertAcceleration9To14(this double a)
        {
            var b = (QuantityValue)a;
            return UnitConverter.Convert(b, AccelerationUnit.MeterPerSecondSquared, AccelerationUnit.StandardGravity);
        }

        /// <summary>
        /// Multiplies by 9.80665, so 2.0 g gives 19.6133 m/s².
        /// </summary>
        public static double ConvertAcceleration14To9(this double a)
        {
            var b = (QuantityValue)a;
            return UnitConverter.Convert(b, AccelerationUnit.StandardGravity, AccelerationUnit.MeterPerSecondSquared);
        }
        #endregion

        #region Angle
        /// <summary>
        /// Follows the same flow as the acceleration pair, with radians as the base unit. For
        /// example, 180.0 with b = "View5" (Degree) returns about 3.14159.
        /// </summary>
        public static double ConvertAngleFromNamedUnit(this double a, object b)
        {
            if (double.IsNaN(a) || double.IsInfinity(a))
            {
                Diagnostics.Logger.Log(Resources.StringTable.InvalidNumberMessage());
                return double.NaN;
            }

            var c = (QuantityValue)a;
            var d = AngleUnit.Radian;

            var e = ParseAngleUnitName(b);
            if (e != null) return UnitConverter.Convert(c, e, d);
            Diagnostics.Logger.Log(Resources.StringTable.UnknownUnitMessage());
            return double.NaN;
        }

        /// <summary>
        /// Converts a radian value into the named unit, so π with "View5" gives 180.
        /// </summary>
        public static double ConvertAngleToNamedUnit(this double a, object b)
        {
            if (double.IsNaN(a) || double.IsInfinity(a))
            {
                Diagnostics.Logger.Log(Resources.StringTable.InvalidNumberMessage());
                return double.NaN;
            }

            var c = (QuantityValue)a;
            var d = AngleUnit.Radian;

            var e = ParseAngleUnitName(b);
            if (e != null) return UnitConverter.Convert(c, d, e);
            Diagnostics.Logger.Log(Resources.StringTable.UnknownUnitMessage());
            return double.NaN;
        }

        /// <summary>
        /// Resolves a ViewType2 value, a string naming one exactly, or a textual alias to an
        /// AngleUnit, and returns null otherwise.
        /// </summary>
        private static AngleUnit? ParseAngleUnitName(object a)
        {
            if (a == null || a.ToString() == null) return null;

            if (a.GetType() == typeof(string))
            {
                // The case-sensitive enum-name parse runs first. Only if it fails is the
                // lowercased text kept for the alias checks further down.
                if (Enum.TryParse(a.ToString(), out Settings.Options.ViewType2 result))
                    a = result;
                else
                    a = a.ToString().ToLower();
            }

            // Only boxed ViewType2 values can match here; strings fall through to the alias
            // comparisons.
            switch (a)
            {
                case Settings.Options.ViewType2.View1: return AngleUnit.Arcminute;
                case Settings.Options.ViewType2.View2: return AngleUnit.Arcsecond;
                case Settings.Options.ViewType2.View3: return AngleUnit.Centiradian;
                case Settings.Options.ViewType2.View4: return AngleUnit.Deciradian;
                case Settings.Options.ViewType2.View5: return AngleUnit.Degree;
                case Settings.Options.ViewType2.View6: return AngleUnit.Gradian;
                case Settings.Options.ViewType2.View7: return AngleUnit.Microdegree;
                case Settings.Options.ViewType2.View8: return AngleUnit.Microradian;
                case Settings.Options.ViewType2.View9: return AngleUnit.Millidegree;
                case Settings.Options.ViewType2.View10: return AngleUnit.Milliradian;
                case Settings.Options.ViewType2.View11: return AngleUnit.Nanodegree;
                case Settings.Options.ViewType2.View12: return AngleUnit.Nanoradian;
                case Settings.Options.ViewType2.View13: return AngleUnit.Radian;
                case Settings.Options.ViewType2.View14: return AngleUnit.Revolution;
            }

            // Non-string objects that matched no case, such as other enum types or numbers, stop
            // here with null.
            var text = a as string;
            if (text == null) return null;

            // String == is ordinal and the input was lowercased, so an alias matches only if its
            // resource text equals that lowercase form. The first equal alias wins, and three
            // aliases each lead to Degree, Radian and Revolution.
            if (text == Resources.StringTable.DegreeAlias1()) return AngleUnit.Degree;
            if (text == Resources.StringTable.DegreeAlias2()) return AngleUnit.Degree;
            if (text == Resources.StringTable.DegreeAlias3()) return AngleUnit.Degree;
            if (text == Resources.StringTable.RadianAlias1()) return AngleUnit.Radian;
            if (text == Resources.StringTable.RadianAlias2()) return AngleUnit.Radian;
            if (text == Resources.StringTable.RadianAlias3()) return AngleUnit.Radian;
            if (text == Resources.StringTable.RevolutionAlias1()) return AngleUnit.Revolution;
            if (text == Resources.StringTable.RevolutionAlias2()) return AngleUnit.Revolution;
            if (text == Resources.StringTable.RevolutionAlias3()) return AngleUnit.Revolution;

            return null;
        }

        /// <summary>
        /// Radian to arcminute: one radian is 180/π × 60, about 3437.75 arcminutes.
        /// </summary>
        public static double ConvertAngle14To1(this double a)
        {
            var b = (QuantityValue)a;
            return UnitConverter.Convert(b, AngleUnit.Radian, AngleUnit.Arcminute);
        }

        public static double ConvertAngle1To14(this double a)
        {
            var b = (QuantityValue)a;
            return UnitConverter.Convert(b, AngleUnit.Arcminute, AngleUnit.Radian);
        }

        /// <summary>
        /// One radian is about 206264.8 arcseconds.
        /// </summary>
        public static double ConvertAngle14To2(this double a)
        {
            var b = (QuantityValue)a;
            return UnitConverter.Convert(b, AngleUnit.Radian, AngleUnit.Arcsecond);
        }

        public static double ConvertAngle2To14(this double a)
        {
            var b = (QuantityValue)a;
            return UnitConverter.Convert(b, AngleUnit.Arcsecond, AngleUnit.Radian);
        }

        /// <summary>
        /// π radians become 180 degrees, and 1.0 becomes about 57.2958.
        /// </summary>
        public static double ConvertAngle14To5(this double a)
        {
            var b = (QuantityValue)a;
            return UnitConverter.Convert(b, AngleUnit.Radian, AngleUnit.Degree);
        }

        /// <summary>
        /// Inverse of ConvertAngle14To5: 90.0 degrees returns about 1.5708.
        /// </summary>
        public static double ConvertAngle5To14(this double a)
        {
            var b = (QuantityValue)a;
            return UnitConverter.Convert(b, AngleUnit.Degree, AngleUnit.Radian);
        }
        #endregion

        #region AreaMomentOfInertia
        /// <summary>
        /// Named-unit conversion with metre to the fourth as base. For example, 1.0 with "Format1"
        /// (CentimeterToTheFourth) gives 1e-8, since 0.01⁴ = 1e-8.
        /// </summary>
        public static double ConvertAreaMomentOfInertiaFromNamedUnit(this double a, object b)
        {
            if (double.IsNaN(a) || double.IsInfinity(a))
            {
                Diagnostics.Logger.Log(Resources.StringTable.InvalidNumberMessage());
                return double.NaN;
            }

            var c = (QuantityValue)a;
            var d = AreaMomentOfInertiaUnit.MeterToTheFourth;

            var e = ParseAreaMomentOfInertiaUnitName(b);
            if (e != null) return UnitConverter.Convert(c, e, d);
            Diagnostics.Logger.Log(Resources.StringTable.UnknownUnitMessage());
            return double.NaN;
        }

        /// <summary>
        /// Inverse direction: 1.0 m⁴ with "Format1" gives 1e8.
        /// </summary>
        public static double ConvertAreaMomentOfInertiaToNamedUnit(this double a, object b)
        {
            if (double.IsNaN(a) || double.IsInfinity(a))
            {
                Diagnostics.Logger.Log(Resources.StringTable.InvalidNumberMessage());
                return double.NaN;
            }

            var c = (QuantityValue)a;
            var d = AreaMomentOfInertiaUnit.MeterToTheFourth;

            var e = ParseAreaMomentOfInertiaUnitName(b);
            if (e != null) return UnitConverter.Convert(c, d, e);
            Diagnostics.Logger.Log(Resources.StringTable.UnknownUnitMessage());
            return double.NaN;
        }

        /// <summary>
        /// Has the same parse shape as the acceleration parser, over the ExportFormat enum and six
        /// units. Unrecognised strings and other object types return null.
        /// </summary>
        private static AreaMomentOfInertiaUnit? ParseAreaMomentOfInertiaUnitName(object a)
        {
            if (a == null || a.ToString() == null) return null;

            if (a.GetType() == typeof(string))
            {
                if (Enum.TryParse(a.ToString(), out Settings.Options.ExportFormat result))
                    a = result;
                else
                    a = a.ToString().ToLower();
            }

            switch (a)
            {
                case Settings.Options.ExportFormat.Format1: return AreaMomentOfInertiaUnit.CentimeterToTheFourth;
                case Settings.Options.ExportFormat.Format2: return AreaMomentOfInertiaUnit.DecimeterToTheFourth;
                case Settings.Options.ExportFormat.Format3: return AreaMomentOfInertiaUnit.FootToTheFourth;
                case Settings.Options.ExportFormat.Format4: return AreaMomentOfInertiaUnit.InchToTheFourth;
                case Settings.Options.ExportFormat.Format5: return AreaMomentOfInertiaUnit.MeterToTheFourth;
                case Settings.Options.ExportFormat.Format6: return AreaMomentOfInertiaUnit.MillimeterToTheFourth;
            }

            return null;
        }

        /// <summary>
        /// The digits in these fixed method names line up with the ExportFormat members above. 5 is
        /// MeterToTheFourth, and 1, 3, 4 and 6 are the centimetre, foot, inch and millimetre units.
        /// </summary>
        public static double ConvertAreaMomentOfInertia5To1(this double a)
        {
            var b = (QuantityValue)a;
            // 1.0 m⁴ becomes 1e8 cm⁴.
            return UnitConverter.Convert(b, AreaMomentOfInertiaUnit.MeterToTheFourth, AreaMomentOfInertiaUnit.CentimeterToTheFourth);
        }

        public static double ConvertAreaMomentOfInertia1To5(this double a)
        {
            var b = (QuantityValue)a;
            return UnitConverter.Convert(b, AreaMomentOfInertiaUnit.CentimeterToTheFourth, AreaMomentOfInertiaUnit.MeterToTheFourth);
        }

        public static double ConvertAreaMomentOfInertia5To3(this double a)
        {
            var b = (QuantityValue)a;
            // A foot is 0.3048 m, so 1 ft⁴ is about 0.008631 m⁴, and 1.0 m⁴ becomes about 115.86
            // ft⁴.
            return UnitConverter.Convert(b, AreaMomentOfInertiaUnit.MeterToTheFourth, AreaMomentOfInertiaUnit.FootToTheFourth);
        }

        public static double ConvertAreaMomentOfInertia3To5(this double a)
        {
            var b = (QuantityValue)a;
            return UnitConverter.Convert(b, AreaMomentOfInertiaUnit.FootToTheFourth, AreaMomentOfInertiaUnit.MeterToTheFourth);
        }

        public static double ConvertAreaMomentOfInertia5To4(this double a)
        {
            var b = (QuantityValue)a;
            // 0.0254⁴ is about 4.1623e-7, so 1.0 m⁴ becomes about 2,402,510 in⁴.
            return UnitConverter.Convert(b, AreaMomentOfInertiaUnit.MeterToTheFourth, AreaMomentOfInertiaUnit.InchToTheFourth);
        }

        public static double ConvertAreaMomentOfInertia4To5(this double a)
        {
            var b = (QuantityValue)a;
            return UnitConverter.Convert(b, AreaMomentOfInertiaUnit.InchToTheFourth, AreaMomentOfInertiaUnit.MeterToTheFourth);
        }

        public static double ConvertAreaMomentOfInertia5To6(this double a)
        {
            var b = (QuantityValue)a;
            // 1.0 m⁴ becomes 1e12 mm⁴.
            return UnitConverter.Convert(b, AreaMomentOfInertiaUnit.MeterToTheFourth, AreaMomentOfInertiaUnit.MillimeterToTheFourth);
        }

        public static double ConvertAreaMomentOfInertia6To5(this double a)
        {
            var b = (QuantityValue)a;
            return UnitConverter.Convert(b, AreaMomentOfInertiaUnit.MillimeterToTheFourth, AreaMomentOfInertiaUnit.MeterToTheFourth);
        }
        #endregion

        #region Area
        /// <summary>
        /// The fixed area methods follow WorksetKind numbering, with 8 as SquareMeter and 1 as
        /// Acre. An acre is 4046.8564224 m², so that input returns 1.0.
        /// </summary>
        public static double ConvertArea8To1(this double a)
        {
            var b = (QuantityValue)a;
            return UnitConverter.Convert(b, AreaUnit.SquareMeter, AreaUnit.Acre);
        }

        public static double ConvertArea1To8(this double a)
        {
            var b = (QuantityValue)a;
            return UnitConverter.Convert(b, AreaUnit.Acre, AreaUnit.SquareMeter);
        }

        /// <summary>
        /// Square metres are the base unit, so 1.0 with "Kind2" (Hectare) returns 10000.
        /// </summary>
        public static double ConvertAreaFromNamedUnit(this double a, object b)
        {
            if (double.IsNaN(a) || double.IsInfinity(a))
            {
                Diagnostics.Logger.Log(Resources.StringTable.InvalidNumberMessage());
                return double.NaN;
            }

            var c = (QuantityValue)a;
            var d = AreaUnit.SquareMeter;

            var e = ParseAreaUnitName(b);
            if (e != null) return UnitConverter.Convert(c, e, d);
            Diagnostics.Logger.Log(Resources.StringTable.UnknownUnitMessage());
            return double.NaN;
        }

        /// <summary>
        /// Inverse direction: 10000.0 with "Kind2" returns 1.0.
        /// </summary>
        public static double ConvertAreaToNamedUnit(this double a, object b)
        {
            if (double.IsNaN(a) || double.IsInfinity(a))
            {
                Diagnostics.Logger.Log(Resources.StringTable.InvalidNumberMessage());
                return double.NaN;
            }

            var c = (QuantityValue)a;
            var d = AreaUnit.SquareMeter;

            var e = ParseAreaUnitName(b);
            if (e != null) return UnitConverter.Convert(c, d, e);
            Diagnostics.Logger.Log(Resources.StringTable.UnknownUnitMessage());
            return double.NaN;
        }

        /// <summary>
        /// Maps WorksetKind members, or strings naming them exactly, to fourteen area units.
        /// Lowercased fallbacks and other objects never match and give null.
        /// </summary>
        private static AreaUnit? ParseAreaUnitName(object a)
        {
            if (a == null || a.ToString() == null) return null;

            if (a.GetType() == typeof(string))
            {
                if (Enum.TryParse(a.ToString(), out Settings.Options.WorksetKind result))
                    a = result;
                else
                    a = a.ToString().ToLower();
            }

            switch (a)
            {
                case Settings.Options.WorksetKind.Kind1: return AreaUnit.Acre;
                case Settings.Options.WorksetKind.Kind2: return AreaUnit.Hectare;
                case Settings.Options.WorksetKind.Kind3: return AreaUnit.SquareCentimeter;
                case Settings.Options.WorksetKind.Kind4: return AreaUnit.SquareDecimeter;
                case Settings.Options.WorksetKind.Kind5: return AreaUnit.SquareFoot;
                case Settings.Options.WorksetKind.Kind6: return AreaUnit.SquareInch;
                case Settings.Options.WorksetKind.Kind7: return AreaUnit.SquareKilometer;
                case Settings.Options.WorksetKind.Kind8: return AreaUnit.SquareMeter;
                case Settings.Options.WorksetKind.Kind9: return AreaUnit.SquareMicrometer;
                case Settings.Options.WorksetKind.Kind10: return AreaUnit.SquareMile;
                case Settings.Options.WorksetKind.Kind11: return AreaUnit.SquareMillimeter;
                case Settings.Options.WorksetKind.Kind12: return AreaUnit.SquareNauticalMile;
                case Settings.Options.WorksetKind.Kind13: return AreaUnit.SquareYard;
                case Settings.Options.WorksetKind.Kind14: return AreaUnit.UsSurveySquareFoot;
            }

            return null;
        }

        /// <summary>
        /// A hectare is 10000 m², so 25000.0 becomes 2.5.
        /// </summary>
        public static double ConvertArea8To2(this double a)
        {
            var b = (QuantityValue)a;
            return UnitConverter.Convert(b, AreaUnit.SquareMeter, AreaUnit.Hectare);
        }

        public static double ConvertArea2To8(this double a)
        {
            var b = (QuantityValue)a;
            return UnitConverter.Convert(b, AreaUnit.Hectare, AreaUnit.SquareMeter);
        }

        public static double ConvertArea8To3(this double a)
        {
            var b = (QuantityValue)a;
            return UnitConverter.Convert(b, AreaUnit.SquareMeter, AreaUnit.SquareCentimeter);
        }

        public static double ConvertArea3To8(this double a)
        {
            var b = (QuantityValue)a;
            return UnitConverter.Convert(b, AreaUnit.SquareCentimeter, AreaUnit.SquareMeter);
        }

        /// <summary>
        /// A square foot is 0.09290304 m², so 1.0 m² becomes about 10.7639.
        /// </summary>
        public static double ConvertArea8To5(this double a)
        {
            var b = (QuantityValue)a;
            return UnitConverter.Convert(b, AreaUnit.SquareMeter, AreaUnit.SquareFoot);
        }

        public static double ConvertArea5To8(this double a)
        {
            var b = (QuantityValue)a;
            return UnitConverter.Convert(b, AreaUnit.SquareFoot, AreaUnit.SquareMeter);
        }

        /// <summary>
        /// A square inch is 0.00064516 m², so 1.0 m² becomes about 1550.0031.
        /// </summary>
        public static double ConvertArea8To6(this double a)
        {
            var b = (QuantityValue)a;
            return UnitConverter.Convert(b, AreaUnit.SquareMeter, AreaUnit.SquareInch);
        }

        public static double ConvertArea6To8(this double a)
        {
            var b = (QuantityValue)a;
            return UnitConverter.Convert(b, AreaUnit.SquareInch, AreaUnit.SquareMeter);
        }

        /// <summary>
        /// 1e6 m² becomes 1.0 km².
        /// </summary>
        public static double ConvertArea8To7(this double a)
        {
            var b = (QuantityValue)a;
            return UnitConverter.Convert(b, AreaUnit.SquareMeter, AreaUnit.SquareKilometer);
        }

        public static double ConvertArea7To8(this double a)
        {
            var b = (QuantityValue)a;
            return UnitConverter.Convert(b, AreaUnit.SquareKilometer, AreaUnit.SquareMeter);
        }
        #endregion
    }
}

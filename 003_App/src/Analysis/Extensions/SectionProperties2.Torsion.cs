/*
 * Computes torsion-type constants, magnitudes, extents and sample curves through overloaded
 * extension methods, one per input type. Each polar-moment overload reads a fixed set of
 * properties as widths, heights and thicknesses. It combines them into closed-form sums of b·t³/3
 * terms, adds fillet terms built from the alpha and diameter helpers, and subtracts constant
 * corner corrections. The two dynamic entry points cast to dynamic so the runtime type picks the
 * overload; types without a specific overload reach private base-type fallbacks that log. A null
 * input returns 0 from the section and extent methods, NaN from the vector methods and null from
 * the curve samplers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Analytics.Records;
using App.Contracts;
using App.Instruments2;
using Chains;
using Contouring.Text;
using Diagnostics2;
using Finance.Model;
using Geometry;
using Geometry.Model;
using Models;

namespace Analysis.Extensions
{
    public static partial class SectionProperties2
    {
        /// <summary>
        /// Two flanges b·tf³ plus a web (h − 2tf)·tw³, divided by 3, plus two fillet terms
        /// alpha·d⁴, minus 0.42·tf⁴. For b=100, h=200, tf=10, tw=6, the first part is (200000 +
        /// 180·216)/3 ≈ 79626.7.
        /// </summary>
        public static double CalculatePolarMoment(this SixValueOffsetSeries section)
        {
            if (NodeAccess.ReportIfNull(section, StringTable.GetString0(), StringTable.CalculatePolarMomentTag()))
                return 0;

            // Value2 acts as flange width, Value1 as overall height, Value4 as flange thickness,
            // Value3 as web thickness and Value5 as fillet radius.
            var b = section.Value2;
            var h = section.Value1;
            var tf = section.Value4;
            var tw = section.Value3;
            var r = section.Value5;
            // The Tee helpers take the web thickness first and the flange thickness second;
            // swapping them changes both alpha and d.
            var alpha = ComputeAlphaTee(tw, tf, r);
            var d = ComputeDiameterTee(tw, tf, r);

            return (2.0 * b * Math.Pow(tf, 3) + (h - 2 * tf) * Math.Pow(tw, 3)) / 3 + 2 * alpha * Math.Pow(d, 4) - 0.42 * Math.Pow(tf, 4);
        }

        /// <summary>
        /// Same sum as the overload above; only the fillet helpers differ, using the Angle
        /// constants and diameter formula.
        /// </summary>
        public static double CalculatePolarMoment(this FlaggedSeries section)
        {
            if (NodeAccess.ReportIfNull(section, StringTable.GetString0(), StringTable.CalculatePolarMomentTag()))
                return 0;

            var b = section.Value2;
            var h = section.Value1;
            var tf = section.Value4;
            var tw = section.Value3;
            var r = section.Value5;
            var alpha = ComputeAlphaAngle(tw, tf, r);
            var d = ComputeDiameterAngle(tw, tf, r);

            return (2.0 * b * Math.Pow(tf, 3) + (h - 2 * tf) * Math.Pow(tw, 3)) / 3 + 2 * alpha * Math.Pow(d, 4) - 0.42 * Math.Pow(tf, 4);
        }

        /// <summary>
        /// Tapered-flange variant: the flange thickness varies linearly with slope, so the formula
        /// uses a thin-edge value tMin and a thick value tMax.
        /// </summary>
        public static double CalculatePolarMoment(this VanillaOption section)
        {
            if (NodeAccess.ReportIfNull(section, StringTable.GetString0(), StringTable.CalculatePolarMomentTag()))
                return 0;

            var b = section.Barrier;
            var d = section.Strike;
            var tw = section.Rate;
            var r = section.Volatility;
            var slope = section.Maturity;
            var tf = section.Dividend;

            // With Dividend=10, slope=0.1, b=100, tw=6: tMin = 10 − 2.5 = 7.5, tMax = 7.5 +
            // 0.1·94/2 = 12.2, and tAtWeb = 10 + 2.5 = 12.5.
            var tMin = section.Dividend - slope * b / 4;
            var tMax = tMin + slope * (b - tw) / 2;
            var tAtWeb = tf + slope * (b / 4);

            // The taper coefficient grows with slope and starts at 0.10504 for slope 0; it is
            // subtracted four times against tMin⁴ below.
            var taperCoefficient = ComputeTaperCoefficient(slope);
            var alpha = ComputeAlphaTaperedTee(tw, tf, r, tMax, slope);
            var diameter = ComputeDiameterTaperedTee(tw, tAtWeb, r, slope);

            // The first term covers the tapered flange outstands through (tMin + tMax)(tMin² +
            // tMax²). The next two cover the thick flange part over the web and the web between
            // flanges, and the last two add the fillets and subtract the tip corrections.
            var j = (b - tw) / 6 * (tMin + tMax) * (Math.Pow(tMin, 2) + Math.Pow(tMax, 2))
                    + 2.0 / 3 * tw * Math.Pow(tMax, 3)
                    + 1.0 / 3 * (d - 2 * tMax) * Math.Pow(tw, 3)
                    + 2 * alpha * Math.Pow(diameter, 4) - 4 * taperCoefficient * Math.Pow(tMin, 4);

            return j;
        }

        /// <summary>
        /// Tapered variant using the Angle helpers. The taper runs over the full outstand b − tw
        /// rather than half of it, and the fillet diameter uses tMax rather than a separate
        /// thickness at the web.
        /// </summary>
        public static double CalculatePolarMoment(this RangeOption section)
        {
            if (NodeAccess.ReportIfNull(section, StringTable.GetString0(), StringTable.CalculatePolarMomentTag()))
                return 0;

            var b = section.Barrier;
            var d = section.Strike;
            var tf = section.Dividend;
            var tw = section.Rate;
            var r = section.Volatility;
            var slope = section.Maturity;

            // With Dividend=10, slope=0.1, b=100, tw=6: tMin = 10 − 5 = 5 and tMax = 5 + 9.4 =
            // 14.4.
            var tMin = section.Dividend - slope * b / 2;
            var tMax = tMin + slope * (b - tw);

            var taperCoefficient = ComputeTaperCoefficient(slope);
            var alpha = ComputeAlphaTaperedAngle(tw, tf, r, tMax, slope);
            var diameter = ComputeDiameterTaperedAngle(tw, tMax, r, slope);

            // Unlike the tapered tee, this subtracts the taper coefficient only twice against
            // tMin⁴ and adds a 0.21·tMax⁴ correction.
            var j = (b - tw) / 6 * (tMin + tMax) * (Math.Pow(tMin, 2) + Math.Pow(tMax, 2))
                    + 2.0 / 3 * tw * Math.Pow(tMax, 3)
                    + 1.0 / 3 * (d - 2 * tMax) * Math.Pow(tw, 3)
                    + 2 * alpha * Math.Pow(diameter, 4) - 2 * taperCoefficient * Math.Pow(tMin, 4)
                    - 0.21 * Math.Pow(tMax, 4);

            return j;
        }

        /// <summary>
        /// No fillet or corner terms: only plate contributions summed and divided by 3.
        /// </summary>
        public static double CalculatePolarMoment(this LookbackOption section)
        {
            if (NodeAccess.ReportIfNull(section, StringTable.GetString0(), StringTable.CalculatePolarMomentTag()))
                return 0;

            // b1 and b2 both read Barrier and t1 and t2 both read Dividend, so the result is
            // (2·Barrier·Dividend³ + (Strike − Dividend)·Rate³)/3.
            var b1 = section.Barrier;
            var b2 = section.Barrier;
            var h = section.Strike;
            var t1 = section.Dividend;
            var t2 = section.Dividend;
            var tw = section.Rate;

            var result = (b1 * Math.Pow(t1, 3) + b2 * Math.Pow(t2, 3) + (h - t1) * Math.Pow(tw, 3)) / 3;
            return result;
        }

        /// <summary>
        /// Single-fillet form: alpha·d⁴ appears once, with a 0.21 correction on the flange
        /// thickness and 0.105 on the stem thickness.
        /// </summary>
        public static double CalculatePolarMoment(this DigitalOption section)
        {
            if (NodeAccess.ReportIfNull(section, StringTable.GetString0(), StringTable.CalculatePolarMomentTag()))
                return 0;

            var a = section.Barrier;
            var b1 = section.Strike;
            var b2 = section.Dividend;
            var t1 = section.Rate;
            var r = section.Volatility;
            // Rate is passed as the stem thickness and Dividend as the flange thickness to the Tee
            // helpers.
            var alpha = ComputeAlphaTee(t1, b2, r);
            var d = ComputeDiameterTee(t1, b2, r);
            var jMin = (a * Math.Pow(b2, 3) + (b1 - b2) * Math.Pow(t1, 3)) / 3 + alpha * Math.Pow(d, 4) - 0.21 * Math.Pow(b2, 4) - 0.105 * Math.Pow(t1, 4);

            return jMin;
        }

        /// <summary>
        /// Chooses one of four cases from which optional legs (Value3/Value4 and Value5/Value6) are
        /// present. The cases are a plain rectangle, two equal legs, one leg, or a warning with 0
        /// when both legs exist but differ.
        /// </summary>
        public static double CalculatePolarMoment(this AltFlaggedSeries section)
        {
            if (NodeAccess.ReportIfNull(section, StringTable.GetString0(), StringTable.CalculatePolarMomentTag()))
                return 0;

            // A leg counts only when both its values are strictly positive; a zero or negative
            // value makes it absent.
            var hasFirstAngle = section.Value3 > 0 && section.Value4 > 0;
            var hasSecondAngle = section.Value5 > 0 && section.Value6 > 0;

            if (!hasFirstAngle && !hasSecondAngle)
            {
                // Rectangle case on half-dimensions, with l1 the larger. For Value1=40 and
                // Value2=20: l1=20, l2=10, giving 20·1000·(5.3333 − 1.68·(1 − 0.0052)) ≈ 73242.
                var l1 = Math.Max(section.Value1, section.Value2) / 2;
                var l2 = Math.Min(section.Value1, section.Value2) / 2;
                return l1 * Math.Pow(l2, 3) * (16.0 / 3 - 3.36 * l2 / l1 * (1 - Math.Pow(l2, 4) / (12 * Math.Pow(l1, 4))));
            }

            // Both legs equal within 1e-6, so the section is symmetric and the total width is two
            // legs plus the middle thickness Value2.
            if (Math.Abs(section.Value6 - section.Value4) < 1e-6 && Math.Abs(section.Value5 - section.Value3) < 1e-6)
            {
                var b = section.Value5 * 2 + section.Value2;
                var h = section.Value1;
                var t2 = section.Value6;
                var t1 = section.Value2;
                var result = (b * Math.Pow(t2, 3) + (h - t2 / 2) * Math.Pow(t1, 3)) / 3;
                return result;
            }

            // Exactly one leg present; its width and thickness are taken from whichever pair
            // passed the positivity test.
            if (hasFirstAngle && !hasSecondAngle || !hasFirstAngle && hasSecondAngle)
            {
                var b = (hasFirstAngle ? section.Value3 : section.Value5) + section.Value2;
                var h = section.Value1;
                var t2 = hasFirstAngle ? section.Value4 : section.Value6;
                var t1 = section.Value2;

                var result = ((b - t1 / 2) * Math.Pow(t2, 3) + (h - t2 / 2) * Math.Pow(t1, 3)) / 3;
                return result;
            }

            // Reached only when both legs are present and differ by at least 1e-6 in a value.
            Logger.LogWarning(StringTable.AngleCaseWarning());
            return 0;
        }

        /// <summary>
        /// Angle helpers receive Value3 first and Value4 second, so tf plays the role of t and tw
        /// the role of t1 here. One fillet is used, with a 0.105 corner correction on each
        /// thickness.
        /// </summary>
        public static double CalculatePolarMoment(this BoundedFlaggedSeries section)
        {
            if (NodeAccess.ReportIfNull(section, StringTable.GetString0(), StringTable.CalculatePolarMomentTag()))
                return 0;

            var b = section.Value2;
            var h = section.Value1;
            var tw = section.Value4;
            var tf = section.Value3;
            var r = section.Value5;

            var alpha = ComputeAlphaAngle(tf, tw, r);
            var d = ComputeDiameterAngle(tf, tw, r);

            var j = (b * Math.Pow(tw, 3) + (h - tw) * Math.Pow(tf, 3)) / 3 + alpha * Math.Pow(d, 4) - 0.105 * Math.Pow(tw, 4) - 0.105 * Math.Pow(tf, 4);

            return j;
        }

        public static double CalculatePolarMoment(this ThreeValueTaggedSeries section)
        {
            if (NodeAccess.ReportIfNull(section, StringTable.GetString0(), StringTable.CalculatePolarMomentTag()))
                return 0;

            // Equal sides within 1e-6 use the square constant. A side of 20 gives 2.25·10⁴ =
            // 22500; the general formula below would give about 2.2533·10⁴ at l1 = l2.
            if (Math.Abs(section.Value1 - section.Value2) < 1e-6)
                return 2.25 * Math.Pow(section.Value1 / 2, 4);

            var l1 = Math.Max(section.Value1, section.Value2) / 2;
            var l2 = Math.Min(section.Value1, section.Value2) / 2;

            // Here l1 is never smaller than l2, so l2/l1 ≤ 1 and the correction in brackets stays
            // between 16/3 − 3.36 and 16/3.
            return l1 * Math.Pow(l2, 3) * (16.0 / 3 - 3.36 * l2 / l1 * (1 - Math.Pow(l2, 4) / (12 * Math.Pow(l1, 4))));
        }

        /// <summary>
        /// The web height is reduced by Barrier as well as by the two flange thicknesses.
        /// </summary>
        public static double CalculatePolarMoment(this AsianOption section)
        {
            if (NodeAccess.ReportIfNull(section, StringTable.GetString0(), StringTable.CalculatePolarMomentTag()))
                return 0;

            // Dividend is the width, Strike the height, Volatility the flange thickness, Maturity
            // the web thickness and Spot the fillet radius.
            var b = section.Dividend;
            var h = section.Strike;
            var tf = section.Volatility;
            var tw = section.Maturity;
            var r = section.Spot;

            var alpha = ComputeAlphaTee(tw, tf, r);
            var d = ComputeDiameterTee(tw, tf, r);

            var j = (2 * b * Math.Pow(tf, 3) + (h - section.Barrier - 2 * tf) * Math.Pow(tw, 3)) / 3 + 2 * alpha *
                    Math.Pow(d, 4) - 0.42 * Math.Pow(tf, 4);

            return j;
        }

        /// <summary>
        /// The dynamic cast defers overload choice to run time, so the most specific public
        /// CalculatePolarMoment for the actual type runs. Types with no specific overload bind to
        /// the private Config2 version below.
        /// </summary>
        public static double ComputeTorsionalConstantDynamic(this Config2 section)
        {
            return NodeAccess.ReportIfNull(section, StringTable.GetString0(), nameof(ComputeTorsionalConstantDynamic))
                ? 0
                : CalculatePolarMoment((dynamic)section);
        }

        /// <summary>
        /// Fallback for unsupported runtime types: logs the type name and returns 0, the same value
        /// a null input produces.
        /// </summary>
        private static double CalculatePolarMoment(this Config2 section)
        {
            Logger.LogWarning(
                StringTable.UnsupportedTypePrefix() + section.GetType().Name + StringTable.UnsupportedTypeSuffix());
            return 0;
        }

        /// <summary>
        /// Fillet circle diameter for the tee helpers: ((t1 + r)² + (r + t/4)·t)/(2r + t1). For
        /// t=6, t1=10, r=8 this is (324 + 57)/26 ≈ 14.65.
        /// </summary>
        private static double ComputeDiameterTee(double t, double t1, double r)
        {
            return (Math.Pow(t1 + r, 2) + (r + 0.25 * t) * t) / (2 * r + t1);
        }

        /// <summary>
        /// For t=6, t1=10, r=8: 2·(24 + 16 − √(2·22·26)) = 2·(40 − 33.82) ≈ 12.35.
        /// </summary>
        private static double ComputeDiameterAngle(double t, double t1, double r)
        {
            return 2 * (3 * r + t + t1 - Math.Sqrt(2 * (2 * r + t) * (2 * r + t1)));
        }

        /// <summary>
        /// Slopes below 1e-6, including negative ones, use the untapered formula. The formula below
        /// divides by slope², so a zero slope would give infinity.
        /// </summary>
        private static double ComputeDiameterTaperedTee(double t, double t1, double r, double slope)
        {
            if (slope < 1e-6)
                return ComputeDiameterTee(t, t1, r);

            // f1 takes the place of r in the untapered numerator and denominator, adjusted for the
            // sloped flange face.
            var f1 = r * slope * (Math.Sqrt(1 / Math.Pow(slope, 2) + 1) - 1 - t / (2 * r));
            return (Math.Pow(f1 + t1, 2) + t * (r + t / 4)) / (f1 + r + t1);
        }

        /// <summary>
        /// No slope guard is needed: at slope 0, f2 = t1 − r·(1 − 1) = t1 and the result equals
        /// ComputeDiameterAngle(t, t1, r).
        /// </summary>
        private static double ComputeDiameterTaperedAngle(double t, double t1, double r, double slope)
        {
            var f2 = t1 - r * (slope + 1 - Math.Sqrt(1 + Math.Pow(slope, 2)));
            return 2 * (3 * r + t + f2 - Math.Sqrt(2 * (2 * r + t) * (2 * r + f2)));
        }

        /// <summary>
        /// Fitted polynomial in t/t1 and r/t1. For t=6, t1=10, r=8: −0.042 + 0.1322 + 0.1084 −
        /// 0.0415 − 0.0261 ≈ 0.131. A zero t1 yields infinity or NaN in double arithmetic.
        /// </summary>
        private static double ComputeAlphaTee(double t, double t1, double r)
        {
            return -0.042 + 0.2204 * t / t1 + 0.1355 * r / t1 - 0.0865 * (r * t) / Math.Pow(t1, 2) - 0.0725 * Math.Pow(t / t1, 2);
        }

        /// <summary>
        /// Same polynomial shape as the tee version with different coefficients.
        /// </summary>
        private static double ComputeAlphaAngle(double t, double t1, double r)
        {
            return -0.0908 + 0.2621 * t / t1 + 0.1231 * r / t1 - 0.0752 * (t * r) / Math.Pow(t1, 2) - 0.0945 * Math.Pow(t / t1, 2);
        }

        /// <summary>
        /// Out-of-range ratios of r or t to tMax (outside 0.2 to 1) only log a warning; the value
        /// is still computed.
        /// </summary>
        private static double ComputeAlphaTaperedTee(double t, double t1, double r, double tMax, double slope)
        {
            if (0.2 > r / tMax || r / tMax > 1)
                Logger.LogWarning(StringTable.RatioWarningFirst());

            if (0.2 > t / tMax || t / tMax > 1)
                Logger.LogWarning(StringTable.RatioWarningSecond());

            var y1 = ComputeAlphaTee(t, t1, r);
            var y2 = -0.0836 + 0.2536 * t / tMax + 0.1268 * r / tMax - 0.0806 * t * r / Math.Pow(tMax, 2) -
                     0.0858 * Math.Pow(t / tMax, 2);
            // Linear interpolation between the untapered value at slope 0 and y2 at slope 1/6. A
            // slope of 1/12 gives the midpoint, and slopes above 1/6 extrapolate past y2.
            return y1 + (y2 - y1) * slope / (1d / 6);
        }

        /// <summary>
        /// Angle counterpart of the tapered tee alpha, with the same warnings and interpolation
        /// over slope 0 to 1/6.
        /// </summary>
        private static double ComputeAlphaTaperedAngle(double t, double t1, double r, double tMax, double slope)
        {
            if (0.2 > r / tMax || r / tMax > 1)
                Logger.LogWarning(StringTable.RatioWarningFirst());

            if (0.2 > t / tMax || t / tMax > 1)
                Logger.LogWarning(StringTable.RatioWarningSecond());

            var z1 = ComputeAlphaAngle(t, t1, r);
            var z2 = -0.1325 + 0.3015 * t / tMax + 0.14 * r / tMax - 0.107 * t * r / Math.Pow(tMax, 2) -
                     0.0956 * Math.Pow(t / tMax, 2);
            return z1 + (z2 - z1) * slope / (1d / 6);
        }

        /// <summary>
        /// Odd-power terms are negated, so this equals ComputeTaperCoefficient(−slope).
        /// </summary>
        private static double ComputeTaperCoefficientReverse(double slope)
        {
            return 0.10504 - 0.1 * slope + 0.0848 * Math.Pow(slope, 2) - 0.06746 * Math.Pow(slope, 3) +
                   0.05153 * Math.Pow(slope, 4);
        }

        /// <summary>
        /// At slope 0 this is 0.10504; at slope 0.1 it is about 0.10504 + 0.01 + 0.00085 + 0.00007
        /// + 0.000005 ≈ 0.1160.
        /// </summary>
        private static double ComputeTaperCoefficient(double slope)
        {
            return 0.10504 + 0.1 * slope + 0.0848 * Math.Pow(slope, 2) + 0.06746 * Math.Pow(slope, 3) + 0.05153 * Math.Pow(slope, 4);
        }

        /// <summary>
        /// Euclidean length of the force components; for (3, 4, 12) it is 13. A null vector gives
        /// NaN rather than the 0 the section methods return.
        /// </summary>
        public static double GetForceMagnitude(this Vector3A vector)
        {
            if (vector == null)
                return double.NaN;

            return Math.Sqrt(vector.Fx * vector.Fx + vector.Fy * vector.Fy + vector.Fz * vector.Fz);
        }

        /// <summary>
        /// Same norm over the moment components instead of the force components.
        /// </summary>
        public static double GetMomentMagnitude(this Vector3A vector)
        {
            if (vector == null)
                return double.NaN;

            return Math.Sqrt(vector.Mx * vector.Mx + vector.My * vector.My + vector.Mz * vector.Mz);
        }

        public static double GetForceMagnitude(this Vector3B vector)
        {
            if (vector == null)
                return double.NaN;

            return Math.Sqrt(vector.Fx * vector.Fx + vector.Fy * vector.Fy + vector.Fz * vector.Fz);
        }

        public static double GetMomentMagnitude(this Vector3B vector)
        {
            if (vector == null)
                return double.NaN;

            return Math.Sqrt(vector.Mx * vector.Mx + vector.My * vector.My + vector.Mz * vector.Mz);
        }

        /// <summary>
        /// Norm of the translational components; the rotation overload below uses the R components
        /// of the same vector.
        /// </summary>
        public static double GetDisplacementMagnitude(this Vector3C vector)
        {
            if (vector == null)
                return double.NaN;

            return Math.Sqrt(vector.Dx * vector.Dx + vector.Dy * vector.Dy + vector.Dz * vector.Dz);
        }

        public static double GetRotationMagnitude(this Vector3C vector)
        {
            if (vector == null)
                return double.NaN;

            return Math.Sqrt(vector.Rx * vector.Rx + vector.Ry * vector.Ry + vector.Rz * vector.Rz);
        }

        /// <summary>
        /// Two-component norm: for Length=3 and Margin=4 the result is 5.
        /// </summary>
        public static double GetRotationMagnitude(this TimedRecord record)
        {
            if (record == null)
                return double.NaN;

            return Math.Sqrt(record.Length * record.Length + record.Margin * record.Margin);
        }

        /// <summary>
        /// The condition is inverted relative to most overloads: the property is returned when
        /// ReportIfNull is false, and 0 otherwise.
        /// </summary>
        public static double GetExtent(this Customer element)
        {
            if (!ReportIfNull(element, StringTable.GetString0(), StringTable.GetExtentTag()))
                return element.LoyaltyScore;

            return 0;
        }

        public static double GetExtent(this Route element)
        {
            if (!ReportIfNull(element, StringTable.GetString0(), StringTable.GetExtentTag()))
                return element.Duration;

            return 0;
        }

        /// <summary>
        /// The extent is the larger of Factor and Multiplier.
        /// </summary>
        public static double GetExtent(this InstrumentDetail element)
        {
            if (!ReportIfNull(element, StringTable.GetString0(), StringTable.GetExtentTag()))
                return Math.Max(element.Factor, element.Multiplier);

            return 0;
        }

        /// <summary>
        /// Logs a warning and returns 0 for every input, null included, with no null check.
        /// </summary>
        public static double GetExtent(this Tier element)
        {
            Logger.LogWarning(StringTable.TierWarning());
            return 0;
        }

        /// <summary>
        /// Dirty segments only trigger one warning; their LoadFactor still counts, and an empty
        /// segment list sums to 0.
        /// </summary>
        public static double GetExtent(this Group element)
        {
            if (ReportIfNull(element, StringTable.GetString0(), StringTable.GetExtentTag()))
                return 0;

            if (element.Segments.Any(segment => segment.IsDirty))
                Logger.LogWarning(StringTable.SegmentWarning());

            return element.Segments.Sum(segment => segment.LoadFactor);
        }

        public static double GetExtent(this Instrument element)
        {
            if (ReportIfNull(element, StringTable.GetString0(), StringTable.GetExtentTag()))
                return 0;

            return element.Coupon + element.Price;
        }

        public static double GetExtent(this Shipment element)
        {
            if (ReportIfNull(element, StringTable.GetString0(), StringTable.GetExtentTag()))
                return 0;

            return element.Weight;
        }

        public static double GetExtent(this Estimate element)
        {
            if (ReportIfNull(element, StringTable.GetString0(), StringTable.GetExtentTag()))
                return 0;

            return element.Mean;
        }

        public static double GetExtent(this LinedSection element)
        {
            if (ReportIfNull(element, StringTable.GetString0(), StringTable.GetExtentTag()))
                return 0;

            return element.LiningThickness;
        }

        public static double GetExtent(this Delivery element)
        {
            if (ReportIfNull(element, StringTable.GetString0(), StringTable.GetExtentTag()))
                return 0;

            return element.Distance;
        }

        /// <summary>
        /// Recurses through dynamic dispatch on Leg. A null Leg is reported there and adds 0; an
        /// unsupported Leg type adds NaN, which makes the whole result NaN.
        /// </summary>
        public static double GetExtent(this InstrumentSummary element)
        {
            if (ReportIfNull(element, StringTable.GetString0(), StringTable.GetExtentTag()))
                return 0;

            return GetExtentDynamic(element.Leg) + element.Rate;
        }

        public static double GetExtent(this Order element)
        {
            if (ReportIfNull(element, StringTable.GetString0(), StringTable.GetExtentTag()))
                return 0;

            return element.Quantity + element.UnitPrice + element.Tax;
        }

        public static double GetExtent(this Invoice element)
        {
            if (ReportIfNull(element, StringTable.GetString0(), StringTable.GetExtentTag()))
                return 0;

            return element.Subtotal + element.Discount;
        }

        public static double GetExtent(this Product element)
        {
            if (ReportIfNull(element, StringTable.GetString0(), StringTable.GetExtentTag()))
                return 0;

            return element.Width + element.Depth;
        }

        /// <summary>
        /// Runtime type selects the GetExtent overload. Types without one reach the private
        /// Element2 version, which logs an error and returns NaN rather than 0.
        /// </summary>
        public static double GetExtentDynamic(this Element2 element)
        {
            return ReportIfNull(element, StringTable.GetString0(), nameof(GetExtentDynamic))
                ? 0
                : GetExtent((dynamic)element);
        }

        private static double GetExtent(this Element2 element)
        {
            Logger.LogError(element.GetType().Name + StringTable.ExtentErrorSuffix());
            return double.NaN;
        }

        /// <summary>
        /// For each outline node, builds frames and, when enabled, curve and point loops indexed in
        /// step with those frames. Each loop is offset along its frame normal by
        /// thickness·1000·scale. Each enabled loop list needs at least as many entries as there are
        /// frames.
        /// </summary>
        public static List<Curve3> GetSampleCurves(this SurfaceMesh mesh, double scale = 1.0, bool primary = true, bool secondary = true, bool closed = true, bool useCurves = true, bool usePoints = false)
        {
            if (ReportIfNull(mesh, StringTable.GetString0(), StringTable.SampleCurvesTag()))
                return null;

            var result = new List<Curve3>();
            var thickness = mesh.Thickness * 1000 * scale;
            // The foreach casts each node to ContractPosition, so a node of another type throws
            // InvalidCastException.
            foreach (ContractPosition position in mesh.Outline.Nodes)
            {
                var curveLoops = useCurves ? GetCurveLoops(position) : new List<List<Curve3>>();

                var frames = GetFrames(position);
                var pointLoops = usePoints ? GetPointLoops(position) : new List<List<Point2>>();

                for (int i = 0; i < frames.Count; i++)
                {
                    IEnumerable<Curve3> curves = useCurves ? curveLoops[i] : null;
                    var points = usePoints ? pointLoops[i] : null;
                    var offset = frames[i].Normal * thickness;

                    // Samples are collected as closed, with no frame and mode 0, regardless of the
                    // closed argument.
                    if (useCurves)
                        result.AddRange(CollectSamples(curves, offset, true, null, 0, true));
                    if (usePoints)
                        result.AddRange(SampleAlongPath(points, offset, true, null, 0, true));
                }
            }
            return result;
        }

        /// <summary>
        /// Returns an empty list, not null, when primary is false, so callers can tell it apart
        /// from a null mesh.
        /// </summary>
        public static List<Curve3> GetSampleCurves(this ShellMesh mesh, double scale = 1.0, bool primary = true, bool secondary = true, bool closed = true, bool useCurves = true, bool usePoints = false)
        {
            if (ReportIfNull(mesh, StringTable.GetString0(), StringTable.SampleCurvesTag()))
                return null;

            if (!primary)
                return new List<Curve3>();

            var result = new List<Curve3>();
            var offset = mesh.Offset * scale;
            foreach (ContractPosition position in mesh.Outline.Nodes)
            {
                var curveLoops = useCurves ? GetCurveLoops(position) : new List<List<Curve3>>();

                var frames = GetFrames(position);
                var pointLoops = usePoints ? GetPointLoops(position) : new List<List<Point2>>();

                for (int i = 0; i < frames.Count; i++)
                {
                    IEnumerable<Curve3> curves = useCurves ? curveLoops[i] : null;
                    var points = usePoints ? pointLoops[i] : null;
                    var frame = frames[i];

                    Vector step;
                    // In Fixed spacing the step may be scaled by the absolute projection of the
                    // frame normal onto the offset's unit direction. The frame is then replaced by
                    // Bounds.Empty, so the samplers receive no frame bounds in this mode.
                    if (mesh.SpacingMode == SpacingMode.Fixed)
                    {
                        if (mesh.SnapToMultiple)
                        {
                            // Taking the absolute value keeps the step pointing along the offset
                            // even when the normal faces the other way.
                            var multiple = Math.Abs(GeometryExtensions3.ProjectOnto(frame.Normal, CurveExtensions2.ToUnitVector(offset)));
                            step = offset * multiple;
                        }
                        else
                            step = offset;

                        frame = Bounds.Empty;
                    }
                    else
                        step = offset;

                    if (useCurves)
                        result.AddRange(CollectSamples(curves, step, closed, frame, 1, true));
                    if (usePoints)
                        result.AddRange(SampleAlongPath(points, step, closed, frame, 1, true));
                }
            }
            return result;
        }

        /// <summary>
        /// For each asset, ComputeEndpoints yields two directions and an out frame. The origin is
        /// moved along the span by the Shift fraction, then primary samples use the first direction
        /// and secondary samples the second.
        /// </summary>
        public static List<Curve3> GetSampleCurves(this SolidMesh mesh, double scale = 1.0, bool primary = true, bool secondary = true, bool closed = true)
        {
            if (ReportIfNull(mesh, StringTable.GetString0(), StringTable.SampleCurvesTag()))
                return null;

            var result = new List<Curve3>();

            var startOffset = mesh.StartOffset * scale;
            var endOffset = mesh.EndOffset * scale;

            foreach (Asset asset in mesh.Outline.Nodes)
            {
                Bounds frame;
                // The directions list must hold at least two entries, since both indexes are read
                // whenever primary and secondary are enabled.
                var directions = ComputeEndpoints(asset, startOffset, endOffset, mesh.Alignment, mesh.Flip, out frame);
                var origin = asset.Root.Origin;
                var span = GetSpanLength(asset, true);
                origin += span * mesh.Shift;

                if (primary)
                    result.AddRange(SampleSurfacePoints(origin, directions[0], true, closed, frame, 1));
                if (secondary)
                    result.AddRange(SampleSurfacePoints(origin, directions[1], false, closed, frame, 1));
            }

            return result;
        }
    }
}

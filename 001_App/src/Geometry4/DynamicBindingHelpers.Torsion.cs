/*
 * Computes torsion constants, thicknesses and a few vector lengths for many unrelated record types
 * through sets of same-named extension overloads. The public GetTorsionConstantDynamic and
 * GetThicknessDynamic entry points cast their argument to dynamic, so the runtime picks the most
 * specific overload for the object's actual type. A private overload on the interface type catches
 * every type without its own overload. Most typed overloads first run a shared check
 * (CheckNullSection or Validate) and return 0 when it reports true, so their properties are only
 * read when it passes. Several torsion formulas share private helpers for shear coefficients,
 * centroid and root terms, and a polynomial series.
 */
using System;
using System.Linq;
using Annotations3;
using App.Curves;
using App.Geometry;
using App.Graph2;
using App.Models3;
using App.Quoting;
using App.Ranges;
using Diagnostics;
using Geometry;
using Geometry.Sections;
using Pricing;
using Resources;
using Curve2 = App.Curves.Curve2;
using FillStyle = Pricing.FillStyle;
using Node = App.Graph2.Node;

namespace Geometry4
{
    public static partial class DynamicBindingHelpers
    {

        /// <summary>
        /// Adds ComputeScaledValue for the position's pricing model and for its contract, both
        /// evaluated at the same offset.
        /// </summary>
        private static double IntegrateSegmentPair(PricedPosition position, double offset)
        {
            return ComputeScaledValue(position.PricingModel, offset) + ComputeScaledValue(position.Contract, offset);
        }

        /// <summary>
        /// Returns null with an error log for a null node, and null with a warning when
        /// HasSingleEntry rejects the node. Otherwise it returns the first link that implements
        /// IAnalysisBase, or null when no link does.
        /// </summary>
        public static IAnalysisBase FindFirstMatch(this Node node)
        {
            if (node == null)
            {
                Logger.Error(StringTable.Text4460());
                return null;
            }

            if (!HasSingleEntry(node))
            {
                Logger.Warning(StringTable.Text4461() + node.Description + StringTable.Text4462());
                return null;
            }

            // Where filters by type, so Cast cannot fail on a link of another type.
            return node.Links.Where(link => link is IAnalysisBase).Cast<IAnalysisBase>().FirstOrDefault();
        }

        /// <summary>
        /// Uses π·d⁴/32 with d = Primary; for example, Primary = 2 gives π·16/32 ≈ 1.571.
        /// </summary>
        public static double GetTorsionConstant(this SingleCalibration section)
        {
            return ShapeExtensions.CheckNullSection(section, StringTable.Text010(), StringTable.Text4464()) ? 0 : Math.PI * Math.Pow(section.Primary, 4) / 32;
        }

        /// <summary>
        /// Subtracts the inner d⁴ from the outer d⁴, where the inner value is First − 2·Second; for
        /// example, First = 4 and Second = 1 give π·(256 − 16)/32 = 7.5π ≈ 23.56.
        /// </summary>
        public static double GetTorsionConstant(this TwoValueSet section)
        {
            return ShapeExtensions.CheckNullSection(section, StringTable.Text010(), StringTable.Text4464()) ? 0 : Math.PI * (Math.Pow(section.First, 4) - Math.Pow(section.First - 2 * section.Second, 4)) / 32;
        }

        /// <summary>
        /// Closed-form product over a sum of cross terms; the result is infinite or NaN when the
        /// denominator Secondary·Tertiary + Primary·Quaternary − Tertiary² − Quaternary² is zero.
        /// </summary>
        public static double GetTorsionConstant(this RangedCalibration section)
        {
            if (ShapeExtensions.CheckNullSection(section, StringTable.Text010(), StringTable.Text4464())) return 0;
            double quaternary = section.Quaternary;
            double tertiary = section.Tertiary;
            double secondary = section.Secondary;
            double primary = section.Primary;
            return 2 * quaternary * tertiary * Math.Pow(secondary - tertiary, 2) * Math.Pow(primary - quaternary, 2) / (secondary * tertiary + primary * quaternary - Math.Pow(tertiary, 2) - Math.Pow(quaternary, 2));
        }

        /// <summary>
        /// Reduces the shape to a mean of Quaternary and Quinary, a perimeter and an area, each
        /// corrected by the fixed factor 0.8584073464102069 times the mean or its square, then
        /// combines them with Tertiary.
        /// </summary>
        public static double GetTorsionConstant(this PartialCalibration section)
        {
            if (ShapeExtensions.CheckNullSection(section, StringTable.Text010(), StringTable.Text4464())) return 0;
            double tertiary = section.Tertiary;
            double secondary = section.Secondary;
            double primary = section.Primary;
            double mean = (section.Quaternary + section.Quinary) / 2;
            double perimeter = 2 * (secondary - tertiary + (primary - tertiary)) - 2 * mean * 0.8584073464102069;
            double area = (secondary - tertiary) * (primary - tertiary) - Math.Pow(mean, 2) * 0.8584073464102069;
            // A zero perimeter makes this division produce an infinity or NaN, which then reaches
            // the returned value.
            double ratio = 2 * area * tertiary / perimeter;
            return Math.Pow(tertiary, 3) * perimeter / 3 + 2 * ratio * area;
        }

        /// <summary>
        /// Sums three b·t³ strip terms and divides by 3; the middle strip's length is Primary less
        /// half of Quinary plus Senary.
        /// </summary>
        public static double GetTorsionConstant(this ExtendedCalibration section)
        {
            if (ShapeExtensions.CheckNullSection(section, StringTable.Text010(), StringTable.Text4464())) return 0;
            double secondary = section.Secondary;
            double tertiary = section.Tertiary;
            double primary = section.Primary;
            double quinary = section.Quinary;
            double senary = section.Senary;
            double quaternary = section.Quaternary;
            return (secondary * Math.Pow(quinary, 3) + tertiary * Math.Pow(senary, 3) + (primary - (quinary + senary) / 2) * Math.Pow(quaternary, 3)) / 3;
        }

        /// <summary>
        /// Combines thin-strip terms with a shear-coefficient and centroid correction from the
        /// shared helpers, and subtracts 0.42·End⁴.
        /// </summary>
        public static double GetTorsionConstant(this StepBandSet section)
        {
            if (ShapeExtensions.CheckNullSection(section, StringTable.Text010(), StringTable.Text4464())) return 0;
            double ceiling = section.Ceiling;
            double floor = section.Floor;
            double end = section.End;
            double start = section.Start;
            double step = section.Step;
            // Start, End and Step feed the helpers as thickness, depth and radius, so End must be
            // nonzero for the coefficient's divisions.
            double shear = ComputeShearCoefficientA(start, end, step);
            double centroid = ComputeCentroidTerm(start, end, step);
            return (2 * ceiling * Math.Pow(end, 3) + (floor - 2 * end) * Math.Pow(start, 3)) / 3 + 2 * shear * Math.Pow(centroid, 4) - 0.42 * Math.Pow(end, 4);
        }

        /// <summary>
        /// Same layout as the StepBandSet formula, but it uses the B shear coefficient and the root
        /// term in place of the A coefficient and the centroid term.
        /// </summary>
        public static double GetTorsionConstant(this FlaggedCalibration section)
        {
            if (ShapeExtensions.CheckNullSection(section, StringTable.Text010(), StringTable.Text4464())) return 0;
            double secondary = section.Secondary;
            double primary = section.Primary;
            double quaternary = section.Quaternary;
            double tertiary = section.Tertiary;
            double quinary = section.Quinary;
            double shear = ComputeShearCoefficientB(tertiary, quaternary, quinary);
            double root = ComputeRootTerm(tertiary, quaternary, quinary);
            return (2 * secondary * Math.Pow(quaternary, 3) + (primary - 2 * quaternary) * Math.Pow(tertiary, 3)) / 3 + 2 * shear * Math.Pow(root, 4) - 0.42 * Math.Pow(quaternary, 4);
        }

        /// <summary>
        /// Builds lower, upper and middle values from Tolerance, Weight and End. For example,
        /// Tolerance = 10, Weight = 0.1, End = 8 and Step = 2 give lower 9.8, upper 10.1 and middle
        /// 10.2. These feed a trapezoid term, the interpolated coefficient and the iterative term.
        /// </summary>
        public static double GetTorsionConstant(this WeightedRangeSet section)
        {
            if (ShapeExtensions.CheckNullSection(section, StringTable.Text010(), StringTable.Text4464())) return 0;
            double end = section.End;
            double start = section.Start;
            double step = section.Step;
            double ceiling = section.Ceiling;
            double weight = section.Weight;
            double tolerance = section.Tolerance;
            double lower = tolerance - weight * end / 4;
            double upper = lower + weight * (end - step) / 2;
            double middle = tolerance + weight * (end / 4);
            // The series is evaluated at Weight; at Weight = 0 it is 0.10504, and this method
            // subtracts four times it multiplied by lower⁴.
            double series = EvaluateSeriesPositive(weight);
            // Upper is passed as the height against which the interpolated coefficient checks its
            // ratios and logs warnings.
            double coefficient = ComputeInterpolatedCoefficientA(step, tolerance, ceiling, upper, weight);
            double term = ComputeIterativeTerm(step, middle, ceiling, weight);
            return (end - step) / 6 * (lower + upper) * (Math.Pow(lower, 2) + Math.Pow(upper, 2)) + 0.6666666666666666 * step * Math.Pow(upper, 3) + 0.3333333333333333 * (start - 2 * upper) * Math.Pow(step, 3) + 2 * coefficient * Math.Pow(term, 4) - 4 * series * Math.Pow(lower, 4);
        }

        /// <summary>
        /// Like the WeightedRangeSet formula, but lower uses End/2, upper adds the full Weight·(End
        /// − Step), and the series is subtracted twice rather than four times, with an extra
        /// −0.21·upper⁴. For example, Tolerance = 10, Weight = 0.1, End = 8 and Step = 2 give lower
        /// 9.6 and upper 10.2.
        /// </summary>
        public static double GetTorsionConstant(this WeightedBandSet section)
        {
            if (ShapeExtensions.CheckNullSection(section, StringTable.Text010(), StringTable.Text4464())) return 0;
            double end = section.End;
            double start = section.Start;
            double tolerance = section.Tolerance;
            double step = section.Step;
            double ceiling = section.Ceiling;
            double weight = section.Weight;
            double lower = tolerance - weight * end / 2;
            double upper = lower + weight * (end - step);
            double series = EvaluateSeriesPositive(weight);
            double coefficient = ComputeInterpolatedCoefficientB(step, tolerance, ceiling, upper, weight);
            double term = ComputeAdjustedRootTerm(step, upper, ceiling, weight);
            return (end - step) / 6 * (lower + upper) * (Math.Pow(lower, 2) + Math.Pow(upper, 2)) + 0.6666666666666666 * step * Math.Pow(upper, 3) + 0.3333333333333333 * (start - 2 * upper) * Math.Pow(step, 3) + 2 * coefficient * Math.Pow(term, 4) - 2 * series * Math.Pow(lower, 4) - 0.21 * Math.Pow(upper, 4);
        }

        /// <summary>
        /// Adds two b·t³ terms built from RateB and RateD to a third term (RateA − RateD)·RateC³,
        /// then divides by 3.
        /// </summary>
        public static double GetTorsionConstant(this FlaggedCurve section)
        {
            if (ShapeExtensions.CheckNullSection(section, StringTable.Text010(), StringTable.Text4464())) return 0;
            double rateB = section.RateB;
            double rateA = section.RateA;
            double rateD = section.RateD;
            double rateC = section.RateC;
            return (rateB * Math.Pow(rateD, 3) + rateB * Math.Pow(rateD, 3) + (rateA - rateD) * Math.Pow(rateC, 3)) / 3;
        }

        /// <summary>
        /// Here the shear coefficient and centroid term take Step, Tolerance and Weight, and the
        /// result carries two separate fourth-power reductions, −0.21·Tolerance⁴ and −0.105·Step⁴.
        /// </summary>
        public static double GetTorsionConstant(this ToleranceBandSet section)
        {
            if (ShapeExtensions.CheckNullSection(section, StringTable.Text010(), StringTable.Text4464())) return 0;
            double end = section.End;
            double start = section.Start;
            double tolerance = section.Tolerance;
            double step = section.Step;
            double weight = section.Weight;
            double shear = ComputeShearCoefficientA(step, tolerance, weight);
            double centroid = ComputeCentroidTerm(step, tolerance, weight);
            return (end * Math.Pow(tolerance, 3) + (start - tolerance) * Math.Pow(step, 3)) / 3 + shear * Math.Pow(centroid, 4) - 0.21 * Math.Pow(tolerance, 4) - 0.105 * Math.Pow(step, 4);
        }

        /// <summary>
        /// Selects one of four cases from which of the part pairs (Lower, Upper) and (Floor, Cap)
        /// are both positive. The symmetric test runs before the one-sided test, so a record with
        /// both parts present and matching dimensions takes the symmetric formula.
        /// </summary>
        public static double GetTorsionConstant(this BoundedRateSet section)
        {
            if (ShapeExtensions.CheckNullSection(section, StringTable.Text010(), StringTable.Text4464())) return 0;
            bool hasUpperPart = section.Lower > 0 && section.Upper > 0;
            bool hasLowerPart = section.Floor > 0 && section.Cap > 0;
            // With neither part present, the rectangle series uses half-sides. For example,
            // Minimum = 2 and Maximum = 4 give long 2 and short 1, so the result is 2·1·(5.333 −
            // 3.36·0.5·(1 − 1/192)) ≈ 7.324.
            if (!hasUpperPart && !hasLowerPart)
            {
                double longSide = Math.Max(section.Minimum, section.Maximum) / 2;
                double shortSide = Math.Min(section.Minimum, section.Maximum) / 2;
                return longSide * Math.Pow(shortSide, 3) * (16.0 / 3 - 3.36 * shortSide / longSide * (1 - Math.Pow(shortSide, 4) / (12 * Math.Pow(longSide, 4))));
            }

            // A 1e-6 tolerance treats both parts as equal despite floating-point rounding; the
            // width then counts Floor on both sides plus Maximum.
            if (Math.Abs(section.Cap - section.Upper) < 1e-6 && Math.Abs(section.Floor - section.Lower) < 1e-6)
            {
                double width = section.Floor * 2 + section.Maximum;
                double height = section.Minimum;
                double flange = section.Cap;
                double web = section.Maximum;
                return (width * Math.Pow(flange, 3) + (height - flange / 2) * Math.Pow(web, 3)) / 3;
            }

            // Exactly one part present: the width and flange come from whichever pair is positive,
            // and half the web is removed from the flange length.
            if (hasUpperPart != hasLowerPart)
            {
                double width = (hasUpperPart ? section.Lower : section.Floor) + section.Maximum;
                double height = section.Minimum;
                double flange = hasUpperPart ? section.Upper : section.Cap;
                double web = section.Maximum;
                return ((width - web / 2) * Math.Pow(flange, 3) + (height - flange / 2) * Math.Pow(web, 3)) / 3;
            }

            // Both parts present with unequal dimensions has no formula here, so a warning is
            // logged and 0 is returned.
            Logger.Warning(StringTable.Text4465());
            return 0;
        }

        /// <summary>
        /// Single-flange version of the FlaggedCalibration formula: it has no factor of 2 on the
        /// flange and root terms, and it applies 0.105 reductions to both Quaternary and Tertiary.
        /// </summary>
        public static double GetTorsionConstant(this FullCalibration section)
        {
            if (ShapeExtensions.CheckNullSection(section, StringTable.Text010(), StringTable.Text4464())) return 0;
            double secondary = section.Secondary;
            double primary = section.Primary;
            double quaternary = section.Quaternary;
            double tertiary = section.Tertiary;
            double quinary = section.Quinary;
            double shear = ComputeShearCoefficientB(tertiary, quaternary, quinary);
            double root = ComputeRootTerm(tertiary, quaternary, quinary);
            return (secondary * Math.Pow(quaternary, 3) + (primary - quaternary) * Math.Pow(tertiary, 3)) / 3 + shear * Math.Pow(root, 4) - 0.105 * Math.Pow(quaternary, 4) - 0.105 * Math.Pow(tertiary, 4);
        }

        /// <summary>
        /// Equal sides within 1e-6 use the square value 2.25·(s/2)⁴. For example, side 2 gives
        /// 2.25, close to the 2.253 the rectangle series gives for equal halves.
        /// </summary>
        public static double GetTorsionConstant(this ThreeValueIndexedSet section)
        {
            if (ShapeExtensions.CheckNullSection(section, StringTable.Text010(), StringTable.Text4464())) return 0;
            if (Math.Abs(section.Start - section.End) < 1e-6)
                return 2.25 * Math.Pow(section.Start / 2, 4);
            double longSide = Math.Max(section.Start, section.End) / 2;
            double shortSide = Math.Min(section.Start, section.End) / 2;
            return longSide * Math.Pow(shortSide, 3) * (16.0 / 3 - 3.36 * shortSide / longSide * (1 - Math.Pow(shortSide, 4) / (12 * Math.Pow(longSide, 4))));
        }

        /// <summary>
        /// Same structure as the StepBandSet formula, with the strip length reduced by RateB as
        /// well as by twice RateF.
        /// </summary>
        public static double GetTorsionConstant(this Curve2 section)
        {
            if (ShapeExtensions.CheckNullSection(section, StringTable.Text010(), StringTable.Text4464())) return 0;
            double rateD = section.RateD;
            double rateA = section.RateA;
            double rateF = section.RateF;
            double rateE = section.RateE;
            double rateG = section.RateG;
            double shear = ComputeShearCoefficientA(rateE, rateF, rateG);
            double centroid = ComputeCentroidTerm(rateE, rateF, rateG);
            return (2 * rateD * Math.Pow(rateF, 3) + (rateA - section.RateB - 2 * rateF) * Math.Pow(rateE, 3)) / 3 + 2 * shear * Math.Pow(centroid, 4) - 0.42 * Math.Pow(rateF, 4);
        }

        /// <summary>
        /// Runtime overload resolution on the cast picks the typed GetTorsionConstant for the
        /// section's actual type. Types with no such overload bind to the private interface
        /// overload below, which logs a warning and returns 0.
        /// </summary>
        public static double GetTorsionConstantDynamic(this INodeInfo section)
        {
            return ShapeExtensions.CheckNullSection(section, StringTable.Text010(), nameof(GetTorsionConstantDynamic)) ? 0 : GetTorsionConstant((dynamic)section);
        }

        /// <summary>
        /// Catch-all for the dynamic dispatch; it is private, so it only acts as the fallback from
        /// inside this class.
        /// </summary>
        private static double GetTorsionConstant(this INodeInfo section)
        {
            Logger.Warning(StringTable.Text4466() + section.GetType().Name + StringTable.Text4467());
            return 0;
        }

        /// <summary>
        /// Returns ((depth + radius)² + (radius + thickness/4)·thickness) / (2·radius + depth); a
        /// zero denominator gives infinity or NaN.
        /// </summary>
        private static double ComputeCentroidTerm(double thickness, double depth, double radius)
        {
            return (Math.Pow(depth + radius, 2) + (radius + 0.25 * thickness) * thickness) / (2 * radius + depth);
        }

        /// <summary>
        /// The square root needs (2·radius + thickness)·(2·radius + depth) to be non-negative;
        /// otherwise the result is NaN.
        /// </summary>
        private static double ComputeRootTerm(double thickness, double depth, double radius)
        {
            return 2 * (3 * radius + thickness + depth - Math.Sqrt(2 * (2 * radius + thickness) * (2 * radius + depth)));
        }

        /// <summary>
        /// Below a slope of 1e-6 it falls back to the centroid term, because 1/slope² would blow
        /// up. As the slope tends to 0 the offset tends to radius, so the general formula converges
        /// to that same centroid value and the switch does not jump.
        /// </summary>
        private static double ComputeIterativeTerm(double thickness, double depth, double radius, double slope)
        {
            if (slope < 1e-6) return ComputeCentroidTerm(thickness, depth, radius);
            double offset = radius * slope * (Math.Sqrt(1 / Math.Pow(slope, 2) + 1) - 1 - thickness / (2 * radius));
            return (Math.Pow(offset + depth, 2) + thickness * (radius + thickness / 4)) / (offset + radius + depth);
        }

        /// <summary>
        /// Shifts depth by radius·(slope + 1 − √(1 + slope²)) and then applies the root-term
        /// formula; at slope 0 the shift is zero, so the result equals ComputeRootTerm.
        /// </summary>
        private static double ComputeAdjustedRootTerm(double thickness, double depth, double radius, double slope)
        {
            double adjusted = depth - radius * (slope + 1 - Math.Sqrt(1 + Math.Pow(slope, 2)));
            return 2 * (3 * radius + thickness + adjusted - Math.Sqrt(2 * (2 * radius + thickness) * (2 * radius + adjusted)));
        }

        /// <summary>
        /// Empirical quadratic in thickness/depth and radius/depth; depth must be nonzero.
        /// </summary>
        private static double ComputeShearCoefficientA(double thickness, double depth, double radius)
        {
            return -0.042 + 0.2204 * thickness / depth + 0.1355 * radius / depth - 0.0865 * (radius * thickness) / Math.Pow(depth, 2) - 0.0725 * Math.Pow(thickness / depth, 2);
        }

        /// <summary>
        /// Same form as coefficient A with different constants; depth must be nonzero.
        /// </summary>
        private static double ComputeShearCoefficientB(double thickness, double depth, double radius)
        {
            return -0.0908 + 0.2621 * thickness / depth + 0.1231 * radius / depth - 0.0752 * (thickness * radius) / Math.Pow(depth, 2) - 0.0945 * Math.Pow(thickness / depth, 2);
        }

        /// <summary>
        /// Out-of-range ratios only log warnings, and the value is still computed. Slope is mapped
        /// linearly onto 0 to 1/6: slope 0 returns the depth-based coefficient, slope 1/6 returns
        /// the height-based one, and slope 1/12 returns their midpoint.
        /// </summary>
        private static double ComputeInterpolatedCoefficientA(double thickness, double depth, double radius, double height, double slope)
        {
            // Warns when radius/height or thickness/height falls outside 0.2 to 1.
            if (0.2 > radius / height || radius / height > 1) Logger.Warning(StringTable.Text4468());
            if (0.2 > thickness / height || thickness / height > 1) Logger.Warning(StringTable.Text4469());
            double lower = ComputeShearCoefficientA(thickness, depth, radius);
            double upper = -0.0836 + 0.2536 * thickness / height + 0.1268 * radius / height - 0.0806 * thickness * radius / Math.Pow(height, 2) - 0.0858 * Math.Pow(thickness / height, 2);
            return lower + (upper - lower) * slope / 0.16666666666666666;
        }

        /// <summary>
        /// Mirrors ComputeInterpolatedCoefficientA with the B coefficient and its own height-based
        /// constants.
        /// </summary>
        private static double ComputeInterpolatedCoefficientB(double thickness, double depth, double radius, double height, double slope)
        {
            if (0.2 > radius / height || radius / height > 1) Logger.Warning(StringTable.Text4468());
            if (0.2 > thickness / height || thickness / height > 1) Logger.Warning(StringTable.Text4469());
            double lower = ComputeShearCoefficientB(thickness, depth, radius);
            double upper = -0.1325 + 0.3015 * thickness / height + 0.14 * radius / height - 0.107 * thickness * radius / Math.Pow(height, 2) - 0.0956 * Math.Pow(thickness / height, 2);
            return lower + (upper - lower) * slope / 0.16666666666666666;
        }

        /// <summary>
        /// Same quartic as the positive series, with the odd-power terms negated.
        /// </summary>
        private static double EvaluateSeriesNegative(double slope)
        {
            return 0.10504 - 0.1 * slope + 0.0848 * Math.Pow(slope, 2) - 0.06746 * Math.Pow(slope, 3) + 0.05153 * Math.Pow(slope, 4);
        }

        /// <summary>
        /// Quartic polynomial in slope that starts at 0.10504 when slope is 0.
        /// </summary>
        private static double EvaluateSeriesPositive(double slope)
        {
            return 0.10504 + 0.1 * slope + 0.0848 * Math.Pow(slope, 2) + 0.06746 * Math.Pow(slope, 3) + 0.05153 * Math.Pow(slope, 4);
        }

        /// <summary>
        /// Returns NaN for a null shape; otherwise the square root of the sum of squares of MinX,
        /// MinY and MaxX.
        /// </summary>
        public static double ComputeVectorLength(this IBoundsShape shape)
        {
            if (shape == null) return double.NaN;
            return Math.Sqrt(shape.MinX * shape.MinX + shape.MinY * shape.MinY + shape.MaxX * shape.MaxX);
        }

        /// <summary>
        /// Takes the same kind of root over the remaining three values MaxY, CenterX and CenterY.
        /// </summary>
        public static double ComputeSecondaryVectorLength(this IBoundsShape shape)
        {
            if (shape == null) return double.NaN;
            return Math.Sqrt(shape.MaxY * shape.MaxY + shape.CenterX * shape.CenterX + shape.CenterY * shape.CenterY);
        }

        /// <summary>
        /// Square root of the squares of LineStartX, LineStartY and LineEndX; NaN for a null shape.
        /// </summary>
        public static double ComputeVectorLength(this ILineShape shape)
        {
            if (shape == null) return double.NaN;
            return Math.Sqrt(shape.LineStartX * shape.LineStartX + shape.LineStartY * shape.LineStartY + shape.LineEndX * shape.LineEndX);
        }

        public static double ComputeSecondaryVectorLength(this ILineShape shape)
        {
            if (shape == null) return double.NaN;
            return Math.Sqrt(shape.LineEndY * shape.LineEndY + shape.LineMidX * shape.LineMidX + shape.LineMidY * shape.LineMidY);
        }

        /// <summary>
        /// Square root of the squares of StartX, StartY and EndX; the secondary variant below uses
        /// EndY, MidX and MidY.
        /// </summary>
        public static double ComputePrimaryLength(this IPointShape shape)
        {
            if (shape == null) return double.NaN;
            return Math.Sqrt(shape.StartX * shape.StartX + shape.StartY * shape.StartY + shape.EndX * shape.EndX);
        }

        public static double ComputeSecondaryLength(this IPointShape shape)
        {
            if (shape == null) return double.NaN;
            return Math.Sqrt(shape.EndY * shape.EndY + shape.MidX * shape.MidX + shape.MidY * shape.MidY);
        }

        /// <summary>
        /// Two-component length: Span5 = 3 and Span6 = 4 give 5.
        /// </summary>
        public static double ComputePlanarLength(this SpanRecord shape)
        {
            if (shape == null) return double.NaN;
            return Math.Sqrt(shape.Span5 * shape.Span5 + shape.Span6 * shape.Span6);
        }

        /// <summary>
        /// When Validate reports true, each GetThickness overload returns 0 without reading any
        /// properties.
        /// </summary>
        public static double GetThickness(this MarkerStyle layer)
        {
            return Validate(layer, StringTable.Text010(), StringTable.Text4470()) ? 0 : layer.Size;
        }

        public static double GetThickness(this ExtentRecord layer)
        {
            return Validate(layer, StringTable.Text010(), StringTable.Text4470()) ? 0 : layer.Thickness;
        }

        /// <summary>
        /// Takes the larger of Rate and Spread.
        /// </summary>
        public static double GetThickness(this Position2 layer)
        {
            return Validate(layer, StringTable.Text010(), StringTable.Text4470()) ? 0 : Math.Max(layer.Rate, layer.Spread);
        }

        /// <summary>
        /// Logs a warning and returns 0 for every LevelRecord without running Validate.
        /// </summary>
        public static double GetThickness(this LevelRecord layer)
        {
            Logger.Warning(StringTable.Text4471());
            return 0;
        }

        public static double GetThickness(this SegmentRecord layer)
        {
            if (Validate(layer, StringTable.Text010(), StringTable.Text4470())) return 0;
            return layer.Duration + layer.Lower;
        }

        public static double GetThickness(this ProfileRecord layer)
        {
            if (Validate(layer, StringTable.Text010(), StringTable.Text4470())) return 0;
            return layer.Width;
        }

        public static double GetThickness(this PointRecord layer)
        {
            if (Validate(layer, StringTable.Text010(), StringTable.Text4470())) return 0;
            return layer.Near;
        }

        public static double GetThickness(this TransformSettings layer)
        {
            if (Validate(layer, StringTable.Text010(), StringTable.Text4470())) return 0;
            return layer.Width;
        }

        public static double GetThickness(this ChannelRecord layer)
        {
            if (Validate(layer, StringTable.Text010(), StringTable.Text4470())) return 0;
            return layer.Weight;
        }

        /// <summary>
        /// Recurses through the dynamic entry point on Reference3 and adds Amount. An unsupported
        /// reference type returns NaN there, so the whole result becomes NaN.
        /// </summary>
        public static double GetThickness(this Quote layer)
        {
            if (Validate(layer, StringTable.Text010(), StringTable.Text4470())) return 0;
            return GetThicknessDynamic(layer.Reference3) + layer.Amount;
        }

        public static double GetThickness(this FillStyle layer)
        {
            if (Validate(layer, StringTable.Text010(), StringTable.Text4470())) return 0;
            return layer.Brightness + layer.Contrast + layer.Gamma;
        }

        public static double GetThickness(this LineStyle layer)
        {
            if (Validate(layer, StringTable.Text010(), StringTable.Text4470())) return 0;
            return layer.Depth + layer.Pitch;
        }

        public static double GetThickness(this ShapeStyle layer)
        {
            if (Validate(layer, StringTable.Text010(), StringTable.Text4470())) return 0;
            return layer.Left + layer.Right;
        }

        /// <summary>
        /// Dispatches at runtime to the most specific GetThickness overload. Types with none bind
        /// to the private fallback, which logs an error and returns NaN.
        /// </summary>
        public static double GetThicknessDynamic(this IEdgeReference layer)
        {
            return Validate(layer, StringTable.Text010(), nameof(GetThicknessDynamic)) ? 0 : GetThickness((dynamic)layer);
        }

        /// <summary>
        /// Returns NaN rather than 0 so that the unsupported value carries through any sum that
        /// includes it.
        /// </summary>
        private static double GetThickness(this IEdgeReference layer)
        {
            Logger.Error(layer.GetType().Name + StringTable.Text4473());
            return double.NaN;
        }

        /// <summary>
        /// Returns null when Validate reports true; otherwise it returns the secondary key's source
        /// minus the primary key's source.
        /// </summary>
        public static Vector3 ComputeSpanDifference(this DataRecord record, bool normalize = false)
        {
            Vector3 difference = Validate(record, StringTable.Text010(), StringTable.Text4463()) ? null : record.SecondaryKey.Source - record.PrimaryKey.Source;
            // Normalization is applied only when requested and only to a non-null difference.
            if (!normalize) return difference;
            return difference is null ? null : GeometryExtensions2.Normalize(difference);
        }

        /// <summary>
        /// Takes the strike's section area times offset and removes a whole-number count of
        /// market-area·Strike.Start units. For example, offset 10, MaxLoad 2 and MinLoad 3 give a
        /// count of ⌊8/3⌋ = 2.
        /// </summary>
        private static double IntegrateSegment(GreeksSnapshot snapshot, double offset)
        {
            double area = ShapeExtensions.ComputeSectionArea(snapshot.Strike);
            double count = Math.Floor((offset - snapshot.Market.MaxLoad) / snapshot.Market.MinLoad);
            return area * offset - count * ShapeExtensions.SectionAreaDynamic(snapshot.Market) * snapshot.Strike.Start;
        }

        /// <summary>
        /// Sums the dynamic thickness of every item, so an empty group gives 0 and any unsupported
        /// item type makes the sum NaN.
        /// </summary>
        public static double GetThickness(this GroupRecord group)
        {
            if (Validate(group, StringTable.Text010(), StringTable.Text4470())) return 0;
            // Null items only trigger a warning; the sum below still visits every item.
            if (group.Items.Any(item => item == null)) Logger.Warning(StringTable.Text4472());
            return group.Items.Sum(item => item.GetThicknessDynamic());
        }
    }
}

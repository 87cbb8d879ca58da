/*
 * Derives section depths, checks whether reinforcement shapes can be built, and turns binding sets
 * into bar polylines. Most public entry points first pass their input through ReportMissing or a
 * null test. On failure they log through Logger and return a neutral value (0.0, false or an empty
 * list) rather than throwing. IsBuildable applies the limits shared by all extents on Upper and
 * Lower, then uses dynamic dispatch to reach the private IsBuildableShape overload that matches
 * the runtime type. Each overload compares dimensions against GetFactorForKind and, for some
 * shapes, against the rounded depth from ComputeRoundedDepth or a right-triangle identity.
 * ToBarPolylines likewise dispatches at run time to its IBindingSet or IParentBinding overload.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using App.Geometry;
using App.Metrics;
using Diagnostics;
using Forces;
using Geometry;
using Conversion;
using Model;
using Records4;
using Resources;

namespace Valuation
{
    public static partial class SectionExtensions
    {
        /// <summary>
        /// Returns the length difference of the dynamic bounds taken from k.Start. A null record
        /// logs and yields 0.0, so callers cannot tell a missing record from a zero-length one.
        /// </summary>
        public static double ComputeLoadFactor(this ContractRecord k)
        {
            if (k == null)
            {
                Logger.LogError("Pier section is null! Defaulting to 0.0 m.");
                return 0.0;
            }
            return GeometryExtensions3.GetLengthDifference(GeometryExtensions3.DynamicBounds(k.Start));
        }
        /// <summary>
        /// Logs the runtime type of k and returns 0.0, matching the 0.0 fallback that the depth
        /// helpers here use.
        /// </summary>
        private static double ReportUnsupportedType(this object k)
        {
            Logger.LogError(
                $"Unsupported Pier Section Type: {k.GetType()}."
                );
            return 0.0;
        }
        /// <summary>
        /// Reads Exposure only after ReportMissing returns false, so a missing position gives 0.0
        /// and Exposure is never touched.
        /// </summary>
        public static double ComputeMinimumDepth(this LinkedPosition k)
        {
            return ReportMissing(k, StringTable.Text010(), "xb9dc6e6696b763d5")
                ? 0.0
                : k.Exposure.ComputeRoundedDepth();
        }
        /// <summary>
        /// Rounds the depth up to the next multiple of 0.005, but only for the US4 bar kind; any
        /// other kind from GetModelKind logs an error and gives 0.0.
        /// </summary>
        public static double ComputeRoundedDepth(this IExtent k)
        {
            if (ReportMissing(k, StringTable.Text010(), "xb9dc6e6696b763d5"))
                return 0.0;
            var BarSize = GetModelKind(k);
            // Compares against the kind string from StringTable, so only an exact match reaches
            // the formula below.
            if (BarSize == StringTable.BarSizeUs4())
            {
                // This is a warning only; an Upper above 0.05 still produces a result.
                if (k.Upper > 0.05)
                {
                    Logger.LogWarning("The Longitudinal_Spacing is over 0.05 m for US4 (as defined in ACI 318). Please double check as it is most likely an error in reinforcement design :)");
                }
                // Weights Upper by 3 and Lower by 2, then takes the ceiling of the quotient by
                // 0.005. Example: Upper 0.012 and Lower 0.02 give 0.036 + 0.04 = 0.076; 0.076 /
                // 0.005 = 15.2, the ceiling is 16, and the result is 0.08.
                return Math.Ceiling((3.0 * k.Upper + 2.0 * k.Lower) / 0.005) * 0.005;
            }
            // The cover checks below compare against this result, so an unsupported kind returns
            // 0.0 and lets any non-negative value pass them.
            Logger.LogError("Unsupported Bar Size! Defaulting to 0.0 m.");
            return 0.0;
        }
        /// <summary>
        /// Ignores k and returns a fresh NoteRecord, so each call gives a distinct empty object.
        /// </summary>
        public static IPersistable CreateEmptyResult(this IBindingSet k)
        {
            Logger.LogInfo("Unsupported Pier Shaft type! Returning empty beveled rebar object.");
            return new NoteRecord();
        }
        /// <summary>
        /// Copies Children into a new list, so adding to or removing from the result leaves
        /// k.Children unchanged, though the items themselves are shared. Null input gives an empty
        /// list.
        /// </summary>
        public static List<IPersistable> ToResultList(this IBindingSet k)
        {
            if (k == null)
            {
                Logger.LogError("Input is null! Defaulting to an empty list.");
                return new List<IPersistable>();
            }
            return new List<IPersistable>(k.Children);
        }
        /// <summary>
        /// The dynamic cast defers overload choice to run time, picking the IBindingSet or
        /// IParentBinding overload below from the actual type of k.
        /// </summary>
        public static List<Polyline> ToBarPolylines(this ConversionInput k)
        {
            return ToBarPolylines((dynamic)k);
        }
        /// <summary>
        /// Short-circuits, so Exposure.IsBuildable runs only when ReportMissing reports nothing
        /// missing.
        /// </summary>
        public static bool IsBuildableShape(this LinkedPosition k)
        {
            return !ReportMissing(k, StringTable.Text010(), "x1cc2cd894d2cbe6a")
                && k.Exposure.IsBuildable();
        }
        /// <summary>
        /// Runs the checks shared by every extent, then the type-specific one. The first failing
        /// check logs and returns false, so later checks are skipped.
        /// </summary>
        public static bool IsBuildable(this IExtent k)
        {
            if (ReportMissing(k, StringTable.Text010(), "xb2c753675e26e55a"))
                return false;
            // Rejects any Upper at or below 1E-6, including zero and negative values.
            if (k.Upper <= 1E-6)
            {
                Logger.LogError(
                    "Unsupported Diameter: Diameter must be above 0.000001 m."
                    );
                return false;
            }
            // GetFactorForKind supplies the kind-dependent minimum that most shape overloads below
            // reuse, both as a lower bound and as a clearance.
            if (k.Lower < GetFactorForKind(k))
            {
                Logger.LogError(
                    "Unsupported Diameter: To be constructible, diameter must be at least as Head_Space DistanceAlongAxis_X!"
                    );
                return false;
            }
            // Dynamic binding happens from inside this class, so the private overloads are
            // eligible. The overload whose parameter type best matches the runtime type of k is
            // called.
            return IsBuildableShape((dynamic)k);
        }
        /// <summary>
        /// Rejects only a First of zero or below; no minimum from GetFactorForKind applies to this
        /// shape.
        /// </summary>
        private static bool IsBuildableShape(this Coefficients3 k)
        {
            if (k.First <= 0.0)
            {
                Logger.LogError(
                    "Error! Diameter must be positive!"
                    );
                return false;
            }
            return true;
        }
        /// <summary>
        /// First and Second must both reach the minimum m, and Fourth must leave at least m clear
        /// of each. Example: First 0.3 allows Fourth up to 0.3 - m.
        /// </summary>
        private static bool IsBuildableShape(this Coefficients4 k)
        {
            if (k.First < GetFactorForKind(k) || k.Second < GetFactorForKind(k))
            {
                Logger.LogError(
                    "Unsupported DistanceAlongAxis_X: DistanceAlongAxis_X and DistanceAlongAxis_Y with respect to column leftmost corner must be greater than 50 mm!"
                    );
                return false;
            }
            if (k.Fourth > k.First - GetFactorForKind(k) || k.Fourth > k.Second - GetFactorForKind(k))
            {
                Logger.LogError(
                    "Unsupported Width. Width must not exceed DistanceAlongAxis_X / DistanceAlongAxis_Y less 50 mm."
                    );
                return false;
            }
            return true;
        }
        /// <summary>
        /// First and Second must each cover Third plus Fourth plus a further length of five times
        /// Fourth, never less than 0.09. Example: Third 0.1 and Fourth 0.01 give 5 × 0.01 = 0.05,
        /// raised to 0.09, so the bound is 0.2. With Fourth 0.02 that term is 0.1 and the bound is
        /// 0.22.
        /// </summary>
        private static bool IsBuildableShape(this Coefficients5 k)
        {
            if (k.First < (k.Third + k.Fourth + Math.Max(5.0 * k.Fourth, 0.09)) || k.Second < (k.Third + k.Fourth + Math.Max(5.0 * k.Fourth, 0.09)))
            {
                Logger.LogError(
                    "Unsupported DistanceAlongAxis_X: X and Y, with respect to column leftmost, must be greater than sum of width and the cranked segment length!"
                    );
                return false;
            }
            return true;
        }
        /// <summary>
        /// Second is bounded below by the rounded depth from ComputeRoundedDepth and above by 0.4 +
        /// 2 × Fourth; the third check only logs.
        /// </summary>
        private static bool IsBuildableShape(this CoefficientsSet5 k)
        {
            if (k.Second < ComputeRoundedDepth(k))
            {
                Logger.LogError(
                    "Unsupported Width_X: Width_X must be greater than or equal to surface concrete cover!");
                return false;
            }
            // Example: Fourth 0.02 caps Second at 0.44.
            if (k.Second > 0.4 + 2.0 * k.Fourth)
            {
                Logger.LogError(
"Unsupported Upper_Length: Width must be greater than or equal to surface concrete cover!");
                return false;
            }
            // This logs an error, but the method still returns true, so the condition never blocks
            // the shape.
            if (k.First < k.Second / 2.0 + Math.Max(5.0 * k.Fourth, 0.09) || k.Third < k.Second / 2.0 + Math.Max(5.0 * k.Fourth, 0.09))
            {
                Logger.LogError(
"Drafting Check: It is recommended that Upper_Length and Lower_Length be greater than sum of half of Width_Y and the cranked segment length!");
            }
            return true;
        }
        /// <summary>
        /// Applies the same pair of checks as the CoefficientsSet6 overload: First and Third
        /// against the minimum, then Sixth against each of them less the minimum.
        /// </summary>
        private static bool IsBuildableShape(this Coefficients6 k)
        {
            if (k.First < GetFactorForKind(k) || k.Third < GetFactorForKind(k))
            {
                Logger.LogError(
"Unsupported DistanceAlongAxis_X: DistanceAlongAxis_X and DistanceAlongAxis_Y with respect to column leftmost corner must be greater than 50 mm!");
                return false;
            }
            if (k.Sixth > k.First - GetFactorForKind(k) || k.Sixth > k.Third - GetFactorForKind(k))
            {
                Logger.LogError(
"Unsupported Width_X. Width_X must not exceed DistanceAlongAxis_X / DistanceAlongAxis_Y less 50 mm.");
                return false;
            }
            return true;
        }
        private static bool IsBuildableShape(this CoefficientsSet6 k)
        {
            if (k.First < GetFactorForKind(k) || k.Third < GetFactorForKind(k))
            {
                Logger.LogError(
"Unsupported DistanceAlongAxis_X: DistanceAlongAxis_X and DistanceAlongAxis_Y with respect to column leftmost corner must be greater than 50 mm!");
                return false;
            }
            if (k.Sixth > k.First - GetFactorForKind(k) || k.Sixth > k.Third - GetFactorForKind(k))
            {
                Logger.LogError(
"Unsupported Width_X. Width_X must not exceed DistanceAlongAxis_X / DistanceAlongAxis_Y less 50 mm.");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Fifth is held against First, Second and Third, but only First and Third face the minimum
        /// check.
        /// </summary>
        private static bool IsBuildableShape(this QuintetValues k)
        {
            if (k.First < GetFactorForKind(k) || k.Third < GetFactorForKind(k))
            {
                Logger.LogError(StringTable.QuintetValuesBelowMinimum());
                return false;
            }
            if (k.Fifth > k.First - GetFactorForKind(k) || k.Fifth > k.Second - GetFactorForKind(k) || k.Fifth > k.Third - GetFactorForKind(k))
            {
                Logger.LogError(StringTable.QuintetValuesExceedLimit());
                return false;
            }
            return true;
        }
        /// <summary>
        /// The checks run in a fixed order (cover, upper bound, minimum, then Sixth clearance), so
        /// a value that breaks several limits reports only the first.
        /// </summary>
        private static bool IsBuildableShape(this SextetValues k)
        {
            if (k.Third < ComputeRoundedDepth(k))
            {
                Logger.LogError(StringTable.SextetValuesBelowCover());
                return false;
            }
            // Uses the same cap as the CoefficientsSet5 overload, but with Fifth as the width
            // term.
            if (k.Third > 0.4 + 2.0 * k.Fifth)
            {
                Logger.LogError(StringTable.SextetValuesAboveMaximum());
                return false;
            }
            if (k.First < GetFactorForKind(k) || k.Fourth < GetFactorForKind(k))
            {
                Logger.LogError(StringTable.SextetValuesBelowMinimum());
                return false;
            }
            // The drafting check only logs; the Sixth limit check below still runs either way.
            if (k.Fourth < k.Third / 2.0 + Math.Max(5.0 * k.Fifth, 0.09))
            {
                Logger.LogError(StringTable.SextetValuesDraftingCheck());
            }
            if (k.Sixth > k.First - GetFactorForKind(k) || k.Sixth > k.Second - GetFactorForKind(k))
            {
                Logger.LogError(StringTable.SextetValuesExceedLimit());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Applies the same rules as the QuintetValues overload to FlaggedSextetValues.
        /// </summary>
        private static bool IsBuildableShape(this FlaggedSextetValues k)
        {
            if (k.First < GetFactorForKind(k) || k.Third < GetFactorForKind(k))
            {
                Logger.LogError(StringTable.FlaggedSextetValuesBelowMinimum());
                return false;
            }
            if (k.Fifth > k.First - GetFactorForKind(k) || k.Fifth > k.Second - GetFactorForKind(k) || k.Fifth > k.Third - GetFactorForKind(k))
            {
                Logger.LogError(StringTable.FlaggedSextetValuesExceedLimit());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Second must be the hypotenuse of a right triangle whose legs are Fourth and Fifth.
        /// </summary>
        private static bool IsBuildableShape(this SeptetValues k)
        {
            if (k.First < GetFactorForKind(k) || k.Third < GetFactorForKind(k))
            {
                Logger.LogError(
"Unsupported U-Shape Height or Width: Height and Width must be greater than 50 mm!");
                return false;
            }
            // The tolerance applies to the difference of squares, not of lengths. Example: Fourth
            // 0.3 and Fifth 0.4 need Second² near 0.25, so Second 0.5 passes, while Second 0.502
            // gives 0.252004 - 0.25 = 0.002 and fails.
            if (Math.Abs(Math.Pow(k.Second, 2.0) - Math.Pow(k.Fourth, 2.0) - Math.Pow(k.Fifth, 2.0)) > 0.001)
            {
                Logger.LogError(
"Unsupported Geometry: The equation X ^ 2 - U_Shape_Height ^ 2 - Width_XY_Y ^ 2 = 0 should be strictly satisfied!");
                return false;
            }
            // Seventh must stay the minimum clear of First, Second and Third.
            if (k.Seventh > k.First - GetFactorForKind(k) || k.Seventh > k.Second - GetFactorForKind(k) || k.Seventh > k.Third - GetFactorForKind(k))
            {
                Logger.LogError(
"Unsupported FilletRadius. FilletRadius must not exceed Cranked Width DistanceAlongAxis_X / U Shape Height / Cranked Width DistanceAlongAxis_Y less 50 mm.");
                return false;
            }
            return true;
        }
        /// <summary>
        /// An angle check that only warns sits between the minimum check and the Seventh clearance
        /// check.
        /// </summary>
        private static bool IsBuildableShape(this SeptetRange k)
        {
            if (k.First < GetFactorForKind(k) || k.Second < GetFactorForKind(k))
            {
                Logger.LogError(
"Unsupported Bent_Height Header_Length: Bent_Height and Header_Length_Y must be greater than 50 mm!");
                return false;
            }
            // Converts each arcsine from radians to degrees. A ratio of 1 gives 90 and trips the
            // warning, while a ratio above 1 gives NaN, which compares false and falls through to
            // the clearance check.
            if (Math.Asin((k.Third - k.Sixth) / k.First) / Math.PI * 180.0 > 89.0 || Math.Asin((k.Fourth - k.Sixth) / k.Second) / Math.PI * 180.0 > 89.0)
            {
                Logger.LogWarning(
"Drafting Check: The cranked segment should not cross each other!");
            }
            else if (k.Seventh > k.First - GetFactorForKind(k) || k.Seventh > k.Second - GetFactorForKind(k) || k.Seventh > k.Fifth - GetFactorForKind(k))
            {
                // Reached only when the angle check stays quiet; when it warns, the Seventh
                // clearance is not tested and true is returned.
                Logger.LogError(
"Unsupported FilletRadius. FilletRadius must not exceed Width / Bent Height / Cranked Header_Length Header_Length less 50 mm.");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Follows the QuintetValues pattern, but with Seventh as the clearance value.
        /// </summary>
        private static bool IsBuildableShape(this SeptetSample k)
        {
            if (k.First < GetFactorForKind(k) || k.Third < GetFactorForKind(k))
            {
                Logger.LogError(StringTable.SeptetSampleBelowMinimum());
                return false;
            }
            if (k.Seventh > k.First - GetFactorForKind(k) || k.Seventh > k.Second - GetFactorForKind(k) || k.Seventh > k.Third - GetFactorForKind(k))
            {
                Logger.LogError(StringTable.SeptetSampleExceedLimit());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Here the right-triangle check runs before the minimum check. First is the hypotenuse,
        /// with Fourth less Sixth as one leg and Fifth as the other.
        /// </summary>
        private static bool IsBuildableShape(this SeptetWindow k)
        {
            if (Math.Abs(Math.Pow(k.First, 2.0) - Math.Pow(k.Fourth - k.Sixth, 2.0) - Math.Pow(k.Fifth, 2.0)) > 0.001)
            {
                Logger.LogError(StringTable.SeptetWindowGeometryMismatch());
                return false;
            }
            if (k.First < GetFactorForKind(k) || k.Third < GetFactorForKind(k))
            {
                Logger.LogError(StringTable.SeptetWindowBelowMinimum());
                return false;
            }
            if (k.Seventh > k.First - GetFactorForKind(k) || k.Seventh > k.Second - GetFactorForKind(k) || k.Seventh > k.Third - GetFactorForKind(k))
            {
                Logger.LogError(StringTable.SeptetWindowExceedLimit());
                return false;
            }
            return true;
        }
        /// <summary>
        /// First must be the hypotenuse of legs Fourth and Fifth, within 0.001 on the squares,
        /// before the minimum and clearance checks run.
        /// </summary>
        private static bool IsBuildableShape(this SeptetOffsets k)
        {
            if (Math.Abs(Math.Pow(k.First, 2.0) - Math.Pow(k.Fourth, 2.0) - Math.Pow(k.Fifth, 2.0)) > 0.001)
            {
                Logger.LogError(StringTable.SeptetOffsetsGeometryMismatch());
                return false;
            }
            if (k.First < GetFactorForKind(k) || k.Third < GetFactorForKind(k))
            {
                Logger.LogError(StringTable.SeptetOffsetsBelowMinimum());
                return false;
            }
            if (k.Seventh > k.First - GetFactorForKind(k) || k.Seventh > k.Second - GetFactorForKind(k) || k.Seventh > k.Third - GetFactorForKind(k))
            {
                Logger.LogError(StringTable.SeptetOffsetsExceedLimit());
                return false;
            }
            return true;
        }
        /// <summary>
        /// The triangle here uses offset lengths: the hypotenuse is Second - Seventh - Sixth, and
        /// the legs are Fifth and Fourth - 2 × Seventh - Sixth.
        /// </summary>
        private static bool IsBuildableShape(this SeptetBounds k)
        {
            // Example: Seventh 0.05, Sixth 0.1, Fourth 0.6 and Fifth 0.3 give legs of 0.3 and 0.4,
            // so Second must be near 0.65 to make a hypotenuse of 0.5.
            if (Math.Abs(Math.Pow(k.Second - k.Seventh - k.Sixth, 2.0) - Math.Pow(k.Fifth, 2.0) - Math.Pow(k.Fourth - 2.0 * k.Seventh - k.Sixth, 2.0)) > 0.001)
            {
                Logger.LogError(
"Unsupported Geometry: The equation (ReinforcementLength_A + ReinforcementLength_B - ReinforcementLength_C)^2 - Header_Length_Y^2 - (Header_Length_X - ReinforcementLength_C)^2 = 0 should be strictly satisfied!");
                return false;
            }
            if (k.First < GetFactorForKind(k) || k.Third < GetFactorForKind(k))
            {
                Logger.LogError(StringTable.SeptetBoundsBelowMinimum());
                return false;
            }
            if (k.Seventh > k.First - GetFactorForKind(k) || k.Seventh > k.Second - GetFactorForKind(k) || k.Seventh > k.Third - GetFactorForKind(k))
            {
                Logger.LogError(StringTable.SeptetBoundsExceedLimit());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Sixth must clear all four of First to Fourth, while the minimum applies only to First
        /// and Fourth.
        /// </summary>
        private static bool IsBuildableShape(this SextetBounds k)
        {
            if (k.First < GetFactorForKind(k) || k.Fourth < GetFactorForKind(k))
            {
                Logger.LogError(StringTable.SextetBoundsBelowMinimum());
                return false;
            }
            if (k.Sixth > k.First - GetFactorForKind(k) || k.Sixth > k.Second - GetFactorForKind(k) || k.Sixth > k.Third - GetFactorForKind(k) || k.Sixth > k.Fourth - GetFactorForKind(k))
            {
                Logger.LogError(StringTable.SextetBoundsExceedLimit());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Applies the same rules as SextetBounds to SextetRange.
        /// </summary>
        private static bool IsBuildableShape(this SextetRange k)
        {
            if (k.First < GetFactorForKind(k) || k.Fourth < GetFactorForKind(k))
            {
                Logger.LogError(StringTable.SextetRangeBelowMinimum());
                return false;
            }
            if (k.Sixth > k.First - GetFactorForKind(k) || k.Sixth > k.Second - GetFactorForKind(k) || k.Sixth > k.Third - GetFactorForKind(k) || k.Sixth > k.Fourth - GetFactorForKind(k))
            {
                Logger.LogError(StringTable.SextetRangeExceedLimit());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Unlike the drafting checks in CoefficientsSet5 and SextetValues, the Value3 check here
        /// returns false.
        /// </summary>
        private static bool IsBuildableShape(this QuintetRecord k)
        {
            if (k.Value2 < ComputeRoundedDepth(k))
            {
                Logger.LogError(
"Unsupported Depth: Depth must be greater than or equal to surface concrete cover!");
                return false;
            }
            if (k.Value2 > 0.4 + 2.0 * k.Value4)
            {
                Logger.LogError(
"Unsupported Depth Depth. Depth Depth must be at most (Width + 400 mm + 2 x surface cover)!");
                return false;
            }
            // Example: Value2 0.2 and Value4 0.025 give max(0.125, 0.09) = 0.125, so Value3 must
            // be at least 0.325.
            if (k.Value3 < k.Value2 + Math.Max(5.0 * k.Value4, 0.09))
            {
                Logger.LogError(
"Drafting Check: Sum of Depth and two times the cranked segment length should be smaller than width!");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Value2 is the hypotenuse of Value4 and Value6. The else-if that follows a return behaves
        /// as a plain if.
        /// </summary>
        private static bool IsBuildableShape(this OctetRecord k)
        {
            if (k.Value1 < GetFactorForKind(k) || k.Value5 < GetFactorForKind(k))
            {
                Logger.LogError(
                    "Unsupported Height or Width: Height and Width must be greater than 50 mm!");
                return false;
            }
            if (Math.Abs(Math.Pow(k.Value2, 2.0) - Math.Pow(k.Value4, 2.0) - Math.Pow(k.Value6, 2.0)) > 0.001)
            {
                Logger.LogError(
"Unsupported Geometry: The equation Edge_Length_X ^ 2 - Edge_Length_Y ^ 2 - Width ^ 2 = 0 should be strictly satisfied!");
                return false;
            }
            else if (k.Value8 > k.Value1 - GetFactorForKind(k) || k.Value8 > k.Value2 - GetFactorForKind(k) || k.Value8 > k.Value3 - GetFactorForKind(k) || k.Value8 > k.Value5 - GetFactorForKind(k))
            {
                Logger.LogError(
"Unsupported FilletRadius. FilletRadius must not exceed Cranked Width DistanceAlongAxis_X / Width_X / Width / Width_Y less 50 mm.");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Applies the same rules as the OctetRecord overload, with its messages taken from
        /// StringTable.
        /// </summary>
        private static bool IsBuildableShape(this OctetSeries k)
        {
            if (k.Value1 < GetFactorForKind(k) || k.Value5 < GetFactorForKind(k))
            {
                Logger.LogError(StringTable.OctetSeriesBelowMinimum());
                return false;
            }
            if (Math.Abs(Math.Pow(k.Value2, 2.0) - Math.Pow(k.Value4, 2.0) - Math.Pow(k.Value6, 2.0)) > 0.001)
            {
                Logger.LogError(StringTable.OctetSeriesGeometryMismatch());
                return false;
            }
            else if (k.Value8 > k.Value1 - GetFactorForKind(k) || k.Value8 > k.Value2 - GetFactorForKind(k) || k.Value8 > k.Value3 - GetFactorForKind(k) || k.Value8 > k.Value5 - GetFactorForKind(k))
            {
                Logger.LogError(StringTable.OctetSeriesExceedLimit());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Here Value1 itself is the hypotenuse, of Value5 and Value6, and Value8 is held against
        /// Value1 through Value4.
        /// </summary>
        private static bool IsBuildableShape(this OctetBlock k)
        {
            if (k.Value1 < GetFactorForKind(k) || k.Value4 < GetFactorForKind(k))
            {
                Logger.LogError(StringTable.OctetBlockBelowMinimum());
                return false;
            }
            if (Math.Abs(Math.Pow(k.Value1, 2.0) - Math.Pow(k.Value5, 2.0) - Math.Pow(k.Value6, 2.0)) > 0.001)
            {
                Logger.LogError(StringTable.OctetBlockGeometryMismatch());
                return false;
            }
            else if (k.Value8 > k.Value1 - GetFactorForKind(k) || k.Value8 > k.Value2 - GetFactorForKind(k) || k.Value8 > k.Value3 - GetFactorForKind(k) || k.Value8 > k.Value4 - GetFactorForKind(k))
            {
                Logger.LogError(StringTable.OctetBlockExceedLimit());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Value7 must clear each of Value1 through Value5, but only Value1 and Value5 face the
        /// minimum check.
        /// </summary>
        private static bool IsBuildableShape(this SeptetRecord k)
        {
            if (k.Value1 < GetFactorForKind(k) || k.Value5 < GetFactorForKind(k))
            {
                Logger.LogError(StringTable.SeptetRecordBelowMinimum());
                return false;
            }
            if (k.Value7 > k.Value1 - GetFactorForKind(k) || k.Value7 > k.Value2 - GetFactorForKind(k) || k.Value7 > k.Value3 - GetFactorForKind(k) || k.Value7 > k.Value4 - GetFactorForKind(k) || k.Value7 > k.Value5 - GetFactorForKind(k))
            {
                Logger.LogError(StringTable.SeptetRecordExceedLimit());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Splits Root into segments and maps each one through SolveFirstRoot, giving one polyline
        /// per segment in segment order; ToList runs the mapping immediately.
        /// </summary>
        public static List<Polyline> ToBarPolylines(this IBindingSet k)
        {
            if (k == null)
            {
                Logger.LogError(
                    "Pier shaft is null!. Cannot convert null to vertical rebars, hence defaulting to new List<PierWallMeasured>()."
                    );
                return new List<Polyline>();
            }
            return GeometryExtensions3.ToSegmentList(k.Root).Select<Curve2, Polyline>(SolveFirstRoot).ToList();
        }

        /// <summary>
        /// Performs the same conversion as the IBindingSet overload, but starts from Parent and
        /// maps with SolveSecondRoot.
        /// </summary>
        public static List<Polyline> ToBarPolylines(this IParentBinding k)
        {
            if (k == null)
            {
                Logger.LogError(
                    "Pier Shaft cannot be null! Cannot convert its null to rebar, hence defaulting to new List<PierWallRebar>()."
                    );
                return new List<Polyline>();
            }
            return GeometryExtensions3.ToSegmentList(k.Parent).Select<Curve2, Polyline>(SolveSecondRoot).ToList();
        }
    }
}

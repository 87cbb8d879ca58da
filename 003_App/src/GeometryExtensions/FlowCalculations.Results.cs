/*
 * Extension methods that validate parameter records, compute a rounded step value, and turn
 * composite bodies and leaves into shape and polyline lists. A link is validated through its
 * linked leg's ValidateElement, which applies shared checks and then dispatches dynamically to a
 * private ValidateGeometry overload for the element's runtime type. Bad input is logged, not
 * thrown: these methods return false, 0 or an empty list instead. ComputeValue and
 * ComputeRoundedValue supply the minimums and margins that many overloads compare against.
 */
using App.Curves;
using Charting.Panels;
using Contouring.Text;
using Diagnostics2;
using Geometry;
using Geometry.Model;
using Inputs;
using Portfolio2;
using Shapes;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;

namespace GeometryExtensions
{
    public static partial class FlowCalculations
    {
        /// <summary>
        /// Logs the argument's runtime type name through the unknown-type format and returns 0 as a
        /// neutral numeric result.
        /// </summary>
        private static double ReportUnknownType(this object k)
        {
            Logger.LogError(string.Format(StringTable.UnknownTypeFormat(), k.GetType()));
            return 0;
        }

        public static double ComputeRoundedValue(this LegLinks k)
        {
            // When ReportIfNull reports a null link, 0 is returned without touching LinkedLeg.
            if (k.ReportIfNull(StringTable.GetString1(), StringTable.ComputeRoundedValueName())) return 0;
            return k.LinkedLeg.ComputeRoundedValue();
        }

        public static double ComputeRoundedValue(this DetailedElement k)
        {
            if (k.ReportIfNull(StringTable.GetString1(), StringTable.ComputeRoundedValueName())) return 0;
            // Only elements whose last namespace segment equals the expected type name are
            // rounded; any other element logs an error and yields 0.
            if (k.GetLastNamespaceSegment() == StringTable.RoundedValueTypeName())
            {
                // A PrimaryValue above 0.05 only adds a warning; the rounded value is still
                // computed and returned.
                if (k.PrimaryValue > 0.05) Logger.LogWarning(StringTable.RoundedValueWarning());
                // Rounds 3·Primary + 2·Secondary up to the next multiple of 0.005, e.g. Primary
                // 0.01 and Secondary 0.004 give 0.038, and 0.038 / 0.005 = 7.6 ceils to 8,
                // returning 0.04.
                return Math.Ceiling((3 * k.PrimaryValue + 2 * k.SecondaryValue) / 0.005) * 0.005;
            }
            Logger.LogError(StringTable.RoundedValueTypeError());
            return 0;
        }

        /// <summary>
        /// The body is not inspected; after an info log a fresh OriginOnly shape is always
        /// returned.
        /// </summary>
        public static Shape CreateEmptyResult(this CompositeBody k)
        {
            Logger.LogInfo(StringTable.EmptyResultMessage());
            return new OriginOnly();
        }

        public static List<Shape> ToResultList(this CompositeBody k)
        {
            if (k == null) { Logger.LogError(StringTable.NullResultListError()); return new List<Shape>(); }
            // A new list is built from Shapes, so adding or removing items in the result leaves
            // the body's own collection unchanged.
            return new List<Shape>(k.Shapes);
        }

        public static List<Polyline> ToPolylines(this SummaryInput k)
        {
            // The dynamic cast picks the overload from k's runtime type, so a Leaf goes to the
            // SolveLWC overload and a CompositeBody to the SolveLWB one.
            return ToPolylines((dynamic)k);
        }

        public static List<Polyline> ToPolylines(this CompositeBody k)
        {
            if (k == null) { Logger.LogError(StringTable.NullCompositeBodyError()); return new List<Polyline>(); }
            // One polyline per boundary segment, in segment order, each made with SolveLWB; the
            // Leaf overload below differs only in using SolveLWC.
            return k.Boundary.CollectSegmentsDynamic().Select(x => x.SolveLWB()).ToList();
        }
        public static List<Polyline> ToPolylines(this Leaf k)
        {
            if (k == null) { Logger.LogError(StringTable.NullLeafError()); return new List<Polyline>(); }
            return k.Boundary.CollectSegmentsDynamic().Select(x => x.SolveLWC()).ToList();
        }

        public static bool ValidateGeometry(this LegLinks k)
        {
            if (k.ReportIfNull(StringTable.GetString1(), StringTable.ValidateGeometryName())) return false;
            // The link's validity is exactly that of its linked leg, shared checks plus
            // type-specific ones.
            return k.LinkedLeg.ValidateElement();
        }

        public static bool ValidateElement(this DetailedElement k)
        {
            if (k.ReportIfNull(StringTable.GetString1(), nameof(ValidateElement))) return false;
            // PrimaryValue must exceed 0.000001, so zero and negative values are rejected before
            // any type-specific check.
            if (k.PrimaryValue <= 0.000001) { Logger.LogError(StringTable.DetailMinimumError()); return false; }
            // SecondaryValue may not fall below the element's ComputeRate.
            if (k.SecondaryValue < k.ComputeRate()) { Logger.LogError(StringTable.DetailRateError()); return false; }

            // Runtime binding picks the private ValidateGeometry overload matching the element's
            // actual type; it is reachable only after both shared checks pass.
            return ValidateGeometry((dynamic)k);
        }

        private static bool ValidateGeometry(this Curve3Parameters k)
        {
            // Alpha must be strictly positive; zero fails.
            if (k.Alpha <= 0) { Logger.LogError(StringTable.Curve3AlphaError()); return false; }
            return true;
        }

        private static bool ValidateGeometry(this Curve4Parameters k)
        {
            // Level and Slope must each reach at least ComputeValue.
            if (k.Level < k.ComputeValue() || k.Slope < k.ComputeValue())
            { Logger.LogError(StringTable.Curve4MinimumError()); return false; }
            // Twist must leave a ComputeValue margin below both Level and Slope, e.g. with
            // ComputeValue 0.1, Level 1.0 and Slope 0.8, Twist may be at most 0.7.
            if (k.Twist > k.Level - k.ComputeValue() || k.Twist > k.Slope - k.ComputeValue())
            { Logger.LogError(StringTable.Curve4LimitError()); return false; }
            return true;
        }

        private static bool ValidateGeometry(this Curve5Parameters k)
        {
            // Strike and Tenor must each reach Volatility + Rate + max(5·Rate, 0.09), e.g.
            // Volatility 0.2 and Rate 0.01 give 0.2 + 0.01 + 0.09 = 0.3, while Rate 0.03 gives 0.2
            // + 0.03 + 0.15 = 0.38.
            if (k.Strike < k.Volatility + k.Rate + Math.Max(5 * k.Rate, 0.09) || k.Tenor < k.Volatility + k.Rate + Math.Max(5 * k.Rate, 0.09))
            { Logger.LogError(StringTable.Curve5SpacingError()); return false; }
            return true;
        }

        private static bool ValidateGeometry(this Surface5Parameters k)
        {
            // GammaSurface is bounded below by the element's own rounded value and above by 0.4 +
            // 2·Theta, e.g. Theta 0.05 allows at most 0.5.
            if (k.GammaSurface < k.ComputeRoundedValue()) { Logger.LogError(StringTable.Surface5MinimumError()); return false; }
            if (k.GammaSurface > 0.4 + 2 * k.Theta) { Logger.LogError(StringTable.Surface5MaximumError()); return false; }
            // A spacing shortfall of Delta or Vega below GammaSurface/2 + max(5·Theta, 0.09) is
            // logged, yet validation still returns true.
            if (k.Delta < k.GammaSurface / 2 + Math.Max(5 * k.Theta, 0.09) || k.Vega < k.GammaSurface / 2 + Math.Max(5 * k.Theta, 0.09)) Logger.LogError(StringTable.Surface5SpacingError());
            return true;
        }

        private static bool ValidateGeometry(this Surface6Parameters k)
        {
            // Same pattern as Curve4: both prices must reach ComputeValue, and LastSize must leave
            // that margin below each.
            if (k.BidPrice < k.ComputeValue() || k.AskPrice < k.ComputeValue())
            { Logger.LogError(StringTable.Surface6MinimumError()); return false; }
            if (k.LastSize > k.BidPrice - k.ComputeValue() || k.LastSize > k.AskPrice - k.ComputeValue())
            { Logger.LogError(StringTable.Surface6LimitError()); return false; }
            return true;
        }

        private static bool ValidateGeometry(this Vol6Parameters k)
        {
            // OpenPrice and LowPrice must reach ComputeValue, and OpenInterest must sit at least
            // that margin below both.
            if (k.OpenPrice < k.ComputeValue() || k.LowPrice < k.ComputeValue())
            { Logger.LogError(StringTable.Vol6MinimumError()); return false; }
            if (k.OpenInterest > k.OpenPrice - k.ComputeValue() || k.OpenInterest > k.LowPrice - k.ComputeValue())
            { Logger.LogError(StringTable.Vol6LimitError()); return false; }
            return true;
        }

        private static bool ValidateGeometry(this Vol5Parameters k)
        {
            if (k.MinValue < k.ComputeValue() || k.MeanValue < k.ComputeValue())
            { Logger.LogError(StringTable.Vol5MinimumError()); return false; }
            // Deviation is held below MinValue, MaxValue and MeanValue by the margin, though only
            // MinValue and MeanValue get the minimum check above.
            if (k.Deviation > k.MinValue - k.ComputeValue() || k.Deviation > k.MaxValue - k.ComputeValue() || k.Deviation > k.MeanValue - k.ComputeValue())
            { Logger.LogError(StringTable.Vol5LimitError()); return false; }
            return true;
        }

        private static bool ValidateGeometry(this Shock6Parameters k)
        {
            // Maturity must lie between the element's rounded value and 0.4 + 2·Convexity.
            if (k.Maturity < k.ComputeRoundedValue()) { Logger.LogError(StringTable.Shock6MinimumError()); return false; }
            if (k.Maturity > 0.4 + 2 * k.Convexity) { Logger.LogError(StringTable.Shock6MaximumError()); return false; }
            if (k.Principal < k.ComputeValue() || k.Duration < k.ComputeValue())
            { Logger.LogError(StringTable.Shock6SizeError()); return false; }
            // When Duration falls short of Maturity/2 + max(5·Convexity, 0.09), only an error is
            // logged and the YieldToMaturity limit check is skipped, so the method still returns
            // true.
            if (k.Duration < k.Maturity / 2 + Math.Max(5 * k.Convexity, 0.09)) Logger.LogError(StringTable.Shock6SpacingError());
            else if (k.YieldToMaturity > k.Principal - k.ComputeValue() || k.YieldToMaturity > k.CouponRate - k.ComputeValue())
            { Logger.LogError(StringTable.Shock6LimitError()); return false; }
            return true;
        }

        private static bool ValidateGeometry(this FlaggedParameters k)
        {
            if (k.Notional < k.ComputeValue() || k.Haircut < k.ComputeValue())
            { Logger.LogError(StringTable.FlaggedMinimumError()); return false; }
            // ExposureLimit must sit a ComputeValue margin below Notional, Margin and Haircut
            // alike.
            if (k.ExposureLimit > k.Notional - k.ComputeValue() || k.ExposureLimit > k.Margin - k.ComputeValue() || k.ExposureLimit > k.Haircut - k.ComputeValue())
            { Logger.LogError(StringTable.FlaggedLimitError()); return false; }
            return true;
        }

        private static bool ValidateGeometry(this ProfileSevenA k)
        {
            if (k.Component1 < k.ComputeValue() || k.Component3 < k.ComputeValue()) { Logger.LogError(StringTable.ProfileSevenAMinimumError()); return false; }
            // Component2² must equal Component4² + Component5² within 0.001, a right-triangle
            // relation, e.g. 5, 3, 4 gives 25 − 9 − 16 = 0.
            if (Math.Abs(Math.Pow(k.Component2, 2) - Math.Pow(k.Component4, 2) - Math.Pow(k.Component5, 2)) > 0.001) { Logger.LogError(StringTable.ProfileSevenAGeometryError()); return false; }
            // Component7 must leave a ComputeValue margin below Component1, Component2 and
            // Component3.
            if (k.Component7 > k.Component1 - k.ComputeValue() || k.Component7 > k.Component2 - k.ComputeValue() || k.Component7 > k.Component3 - k.ComputeValue())
            { Logger.LogError(StringTable.ProfileSevenALimitError()); return false; }
            return true;
        }

        private static bool ValidateGeometry(this ProfileSevenB k)
        {
            if (k.Component1 < k.ComputeValue() || k.Component2 < k.ComputeValue()) { Logger.LogError(StringTable.ProfileSevenBMinimumError()); return false; }
            // A slope above 89 degrees on either side only warns and skips the limit check; if a
            // ratio falls outside [−1, 1], Math.Asin returns NaN, the comparison is false and the
            // limit check runs instead.
            if (Math.Asin((k.Component3 - k.Component6) / k.Component1) / Math.PI * 180 > 89 || Math.Asin((k.Component4 - k.Component6) / k.Component2) / Math.PI * 180 > 89) Logger.LogWarning(StringTable.ProfileSevenBAngleWarning());
            else if (k.Component7 > k.Component1 - k.ComputeValue() || k.Component7 > k.Component2 - k.ComputeValue() || k.Component7 > k.Component5 - k.ComputeValue())
            { Logger.LogError(StringTable.ProfileSevenBLimitError()); return false; }
            return true;
        }

        private static bool ValidateGeometry(this ProfileSevenC k)
        {
            if (k.Component1 < k.ComputeValue() || k.Component3 < k.ComputeValue()) { Logger.LogError(StringTable.ProfileSevenCMinimumError()); return false; }
            // Unlike its siblings, this profile has no squared-length relation, only minimums and
            // the Component7 margin.
            if (k.Component7 > k.Component1 - k.ComputeValue() || k.Component7 > k.Component2 - k.ComputeValue() || k.Component7 > k.Component3 - k.ComputeValue())
            { Logger.LogError(StringTable.ProfileSevenCLimitError()); return false; }
            return true;
        }

        private static bool ValidateGeometry(this ProfileSevenD k)
        {
            // The relation Component1² = (Component4 − Component6)² + Component5² is checked
            // before the minimums, so a geometry error is reported first.
            if (Math.Abs(Math.Pow(k.Component1, 2) - Math.Pow(k.Component4 - k.Component6, 2) - Math.Pow(k.Component5, 2)) > 0.001) { Logger.LogError(StringTable.ProfileSevenDGeometryError()); return false; }
            if (k.Component1 < k.ComputeValue() || k.Component3 < k.ComputeValue()) { Logger.LogError(StringTable.ProfileSevenDMinimumError()); return false; }
            if (k.Component7 > k.Component1 - k.ComputeValue() || k.Component7 > k.Component2 - k.ComputeValue() || k.Component7 > k.Component3 - k.ComputeValue())
            { Logger.LogError(StringTable.ProfileSevenDLimitError()); return false; }
            return true;
        }

        private static bool ValidateGeometry(this ProfileSevenE k)
        {
            // Requires Component1² = Component4² + Component5² within 0.001, checked before the
            // minimums.
            if (Math.Abs(Math.Pow(k.Component1, 2) - Math.Pow(k.Component4, 2) - Math.Pow(k.Component5, 2)) > 0.001) { Logger.LogError(StringTable.ProfileSevenEGeometryError()); return false; }
            if (k.Component1 < k.ComputeValue() || k.Component3 < k.ComputeValue())
            { Logger.LogError(StringTable.ProfileSevenEMinimumError()); return false; }
            if (k.Component7 > k.Component1 - k.ComputeValue() || k.Component7 > k.Component2 - k.ComputeValue() || k.Component7 > k.Component3 - k.ComputeValue())
            { Logger.LogError(StringTable.ProfileSevenELimitError()); return false; }
            return true;
        }

        private static bool ValidateGeometry(this ProfileSevenF k)
        {
            // Requires (Component2 − Component7 − Component6)² = Component5² + (Component4 −
            // 2·Component7 − Component6)² within 0.001, with Component7 offsetting both legs.
            if (Math.Abs(Math.Pow(k.Component2 - k.Component7 - k.Component6, 2) - Math.Pow(k.Component5, 2) - Math.Pow(k.Component4 - 2 * k.Component7 - k.Component6, 2)) > 0.001)
            { Logger.LogError(StringTable.ProfileSevenFGeometryError()); return false; }
            if (k.Component1 < k.ComputeValue() || k.Component3 < k.ComputeValue()) { Logger.LogError(StringTable.ProfileSevenFMinimumError()); return false; }
            if (k.Component7 > k.Component1 - k.ComputeValue() || k.Component7 > k.Component2 - k.ComputeValue() || k.Component7 > k.Component3 - k.ComputeValue())
            { Logger.LogError(StringTable.ProfileSevenFLimitError()); return false; }
            return true;
        }

        private static bool ValidateGeometry(this ProfileSixA k)
        {
            if (k.Component1 < k.ComputeValue() || k.Component4 < k.ComputeValue())
            { Logger.LogError(StringTable.ProfileSixAMinimumError()); return false; }
            // Component6 must leave a ComputeValue margin below each of Component1 through
            // Component4; ProfileSixB applies the identical rules.
            if (k.Component6 > k.Component1 - k.ComputeValue() || k.Component6 > k.Component2 - k.ComputeValue() || k.Component6 > k.Component3 - k.ComputeValue() || k.Component6 > k.Component4 - k.ComputeValue())
            { Logger.LogError(StringTable.ProfileSixALimitError()); return false; }
            return true;
        }

        private static bool ValidateGeometry(this ProfileSixB k)
        {
            if (k.Component1 < k.ComputeValue() || k.Component4 < k.ComputeValue())
            { Logger.LogError(StringTable.ProfileSixBMinimumError()); return false; }
            if (k.Component6 > k.Component1 - k.ComputeValue() || k.Component6 > k.Component2 - k.ComputeValue() || k.Component6 > k.Component3 - k.ComputeValue() || k.Component6 > k.Component4 - k.ComputeValue())
            { Logger.LogError(StringTable.ProfileSixBLimitError()); return false; }
            return true;
        }

        private static bool ValidateGeometry(this ProfileFive k)
        {
            // Component2 ranges from the element's rounded value up to 0.4 + 2·Component4, e.g.
            // Component4 0.01 caps it at 0.42.
            if (k.Component2 < k.ComputeRoundedValue()) { Logger.LogError(StringTable.ProfileFiveMinimumError()); return false; }
            if (k.Component2 > 0.4 + 2 * k.Component4) { Logger.LogError(StringTable.ProfileFiveMaximumError()); return false; }
            // Unlike the similar Surface5 check, a Component3 shortfall below Component2 +
            // max(5·Component4, 0.09) fails validation here.
            if (k.Component3 < k.Component2 + Math.Max(5 * k.Component4, 0.09)) { Logger.LogError(StringTable.ProfileFiveSpacingError()); return false; }
            return true;
        }

        private static bool ValidateGeometry(this ProfileEightA k)
        {
            if (k.Component1 < k.ComputeValue() || k.Component5 < k.ComputeValue())
            { Logger.LogError(StringTable.ProfileEightAMinimumError()); return false; }
            // Requires Component2² = Component4² + Component6² within 0.001; ProfileEightB below
            // applies the same three checks.
            if (Math.Abs(Math.Pow(k.Component2, 2) - Math.Pow(k.Component4, 2) - Math.Pow(k.Component6, 2)) > 0.001) { Logger.LogError(StringTable.ProfileEightAGeometryError()); return false; }
            if (k.Component8 > k.Component1 - k.ComputeValue() || k.Component8 > k.Component2 - k.ComputeValue() || k.Component8 > k.Component3 - k.ComputeValue() || k.Component8 > k.Component5 - k.ComputeValue())
            { Logger.LogError(StringTable.ProfileEightALimitError()); return false; }
            return true;
        }

        private static bool ValidateGeometry(this ProfileEightB k)
        {
            if (k.Component1 < k.ComputeValue() || k.Component5 < k.ComputeValue())
            { Logger.LogError(StringTable.ProfileEightBMinimumError()); return false; }
            if (Math.Abs(Math.Pow(k.Component2, 2) - Math.Pow(k.Component4, 2) - Math.Pow(k.Component6, 2)) > 0.001) { Logger.LogError(StringTable.ProfileEightBGeometryError()); return false; }
            if (k.Component8 > k.Component1 - k.ComputeValue() || k.Component8 > k.Component2 - k.ComputeValue() || k.Component8 > k.Component3 - k.ComputeValue() || k.Component8 > k.Component5 - k.ComputeValue())
            { Logger.LogError(StringTable.ProfileEightBLimitError()); return false; }
            return true;
        }

        private static bool ValidateGeometry(this ProfileEightC k)
        {
            if (k.Component1 < k.ComputeValue() || k.Component4 < k.ComputeValue())
            { Logger.LogError(StringTable.ProfileEightCMinimumError()); return false; }
            // Here the hypotenuse is Component1 itself: Component1² = Component5² + Component6²
            // within 0.001.
            if (Math.Abs(Math.Pow(k.Component1, 2) - Math.Pow(k.Component5, 2) - Math.Pow(k.Component6, 2)) > 0.001) { Logger.LogError(StringTable.ProfileEightCGeometryError()); return false; }
            if (k.Component8 > k.Component1 - k.ComputeValue() || k.Component8 > k.Component2 - k.ComputeValue() || k.Component8 > k.Component3 - k.ComputeValue() || k.Component8 > k.Component4 - k.ComputeValue())
            { Logger.LogError(StringTable.ProfileEightCLimitError()); return false; }
            return true;
        }

        private static bool ValidateGeometry(this ProfileSevenG k)
        {
            if (k.Component1 < k.ComputeValue() || k.Component5 < k.ComputeValue())
            { Logger.LogError(StringTable.ProfileSevenGMinimumError()); return false; }
            // Component7 must leave a ComputeValue margin below every one of Component1 through
            // Component5.
            if (k.Component7 > k.Component1 - k.ComputeValue() || k.Component7 > k.Component2 - k.ComputeValue() || k.Component7 > k.Component3 - k.ComputeValue() || k.Component7 > k.Component4 - k.ComputeValue() || k.Component7 > k.Component5 - k.ComputeValue())
            { Logger.LogError(StringTable.ProfileSevenGLimitError()); return false; }
            return true;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Contouring.Text;
using Diagnostics2;
using Charting.Layout;
using Geometry;
using Geometry.Model;
using Charting.Filters;
using App.Curves;
using Charting.Panels;
using Portfolio2;

namespace GeometryExtensions
{
    /// <summary>
    /// Defines validation and calculation extension methods.
    /// </summary>
    public static partial class FlowCalculations
    {
        #region Geometry validation methods

        /// <summary>
        /// Checks the dimensions of the source object.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>If no errors returns true, if errors exist returns false.</returns>
        private static bool ValidateGeometry(this ProfileSevenH k)
        {
            // Both checks and every margin below use the same ComputeValue(k) result, recomputed
            // on each use, so it must not depend on state that changes between calls. Component1
            // and Component5 must each be at least that value.
            if (k.Component1 < ComputeValue(k) || k.Component5 < ComputeValue(k))
            {
                // The method stops at the first failed rule, so only one message is logged per
                // call even if later rules would also fail.
                Logger.LogError(StringTable.ProfileSevenHMessage1());
                return false;
            }

            // Component7 must leave a margin of ComputeValue(k) inside each of Component1 to
            // Component5. For example, with Component1 = 10 and ComputeValue = 2, Component7 may
            // be at most 8. Equality passes because the comparison is strict.
            if (k.Component7 > k.Component1 - ComputeValue(k)
                || k.Component7 > k.Component2 - ComputeValue(k)
                || k.Component7 > k.Component3 - ComputeValue(k)
                || k.Component7 > k.Component4 - ComputeValue(k)
                || k.Component7 > k.Component5 - ComputeValue(k))
            {
                Logger.LogError(StringTable.ProfileSevenHMessage2());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the dimensions of the source object.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>If no errors returns true, if errors exist returns false.</returns>
        private static bool ValidateGeometry(this CubicSpline k)
        {
            // Coefficient4 is not part of this rule or of the margin check below, so its value
            // never affects the result.
            if (k.Coefficient1 < ComputeValue(k) || k.Coefficient5 < ComputeValue(k))
            {
                Logger.LogError(StringTable.CubicSplineMessage1());
                return false;
            }

            // Coefficient8 must stay ComputeValue(k) below Coefficient1, 2, 3 and 5. Coefficient4
            // is not compared here.
            if (k.Coefficient8 > k.Coefficient1 - ComputeValue(k)
                || k.Coefficient8 > k.Coefficient2 - ComputeValue(k)
                || k.Coefficient8 > k.Coefficient3 - ComputeValue(k)
                || k.Coefficient8 > k.Coefficient5 - ComputeValue(k))
            {
                Logger.LogError(StringTable.CubicSplineMessage2());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the dimensions of the source object.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>If no errors returns true, if errors exist returns false.</returns>
        private static bool ValidateGeometry(this LinearSegment k)
        {
            // The check is exact equality on the two values, so two values that differ only by
            // rounding still fail.
            if (k.Coefficient3 != k.Coefficient4)
            {
                Logger.LogError(StringTable.LinearSegmentMessage1());
                return false;
            }

            // Only Coefficient3 is compared with Coefficient1. Because Coefficient4 already equals
            // Coefficient3 at this point, the same bound holds for it.
            if (k.Coefficient3 > k.Coefficient1)
            {
                Logger.LogError(StringTable.LinearSegmentMessage2());
                return false;
            }

            if (k.Coefficient3 < ComputeValue(k))
            {
                Logger.LogError(StringTable.LinearSegmentMessage3());
                return false;
            }

            // Coefficient2 must be at least twice the rounded limit. For example, a rounded value
            // of 3 requires Coefficient2 >= 6.
            if (k.Coefficient2 < 2.0 * ComputeRoundedValue(k))
            {
                Logger.LogError(StringTable.LinearSegmentMessage4());
                return false;
            }

            // Coefficient6 must fit inside Coefficient1 to Coefficient4, with ComputeValue(k)
            // subtracted from each.
            if (k.Coefficient6 > k.Coefficient1 - ComputeValue(k)
                || k.Coefficient6 > k.Coefficient2 - ComputeValue(k)
                || k.Coefficient6 > k.Coefficient3 - ComputeValue(k)
                || k.Coefficient6 > k.Coefficient4 - ComputeValue(k))
            {
                Logger.LogError(StringTable.LinearSegmentMessage5());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the dimensions of the source object.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>If no errors returns true, if errors exist returns false.</returns>
        private static bool ValidateGeometry(this QuadraticSegment k)
        {
            if (k.Coefficient3 != k.Coefficient4)
            {
                Logger.LogError(StringTable.QuadraticSegmentMessage1());
                return false;
            }

            if (k.Coefficient3 > k.Coefficient1)
            {
                Logger.LogError(StringTable.QuadraticSegmentMessage2());
                return false;
            }

            // This lower bound comes from ComputeFlow, not from ComputeValue. The margin check
            // further down still uses ComputeValue.
            if (k.Coefficient3 < ComputeFlow(k))
            {
                Logger.LogError(StringTable.QuadraticSegmentMessage3());
                return false;
            }

            if (k.Coefficient6 > k.Coefficient1 - ComputeValue(k)
                || k.Coefficient6 > k.Coefficient2 - ComputeValue(k)
                || k.Coefficient6 > k.Coefficient3 - ComputeValue(k)
                || k.Coefficient6 > k.Coefficient4 - ComputeValue(k))
            {
                Logger.LogError(StringTable.QuadraticSegmentMessage4());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the dimensions of the source object.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>If no errors returns true, if errors exist returns false.</returns>
        private static bool ValidateGeometry(this SplineSegment k)
        {
            if (k.Coefficient3 != k.Coefficient4)
            {
                Logger.LogError(StringTable.SplineSegmentMessage1());
                return false;
            }

            // Both values have an upper bound: Coefficient3 is bounded by Coefficient1 and
            // Coefficient4 by Coefficient2.
            if (k.Coefficient3 > k.Coefficient1 || k.Coefficient4 > k.Coefficient2)
            {
                Logger.LogError(StringTable.SplineSegmentMessage2());
                return false;
            }

            if (k.Coefficient3 < ComputeValue(k))
            {
                Logger.LogError(StringTable.SplineSegmentMessage3());
                return false;
            }

            if (k.Coefficient6 > k.Coefficient1 - ComputeValue(k)
                || k.Coefficient6 > k.Coefficient2 - ComputeValue(k)
                || k.Coefficient6 > k.Coefficient3 - ComputeValue(k)
                || k.Coefficient6 > k.Coefficient4 - ComputeValue(k))
            {
                Logger.LogError(StringTable.SplineSegmentMessage4());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the dimensions of the source object.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>If no errors returns true, if errors exist returns false.</returns>
        private static bool ValidateGeometry(this BezierSegment k)
        {
            if (k.Coefficient3 != k.Coefficient4)
            {
                Logger.LogError(StringTable.BezierSegmentMessage1());
                return false;
            }

            // Here the bound is Coefficient2, not Coefficient1.
            if (k.Coefficient3 > k.Coefficient2)
            {
                Logger.LogError(StringTable.BezierSegmentMessage2());
                return false;
            }

            // Coefficient4 equals Coefficient3 by this point, so the second comparison gives the
            // same outcome as the first.
            if (k.Coefficient3 < ComputeFlow(k) || k.Coefficient4 < ComputeFlow(k))
            {
                Logger.LogError(StringTable.BezierSegmentMessage3());
                return false;
            }

            if (k.Coefficient6 > k.Coefficient1 - ComputeValue(k)
                || k.Coefficient6 > k.Coefficient2 - ComputeValue(k)
                || k.Coefficient6 > k.Coefficient3 - ComputeValue(k)
                || k.Coefficient6 > k.Coefficient4 - ComputeValue(k))
            {
                Logger.LogError(StringTable.BezierSegmentMessage4());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the dimensions of the source object.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>If no errors returns true, if errors exist returns false.</returns>
        private static bool ValidateGeometry(this ControlPoints k)
        {
            // In this type the equal pair is Coefficient5 and Coefficient6, and Coefficient8 is
            // the value that must fit inside the margins.
            if (k.Coefficient5 != k.Coefficient6)
            {
                Logger.LogError(StringTable.ControlPointsMessage1());
                return false;
            }

            if (k.Coefficient5 > k.Coefficient1 || k.Coefficient6 > k.Coefficient2)
            {
                Logger.LogError(StringTable.ControlPointsMessage2());
                return false;
            }

            if (k.Coefficient5 < ComputeValue(k) || k.Coefficient6 < ComputeValue(k))
            {
                Logger.LogError(StringTable.ControlPointsMessage3());
                return false;
            }

            if (k.Coefficient8 > k.Coefficient1 - ComputeValue(k)
                || k.Coefficient8 > k.Coefficient2 - ComputeValue(k)
                || k.Coefficient8 > k.Coefficient3 - ComputeValue(k)
                || k.Coefficient8 > k.Coefficient4 - ComputeValue(k)
                || k.Coefficient8 > k.Coefficient5 - ComputeValue(k)
                || k.Coefficient8 > k.Coefficient6 - ComputeValue(k))
            {
                Logger.LogError(StringTable.ControlPointsMessage4());
                return false;

            }

            return true;
        }

        /// <summary>
        /// Checks the dimensions of the source object.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>If no errors returns true, if errors exist returns false.</returns>
        private static bool ValidateGeometry(this RampSegment k)
        {
            if (k.Coefficient3 != k.Coefficient4)
            {
                Logger.LogError(StringTable.RampSegmentMessage1());
                return false;
            }

            // Both values are bounded by Coefficient1. They are equal at this point, so either
            // comparison alone would decide.
            if (k.Coefficient3 > k.Coefficient1 || k.Coefficient4 > k.Coefficient1)
            {
                Logger.LogError(StringTable.RampSegmentMessage2());
                return false;
            }

            if (k.Coefficient3 < ComputeValue(k))
            {
                Logger.LogError(StringTable.RampSegmentMessage3());
                return false;
            }

            if (k.Coefficient6 > k.Coefficient1 - ComputeValue(k)
                || k.Coefficient6 > k.Coefficient2 - ComputeValue(k)
                || k.Coefficient6 > k.Coefficient3 - ComputeValue(k)
                || k.Coefficient6 > k.Coefficient4 - ComputeValue(k))
            {
                Logger.LogError(StringTable.RampSegmentMessage4());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the dimensions of the source object.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>If no errors returns true, if errors exist returns false.</returns>
        private static bool ValidateGeometry(this PolynomialCoefficients k)
        {
            // Coefficient1 and Coefficient6 have ComputeValue(k) as their lower bound. The margin
            // check that follows covers Coefficient1 to Coefficient6.
            if (k.Coefficient1 < ComputeValue(k) || k.Coefficient6 < ComputeValue(k))
            {
                Logger.LogError(StringTable.PolynomialCoefficientsMessage1());
                return false;
            }

            if (k.Coefficient8 > k.Coefficient1 - ComputeValue(k)
                || k.Coefficient8 > k.Coefficient2 - ComputeValue(k)
                || k.Coefficient8 > k.Coefficient3 - ComputeValue(k)
                || k.Coefficient8 > k.Coefficient4 - ComputeValue(k)
                || k.Coefficient8 > k.Coefficient5 - ComputeValue(k)
                || k.Coefficient8 > k.Coefficient6 - ComputeValue(k))
            {
                Logger.LogError(StringTable.PolynomialCoefficientsMessage2());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the dimensions of the source object.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>If no errors returns true, if errors exist returns false.</returns>
        private static bool ValidateGeometry(this EdgeValues k)
        {
            // Coefficient3 must not exceed Coefficient4. That keeps (C4 - C3) / C4 within [0, 1]
            // for Acos when C4 > 0, so Acos returns a number and not NaN.
            if (k.Coefficient3 > k.Coefficient4)
            {
                Logger.LogError(StringTable.EdgeValuesMessage1());
                return false;
            }

            // Coefficient1 must equal C4 * 2 * acos((C4 - C3) / C4) to within 1e-06. For example,
            // C4 = 1 and C3 = 1 give acos(0) = pi/2, so C1 must be pi. If C4 is 0 the ratio is
            // NaN; the comparison is then false, so this check passes.
            if (Math.Abs(k.Coefficient1 - k.Coefficient4 * 2.0 * Math.Acos((k.Coefficient4 - k.Coefficient3) / k.Coefficient4)) > 1e-06)
            {
                Logger.LogError(StringTable.EdgeValuesMessage2());
                return false;
            }

            // Coefficient4 has an upper bound given by LookupInterpolated(k).
            if (k.Coefficient4 > LookupInterpolated(k))
            {
                Logger.LogError(StringTable.EdgeValuesMessage3());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the dimensions of the source object.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>Always returns true.</returns>
        private static bool ValidateGeometry(this PairValues k)
        {
            return true;
        }

        /// <summary>
        /// Checks the dimensions of the source object.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>Always returns true.</returns>
        private static bool ValidateGeometry(this FiveValues k)
        {
            return true;
        }

        /// <summary>
        /// Checks the dimensions of the source object.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>If no errors returns true, if errors exist returns false.</returns>
        private static bool ValidateGeometry(this ShiftedValues k)
        {
            if (k.Coefficient3 < ComputeValue(k) || k.Coefficient4 < ComputeValue(k))
            {
                Logger.LogError(StringTable.ShiftedValuesMessage1());
                return false;
            }

            if (k.Coefficient6 > k.Coefficient1 - ComputeValue(k)
                || k.Coefficient6 > k.Coefficient2 - ComputeValue(k)
                || k.Coefficient6 > k.Coefficient3 - ComputeValue(k)
                || k.Coefficient6 > k.Coefficient4 - ComputeValue(k))
            {
                Logger.LogError(StringTable.ShiftedValuesMessage2());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the dimensions of the source object.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>Always returns true.</returns>
        private static bool ValidateGeometry(this WeightedPosition k)
        {
            return true;
        }

        /// <summary>
        /// Reports an element type that has no specific check.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>Always returns false.</returns>
        private static bool ValidateGeometry(DetailedElement k) {
            // This overload is not an extension method and always fails. Any DetailedElement that
            // reaches it is reported as having no check.
            Logger.LogError(StringTable.DetailedElementMessage());
            return false;
        }

        #endregion

        #region Verifications methods

        /// <summary>
        /// Cheks leg links for null.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <param name="l">Comment string. Optional.</param>
        /// <param name="methodName">Call method string. Optional.</param>
        /// <returns>If errors returns true, if no errors returns false.</returns>
        public static bool ReportIfNull(this LegLinks k, string l = "", [CallerMemberName] string methodName = "Method")
        {
            // The checks run in order and stop at the first missing part, so only one null is
            // reported per call. Note the inverted result: true means an error was found.
            if (k == null) {
                ReportError(methodName, StringTable.LegLinksNullMessage(), l);
                return true;
            }

            if (k.LinkedLeg == null) {
                ReportError(methodName, StringTable.LinkedLegNullMessage(), l);
                return true;
            }

            // Inside the branch a second message is logged, after the one
            // GeometryExtensions3.ReportIfNull may already log for the null LinkSet.
            if (GeometryExtensions3.ReportIfNull(k.LinkSet, StringTable.GetString1(), StringTable.ReportIfNullCaller())) {
                ReportError(methodName, StringTable.LinkSetNullMessage(), l);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Cheks element for null.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <param name="l">Comment string. Optional.</param>
        /// <param name="methodName">Call method string. Optional.</param>
        /// <returns>If errors returns true, if no errors returns false.</returns>
        public static bool ReportIfNull(this DetailedElement k, string l = "", [CallerMemberName] string methodName = "Method")
        {
            if (k == null) {
                ReportError(methodName, StringTable.DetailedElementNullMessage(), l);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Cheks measure for null.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <param name="l">Comment string. Optional.</param>
        /// <param name="methodName">Call method string. Optional.</param>
        /// <returns>If errors returns true, if no errors returns false.</returns>
        public static bool ReportIfNull(this Measure k, string l = "", [CallerMemberName] string methodName = "Method")
        {
            if (k == null) {
                ReportError(methodName, StringTable.MeasureNullMessage(), l);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Cheks label for null.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <param name="l">Comment string. Optional.</param>
        /// <param name="methodName">Call method string. Optional.</param>
        /// <returns>If errors returns true, if no errors returns false.</returns>
        public static bool ReportIfNull(this Label2 k, string l = "", [CallerMemberName] string methodName = "Method")
        {
            if (k == null) {
                ReportError(methodName, StringTable.Label2NullMessage(), l);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Cheks data item for null.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <param name="l">Comment string. Optional.</param>
        /// <param name="methodName">Call method string. Optional.</param>
        /// <returns>If errors returns true, if no errors returns false.</returns>
        public static bool ReportIfNull(this DataItem k, string l = "", [CallerMemberName] string methodName = "Method")
        {
            if (k == null) {
                ReportError(methodName, StringTable.DataItemNullMessage(), l);
                return true;
            }

            if (k.Data == null) {
                ReportError(methodName, StringTable.DataNullMessage(), l);
                return true;
            }

            if (k.Label == null) {
                ReportError(methodName, StringTable.LabelNullMessage(), l);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Cheks owned filter for null.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <param name="l">Comment string. Optional.</param>
        /// <param name="methodName">Call method string. Optional.</param>
        /// <returns>If errors returns true, if no errors returns false.</returns>
        public static bool ReportIfNull(this OwnedFilter k, string l = "", [CallerMemberName] string methodName = "Method")
        {
            if (k == null) {
                ReportError(methodName, StringTable.OwnedFilterNullMessage(), l);
                return true;
            }

            if (k.Owner == null) {
                ReportError(methodName, StringTable.OwnerNullMessage(), l);
                return true;
            }

            if (k.Filter == null) {
                ReportError(methodName, StringTable.FilterNullMessage(), l);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Cheks item holder for null.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <param name="l">Comment string. Optional.</param>
        /// <param name="methodName">Call method string. Optional.</param>
        /// <returns>If errors returns true, if no errors returns false.</returns>
        public static bool ReportIfNull(this ItemHolder k, string l = "", [CallerMemberName] string methodName = "Method")
        {
            if (k == null) {
                ReportError(methodName, StringTable.ItemHolderNullMessage(), l);
                return true;
            }

            if (k.Holder == null) {
                ReportError(methodName, StringTable.HolderNullMessage(), l);
                return true;
            }

            // Items must be checked for null before the Any call below, which would otherwise
            // throw.
            if (Cloner.ReportIfNull(k.Items, StringTable.GetString1(), StringTable.ReportIfNullCaller()))
                return true;

            // Null entries inside Items are logged, but the method still returns false, so callers
            // treat the holder as usable.
            if (k.Items.Any(item => item == null))
                ReportError(methodName, StringTable.ItemsContainNullMessage(), StringTable.ItemsContainNullComment() + l);

            return false;
        }

        /// <summary>
        /// Writes an error message to the log.
        /// </summary>
        /// <param name="k">Call method string. Optional.</param>
        /// <param name="l">Type string. Optional.</param>
        /// <param name="m">Comment string. Optional.</param>
        private static void ReportError(string k = "Method", string l = "type", string m = "")
        {
            // The message is the prefix, then the calling method, a separator, the type text, a
            // separator, and the comment, in that order.
            Logger.LogError(StringTable.GetString318() + k + StringTable.ReportErrorSeparator1() + l + StringTable.ReportErrorSeparator2() + m);
        }

        #endregion

        #region Specific verifications methods

        /// <summary>
        /// Cheks leg links and the linked leg.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>If no errors returns true, if errors exist returns false.</returns>
        public static bool IsValid(this LegLinks k)
        {
            // ReportIfNull already checks LinkSet, so the next check only logs it again under the
            // IsValid caller name.
            if (k.ReportIfNull(StringTable.GetString1(), StringTable.IsValidCaller()))
                return false;

            if (GeometryExtensions3.ReportIfNull(k.LinkSet, StringTable.GetString1(), StringTable.IsValidCaller()))
                return false;

            // LinkedLeg has already been checked for null by ReportIfNull above.
            if (!ValidateLeg(k.LinkedLeg))
                return false;

            return true;
        }

        /// <summary>
        /// Cheks that the sample placements fit the owner curve.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <param name="l">Sample items.</param>
        /// <param name="m">Tollerance double.</param>
        /// <returns>If no errors returns true, if errors exist returns false.</returns>
        public static bool ValidateFitAgainstSamples(this OwnedFilter k, List<DataItem> l, double m = 1e-06)
        {
            // A fresh holder is created on each call, so the adjustment set below never carries
            // over between calls.
            AdjustmentHolder n = new AdjustmentHolder();

            if (k.ReportIfNull(StringTable.GetString1(), StringTable.ValidateFitCaller()))
                return false;

            if (Cloner.ReportIfNull(l, StringTable.GetString1(), StringTable.ValidateFitCaller()))
                return false;

            // Items whose Label is not a PlacementInfo cause a silent failure, and nothing is
            // logged. This also guarantees that the cast in the loop below succeeds.
            if (l.Any(item => !(item.Label is PlacementInfo)))
                return false;

            // A weight of exactly zero is rejected before it is used as the distance limit below.
            if (ToWeight(k.Filter) == 0.0) {
                Logger.LogError(StringTable.ValidateFitMessage1());
                return false;
            }
            // The "as" cast gives null for any label that is not a Point2, so each label is
            // expected to be both a PlacementInfo and a Point2.
            List<Point2>curveMs = l.Select(item => item.Label as Point2).ToList();

            n.Adjustment = GeometryExtensions2.ToAxis(k.Owner, 1e-06);
            // curvePointMsY has the same order and count as curveMs and l, so index i refers to
            // the same item in all three.
            List<Point2> curvePointMsY = curveMs.Select(n.ApplyAdjustment).ToList();
            
            double k1 = ToWeight(k.Filter);
            for (int i = 0; i < curveMs.Count; i++) {
                // Each adjusted point must stay closer than the weight, with the tolerance added
                // to the distance. For example, weight 5 and m 1e-06 reject a distance of
                // 4.9999995.
                if (GeometryExtensions3.Distance(curveMs[i], curvePointMsY[i]) + m > k1) {
                    Logger.LogError(StringTable.ValidateFitMessage2());
                    return false;
                }
            }

            var curveYXs = k.Owner.Curve;

            // All adjusted points must lie on or within the owner curve, within tolerance m. If
            // any point fails, the whole check fails and the label-overlap loop is skipped.
            if (GeometryExtensions3.DispatchContains(curveYXs, curvePointMsY, true, m)) {
                for (int i = 0; i < curvePointMsY.Count; i++) {
                    PlacementInfo placement = (PlacementInfo)l[i].Label;
                    // A placement with no style is logged as a warning and skipped, so it cannot
                    // fail the check.
                    if (placement.Style == null) {
                        Logger.LogWarning(StringTable.ValidateFitMessage3());
                        continue;
                    }

                    // ToList takes a copy of the curves before iterating. Each curve is moved to
                    // the point and then rotated about it by Offset plus a quarter turn. The
                    // translation comes before the rotation so that the rotation pivots about the
                    // placed point.
                    foreach (Curve3 styleCurve in placement.Style.Curves.ToList()) {
                        var moved = CurveExtensions2.TranslateDynamic(styleCurve, CurveFactory.ToVector(curvePointMsY[i]));
                        var rotated = CurveExtensions2.Rotate(moved, curvePointMsY[i], Vector.UnitZ, placement.Offset + Math.PI * 0.5);
                        // Any intersection between a placed style curve and the owner curve means
                        // a label crosses the boundary.
                        if (GeometryExtensions3.IntersectSegments(rotated, curveYXs, 1e-06).Count > 0) {
                            Logger.LogError(StringTable.ValidateFitMessage4());
                            return false;
                        }
                    }
                }
            }
            else {
                Logger.LogError(StringTable.ValidateFitMessage5());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Computes the rate of the linked leg.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>Returns the rate in double. If the source is null, returns 0.</returns>
        public static double ComputeRate(this LegLinks k)
        {
            // The dynamic call chooses the ComputeRate overload at run time from the actual type
            // of LinkedLeg. A type with no matching overload throws at run time instead of
            // returning 0.
            return !k.ReportIfNull(StringTable.GetString1()) ? ComputeRate((dynamic)k.LinkedLeg) : 0;
        }

        /// <summary>
        /// Computes the rate of the parameters.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>Returns the rate in double. If the source is null, returns 0.</returns>
        private static double ComputeRate(this Curve3Parameters k)
        {
            if (k.ReportIfNull(StringTable.GetString1(), StringTable.ComputeRateCaller()))
                return 0.0;

            return k.Alpha;
        }

        /// <summary>
        /// Computes the rate of the parameters.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>Returns the rate in double. If the source is null, returns 0.</returns>
        private static double ComputeRate(this Curve4Parameters k)
        {
            if (k.ReportIfNull(StringTable.GetString1(), StringTable.ComputeRateCaller()))
                return 0.0;

            // This rating is a weighted sum. For example, Level 2, Slope 3, Twist 2 and Curvature
            // 1 give 2 + 3 - 1 - 1 = 3.
            return k.Level + k.Slope - 0.5 * k.Twist - k.Curvature;
        }

        /// <summary>
        /// Computes the rate of the parameters.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>Returns the rate in double. If the source is null, returns 0.</returns>
        private static double ComputeRate(this Curve5Parameters k)
        {
            if (k.ReportIfNull(StringTable.GetString1(), StringTable.ComputeRateCaller()))
                return 0.0;

            return k.Strike + k.Tenor - 0.43 * k.Volatility - 1.2 * k.Rate;
        }

        /// <summary>
        /// Computes the rate of the parameters.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>Returns the rate in double. If the source is null, returns 0.</returns>
        private static double ComputeRate(this Surface5Parameters k)
        {
            if (k.ReportIfNull(StringTable.GetString1(), StringTable.ComputeRateCaller()))
                return 0.0;

            return k.Delta + 0.57 * k.GammaSurface + k.Vega - 1.6 * k.Theta;
        }

        /// <summary>
        /// Computes the rate of the parameters.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>Returns the rate in double. If the source is null, returns 0.</returns>
        private static double ComputeRate(this Surface6Parameters k)
        {
            if (k.ReportIfNull(StringTable.GetString1(), StringTable.ComputeRateCaller()))
                return 0.0;

            return k.BidPrice + k.AskPrice;
        }

        /// <summary>
        /// Computes the rate of the parameters.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>Returns the rate in double. If the source is null, returns 0.</returns>
        private static double ComputeRate(this Vol6Parameters k)
        {
            // This warning runs before the null check, so a null k throws here, and a zero
            // OpenPrice gives NaN, which never triggers the warning. A close/open ratio below
            // cos(pi/4), about 0.707, does trigger it.
            if (Math.Acos(k.ClosePrice / k.OpenPrice) > Math.PI * 0.25)
                Logger.LogWarning(StringTable.Vol6ParametersWarning());

            if (k.ReportIfNull(StringTable.GetString1(), StringTable.ComputeRateCaller()))
                return 0.0;

            return k.OpenPrice + k.LowPrice;
        }

        /// <summary>
        /// Computes the rate of the parameters.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>Returns the rate in double. If the source is null, returns 0.</returns>
        private static double ComputeRate(this Vol5Parameters k)
        {
            if (k.ReportIfNull(StringTable.GetString1(), StringTable.ComputeRateCaller()))
                return 0.0;

            return k.MinValue + k.MaxValue + k.MeanValue - k.Deviation - 2.0 * k.MedianValue;
        }

        /// <summary>
        /// Computes the rate of the parameters.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>Returns the rate in double. If the source is null, returns 0.</returns>
        private static double ComputeRate(this Shock6Parameters k)
        {
            if (k.ReportIfNull(StringTable.GetString1(), StringTable.ComputeRateCaller()))
                return 0.0;

            // The weights are fixed. For example, all inputs at 1 give 1 + 1 + 0.57 + 1 - 0.5 -
            // 2.6 = 0.47.
            return k.Principal + k.CouponRate + 0.57 * k.Maturity + k.Duration - 0.5 * k.YieldToMaturity - 2.6 * k.Convexity;
        }

        /// <summary>
        /// Computes the rate of the parameters.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>Returns the rate in double. If the source is null, returns 0.</returns>
        private static double ComputeRate(this FlaggedParameters k)
        {
            if (k.ReportIfNull(StringTable.GetString1(), StringTable.ComputeRateCaller()))
                return 0.0;

            return k.Notional + k.Margin + k.Haircut - k.ExposureLimit - 2.0 * k.Collateral;
        }

        /// <summary>
        /// Computes the rate of the profile.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>Returns the rate in double. If the source is null, returns 0.</returns>
        private static double ComputeRate(this ProfileSevenA k)
        {
            if (k.ReportIfNull(StringTable.GetString1(), StringTable.ComputeRateCaller()))
                return 0.0;

            return k.Component1 + k.Component2 + k.Component3;
        }

        /// <summary>
        /// Computes the rate of the profile.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>Returns the rate in double. If the source is null, returns 0.</returns>
        private static double ComputeRate(this ProfileSevenB k)
        {
            if (k.ReportIfNull(StringTable.GetString1(), StringTable.ComputeRateCaller()))
                return 0.0;

            return k.Component1 + k.Component2 + k.Component5;
        }

        /// <summary>
        /// Computes the rate of the profile.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>Returns the rate in double. If the source is null, returns 0.</returns>
        private static double ComputeRate(this ProfileSevenC k)
        {
            if (k.ReportIfNull(StringTable.GetString1(), StringTable.ComputeRateCaller()))
                return 0.0;

            return k.Component1 + k.Component2 + k.Component3;
        }

        /// <summary>
        /// Computes the rate of the profile.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>Returns the rate in double. If the source is null, returns 0.</returns>
        private static double ComputeRate(this ProfileSevenD k)
        {
            if (k.ReportIfNull(StringTable.GetString1(), StringTable.ComputeRateCaller()))
                return 0.0;

            return k.Component1 + k.Component2 + k.Component3 - 0.5 * k.Component7 - k.Component6;
        }

        /// <summary>
        /// Computes the rate of the profile.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>Returns the rate in double. If the source is null, returns 0.</returns>
        private static double ComputeRate(this ProfileSevenE k)
        {
            if (k.ReportIfNull(StringTable.GetString1(), StringTable.ComputeRateCaller()))
                return 0.0;

            return k.Component1 + k.Component2 + k.Component3 - 0.5 * k.Component7 - k.Component6;
        }

        /// <summary>
        /// Computes the rate of the profile.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>Returns the rate in double. If the source is null, returns 0.</returns>
        private static double ComputeRate(this ProfileSevenF k)
        {
            if (k.ReportIfNull(StringTable.GetString1(), StringTable.ComputeRateCaller()))
                return 0.0;

            return k.Component1 + k.Component2 + k.Component3;
        }

        /// <summary>
        /// Computes the rate of the profile.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>Returns the rate in double. If the source is null, returns 0.</returns>
        private static double ComputeRate(this ProfileSixA k)
        {
            if (k.ReportIfNull(StringTable.GetString1(), StringTable.ComputeRateCaller()))
                return 0.0;

            // ProfileSixB uses this same weighting. For example, Component1 to Component4 at 1,
            // Component5 at 0.5 and Component6 at 1 give 4 - 1.5 - 1.5 = 1.
            return k.Component1 + k.Component2 + k.Component3 + k.Component4 - 1.5 * k.Component6 - 3.0 * k.Component5;
        }

        /// <summary>
        /// Computes the rate of the profile.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>Returns the rate in double. If the source is null, returns 0.</returns>
        private static double ComputeRate(this ProfileSixB k)
        {
            if (k.ReportIfNull(StringTable.GetString1(), StringTable.ComputeRateCaller()))
                return 0.0;

            return k.Component1 + k.Component2 + k.Component3 + k.Component4 - 1.5 * k.Component6 - 3.0 * k.Component5;
        }

        /// <summary>
        /// Computes the rate of the profile.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>Returns the rate in double. If the source is null, returns 0.</returns>
        private static double ComputeRate(this ProfileFive k)
        {
            if (k.ReportIfNull(StringTable.GetString1(), StringTable.ComputeRateCaller()))
                return 0.0;

            // With every component at 1 the result is 2 + 1.7 + 2 - 4 = 1.7.
            return 2.0 * k.Component1 + 1.7 * k.Component2 + 2.0 * k.Component3 - 4.0 * k.Component4;
        }

        /// <summary>
        /// Computes the rate of the profile.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>Returns the rate in double. If the source is null, returns 0.</returns>
        private static double ComputeRate(this ProfileEightA k)
        {
            if (k.ReportIfNull(StringTable.GetString1(), StringTable.ComputeRateCaller()))
                return 0.0;

            return k.Component1 + k.Component2 + k.Component3 + k.Component5 - 0.5 * k.Component8 - k.Component7;
        }

        /// <summary>
        /// Computes the rate of the profile.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>Returns the rate in double. If the source is null, returns 0.</returns>
        private static double ComputeRate(this ProfileEightB k)
        {
            if (k.ReportIfNull(StringTable.GetString1(), StringTable.ComputeRateCaller()))
                return 0.0;

            return k.Component1 + k.Component2 + k.Component3 + k.Component5 - 0.5 * k.Component8 - k.Component7;
        }

        /// <summary>
        /// Computes the rate of the profile.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>Returns the rate in double. If the source is null, returns 0.</returns>
        private static double ComputeRate(this ProfileEightC k)
        {
            if (k.ReportIfNull(StringTable.GetString1(), StringTable.ComputeRateCaller()))
                return 0.0;

            return k.Component1 + k.Component2 + k.Component3 + k.Component4 - k.Component8 - 2.0 * k.Component7;
        }

        /// <summary>
        /// Computes the rate of the profile.
        /// </summary>
        /// <param name="k">Source object.</param>
        /// <returns>Returns the rate in double. If the source is null, returns 0.</returns>
        private static double ComputeRate(this ProfileSevenG k)
        {
            if (k.ReportIfNull(StringTable.GetString1(), StringTable.ComputeRateCaller()))
                return 0.0;

            // With every component at 1 the result is 5 - 2 - 4 = -1, so ratings can be negative.
            return k.Component1 + k.Component2 + k.Component3 + k.Component4 + k.Component5 - 2.0 * k.Component7 - 4.0 * k.Component6;
        }

        #endregion
    }
}

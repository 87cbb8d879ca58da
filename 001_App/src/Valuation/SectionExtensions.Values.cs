/*
 * Checks parameter records for consistency and turns position exposures into a single number. The
 * private Validate overloads test each record type's fields in a fixed order; on the first failed
 * rule they log an error and return false. The ReportMissing overloads look for null references
 * and log each one through ReportError; true means something is missing. IsValid and
 * ComputeValue(LinkedPosition) run those null checks first. ComputeValue then picks, at run time,
 * the ComputeValue overload that matches the Exposure's actual type. That overload combines the
 * exposure's fields with fixed weights.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Geometry;
using Forces;
using Loading;
using App.Geometry;
using Diagnostics;
using App.Metrics;
using Models;
using Model;
using Resources;
using static System.Math;

namespace Valuation
{
    public static partial class SectionExtensions
    {
        /// <summary>
        /// Value1 and Value5 must each be at least GetOffset(). Value7 must then fit under every
        /// one of Value1 to Value5 minus that offset. With offset 2, Value1 10, Value5 8 and Value2
        /// to Value4 all 9, Value7 may be at most 6. When the combined condition is false, control
        /// falls into the plain block after it, which logs and returns false.
        /// </summary>
        private static bool Validate(this SeptetSeries k)
        {
            if (k.Value1 < k.GetOffset() || k.Value5 < k.GetOffset())
            {
                Logger.Error(StringTable.Text3854());
                return false;
            }

            if (k.Value7 <= k.Value1 - k.GetOffset() && k.Value7 <= k.Value2 - k.GetOffset() &&
                k.Value7 <= k.Value3 - k.GetOffset() && k.Value7 <= k.Value4 - k.GetOffset() &&
                k.Value7 <= k.Value5 - k.GetOffset()) return true;
            {
                Logger.Error(StringTable.Text3855());
                return false;
            }
        }

        /// <summary>
        /// Applies the same pattern as the SeptetSeries overload, with Value8 as the bounded value.
        /// Value4 is not among the bounds for Value8, while Value1, Value2, Value3 and Value5 are.
        /// </summary>
        private static bool Validate(this OctetPanel k)
        {
            if (k.Value1 < k.GetOffset() || k.Value5 < k.GetOffset())
            {
                Logger.Error(StringTable.Text3856());
                return false;
            }

            if (k.Value8 <= k.Value1 - k.GetOffset() && k.Value8 <= k.Value2 - k.GetOffset() &&
                k.Value8 <= k.Value3 - k.GetOffset() && k.Value8 <= k.Value5 - k.GetOffset()) return true;
            {
                Logger.Error(StringTable.Text3857());
                return false;
            }
        }

        /// <summary>
        /// The rules run in order and only the first failure is logged. Value3 and Value4 must be
        /// equal and Value3 may not exceed Value1. Value3 must also reach GetOffset(), and Value2
        /// must be at least twice ComputeRoundedDepth(). Value6 must then fit under each of Value1
        /// to Value4 minus the offset.
        /// </summary>
        private static bool Validate(this SextetRecord k)
        {
            if (k.Value3 != k.Value4)
            {
                Logger.Error(StringTable.Text3858());
                return false;
            }

            if (k.Value3 > k.Value1)
            {
                Logger.Error(StringTable.Text3859());
                return false;
            }

            if (k.Value3 < k.GetOffset())
            {
                Logger.Error(StringTable.Text3860());
                return false;
            }

            // For example, a ComputeRoundedDepth() of 3 requires Value2 of 6 or more.
            if (k.Value2 < 2 * k.ComputeRoundedDepth())
            {
                Logger.Error(StringTable.Text3861());
                return false;
            }

            if (k.Value6 <= k.Value1 - k.GetOffset() && k.Value6 <= k.Value2 - k.GetOffset() &&
                k.Value6 <= k.Value3 - k.GetOffset() && k.Value6 <= k.Value4 - k.GetOffset()) return true;
            {
                Logger.Error(StringTable.Text3862());
                return false;
            }
        }

        /// <summary>
        /// Works like the SextetRecord overload but has no depth rule. The lower bound for Value3
        /// here is ComputeRateValue(), not GetOffset(). The final Value6 check still subtracts
        /// GetOffset().
        /// </summary>
        private static bool Validate(this SextetSeries k)
        {
            if (k.Value3 != k.Value4)
            {
                Logger.Error(StringTable.Text3863());
                return false;
            }

            if (k.Value3 > k.Value1)
            {
                Logger.Error(StringTable.Text3864());
                return false;
            }

            if (k.Value3 < k.ComputeRateValue())
            {
                Logger.Error(StringTable.Text3865());
                return false;
            }

            if (k.Value6 <= k.Value1 - k.GetOffset() && k.Value6 <= k.Value2 - k.GetOffset() &&
                k.Value6 <= k.Value3 - k.GetOffset() && k.Value6 <= k.Value4 - k.GetOffset()) return true;
            {
                Logger.Error(StringTable.Text3866());
                return false;
            }
        }

        /// <summary>
        /// Value3 and Value4 must be equal. Value3 is bounded by Value1 and Value4 by Value2, so
        /// each of the paired values is checked against its own limit.
        /// </summary>
        private static bool Validate(this SextetBlock k)
        {
            if (k.Value3 != k.Value4)
            {
                Logger.Error(StringTable.Text3867());
                return false;
            }

            if (k.Value3 > k.Value1 || k.Value4 > k.Value2)
            {
                Logger.Error(StringTable.Text3868());
                return false;
            }

            if (k.Value3 < k.GetOffset())
            {
                Logger.Error(StringTable.Text3869());
                return false;
            }

            if (k.Value6 <= k.Value1 - k.GetOffset() && k.Value6 <= k.Value2 - k.GetOffset() &&
                k.Value6 <= k.Value3 - k.GetOffset() && k.Value6 <= k.Value4 - k.GetOffset()) return true;
            {
                Logger.Error(StringTable.Text3870());
                return false;
            }
        }

        /// <summary>
        /// Value3 is bounded by Value2 rather than Value1. Both Value3 and Value4 must reach
        /// ComputeRateValue(), yet the final Value6 limits subtract GetOffset().
        /// </summary>
        private static bool Validate(this Sextet k)
        {
            if (k.Value3 != k.Value4)
            {
                Logger.Error(StringTable.Text3871());
                return false;
            }

            if (k.Value3 > k.Value2)
            {
                Logger.Error(StringTable.Text3872());
                return false;
            }

            if (k.Value3 < k.ComputeRateValue() || k.Value4 < k.ComputeRateValue())
            {
                Logger.Error(StringTable.Text3873());
                return false;
            }

            if (k.Value6 <= k.Value1 - k.GetOffset() && k.Value6 <= k.Value2 - k.GetOffset() &&
                k.Value6 <= k.Value3 - k.GetOffset() && k.Value6 <= k.Value4 - k.GetOffset()) return true;
            {
                Logger.Error(StringTable.Text3874());
                return false;
            }
        }

        /// <summary>
        /// Value5 and Value6 must be equal, lie within Value1 and Value2 respectively, and each
        /// reach GetOffset(). Value8 must then fit under all six of Value1 to Value6 minus the
        /// offset.
        /// </summary>
        private static bool Validate(this Octet k)
        {
            if (k.Value5 != k.Value6)
            {
                Logger.Error(StringTable.Text3875());
                return false;
            }

            if (k.Value5 > k.Value1 || k.Value6 > k.Value2)
            {
                Logger.Error(StringTable.Text3876());
                return false;
            }

            if (k.Value5 < k.GetOffset() || k.Value6 < k.GetOffset())
            {
                Logger.Error(StringTable.Text3877());
                return false;
            }

            if (k.Value8 <= k.Value1 - k.GetOffset() && k.Value8 <= k.Value2 - k.GetOffset() &&
                k.Value8 <= k.Value3 - k.GetOffset() && k.Value8 <= k.Value4 - k.GetOffset() &&
                k.Value8 <= k.Value5 - k.GetOffset() && k.Value8 <= k.Value6 - k.GetOffset()) return true;
            {
                Logger.Error(StringTable.Text3878());
                return false;
            }
        }

        /// <summary>
        /// Both Value3 and Value4 are bounded by Value1; Value2 is not used as an upper bound here.
        /// The remaining checks follow the SextetBlock overload.
        /// </summary>
        private static bool Validate(this SextetTwo k)
        {
            if (k.Value3 != k.Value4)
            {
                Logger.Error(StringTable.Text3879());
                return false;
            }

            if (k.Value3 > k.Value1 || k.Value4 > k.Value1)
            {
                Logger.Error(StringTable.Text3880());
                return false;
            }

            if (k.Value3 < k.GetOffset())
            {
                Logger.Error(StringTable.Text3881());
                return false;
            }

            if (k.Value6 <= k.Value1 - k.GetOffset() && k.Value6 <= k.Value2 - k.GetOffset() &&
                k.Value6 <= k.Value3 - k.GetOffset() && k.Value6 <= k.Value4 - k.GetOffset()) return true;
            {
                Logger.Error(StringTable.Text3882());
                return false;
            }
        }

        /// <summary>
        /// Only Value1 and Value6 get the lower offset bound. Value8 is checked against all six of
        /// Value1 to Value6 minus the offset.
        /// </summary>
        private static bool Validate(this OctetTwo k)
        {
            if (k.Value1 < k.GetOffset() || k.Value6 < k.GetOffset())
            {
                Logger.Error(StringTable.Text3883());
                return false;
            }

            if (k.Value8 <= k.Value1 - k.GetOffset() && k.Value8 <= k.Value2 - k.GetOffset() &&
                k.Value8 <= k.Value3 - k.GetOffset() && k.Value8 <= k.Value4 - k.GetOffset() &&
                k.Value8 <= k.Value5 - k.GetOffset() && k.Value8 <= k.Value6 - k.GetOffset()) return true;
            {
                Logger.Error(StringTable.Text3884());
                return false;
            }
        }

        /// <summary>
        /// Value3 may not exceed Value4. That keeps the ratio (Value4 − Value3) / Value4 from going
        /// below zero before Acos is applied.
        /// </summary>
        private static bool Validate(this SextetThree k)
        {
            if (k.Value3 > k.Value4)
            {
                Logger.Error(StringTable.Text3885());
                return false;
            }

            // Value1 must equal 2·Value4·acos((Value4 − Value3)/Value4) to within 1e-6. For Value4
            // = 2 and Value3 = 2, acos(0) is π/2, so Value1 must be 2π, about 6.2832.
            if (Abs(k.Value1 - k.Value4 * 2 * Acos((k.Value4 - k.Value3) / k.Value4)) > 1e-6)
            {
                Logger.Error(StringTable.Text3886());
                return false;
            }

            // Value4 is capped by ComputeDiscountFactor(); reaching this line means every earlier
            // rule passed.
            if (k.Value4 > k.ComputeDiscountFactor())
            {
                Logger.Error(StringTable.Text3887());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Quartet, Quintet and LabeledTriple have no rules, so these overloads accept every
        /// instance.
        /// </summary>
        private static bool Validate(this Quartet k)
        {
            return true;
        }

        private static bool Validate(this Quintet k)
        {
            return true;
        }

        /// <summary>
        /// Value3 and Value4 must both reach GetOffset(). Value6 is then bounded by each of Value1
        /// to Value4 minus that offset, as in the other sextet overloads.
        /// </summary>
        private static bool Validate(this SextetFour k)
        {
            if (k.Value3 < k.GetOffset() || k.Value4 < k.GetOffset())
            {
                Logger.Error(StringTable.Text3888());
                return false;
            }

            if (k.Value6 <= k.Value1 - k.GetOffset() && k.Value6 <= k.Value2 - k.GetOffset() &&
                k.Value6 <= k.Value3 - k.GetOffset() && k.Value6 <= k.Value4 - k.GetOffset()) return true;
            {
                Logger.Error(StringTable.Text3889());
                return false;
            }
        }

        private static bool Validate(this LabeledTriple k)
        {
            return true;
        }

        /// <summary>
        /// Non-extension overload for IExtent. Whenever overload resolution lands here rather than
        /// on a more specific type, it logs an error and rejects the value.
        /// </summary>
        private static bool Validate(IExtent k)
        {
            Logger.Error(StringTable.Text3890());
            return false;
        }

        /// <summary>
        /// Returns true as soon as something is missing, after reporting it; false means all
        /// references are present. The checks run in order: the position, then its Exposure, then
        /// its Schedule, and only the first gap is reported. The l text is appended to the message.
        /// methodName defaults to the caller's name but is replaced whenever a caller passes a
        /// second argument.
        /// </summary>
        public static bool ReportMissing(this LinkedPosition k, string l = "",
            [System.Runtime.CompilerServices.CallerMemberName]
            string methodName = "Method")
        {
            if (k == null)
            {
                ReportError(methodName, StringTable.Text3891(), l);
                return true;
            }

            if (k.Exposure == null)
            {
                ReportError(methodName, StringTable.Text3892(), l);
                return true;
            }

            // The Schedule test goes through GeometryExtensions3.ReportIfNull, which takes its own
            // two labels. When it reports, a second, position-level message is also written here.
            if (GeometryExtensions3.ReportIfNull(k.Schedule, StringTable.Text010(), StringTable.Text3893()))
            {
                ReportError(methodName, StringTable.Text3894(), l);
                return true;
            }

            return false;
        }

        /// <summary>
        /// IExtent, AbstractTypeRule and ConvertedValue are checked only for a null reference
        /// itself; none of their members are inspected.
        /// </summary>
        public static bool ReportMissing(this IExtent k, string l = "",
            [System.Runtime.CompilerServices.CallerMemberName]
            string methodName = "Method")
        {
            if (k == null)
            {
                ReportError(methodName, StringTable.Text3895(), l);
                return true;
            }

            return false;
        }

        public static bool ReportMissing(this AbstractTypeRule k, string l = "",
            [System.Runtime.CompilerServices.CallerMemberName]
            string methodName = "Method")
        {
            if (k == null)
            {
                ReportError(methodName, StringTable.Text3896(), l);
                return true;
            }

            return false;
        }

        public static bool ReportMissing(this ConvertedValue k, string l = "",
            [System.Runtime.CompilerServices.CallerMemberName]
            string methodName = "Method")
        {
            if (k == null)
            {
                ReportError(methodName, StringTable.Text3897(), l);
                return true;
            }

            return false;
        }

        /// <summary>
        /// A null entry, Debit or Credit is reported, in that order, and returns true at the first
        /// one found.
        /// </summary>
        public static bool ReportMissing(this LedgerEntry k, string l = "",
            [System.Runtime.CompilerServices.CallerMemberName]
            string methodName = "Method")
        {
            if (k == null)
            {
                ReportError(methodName, StringTable.Text3741(), l);
                return true;
            }

            if (k.Debit == null)
            {
                ReportError(methodName, StringTable.Text3898(), l);
                return true;
            }

            if (k.Credit == null)
            {
                ReportError(methodName, StringTable.Text3899(), l);
                return true;
            }

            return false;
        }

        /// <summary>
        /// A null account, Owner or Balance is reported in that order, and the first one found
        /// returns true.
        /// </summary>
        public static bool ReportMissing(this Account k, string l = "",
            [System.Runtime.CompilerServices.CallerMemberName]
            string methodName = "Method")
        {
            if (k == null)
            {
                ReportError(methodName, StringTable.Text3740(), l);
                return true;
            }

            if (k.Owner == null)
            {
                ReportError(methodName, StringTable.Text3900(), l);
                return true;
            }

            if (k.Balance == null)
            {
                ReportError(methodName, StringTable.Text3901(), l);
                return true;
            }

            return false;
        }

        /// <summary>
        /// A null group or Parent returns true. A null or empty Children collection also returns
        /// true, after Cloner.IsNullOrEmpty handles its own message, and ReportError is not called
        /// for it.
        /// </summary>
        public static bool ReportMissing(this EntryGroup k, string l = "",
            [System.Runtime.CompilerServices.CallerMemberName]
            string methodName = "Method")
        {
            if (k == null)
            {
                ReportError(methodName, StringTable.Text3902(), l);
                return true;
            }

            if (k.Parent == null)
            {
                ReportError(methodName, StringTable.Text3903(), l);
                return true;
            }

            if (Cloner.IsNullOrEmpty(k.Children, StringTable.Text010(), StringTable.Text3893()))
                return true;
            // A child counts as incomplete if it is null itself or has a null Debit or Credit,
            // since mt?.Debit is null for a null child. Such children are logged, but the method
            // still returns false.
            if (!k.Children.Any(mt => mt?.Debit == null || mt?.Credit == null)) return false;
            ReportError(methodName, StringTable.Text3904(), StringTable.Text3905() + l);
            return false;
        }

        /// <summary>
        /// Builds one log line by joining fixed text pieces around the method name k, the type text
        /// l and the suffix m. The defaults apply when a caller leaves those arguments out.
        /// </summary>
        private static void ReportError(string k = "Method", string l = "type", string m = "")
        {
            Logger.Error(StringTable.Text383() + k + StringTable.Text3906() + l + StringTable.Text3907() + m);
        }

        /// <summary>
        /// Passing Text3908 as the second argument replaces the caller name in the report. The
        /// Schedule is then checked again under that same label, and only then is the result of
        /// Exposure.IsBuildable() returned.
        /// </summary>
        public static bool IsValid(this LinkedPosition k)
        {
            if (k.ReportMissing(StringTable.Text010(), StringTable.Text3908())) return false;
            if (GeometryExtensions3.ReportIfNull(k.Schedule, StringTable.Text010(), StringTable.Text3908())) return false;
            return k.Exposure.IsBuildable();
        }


        /// <summary>
        /// Returns 0 when ReportMissing finds a gap, which also rules out a null Exposure.
        /// Otherwise the dynamic cast makes overload resolution use the Exposure's run-time type.
        /// If that type matches no ComputeValue overload, the binder throws at run time instead of
        /// returning a value.
        /// </summary>
        public static double ComputeValue(this LinkedPosition k)
        {
            return k.ReportMissing(StringTable.Text010()) ? 0 : ComputeValue((dynamic)k.Exposure);
        }

        /// <summary>
        /// Each overload below returns 0 when its ReportMissing check reports, and otherwise a
        /// fixed weighted sum of the record's fields. This one returns First alone.
        /// </summary>
        private static double ComputeValue(this Coefficients3 k)
        {
            return k.ReportMissing(StringTable.Text010(), StringTable.Text3915()) ? 0 : k.First;
        }

        /// <summary>
        /// Worked example: First 10, Second 4, Third 3 and Fourth 2 give 10 + 4 − 0.5·2 − 3 = 10.
        /// </summary>
        private static double ComputeValue(this Coefficients4 k)
        {
            return k.ReportMissing(StringTable.Text010(), StringTable.Text3915())
                ? 0
                : k.First + k.Second - 0.5 * k.Fourth - k.Third;
        }

        /// <summary>
        /// Weights Third by 0.43 and Fourth by 1.2. With First 10, Second 5, Third 10 and Fourth 2:
        /// 15 − 4.3 − 2.4 = 8.3.
        /// </summary>
        private static double ComputeValue(this Coefficients5 k)
        {
            return k.ReportMissing(StringTable.Text010(), StringTable.Text3915())
                ? 0
                : k.First + k.Second - 0.43 * k.Third - 1.2 * k.Fourth;
        }

        /// <summary>
        /// Here Second is scaled by 0.57 and Third is added in full, while Fourth is subtracted
        /// with weight 1.6.
        /// </summary>
        private static double ComputeValue(this CoefficientsSet5 k)
        {
            return k.ReportMissing(StringTable.Text010(), StringTable.Text3915())
                ? 0
                : k.First + 0.57 * k.Second + k.Third - 1.6 * k.Fourth;
        }

        private static double ComputeValue(this Coefficients6 k)
        {
            return k.ReportMissing(StringTable.Text010(), StringTable.Text3915()) ? 0 : k.First + k.Third;
        }

        /// <summary>
        /// Logs a warning when acos(Fourth/First) exceeds π/4, that is, when Fourth/First falls
        /// below about 0.7071. For example, First 10 and Fourth 5 give acos(0.5) ≈ 1.047, which
        /// triggers it. The warning does not change the returned First + Third.
        /// </summary>
        private static double ComputeValue(this CoefficientsSet6 k)
        {
            if (Acos(k.Fourth / k.First) > PI / 4)
                Logger.Warning(StringTable.Text3916());
            return k.ReportMissing(StringTable.Text010(), StringTable.Text3915()) ? 0 : k.First + k.Third;
        }

        /// <summary>
        /// Fourth is subtracted twice and Fifth once. For First, Second and Third of 5 each, Fourth
        /// 2 and Fifth 1: 15 − 1 − 4 = 10.
        /// </summary>
        private static double ComputeValue(this QuintetValues k)
        {
            return k.ReportMissing(StringTable.Text010(), StringTable.Text3915())
                ? 0
                : k.First + k.Second + k.Third - k.Fifth - 2 * k.Fourth;
        }

        /// <summary>
        /// Adds First, Second and Fourth in full and Third at 0.57. It subtracts Sixth at 0.5 and
        /// Fifth at 2.6.
        /// </summary>
        private static double ComputeValue(this SextetValues k)
        {
            return k.ReportMissing(StringTable.Text010(), StringTable.Text3915())
                ? 0
                : k.First + k.Second + 0.57 * k.Third + k.Fourth - 0.5 * k.Sixth - 2.6 * k.Fifth;
        }

        /// <summary>
        /// Uses the same formula as the QuintetValues overload; the sixth field of this type does
        /// not enter the result.
        /// </summary>
        private static double ComputeValue(this FlaggedSextetValues k)
        {
            return k.ReportMissing(StringTable.Text010(), StringTable.Text3915())
                ? 0
                : k.First + k.Second + k.Third - k.Fifth - 2 * k.Fourth;
        }

        private static double ComputeValue(this SeptetValues k)
        {
            return k.ReportMissing(StringTable.Text010(), StringTable.Text3915())
                ? 0
                : k.First + k.Second + k.Third;
        }

        /// <summary>
        /// Sums First, Second and Fifth; Third and Fourth are skipped.
        /// </summary>
        private static double ComputeValue(this SeptetRange k)
        {
            return k.ReportMissing(StringTable.Text010(), StringTable.Text3915())
                ? 0
                : k.First + k.Second + k.Fifth;
        }

        private static double ComputeValue(this SeptetSample k)
        {
            return k.ReportMissing(StringTable.Text010(), StringTable.Text3915())
                ? 0
                : k.First + k.Second + k.Third;
        }

        /// <summary>
        /// SeptetWindow and SeptetOffsets share this formula: half of Seventh and all of Sixth are
        /// taken from the sum of the first three fields.
        /// </summary>
        private static double ComputeValue(this SeptetWindow k)
        {
            return k.ReportMissing(StringTable.Text010(), StringTable.Text3915())
                ? 0
                : k.First + k.Second + k.Third - 0.5 * k.Seventh - k.Sixth;
        }

        private static double ComputeValue(this SeptetOffsets k)
        {
            return k.ReportMissing(StringTable.Text010(), StringTable.Text3915())
                ? 0
                : k.First + k.Second + k.Third - 0.5 * k.Seventh - k.Sixth;
        }

        private static double ComputeValue(this SeptetBounds k)
        {
            return k.ReportMissing(StringTable.Text010(), StringTable.Text3915())
                ? 0
                : k.First + k.Second + k.Third;
        }

        /// <summary>
        /// SextetBounds and SextetRange share this formula. With First to Fourth at 5 each, Fifth 2
        /// and Sixth 2: 20 − 3 − 6 = 11.
        /// </summary>
        private static double ComputeValue(this SextetBounds k)
        {
            return k.ReportMissing(StringTable.Text010(), StringTable.Text3915())
                ? 0
                : k.First + k.Second + k.Third + k.Fourth - 1.5 * k.Sixth - 3 * k.Fifth;
        }

        private static double ComputeValue(this SextetRange k)
        {
            return k.ReportMissing(StringTable.Text010(), StringTable.Text3915())
                ? 0
                : k.First + k.Second + k.Third + k.Fourth - 1.5 * k.Sixth - 3 * k.Fifth;
        }

        /// <summary>
        /// Every term is weighted. Value1 = 1, Value2 = 2, Value3 = 1 and Value4 = 0.5 give 2 + 3.4
        /// + 2 − 2 = 5.4.
        /// </summary>
        private static double ComputeValue(this QuintetRecord k)
        {
            return k.ReportMissing(StringTable.Text010(), StringTable.Text3915())
                ? 0
                : 2 * k.Value1 + 1.7 * k.Value2 + 2 * k.Value3 - 4 * k.Value4;
        }

        /// <summary>
        /// OctetRecord and OctetSeries share this sum. Value4 and Value6 are left out, half of
        /// Value8 is subtracted and Value7 is subtracted in full.
        /// </summary>
        private static double ComputeValue(this OctetRecord k)
        {
            return k.ReportMissing(StringTable.Text010(), StringTable.Text3915())
                ? 0
                : k.Value1 + k.Value2 + k.Value3 + k.Value5 - 0.5 * k.Value8 - k.Value7;
        }

        private static double ComputeValue(this OctetSeries k)
        {
            return k.ReportMissing(StringTable.Text010(), StringTable.Text3915())
                ? 0
                : k.Value1 + k.Value2 + k.Value3 + k.Value5 - 0.5 * k.Value8 - k.Value7;
        }

        /// <summary>
        /// Adds Value1 to Value4, then subtracts Value8 once and Value7 twice; Value5 and Value6
        /// are not used.
        /// </summary>
        private static double ComputeValue(this OctetBlock k)
        {
            return k.ReportMissing(StringTable.Text010(), StringTable.Text3915())
                ? 0
                : k.Value1 + k.Value2 + k.Value3 + k.Value4 - k.Value8 - 2 * k.Value7;
        }
    }
}

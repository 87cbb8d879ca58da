/*
 * Arithmetic helpers that guard each double argument against NaN before computing. Arguments are
 * checked in parameter order. The first NaN found logs its own StringTable message and returns -1
 * instead of throwing, and later arguments are not examined. Infinite values are not checked and
 * go straight into the arithmetic.
 */
using Diagnostics;
using Resources;

namespace Calculations
{
    public static class Formulas
    {
        /// <summary>Multiplies the specified number a by the specified number b and gives the product as a number</summary>
        public static double Multiply(double a, double b)
        {
            if (double.IsNaN(a))
            {
                Logger.Error(StringTable.MultiplyFirstNaNMessage());
                return -1;
            }
            if (double.IsNaN(b))
            {
                Logger.Error(StringTable.MultiplySecondNaNMessage());
                return -1;
            }
            return a * b;
        }

        /// <summary>
        /// Returns d·a·(b−c). Leaving d out, or passing double.MinValue explicitly, selects the
        /// fixed factor 2454, so ComputeScaledDelta(2, 5, 3) gives 2454·2·2 = 9816.
        /// </summary>
        public static double ComputeScaledDelta(double a, double b, double c, double d = double.MinValue)
        {
            if (double.IsNaN(a))
            {
                Logger.Error(StringTable.ScaledDeltaFirstNaNMessage());
                return -1;
            }
            if (double.IsNaN(b))
            {
                Logger.Error(StringTable.ScaledDeltaSecondNaNMessage());
                return -1;
            }
            if (double.IsNaN(c))
            {
                Logger.Error(StringTable.ScaledDeltaThirdNaNMessage());
                return -1;
            }
            // double.MinValue is the sentinel for an omitted factor. It is tested only after a, b
            // and c pass, and d itself is never checked for NaN here.
            if (d==double.MinValue)
            {
                Logger.Info(StringTable.ScaledDeltaDefaultFactorMessage());
                d = 2454;
            }
            return d * a * (b - c);
        }

        /// <summary>
        /// Gives the same product as ComputeScaledDelta, but d is required, checked for NaN and
        /// used as given, even when it equals double.MinValue.
        /// </summary>
        public static double ComputeScaledDeltaStrict(double a, double b, double c, double d)
        {
            if (double.IsNaN(a))
            {
                Logger.Error(StringTable.StrictDeltaFirstNaNMessage());
                return -1;
            }
            if (double.IsNaN(b))
            {
                Logger.Error(StringTable.StrictDeltaSecondNaNMessage());
                return -1;
            }
            if (double.IsNaN(c))
            {
                Logger.Error(StringTable.StrictDeltaThirdNaNMessage());
                return -1;
            }
            if (double.IsNaN(d))
            {
                Logger.Error(StringTable.StrictDeltaFourthNaNMessage());
                return -1;
            }
            return d * a * (b - c);
        }

        /// <summary>
        /// The scaled form with a factor of 1: ComputeDelta(2, 5, 3) = 2·(5−3) = 4.
        /// </summary>
        public static double ComputeDelta(double a, double b, double c)
        {
            if (double.IsNaN(a))
            {
                Logger.Error(StringTable.DeltaFirstNaNMessage());
                return -1;
            }
            if (double.IsNaN(b))
            {
                Logger.Error(StringTable.DeltaSecondNaNMessage());
                return -1;
            }
            if (double.IsNaN(c))
            {
                Logger.Error(StringTable.DeltaThirdNaNMessage());
                return -1;
            }
            return a * (b - c);
        }
    }
}

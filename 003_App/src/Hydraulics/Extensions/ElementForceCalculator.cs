/*
 * Computes one weighted resultant from a tolerance, a set of five loads and a set of thirteen
 * stresses. The three tolerance factors are each scaled by the sample count. The loads and
 * stresses are read by key name. Each load is then multiplied by its own group of stresses and the
 * products are summed. Any missing input is logged and reported as -1 instead of a result.
 */
using System;
using Entities;
using App.Anchors;
using Diagnostics2;
using Contouring.Text;

namespace Hydraulics.Extensions
{
    public static class ElementForceCalculator
    {
        #region zI.ox
        /// <summary>
        /// Null inputs are checked in the order tolerance, load set, stress set, so only the first
        /// missing one is logged. Callers receive -1 rather than an exception and must treat that
        /// value as the failure signal.
        /// </summary>
        public static double ComputeElementResultant(
            Tolerance p_Tolerance,
            LoadSet p_LoadSet,
            StressSet p_StressSet)
        {
            if (p_Tolerance == null)
            {
                Logger.LogError(StringTable.ToleranceMissing());
                return -1;
            }

            if (p_LoadSet == null)
            {
                Logger.LogError(StringTable.LoadSetMissing());
                return -1;
            }

            if (p_StressSet == null)
            {
                Logger.LogError(StringTable.StressSetMissing());
                return -1;
            }

            // Each tolerance factor is multiplied by Samples once here, so every product below is
            // already sample-scaled. For example, Samples 2, Hysteresis 3, Sensitivity 1 and Limit
            // 0.5 give 6, 2 and 1.
            double sampleSensitivity = p_Tolerance.Samples * p_Tolerance.Sensitivity;
            double sampleHysteresis = p_Tolerance.Samples * p_Tolerance.Hysteresis;
            double sampleLimit = p_Tolerance.Samples * p_Tolerance.Limit;
            double load1 = Convert.ToDouble(Cloner.GetPropertyValue(p_LoadSet, StringTable.LoadKey1()));
            double load2 = Convert.ToDouble(Cloner.GetPropertyValue(p_LoadSet, StringTable.LoadKey2()));
            double load3 = Convert.ToDouble(Cloner.GetPropertyValue(p_LoadSet, StringTable.LoadKey3()));
            double load4 = Convert.ToDouble(Cloner.GetPropertyValue(p_LoadSet, StringTable.LoadKey4()));
            double load5 = Convert.ToDouble(Cloner.GetPropertyValue(p_LoadSet, StringTable.LoadKey5()));
            double stress1 = Convert.ToDouble(Cloner.GetPropertyValue(p_StressSet, StringTable.StressKey1()));
            double stress2 = Convert.ToDouble(Cloner.GetPropertyValue(p_StressSet, StringTable.StressKey2()));
            double stress3 = Convert.ToDouble(Cloner.GetPropertyValue(p_StressSet, StringTable.StressKey3()));
            double stress4 = Convert.ToDouble(Cloner.GetPropertyValue(p_StressSet, StringTable.StressKey4()));
            double stress5 = Convert.ToDouble(Cloner.GetPropertyValue(p_StressSet, StringTable.StressKey5()));
            double stress6 = Convert.ToDouble(Cloner.GetPropertyValue(p_StressSet, StringTable.StressKey6()));
            double stress7 = Convert.ToDouble(Cloner.GetPropertyValue(p_StressSet, StringTable.StressKey7()));
            double stress8 = Convert.ToDouble(Cloner.GetPropertyValue(p_StressSet, StringTable.StressKey8()));
            double stress9 = Convert.ToDouble(Cloner.GetPropertyValue(p_StressSet, StringTable.StressKey9()));
            double stress10 = Convert.ToDouble(Cloner.GetPropertyValue(p_StressSet, StringTable.StressKey10()));
            double stress11 = Convert.ToDouble(Cloner.GetPropertyValue(p_StressSet, StringTable.StressKey11()));
            double stress12 = Convert.ToDouble(Cloner.GetPropertyValue(p_StressSet, StringTable.StressKey12()));
            double stress13 = Convert.ToDouble(Cloner.GetPropertyValue(p_StressSet, StringTable.StressKey13()));

            // Each load is weighted by three consecutive stresses: hysteresis, then sensitivity,
            // then limit. With the factors 6, 2 and 1 above, load1 10 and stresses 1, 2 and 4,
            // term1 is 60 + 40 + 40 = 140.
            double term1 = sampleHysteresis * stress1 * load1 + sampleSensitivity * stress2 * load1 + sampleLimit * stress3 * load1;
            // The pairing is not in key order: load2 takes stresses 10–12, load5 takes 7–9, load4
            // takes 4–6 and load3 takes only stress13.
            double term2 = sampleHysteresis * stress10 * load2 + sampleSensitivity * stress11 * load2 + sampleLimit * stress12 * load2;
            double term3 = sampleHysteresis * stress7 * load5 + sampleSensitivity * stress8 * load5 + sampleLimit * stress9 * load5;
            double term4 = sampleHysteresis * stress4 * load4 + sampleSensitivity * stress5 * load4 + sampleLimit * stress6 * load4;
            // This group has no sensitivity or limit part, so only Hysteresis affects the load3
            // contribution.
            double term5 = sampleHysteresis * stress13 * load3;
            //========================
            return term1 + term3 + term2 + term4 + term5;
        }
        #endregion
    }
}

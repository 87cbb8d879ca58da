/*
 * Holds two integer threshold values with defaults, built like ScanSettings: virtual properties
 * over debugger-hidden fields, with no range checks on set.
 */
using Newtonsoft.Json;

namespace Tuning.Profiles
{
    public class ThresholdSettings : ModelBases.IIdentified
    {
        /// <summary>商品に対する島の数</summary>
        public virtual int Level { get => level; set => level = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int level = 1;

        /// <summary>商品に対する島が結ぶ棚間の距離[mm]</summary>
        public virtual int Limit { get => limit; set => limit = value; }
        /// <summary>
        /// Starts at 150 unless set.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int limit = 150;
    }
}

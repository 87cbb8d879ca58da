/*
 * Holds four scan tuning values, each a virtual property over a private field that starts at a
 * default, so a new instance is usable before any setter runs.
 */
using Newtonsoft.Json;

namespace Tuning.Profiles
{
    public class ScanSettings : ModelBases.IIdentified
    {
        /// <summary>商品に対する小グループの数</summary>
        public virtual int Retries { get => retries; set => retries = value; }
        /// <summary>
        /// Hidden from debugger windows so only the property shows; starts at 3.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int retries = 3;

        /// <summary>商品に対する小グループが結ぶ棚間の長さ[mm]</summary>
        public virtual int Limit { get => limit; set => limit = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int limit = 100;

        /// <summary>島に対する小グループの数</summary>
        public virtual double PrimaryWeight { get => primaryWeight; set => primaryWeight = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double primaryWeight = 6d;

        /// <summary>
        /// No setter checks its value, so zero or negative numbers are stored as given.
        /// </summary>
        public virtual double SecondaryWeight { get => secondaryWeight; set => secondaryWeight = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double secondaryWeight = 4d;
    }
}

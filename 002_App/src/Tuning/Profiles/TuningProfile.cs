/*
 * Gathers one profile's tuning: a mode value plus five nested settings objects, each created in
 * its field initializer, so a newly constructed profile starts with none of them null.
 */
using ModelBases;
using TagBases;

namespace Tuning.Profiles
{
    public class TuningProfile : DataEntityBase
    {
        /// <summary>標準ロケーションの決定方法</summary>
        public virtual ProfileMode Mode { get => mode; set => mode = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ProfileMode mode = ProfileMode.Standard;

        /// <summary>標準ロケーションのSetup</summary>
        public virtual ChannelSettings Channel { get => channel; set => channel = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ChannelSettings channel = new ChannelSettings();

        /// <summary>小グループSetup</summary>
        public virtual ScanSettings Scan { get => scan; set => scan = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ScanSettings scan = new ScanSettings();

        /// <summary>バケットSetup</summary>
        public virtual LoggingOptions Logging { get => logging; set => logging = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private LoggingOptions logging = new LoggingOptions();

        /// <summary>島Setup</summary>
        public virtual NetworkOptions Network { get => network; set => network = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private NetworkOptions network = new NetworkOptions();

        /// <summary>ピッキングルート</summary>
        public virtual ThresholdSettings Threshold { get => threshold; set => threshold = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ThresholdSettings threshold = new ThresholdSettings();
    }
}

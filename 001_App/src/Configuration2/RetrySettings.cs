/*
 * Holds four retry values whose defaults sit on the backing fields. Each virtual property passes
 * straight through, so zero or negative values are stored as given.
 */
namespace Configuration2
{
    public partial class RetrySettings : App.Contracts3.IRecord
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _attempts = 3;

        public virtual int Attempts { get => _attempts; set => _attempts = value; }


        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _delayMs = 100;

        public virtual int DelayMs { get => _delayMs; set => _delayMs = value; }


        /// <summary>
        /// Scale and Ratio are doubles, unlike the int counts above, so fractional values such as
        /// 1.5 are kept exactly.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _scale = 6;

        public virtual double Scale { get => _scale; set => _scale = value; }


        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _ratio = 4;

        public virtual double Ratio { get => _ratio; set => _ratio = value; }
    }
}

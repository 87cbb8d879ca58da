/*
 * Holds throttling defaults of one concurrent operation and a 150 ms delay, independent of the
 * retry delay of 100, each read and written through an unchecked virtual property.
 */
namespace Configuration2
{
    public partial class ThrottleSettings : App.Contracts3.IRecord
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _concurrency = 1;

        public virtual int Concurrency { get => _concurrency; set => _concurrency = value; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _delayMs = 150;

        public virtual int DelayMs { get => _delayMs; set => _delayMs = value; }
    }
}

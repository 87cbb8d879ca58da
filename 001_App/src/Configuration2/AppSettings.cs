/*
 * Groups the application's settings into one object: a mode value plus five section objects, each
 * kept in a private field that a virtual property reads and writes directly. The mode starts at
 * Kind1 and every section field starts as a new instance, so a freshly constructed object has no
 * null sections. The setters store any value, null included, without checks.
 */
namespace Configuration2
{
    public partial class AppSettings : App.Contracts3.EntityBase
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Diagram.Model.SharedKindJ _mode = Diagram.Model.SharedKindJ.Kind1;

        public virtual Diagram.Model.SharedKindJ Mode { get => _mode; set => _mode = value; }


        /// <summary>
        /// General and Retry are separate sections of different types, so replacing one leaves the
        /// other unchanged.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private RetryPolicy _general = new RetryPolicy();

        public virtual RetryPolicy General { get => _general; set => _general = value; }


        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private RetrySettings _retry = new RetrySettings();

        public virtual RetrySettings Retry { get => _retry; set => _retry = value; }


        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private BatchOptions _diagnostics = new BatchOptions();

        public virtual BatchOptions Diagnostics { get => _diagnostics; set => _diagnostics = value; }


        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private MarginOptions _network = new MarginOptions();

        public virtual MarginOptions Network { get => _network; set => _network = value; }


        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ThrottleSettings _throttle = new ThrottleSettings();

        public virtual ThrottleSettings Throttle { get => _throttle; set => _throttle = value; }
    }
}

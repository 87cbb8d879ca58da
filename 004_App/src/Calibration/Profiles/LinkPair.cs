namespace Calibration.Profiles
    {
    /// <summary>
    /// Links one source endpoint to one sink point; both ends start null, so a new pair is
    /// unlinked.
    /// </summary>
    public class LinkPair : x6a2cd1f8a574f009.ModelBase
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::Calibration.Profiles.LinkEndpoint source = null;
        public virtual global::Calibration.Profiles.LinkEndpoint Source
        {
            get => source;
            set => source = value;
        }
        /// <summary>
        /// The two ends have different types, so source and sink cannot be swapped.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] x22e585460b2c5857.Point sink = null;
        public virtual x22e585460b2c5857.Point Sink
        {
            get => sink;
            set => sink = value;
        }
    }
    }

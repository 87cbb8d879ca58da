/*
 * Pairs a link endpoint as source with a point as sink. Both start as null and are stored as
 * assigned, so a pair can be half-filled. Unlike the profiles, it implements no interfaces beyond
 * its base class.
 */
namespace Calibration.Profiles
    {
    public class LinkPair : ModelBases.ModelBase
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::Calibration.Profiles.LinkEndpoint source = null;
        public virtual global::Calibration.Profiles.LinkEndpoint Source
        {
            get => source;
            set => source = value;
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] ShapeModels.Point sink = null;
        public virtual ShapeModels.Point Sink
        {
            get => sink;
            set => sink = value;
        }
    }
    }

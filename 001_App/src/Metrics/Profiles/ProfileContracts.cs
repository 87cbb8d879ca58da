namespace Metrics.Profiles
{
    /// <summary>Marker of the profile records (ProfileRecord, ProfileSettings, ProfileList, ProfileWithMode).</summary>
    public interface IProfile { }
}

namespace Measurements
{
    /// <summary>Marker of a profile's samples (SampleRecord, SampleCounter); lists of it stand in Metrics.Profiles and Dispatch.Telemetry.</summary>
    public interface ISample { }
}

namespace Contracts
{
    /// <summary>Marker of a measured record (samples, devices, detectors, channels, reports).</summary>
    public interface IMeasurable { }
}

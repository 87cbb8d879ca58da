namespace Measurements
{
    /// <summary>
    /// Marker of the reading records (device info, calibration values, sensor and status readings).
    /// </summary>
    public interface IDataSnapshot { }
}

namespace Enumerations
{
    public enum DetectorKind
    {
        None
    }

    public enum DeviceCategory
    {
        None
    }

    public enum SensorMode
    {
        None
    }

    public enum EdgeKind
    {
        None
    }
}

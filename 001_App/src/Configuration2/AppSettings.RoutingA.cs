namespace Configuration2
{
    public partial class AppSettings
    {
        // ComputeSampledCoordinates reads the sampling as Sampling: the route limits, whose step
        // divisor divides a range into steps and whose segment count caps them.
        public virtual RouteLimits Sampling { get => Limits; set => Limits = value; }
    }

    public partial class RouteLimits
    {
        public virtual int Divisions { get => StepDivisor; set => StepDivisor = value; }
        public virtual int MaxSegments { get => MaxSegmentCount; set => MaxSegmentCount = value; }
    }
}

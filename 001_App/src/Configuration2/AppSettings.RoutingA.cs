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

// CreateSettingsFor (Routing) fills the five settings groups of AppSettings under other names.
// Each name stands in the member whose default is the value the factory gives that name for
// Kind0 or Kind1 (Limit 15 = BorderWidth, Step 2 = Depth; Ratio .99 = Decay, Budget 1000 =
// Interval, Threshold 100 = Capacity, Samples 10 = Retries; Level 3 = Attempts, Spacing 4 =
// Ratio; Depth 1 and Passes 1 = BatchSize and MaxBatches); the others by type and order of
// declaration (Offset = Scale, Range = DelayMs; Length, Range, MaxPunchCount = Parallelism,
// Timeout, BufferSize). All guesses: nothing else reads these names but Retry.Range.
namespace Configuration2
{
    public partial class MarginOptions
    {
        public virtual int Limit { get => BorderWidth; set => BorderWidth = value; }
        public virtual int Step { get => Depth; set => Depth = value; }
    }

    public partial class RetryPolicy
    {
        public virtual double Ratio { get => Decay; set => Decay = value; }
        public virtual int Budget { get => Interval; set => Interval = value; }
        public virtual double Threshold { get => Capacity; set => Capacity = value; }
        public virtual int Samples { get => Retries; set => Retries = value; }
    }

    public partial class RetrySettings
    {
        public virtual int Level { get => Attempts; set => Attempts = value; }
        public virtual int Range { get => DelayMs; set => DelayMs = value; }
        public virtual double Spacing { get => Ratio; set => Ratio = value; }
        public virtual double Offset { get => Scale; set => Scale = value; }
    }

    public partial class BatchOptions
    {
        public virtual int Depth { get => BatchSize; set => BatchSize = value; }
        public virtual int Passes { get => MaxBatches; set => MaxBatches = value; }
        public virtual int Length { get => Parallelism; set => Parallelism = value; }
        public virtual int Range { get => Timeout; set => Timeout = value; }
        public virtual int MaxPunchCount { get => BufferSize; set => BufferSize = value; }
    }

    public partial class ThrottleSettings
    {
        public virtual int Depth { get => Concurrency; set => Concurrency = value; }
        public virtual int Range { get => DelayMs; set => DelayMs = value; }
    }
}

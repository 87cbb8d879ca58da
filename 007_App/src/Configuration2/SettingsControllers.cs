/*
 * Holds application settings as a tree of option objects with built-in defaults. AppSettings
 * groups a load mode with five nested option objects, each created when an AppSettings is
 * constructed, so a new instance can be read without null checks unless a setter assigns null. All
 * properties are virtual and read or write a backing field that is hidden from the debugger, so
 * the debugger shows only the properties.
 */
namespace Configuration2
{
    /// <summary>
    /// Nothing here keeps MinimumCount at or below MaximumCount; any pair of values is stored as
    /// given, with defaults of 1 and 150.
    /// </summary>
    public class LimitOptions : IEntity
    {
        public virtual int MinimumCount { get => minimumCount; set => minimumCount = value; } [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] int minimumCount = 1;
        public virtual int MaximumCount { get => maximumCount; set => maximumCount = value; } [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] int maximumCount = 150;
    }
    public class ResourceOptions : IEntity
    {
        /// <summary>
        /// Defaults are three workers and a queue length of 100, and these values are stored
        /// without range checks.
        /// </summary>
        public virtual int WorkerCount { get => workerCount; set => workerCount = value; } [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] int workerCount = 3;
        public virtual int QueueLength { get => queueLength; set => queueLength = value; } [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] int queueLength = 100;
        /// <summary>
        /// TimeoutSeconds and DelaySeconds are doubles, so fractional values such as 0.5 seconds
        /// are kept; their defaults are 6 and 4 seconds.
        /// </summary>
        public virtual double TimeoutSeconds { get => timeoutSeconds; set => timeoutSeconds = value; } [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] double timeoutSeconds = 6;
        public virtual double DelaySeconds { get => delaySeconds; set => delaySeconds = value; } [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] double delaySeconds = 4;
    }
    public class AppSettings : ModelBase
    {
        /// <summary>
        /// A new AppSettings starts in the PA member of Model.LoadMode.
        /// </summary>
        public virtual Model.LoadMode Mode { get => mode; set => mode = value; } [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] Model.LoadMode mode = Model.LoadMode.PA;
        /// <summary>
        /// Each AppSettings creates its own option groups, so two settings objects share a group
        /// only if the same instance is assigned to both.
        /// </summary>
        public virtual ExecutionOptions Execution { get => execution; set => execution = value; } [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] ExecutionOptions execution = new ExecutionOptions();
        public virtual ResourceOptions Resources { get => resources; set => resources = value; } [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] ResourceOptions resources = new ResourceOptions();
        public virtual LoggingOptions Logging { get => logging; set => logging = value; } [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] LoggingOptions logging = new LoggingOptions();
        public virtual CacheOptions Cache { get => cache; set => cache = value; } [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] CacheOptions cache = new CacheOptions();
        public virtual LimitOptions Limits { get => limits; set => limits = value; } [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] LimitOptions limits = new LimitOptions();
    }
}

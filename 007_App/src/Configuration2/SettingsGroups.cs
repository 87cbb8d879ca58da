namespace Configuration2
{
    /// <summary>How runs execute.</summary>
    public class ExecutionOptions : IEntity { }

    /// <summary>What runs log.</summary>
    public class LoggingOptions : IEntity { }

    /// <summary>What runs cache.</summary>
    public class CacheOptions : IEntity { }
}

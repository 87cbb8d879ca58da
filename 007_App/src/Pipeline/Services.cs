namespace Pipeline
{
    /// <summary>The services of the running add-in: the settings the pipeline reads.</summary>
    public static class RuntimeHost
    {
        public static RuntimeServices Services { get; } = new RuntimeServices();
    }

    public class RuntimeServices
    {
        public ServiceLocator ServiceLocator { get; } = new ServiceLocator();
    }

    public class ServiceLocator
    {
        public Configuration2.AppSettings Settings { get; set; } = new Configuration2.AppSettings();
    }
}

using System.Diagnostics;

namespace Geometry.Binding
{
    /// <summary>The design checks' log: each entry goes to the trace listeners with its level.</summary>
    public static class Logger
    {
        public static void Log(string message) => Trace.WriteLine(message);

        public static void LogInfo(string message) => Trace.TraceInformation(message);

        public static void LogWarning(string message) => Trace.TraceWarning(message);

        public static void LogError(string message) => Trace.TraceError(message);
    }
}

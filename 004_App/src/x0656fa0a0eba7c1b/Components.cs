using System.Collections.Generic;
using System.Diagnostics;
using ModelBases;

namespace x0656fa0a0eba7c1b
{
    /// <summary>A component made for a host from the data it is given.</summary>
    public interface IComponent : IDescribed
    {
        object Data { get; set; }
    }

    /// <summary>The components attached to a host, in the order they were attached.</summary>
    public class ComponentList : List<IDescribed>
    {
    }

    /// <summary>The components' log: each entry goes to the trace listeners as an error.</summary>
    public static class Logger
    {
        public static void LogError(string message) => Trace.TraceError(message);
    }
}

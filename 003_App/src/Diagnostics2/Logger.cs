using System;

namespace Diagnostics2
{
    /// <summary>
    /// Part 003's message log, called as <c>Diagnostics2.Logger</c>. Errors, warnings and notes go
    /// to the add-in's one message log, <see cref="Diagnostics.Logger"/> of part 001, which the
    /// ribbon shows after a command.
    /// </summary>
    public static class Logger
    {
        public static void LogError(string message) => Diagnostics.Logger.LogError(message);

        public static void LogWarning(string message) => Diagnostics.Logger.LogWarning(message);

        public static void LogInfo(string message) => Diagnostics.Logger.LogInfo(message);
    }
}

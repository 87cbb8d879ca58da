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

        public static void x7fc88e13b0d7f6ee(string message) => Diagnostics.Logger.x7fc88e13b0d7f6ee(message);

        /// <summary>Calls the method <paramref name="name"/> of <paramref name="target"/> (or an extension method for it).</summary>
        public static object xe851ed44c9ae4ff0(object target, string name, object[] args) => Diagnostics.Logger.InvokeMethod(target, name, args);

        public static bool xa9bdc7a2c2adbdbf(object target, string name, object[] args, out object result) => Diagnostics.Logger.TryInvoke(target, name, args, out result);

        /// <summary>Reads the property or field <paramref name="name"/> of <paramref name="target"/>.</summary>
        public static bool xa9bdc7a2c2adbdbf(object target, string name, out object value) => Diagnostics.Logger.TryGetProperty(target, name, out value);

        /// <summary>Takes the given messages off the command's log (the caller keeps them with its result).</summary>
        public static void xc3697e5a81447718(System.Collections.Generic.List<Records.RecordEntry> entries) =>
            Diagnostics.Logger.Discard(System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(Diagnostics.Cloner.GetRecords(),
                x => System.Linq.Enumerable.Any(entries, e => e.UpdatedUtc == x.CreatedAtUtc && e.Summary == x.Code))));
    }
}

using System;

namespace Diagnostics2
{
    /// <summary>
    /// What part 003's message log (<c>Diagnostics2.Logger</c>) does beyond the add-in's one message
    /// log, <see cref="Diagnostics.Logger"/> of part 001: 003's callers name that class Logger
    /// through GlobalUsings.cs and <c>Diagnostics.Logger</c>.
    /// </summary>
    public static class Logger
    {
        /// <summary>Takes the given messages off the command's log (the caller keeps them with its result).</summary>
        public static void DiscardEntries(System.Collections.Generic.List<Records.RecordEntry> entries) =>
            Diagnostics.Logger.Discard(System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(Diagnostics.Cloner.GetRecords(),
                x => System.Linq.Enumerable.Any(entries, e => e.UpdatedUtc == x.CreatedAtUtc && e.Summary == x.Code))));
    }
}

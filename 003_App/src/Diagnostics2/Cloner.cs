using System;
using System.Collections.Generic;
using System.Linq;
using Records;

namespace Diagnostics2
{
    /// <summary>
    /// Part 003's reads of the message log, called as <c>Diagnostics2.Cloner</c>. The log is
    /// <see cref="Diagnostics.Logger"/> (part 001); its records are read here as part 003's
    /// <see cref="RecordEntry"/>.
    /// </summary>
    public static class Cloner
    {
        /// <summary>The messages of the current command, oldest first.</summary>
        public static List<RecordEntry> GetEntries() => Diagnostics.Cloner.GetRecords().Select(ToEntry).ToList();

        /// <summary>The messages logged since <paramref name="startUtc"/> (UTC).</summary>
        public static List<RecordEntry> GetEntriesSince(DateTime startUtc) =>
            Diagnostics.Cloner.GetRecords().Where(x => x.CreatedAtUtc >= startUtc).Select(ToEntry).ToList();

        private static RecordEntry ToEntry(App.Attachments.TimestampedRecord record) => new RecordEntry
        {
            CreatedLocal = record.CreatedAt,
            UpdatedUtc = record.CreatedAtUtc,
            Title = record.State.ToString(),
            Summary = record.Code,
        };
    }
}

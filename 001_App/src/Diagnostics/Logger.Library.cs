using App.Attachments;

namespace Diagnostics
{
    /// <summary>
    /// Members of Logger that the library services call.
    /// </summary>
    public static partial class Logger
    {
        /// <summary>
        /// Adds a ready-made record (e.g. the report of a stored document's transform) to the log
        /// as it is; listeners get it like any other message.
        /// </summary>
        public static void LogRecord(TimestampedRecord record)
        {
            if (record == null) return;
            lock (records) records.Add(record);
            RecordAdded?.Invoke(null, record);
        }

        /// <summary>A message logged in the given mode (the file index's collected messages).</summary>
        public static void Record(string message, AccessMode mode) => Add(message, mode);
    }
}

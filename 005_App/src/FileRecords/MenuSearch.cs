// Where the usage log of this process is written. The log file's name carries the marker that the
// purge looks for and the creation time in ticks just before the extension, which the purge reads
// to drop logs older than 28 days.
using System;
using System.IO;
using App.Strings;

namespace FileRecords
{
    public static partial class MenuSearch
    {
        public static string GetLogDirectory()
        {
            string folder = Path.Combine(Path.GetTempPath(), typeof(MenuSearch).Namespace);
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string GetLogFilePath(string filePath) =>
            Path.Combine(GetLogDirectory(), string.Join("_", StringTable.LogFileMarker(), System.Diagnostics.Process.GetCurrentProcess().Id, DateTime.UtcNow.Ticks) + ".json");
    }

    /// <summary>One line of the usage log.</summary>
    public class LogRecord
    {
        public string FilePath { get; set; }
        public string Category { get; set; }
        public string Version { get; set; }
        public Guid Id { get; set; }
        public string Kind { get; set; }
        public object Payload { get; set; }
        public string Key { get; set; }
        public string Source { get; set; }
        public string Name { get; set; }
        public System.Collections.Generic.List<Frames.LogEventArgs> Items { get; set; }
    }
}

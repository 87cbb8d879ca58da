// One line of the plug-in registry's cache (tab-separated key, role, value, detail and file time;
// RecordTextExtensions reads and writes it, the registry reads it).
using System;


namespace Documents
{
    public class FileRecord
    {
        public string Key { get; set; }

        public ItemRole Role { get; set; }

        public string Value { get; set; }

        public string Detail { get; set; }

        public DateTime TimestampUtc { get; set; }
    }
}

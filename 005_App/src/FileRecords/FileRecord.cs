// Missing own type written from its callers: one line of the plug-in registry's cache (tab-separated
// key, role, value, detail and file time; RecordTextExtensions reads and writes it). The registry
// reads the same fields under the short names DCK, DCj, DCi, DCk and DCJ.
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

        public string DCK { get => Key; set => Key = value; }

        public ItemRole DCj { get => Role; set => Role = value; }

        public string DCi { get => Value; set => Value = value; }

        public string DCk { get => Detail; set => Detail = value; }

        public DateTime DCJ { get => TimestampUtc; set => TimestampUtc = value; }
    }
}

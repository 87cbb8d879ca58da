/*
 * Converts FileRecord to and from a tab-separated line whose fields are key, role name, value,
 * detail and a UTC file-time tick count, in that order. ParseRecord logs a warning and returns
 * null for a line that is too short, has an unknown role or has a non-numeric time. FormatRecord
 * writes the same fields through StringTable's format string.
 */
using System;
using AssemblyHooks;
using MethodLookup;
using App.Strings;
using Documents;
namespace FileRecords
{
    public static class RecordTextExtensions
    {
        public static FileRecord? ParseRecord(this string a)
        {
            // Lines with more than five fields are accepted; fields after the fifth are ignored.
            string[] b = a.Split(new char[1] { '\t', });
            if (b.Length < 5)
            {
                Logger.Warn(StringTable.RecordTooShortMessage() + a);
                return null;
            }
            // Enum.TryParse also accepts a numeric string, so a role given as "2" parses to the
            // member with that value.
            if (!Enum.TryParse<ItemRole>(b[1], out ItemRole c))
            {
                Logger.Warn(StringTable.InvalidRoleMessage() + b[1] + StringTable.RoleLineSeparator() + a);
                return null;
            }
            if (!long.TryParse(b[4], out long d))
            {
                Logger.Warn(StringTable.InvalidTimeMessage() + b[4] + StringTable.TimeLineSeparator() + a);
                return null;
            }
            return new FileRecord()
            {
                Key = b[0],
                Role = c,
                Value = b[2],
                Detail = b[3],
                TimestampUtc = DateTime.FromFileTimeUtc(d)
            };
        }
        public static string FormatRecord(
            this FileRecord a
        )
        {
            // ToFileTimeUtc is the inverse of the FromFileTimeUtc call in ParseRecord, so a
            // timestamp written here parses back to the same tick.
            return string.Format
            (
                StringTable.RecordFormat(),
                a.Key,
                a.Role,
                a.Value,
                a.Detail,
                a.TimestampUtc.ToFileTimeUtc()
            );
        }
    }
}

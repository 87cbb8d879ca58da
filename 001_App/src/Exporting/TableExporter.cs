using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using App.Binding;
using ClosedXML.Excel;
using Configuration4;

namespace Exporting
{
    /// <summary>What an export is for: its label names the worksheet.</summary>
    public class SessionOptions
    {
        public string Label { get; set; }
    }

    /// <summary>
    /// Writes a table (one <see cref="ObjectCollection"/> per row, the first being the header) to
    /// an Excel workbook: the folder is the location's secondary text, the file name its primary
    /// text.
    /// </summary>
    public class TableExporter
    {
        private readonly TextPair location;

        public TableExporter(TextPair location) { this.location = location; }

        /// <summary>
        /// Writes the header and the rows that have a cell matching <paramref name="filter"/> under
        /// <paramref name="mode"/> (an empty filter keeps every row) to a worksheet named after the
        /// options' label, replacing the file.
        /// </summary>
        public void Export(List<ObjectCollection> rows, string filter, MatchMode mode, SessionOptions options)
        {
            List<ObjectCollection> kept = rows.Take(1).Concat(rows.Skip(1).Where(row => string.IsNullOrEmpty(filter)
                || row.Objects.Any(cell => Matches(Convert.ToString(cell), filter, mode)))).ToList();
            using (var workbook = new XLWorkbook())
            {
                IXLWorksheet sheet = workbook.Worksheets.Add(SheetName(options?.Label));
                for (int r = 0; r < kept.Count; r++)
                    for (int c = 0; c < kept[r].Objects.Count; c++)
                        sheet.Cell(r + 1, c + 1).Value = Convert.ToString(kept[r].Objects[c]);
                workbook.SaveAs(Path.Combine(location.SecondaryText, location.PrimaryText));
            }
        }

        private static bool Matches(string text, string filter, MatchMode mode)
        {
            text = text ?? string.Empty;
            switch (mode)
            {
                case MatchMode.Exact: return text == filter;
                case MatchMode.Prefix: return text.StartsWith(filter, StringComparison.Ordinal);
                case MatchMode.Suffix: return text.EndsWith(filter, StringComparison.Ordinal);
                case MatchMode.Regex: return Regex.IsMatch(text, filter);
                case MatchMode.Wildcard: return Regex.IsMatch(text, "^" + Regex.Escape(filter).Replace(@"\*", ".*").Replace(@"\?", ".") + "$");
                case MatchMode.Fuzzy: return text.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0;
                default: return text.Contains(filter);
            }
        }

        /// <summary>A worksheet name Excel accepts: at most 31 characters, none of []:*?/\, not empty.</summary>
        private static string SheetName(string label)
        {
            string name = Regex.Replace(label ?? string.Empty, @"[\[\]:*?/\\]", "_").Trim();
            return name.Length == 0 ? "Sheet1" : name.Substring(0, Math.Min(31, name.Length));
        }
    }
}

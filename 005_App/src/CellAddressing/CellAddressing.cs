/*
 * Parses, validates and formats A1-style cell addresses and ranges, and builds the reference and
 * table models that carry them. AddressParser first asks AddressValidator whether the text is
 * valid, and returns null when it is not; the validator logs an error for every rejection. It then
 * splits the letter and digit parts with patterns from the string table. AddressFormatter does the
 * reverse and produces text only for addresses that pass IsValidCellAddress. The Create methods
 * parse an optional range or address, return null when given text fails to parse, and otherwise
 * fill in defaults.
 */
using System.Linq;
using App.Strings;
using AssemblyHooks;
using Categories;
using static App.Strings.StringTable;

namespace CellAddressing
{
    public static class StringJoiner
    {
        /// <summary>
        /// An empty list gives the empty text. Otherwise each value's text is joined with the
        /// separator, and a null value adds nothing between its separators, so 1, null and "x" with
        /// "," give "1,,x". A single value is returned without any separator.
        /// </summary>
        public static string JoinValues(System.Collections.Generic.List<object> values, string separator = ",") => values.Count == 0 ? GetEmptyText() : values.Select(value => value?.ToString()).Aggregate((left, right) => left + separator + right);
    }
    public static class AddressFormatter
    {
        /// <summary>
        /// The column and row are placed into a format string from the string table. An invalid
        /// address logs an error through IsValidCellAddress and gives the empty text.
        /// </summary>
        public static string FormatCell(this Models.CellAddress address)
            => address.IsValidCellAddress() ? string.Format(CachedString564(), address.Column, address.Row) : GetEmptyText();
        /// <summary>
        /// Both ends are formatted and joined with Text70. Because IsValidRange has already checked
        /// both ends, neither FormatCell call falls back to the empty text.
        /// </summary>
        public static string FormatRange(this Models.CellRange range)
            => !range.IsValidRange() ? GetEmptyText() : range.Start.FormatCell() + Text70() + range.End.FormatCell();
    }
    public static class AddressParser
    {
        /// <summary>
        /// Built from the same pattern text as the validator's ColumnOnlyPattern. Text that matches
        /// it is treated as having no row part.
        /// </summary>
        static readonly System.Text.RegularExpressions.Regex ColumnOnlyPattern = new System.Text.RegularExpressions.Regex(CachedString567());
        public static Models.CellAddress ParseCellAddress(string text)
        {
            // Every rejection is logged by IsValidCellText, so a null return here needs no further
            // message.
            if (!text.IsValidCellText()) return null;

            var column = System.Text.RegularExpressions.Regex.Match(text, CachedString565()).Value; // letter part
            var row = -1; // digit part
            // Row stays -1 for column-only text. Such an address later fails IsValidCellAddress,
            // because that check requires Row to be at least 1.
            if (!ColumnOnlyPattern.IsMatch(text)) row = int.Parse(System.Text.RegularExpressions.Regex.Match(text, CachedString566()).Value);

            return new Models.CellAddress { Column = column, Row = row };
        }
        /// <summary>
        /// A blank rangeText gives a reference with a null Range, meaning the whole sheet.
        /// Non-blank text that fails to parse returns null, so callers can tell a bad range from no
        /// range. The sheet name is stored as given and is not checked.
        /// </summary>
        public static Models.SheetReference CreateReference(string sheetName, string rangeText = "")
        {
            Models.CellRange range = null;
            if (!string.IsNullOrWhiteSpace(rangeText))
            {
                range = ParseRange(rangeText);
                if (range == null) return null;
            }

            return new Models.SheetReference
            {
                SheetName = sheetName,
                Range = range
            };
        }
        /// <summary>
        /// Joins the two ends with the same Text70 separator that FormatRange uses, then parses the
        /// combined text.
        /// </summary>
        public static Models.CellRange ParseSheetRange(string start, string end) => ParseRange(start + Text70() + end);
        public static Models.CellRange ParseRange(string text)
        {
            if (!text.IsValidRangeText()) return null;

            // IsValidRangeText has already required exactly two parts, so indexing parts[1] is
            // within bounds.
            var parts = text.Split(':');
            var start = parts[0];
            var end = parts[1];
            // Each end is parsed separately. An end that matches the column-only pattern comes
            // back with Row -1, so the range built here can still fail IsValidRange later.
            return new Models.CellRange
            {
                Start = ParseCellAddress(start),
                End = ParseCellAddress(end),
            };
        }
        /// <summary>
        /// Works like CreateReference, except that the name goes into SheetName of a
        /// TableReference.
        /// </summary>
        public static Models.TableReference CreateTableReference(string name = "", string rangeText = "")
        {
            Models.CellRange range = null;
            if (!string.IsNullOrWhiteSpace(rangeText))
            {
                range = ParseRange(rangeText);
                if (range == null) return null;
            }

            return new Models.TableReference
            {
                SheetName = name,
                Range = range
            };
        }
        public static Models.TableDefinition CreateTableDefinition(string name = "", string addressText = "", System.Collections.Generic.List<string> headers = null, Models.TextAttributes attributes = null)
        {
            Models.CellAddress address = null;
            // A blank addressText leaves Address null, which replaces the non-null default
            // CellAddress that TableDefinition would otherwise hold.
            if (!string.IsNullOrWhiteSpace(addressText))
            {
                address = ParseCellAddress(addressText);
                if (address == null) return null;
            }
            // A null header list becomes a new empty list, so Headers starts non-null; Attributes
            // is passed through and may be null.
            if (headers == null) headers = new System.Collections.Generic.List<string>();

            return new Models.TableDefinition
            {
                Name = name,
                Address = address,
                Headers = headers,
                Attributes = attributes,
            };
        }
        public static Models.TypedReference CreateTypedReference(string name = "", string rangeText = "", System.Type type = null)
        {
            Models.CellRange range = null;
            if (!string.IsNullOrWhiteSpace(rangeText))
            {
                range = ParseRange(rangeText);
                if (range == null) return null;
            }
            // When no type is given, the target type defaults to Core.DefaultType.
            if (type == null) type = typeof(Core.DefaultType);

            return new Models.TypedReference
            {
                SheetName = name,
                Range = range,
                TargetType = type
            };
        }
    }
    /// <summary>
    /// Each check logs an error before returning false, so every failed parse or format leaves a
    /// message in the log.
    /// </summary>
    public static class AddressValidator
    {
        static readonly System.Text.RegularExpressions.Regex ColumnOnlyPattern = new System.Text.RegularExpressions.Regex(CachedString567());
        /// <summary>
        /// CellPattern tests a whole single-cell text, and RangePattern tests a whole two-part
        /// range text; both come from the string table.
        /// </summary>
        static readonly System.Text.RegularExpressions.Regex CellPattern = new System.Text.RegularExpressions.Regex(CachedString583());
        static readonly System.Text.RegularExpressions.Regex RangePattern = new System.Text.RegularExpressions.Regex(CachedString584());
        /// <summary>
        /// 0-based column index to Excel-compatible letter presentation
        /// </summary>
        public static string ToColumnLetters(this int index)
        {
            // A negative index logs an error and returns null rather than letters.
            if (index < 0)
            {
                Logger.RecordError(CachedString568());
                return null;
            }
            var letters = GetEmptyText();
            // The 0-based index becomes 1-based, so that (index - 1) % 26 yields 0 for A. The loop
            // then builds the letters right to left in base 26 with no zero digit, where 65 is the
            // character code of A. For example, 27 becomes 28; the remainder 1 gives B and index
            // becomes 1; then the remainder 0 gives A and index becomes 0, so the result is "AB".
            // Likewise, 25 gives "Z".
            index++;
            while (index > 0)
            {
                int remainder = (index - 1) % 26;
                letters = System.Convert.ToChar(65 + remainder) + letters;
                index = (index - remainder) / 26;
            }
            return letters;
        }

        /// <summary>
        /// Starts from a fixed text and appends Text354 plus the name only when the name is neither
        /// null nor empty.
        /// </summary>
        public static string QualifyName(string name = null)
        {
            var qualified = CachedString569();
            if (!string.IsNullOrEmpty(name))
            {
                qualified += Text354() + name;
            }
            return qualified;
        }
        public static bool IsValidCellAddress(this Models.CellAddress address)
        {
            if (address == null)
            {
                Logger.RecordError(CachedString570());
                return false;
            }
            // Rows below 1 fail, which rejects both a row of 0 and the -1 that ParseCellAddress
            // leaves for column-only text.
            if (address.Row < 1)
            {
                Logger.RecordError(CachedString571());
                return false;
            }
            // A null Column reaches Regex.IsMatch here, which throws ArgumentNullException instead
            // of returning false.
            if (!ColumnOnlyPattern.IsMatch(address.Column))
            {
                Logger.RecordError(CachedString572() + address.Column + CachedString573());
                return false;
            }
            return true;
        }
        public static bool IsValidRange(this Models.CellRange range)
        {
            if (range == null)
            {
                Logger.RecordError(CachedString574());
                return false;
            }

            // A null Start or End is logged by IsValidCellAddress's own null check. The && stops
            // at a failing Start, so End is then neither checked nor logged.
            return range.Start.IsValidCellAddress() && range.End.IsValidCellAddress();
        }
        public static bool IsValidCellText(this string text)
        {
            if (text == null)
            {
                Logger.RecordError(CachedString570());
                return false;
            }

            if (!CellPattern.IsMatch(text))
            {
                Logger.RecordError(CachedString575() + text + CachedString576());
                return false;
            }

            // Column-only text is accepted here, before any digits are parsed, because it has no
            // row to check.
            if (ColumnOnlyPattern.IsMatch(text)) return true;

            // The digit part is parsed only after CellPattern has matched. A row too large for int
            // makes int.Parse throw, while a row of 0 is logged and rejected.
            var row = int.Parse(System.Text.RegularExpressions.Regex.Match(text, CachedString566()).Value);
            if (row < 1)
            {
                Logger.RecordError(CachedString575() + text + CachedString577());
                return false;
            }
            return true;
        }
        public static bool IsValidRangeText(this string text)
        {
            if (text == null)
            {
                Logger.RecordError(CachedString574());
                return false;
            }

            // Splitting on ':' requires exactly one colon, so "A1" with one part and "A1:B2:C3"
            // with three parts are both rejected.
            var parts = text.Split(':');
            if (parts.Length != 2)
            {
                Logger.RecordError(CachedString578());
                return false;
            }
            var start = parts[0];
            var end = parts[1];
            // This pattern is built anew on every call and applied to each end separately, before
            // the whole text is tested against RangePattern.
            var invalidPartPattern = new System.Text.RegularExpressions.Regex(CachedString579());
            if (invalidPartPattern.IsMatch(start) || invalidPartPattern.IsMatch(end))
            {
                Logger.RecordError(CachedString580());
                return false;
            }

            // The ends are not checked cell by cell here; ParseRange's later ParseCellAddress
            // calls do that.
            if (!RangePattern.IsMatch(text)) // AB3:CD
            {
                Logger.RecordError(CachedString581() + text + CachedString582());
                return false;
            }

            return true;
        }
    }
}

namespace Models
{
    /// <summary>
    /// Cell address in A1 format
    /// </summary>
    public class CellAddress : Core.IDescribable
    {
        public virtual string Column
        {
            get => column;
            set => column = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string column = anF();
        public virtual int Row
        {
            get => row;
            set => row = value;
        }
        /// <summary>
        /// Row defaults to 1, so a new CellAddress passes the row check. Only parsing of
        /// column-only text sets it to -1.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int row = 1;
    }
    /// <summary>
    /// AB3:CD like range selecting format
    /// </summary>
    public class CellRange : Core.IDescribable
    {
        /// <summary>
        /// Start and End default to null, so a new CellRange fails IsValidRange until both ends are
        /// set.
        /// </summary>
        public virtual CellAddress Start
        {
            get => start;
            set => start = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private CellAddress start = null;
        public virtual CellAddress End
        {
            get => end;
            set => end = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private CellAddress end = null;
    }
    public class SheetReference : DataModel.ElementCriterion, Core.IDescribable
    {
        public virtual string SheetName
        {
            get => sheetName;
            set => sheetName = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string sheetName = GetEmptyText();
        /// <summary>
        /// A null Range means no range was given, which is what CreateReference leaves for blank
        /// range text.
        /// </summary>
        public virtual CellRange Range
        {
            get => range;
            set => range = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private CellRange range = null;
    }

    /// <summary>
    /// Filled by ToCellData. The string fields default to the empty text, while Value, Address and
    /// DataType default to null.
    /// </summary>
    public class CellData : Core.RecordBase
    {
        public virtual string FormulaA1
        {
            get => formulaA1;
            set => formulaA1 = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string formulaA1 = GetEmptyText();
        /// <summary>
        /// Gets or sets the formula.
        /// </summary>
        /// <value>
        /// The formula.
        /// </value>
        public virtual string FormulaR1C1
        {
            get => formulaR1C1;
            set => formulaR1C1 = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string formulaR1C1 = GetEmptyText();
        /// <summary>
        /// Gets or sets the hyperlink.
        /// </summary>
        /// <value>
        /// The hyperlink.
        /// </value>
        public virtual string Hyperlink
        {
            get => hyperlink;
            set => hyperlink = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string hyperlink = GetEmptyText();
        public virtual string RichText
        {
            get => richText;
            set => richText = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string richText = GetEmptyText();
        public virtual string Comment
        {
            get => comment;
            set => comment = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string comment = GetEmptyText();
        /// <summary>
        /// Holds a boxed bool, DateTime, double, string or TimeSpan, or null for errors and blank
        /// cells.
        /// </summary>
        public virtual object Value
        {
            get => cellValue;
            set => cellValue = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private object cellValue = null;
        public virtual CellAddress Address
        {
            get => address;
            set => address = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private CellAddress address = null;
        /// <summary>
        /// Null when ToType has no case for the cell's data type, such as Error.
        /// </summary>
        public virtual System.Type DataType
        {
            get => dataType;
            set => dataType = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Type dataType = null;
    }
    /// <summary>
    /// A set of text fields that all default to the empty text, so no getter returns null unless
    /// null is assigned.
    /// </summary>
    public class TextAttributes : Core.RecordBase
    {
        public virtual string Header
        {
            get => header;
            set => header = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string header = GetEmptyText();
        public virtual string Footer
        {
            get => footer;
            set => footer = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string footer = GetEmptyText();

        public virtual string Title
        {
            get => title;
            set => title = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string title = GetEmptyText();
        public virtual string Subtitle
        {
            get => subtitle;
            set => subtitle = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string subtitle = GetEmptyText();

        public virtual string Caption
        {
            get => caption;
            set => caption = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string caption = GetEmptyText();
        public virtual string Note
        {
            get => note;
            set => note = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string note = GetEmptyText();

        public virtual string Summary
        {
            get => summary;
            set => summary = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string summary = GetEmptyText();
        public virtual string Description
        {
            get => description;
            set => description = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string description = GetEmptyText();

        public virtual string Source
        {
            get => source;
            set => source = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string source = GetEmptyText();
        public virtual string Unit
        {
            get => unit;
            set => unit = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string unit = GetEmptyText();
    }
    public class TableDefinition : Containers.TableModelBase
    {
        public virtual string Name
        {
            get => name;
            set => name = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string name = GetEmptyText();
        public virtual CellAddress Address
        {
            get => address;
            set => address = value;
        }
        /// <summary>
        /// Defaults to a fresh CellAddress at row 1, but CreateTableDefinition sets it to null when
        /// no address text is given.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private CellAddress address = new CellAddress();

        public virtual System.Collections.Generic.List<string> Headers
        {
            get => headers;
            set => headers = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<string> headers = new System.Collections.Generic.List<string>();
        public virtual System.Collections.Generic.List<string> ReservedNames
        {
            get => reservedNames;
            set => reservedNames = value;
        }
        /// <summary>
        /// Each instance starts with its own list of four names taken from the string table, so
        /// changing one table's list leaves other tables unaffected.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<string> reservedNames = new System.Collections.Generic.List<string>
{
CachedString437(),
Text262(),
Text257(),
Text260(),
};
        /// <summary>
        /// A new table starts without a header row or totals, and with the auto filter on.
        /// </summary>
        public virtual bool HasHeaderRow
        {
            get => hasHeaderRow;
            set => hasHeaderRow = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool hasHeaderRow = false;
        public virtual bool ShowTotals
        {
            get => showTotals;
            set => showTotals = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool showTotals = false;
        public virtual bool AutoFilter
        {
            get => autoFilter;
            set => autoFilter = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool autoFilter = true;
        public virtual TextAttributes Attributes
        {
            get => attributes;
            set => attributes = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private TextAttributes attributes = null;
    }
    public class RowSet : Core.RecordBase
    {
        public virtual System.Collections.Generic.List<object> Values
        {
            get => values;
            set => values = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<object> values = new System.Collections.Generic.List<object>();

        public virtual TableDefinition Table
        {
            get => table;
            set => table = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private TableDefinition table = new TableDefinition();
    }
}

/*
 * Parses A1-style cell and range text into CellReference and RangeReference objects, formats them
 * back to text, and builds the named, targeted, column and typed models that carry them. Parsing
 * validates first: ParseCell goes through IsValidAddress and ParseRange through IsValidRange. A
 * failed check logs an error and turns into a null result, which the Create factories pass on as
 * null. Formatting runs the other way through IsValid and yields the default text for anything
 * invalid. All regex patterns and separators come from StringTable, so what counts as valid is set
 * there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Diagnostics2;
using App.Core;
using Configuration;
using Components;
using Contouring.Text;
using ExcelModels;

namespace ExcelUtilities
{
    public static class ListJoiner
    {
        /// <summary>
        /// Converts each element with ToString and puts the delimiter between neighbours, e.g. [1,
        /// "a"] with "," gives "1,a". An empty list gives the table's default text.
        /// </summary>
        public static string JoinValues(List<object> list, string delimiter = ",")
        {
            if (list.Count == 0) return StringTable.GetString1();
            // Aggregate without a seed throws on an empty sequence, so the Count check above is
            // required. A null element joins as empty text.
            return list.Select(s => s?.ToString()).Aggregate((a, b) => a + delimiter + b);
        }
    }

    public static class ReferenceFormatter
    {
        /// <summary>
        /// Returns the default text for an invalid reference, after IsValid has logged why.
        /// Otherwise fills the table's format pattern with the column as argument 0 and the row as
        /// argument 1.
        /// </summary>
        public static string Format(this CellReference location)
        {
            if (!location.IsValid()) return StringTable.GetString1();
            return string.Format(StringTable.Text496(), location.Column, location.Row);
        }

        /// <summary>
        /// Both corners must pass IsValid. The two formatted cells are joined with the same
        /// separator that the two-address ParseRange overload inserts.
        /// </summary>
        public static string Format(this RangeReference area)
        {
            if (!area.IsValid()) return StringTable.GetString1();
            return Format(area.Start) + StringTable.GetString243() + Format(area.End);
        }
    }

    public static class ReferenceParser
    {
        /// <summary>
        /// Returns null when IsValidAddress rejects the address; the reason has already been
        /// logged.
        /// </summary>
        public static CellReference ParseCell(string address)
        {
            if (!address.IsValidAddress()) return null;
            var columnPart = Regex.Match(address, StringTable.Text497()).Value;
            var row = -1;
            // Column-only addresses keep Row at -1, and such a CellReference fails IsValid's rule
            // that the row be at least 1, so formatting it gives the default text. For other
            // addresses int.Parse succeeds here because IsValidAddress already parsed the same
            // pattern match.
            if (!ColumnOnly.IsMatch(address)) row = int.Parse(Regex.Match(address, StringTable.Text498()).Value);
            return new CellReference { Column = columnPart, Row = row };
        }

        /// <summary>
        /// A blank or whitespace range gives a NamedRange with a null Range. A non-blank range that
        /// fails parsing makes the whole call return null, so callers can tell the two cases apart.
        /// </summary>
        public static NamedRange CreateNamedRange(string name, string range = "")
        {
            RangeReference area = null;
            if (!string.IsNullOrWhiteSpace(range))
            {
                area = ParseRange(range);
                if (area == null) return null;
            }
            return new NamedRange { Name = name, Range = area };
        }

        /// <summary>
        /// Joins the two corners with the table separator and parses the result through the
        /// single-string overload.
        /// </summary>
        public static RangeReference ParseRange(string topLeftAddress, string bottomRightAddress) => ParseRange(topLeftAddress + StringTable.GetString243() + bottomRightAddress);

        public static RangeReference ParseRange(string range)
        {
            // IsValidRange has already confirmed exactly two parts around ':'. The per-address
            // rules are applied afterwards, by ParseCell on each part.
            if (!range.IsValidRange()) return null;
            var split = range.Split(':');
            var topLeftAddress = split[0];
            var bottomRightAddress = split[1];
            return new RangeReference { Start = ParseCell(topLeftAddress), End = ParseCell(bottomRightAddress) };
        }

        /// <summary>
        /// Same blank-versus-invalid rule as CreateNamedRange.
        /// </summary>
        public static RangeTarget CreateRangeTarget(string name = "", string range = "")
        {
            RangeReference area = null;
            if (!string.IsNullOrWhiteSpace(range))
            {
                area = ParseRange(range);
                if (area == null) return null;
            }
            return new RangeTarget { Name = name, Range = area };
        }

        /// <summary>
        /// Same blank-versus-invalid rule as CreateNamedRange, applied to a single address. A blank
        /// address sets Reference to null, replacing the new CellReference a ColumnSpec starts
        /// with. A null options list becomes an empty one, so Options from this factory is never
        /// null, while Style may be.
        /// </summary>
        public static ColumnSpec CreateColumnSpec(string name = "", string address = "", List<string> options = null, CellStyleModel style = null)
        {
            CellReference location = null;
            if (!string.IsNullOrWhiteSpace(address))
            {
                location = ParseCell(address);
                if (location == null) return null;
            }
            if (options == null) options = new List<string>();
            return new ColumnSpec { Name = name, Reference = location, Options = options, Style = style };
        }

        public static TypedRange CreateTypedRange(string name = "", string range = "", Type valueType = null)
        {
            RangeReference area = null;
            if (!string.IsNullOrWhiteSpace(range))
            {
                area = ParseRange(range);
                if (area == null) return null;
            }
            // Defaults to EntityRecord, the same type a TypedRange starts with.
            if (valueType == null) valueType = typeof(EntityRecord);
            return new TypedRange { Name = name, Range = area, ValueType = valueType };
        }

        /// <summary>
        /// Built from the same table pattern as ReferenceValidator's ColumnOnly, so both classes
        /// agree on which addresses are column-only.
        /// </summary>
        private static readonly Regex ColumnOnly = new Regex(StringTable.Text499());
    }

    public static class ReferenceValidator
    {
        /// <summary>
        /// Converts a column index (starting from 0) into its corresponding Excel column name (A, B, ..., Z, AA, AB, ...).
        /// Returns null if the provided index is negative.
        /// </summary>
        /// <param name="excelColumnIndex">The zero-based column index to convert.</param>
        /// <returns>
        /// Returns the corresponding Excel column name (e.g., 0 - "A", 25 - "Z", 26 - "AA") or null if the input index is negative.
        /// </returns>
        public static string ToColumnLetters(this int excelColumnIndex)
        {
            // Return null if the provided column index is negative
            if (excelColumnIndex < 0)
            {
                Logger.LogError(StringTable.Text500());
                return null;
            }

            var colName = StringTable.GetString1();
            // Shifting to 1-based gives bijective base 26 with no zero digit. Each pass takes the
            // last letter from (n-1) % 26 and removes it by subtracting and dividing. Example,
            // index 27: n = 28; i = 1 gives "B" and n becomes (28-2)/26 = 1; i = 0 gives "A"; the
            // result is "AB".
            excelColumnIndex++;
            while (excelColumnIndex > 0)
            {
                int i = (excelColumnIndex - 1) % 26;
                // 65 is the character code of 'A', so i from 0 to 25 maps onto A to Z.
                colName = Convert.ToChar(65 + i) + colName;
                excelColumnIndex = (excelColumnIndex - (i + 1)) / 26;
            }
            return colName;
        }

        /// <summary>
        /// Starts from the table's base reference and appends the separator and sheet name only
        /// when a name is given. Null and empty both leave the base unchanged.
        /// </summary>
        public static string BuildQualifiedName(string wsName = null)
        {
            string referenceAddress = StringTable.Text501();
            if (!string.IsNullOrEmpty(wsName)) referenceAddress += StringTable.GetString284() + wsName;
            return referenceAddress;
        }

        /// <summary>
        /// Rejects a null reference, a row below 1, and a column that does not match the
        /// column-only pattern, logging a distinct error for each. A new CellReference, with its
        /// default column and row 1, passes the row rule.
        /// </summary>
        public static bool IsValid(this CellReference location)
        {
            if (null == location)
            {
                Logger.LogError(StringTable.Text502());
                return false;
            }
            if (location.Row < 1)
            {
                Logger.LogError(StringTable.Text503());
                return false;
            }
            if (!ColumnOnly.IsMatch(location.Column))
            {
                Logger.LogError(StringTable.Text504() + location.Column + StringTable.Text505());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks Start before End and stops at the first failure, so at most one error is logged.
        /// A null corner fails through the cell check's null branch, which makes a freshly
        /// constructed RangeReference invalid.
        /// </summary>
        public static bool IsValid(this RangeReference area)
        {
            if (area == null)
            {
                Logger.LogError(StringTable.Text506());
                return false;
            }
            if (!area.Start.IsValid()) return false;
            return area.End.IsValid();
        }

        /// <summary>
        /// A column-only address passes as soon as it matches. Any other address must also have a
        /// row part of at least 1, so a row parsing to 0 is rejected here even if the Address
        /// pattern accepts it.
        /// </summary>
        public static bool IsValidAddress(this string address)
        {
            if (null == address)
            {
                Logger.LogError(StringTable.Text502());
                return false;
            }
            if (!Address.IsMatch(address))
            {
                Logger.LogError(StringTable.Text507() + address + StringTable.Text508());
                return false;
            }

            if (ColumnOnly.IsMatch(address)) return true; // column-only: C

            var rowPart = Regex.Match(address, StringTable.Text498()).Value;
            if (int.Parse(rowPart) < 1)
            {
                Logger.LogError(StringTable.Text507() + address + StringTable.Text509());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks run in order: not null; exactly two parts around ':', so "A1" and "A1:B2:C3" both
        /// fail; neither part matching the protected-suffix pattern; the whole text matching
        /// FullRange. The first failure logs and returns false.
        /// </summary>
        public static bool IsValidRange(this string area)
        {
            if (null == area)
            {
                Logger.LogError(StringTable.Text506());
                return false;
            }

            var split = area.Split(':');
            if (split.Length != 2)
            {
                Logger.LogError(StringTable.Text510());
                return false;
            }
            var topLeftAddress = split[0];
            var bottomRightAddress = split[1];

            // Compiled on every call, unlike the static patterns below.
            var protectedSuffixes = new Regex(StringTable.Text511());
            if (protectedSuffixes.IsMatch(topLeftAddress) || protectedSuffixes.IsMatch(bottomRightAddress))
            {
                Logger.LogError(StringTable.Text512());
                return false;
            }

            if (!FullRange.IsMatch(area))
            {
                Logger.LogError(StringTable.Text513() + area + StringTable.Text514());
                return false;
            }

            return true;
        }

        /// <summary>
        /// These patterns are read from StringTable once, when the class is first used.
        /// </summary>
        private static readonly Regex ColumnOnly = new Regex(StringTable.Text499());
        private static readonly Regex Address = new Regex(StringTable.Text515());
        private static readonly Regex FullRange = new Regex(StringTable.Text516());
    }
}

namespace ExcelModels
{
    /// <summary>
    /// Starts with the table's default column and row 1. A Row of -1 marks a column-only reference
    /// produced by ReferenceParser.ParseCell.
    /// </summary>
    public class CellReference : IValued
    {
        public virtual string Column
        {
            get => _columnName;
            set => _columnName = value;
        }

        public virtual int Row
        {
            get => _row;
            set => _row = value;
        }
        #region DATAMODEL
        private string _columnName = StringTable.GetDefaultColumn();
        private int _row = 1;
        #endregion
    }

    /// <summary>
    /// Both corners begin null. ParseRange fills Start from the text before ':' and End from the
    /// text after it.
    /// </summary>
    public class RangeReference : IValued
    {
        private CellReference _topLeft;
        private CellReference _bottomRight;

        public virtual CellReference Start
        {
            get => _topLeft;
            set => _topLeft = value;
        }

        public virtual CellReference End
        {
            get => _bottomRight;
            set => _bottomRight = value;
        }
    }

    /// <summary>
    /// Filled by CellExtensions.ToCellModel. Value holds the converted .NET value, DataType the
    /// matching type or null, and Address may be null when parsing the cell's address failed.
    /// </summary>
    public class CellModel : EntityBase
    {
        public virtual string Comment
        {
            get => _Comment;
            set => _Comment = value;
        }

        public virtual object Value
        {
            get => _CachedOrFormulaValue;
            set => _CachedOrFormulaValue = value;
        }

        public virtual CellReference Address
        {
            get => _Location;
            set => _Location = value;
        }

        public virtual Type DataType
        {
            get => _DataType;
            set => _DataType = value;
        }

        public virtual string Formula
        {
            get => _Formula;
            set => _Formula = value;
        }

        public virtual string FormulaR1C1
        {
            get => _FormulaR1C1;
            set => _FormulaR1C1 = value;
        }

        public virtual string Hyperlink
        {
            get => _Hyperlink;
            set => _Hyperlink = value;
        }

        public virtual string RichText
        {
            get => _RichTextString;
            set => _RichTextString = value;
        }
        private string _Comment = StringTable.GetString1();
        private object _CachedOrFormulaValue;
        private CellReference _Location;
        private Type _DataType;
        private string _Formula = StringTable.GetString1();
        private string _FormulaR1C1 = StringTable.GetString1();
        private string _Hyperlink = StringTable.GetString1();
        private string _RichTextString = StringTable.GetString1();
    }

    /// <summary>
    /// Every style attribute, including Indent, is stored as text and starts as the table's default
    /// text.
    /// </summary>
    public class CellStyleModel : EntityBase
    {
        public virtual string FontName { get => _FontName; set => _FontName = value; }

        public virtual string FontColor { get => _FontColor; set => _FontColor = value; }

        public virtual string FillColor { get => _FillColor; set => _FillColor = value; }

        public virtual string BorderStyle { get => _BorderStyle; set => _BorderStyle = value; }

        public virtual string NumberFormat { get => _NumberFormat; set => _NumberFormat = value; }

        public virtual string HorizontalAlignment { get => _HorizontalAlignment; set => _HorizontalAlignment = value; }

        public virtual string VerticalAlignment { get => _VerticalAlignment; set => _VerticalAlignment = value; }

        public virtual string Indent { get => _Indent; set => _Indent = value; }

        public virtual string Pattern { get => _Pattern; set => _Pattern = value; }

        public virtual string Prefix { get => _Prefix; set => _Prefix = value; }

        #region DATAMODEL
        private string _FontName = StringTable.GetString1();
        private string _FontColor = StringTable.GetString1();
        private string _FillColor = StringTable.GetString1();
        private string _BorderStyle = StringTable.GetString1();
        private string _NumberFormat = StringTable.GetString1();
        private string _HorizontalAlignment = StringTable.GetString1();
        private string _VerticalAlignment = StringTable.GetString1();
        private string _Indent = StringTable.GetString1();
        private string _Pattern = StringTable.GetString1();
        private string _Prefix = StringTable.GetString1();
        #endregion
    }

    /// <summary>
    /// Options starts empty and is kept apart from DefaultOptions, which starts with four table
    /// entries. IsEnabled starts true, while IsRequired and IsHidden start false.
    /// </summary>
    public class ColumnSpec : ConnectionOptions
    {
        #region DataModel
        private bool _IsRequired;
        private bool _IsHidden;
        private CellStyleModel _Style;
        #endregion
        public virtual string Name
        {
            get => _Name;
            set => _Name = value;
        }

        public virtual CellReference Reference
        {
            get => _Reference;
            set => _Reference = value;
        }

        public virtual List<string> Options
        {
            get => _Options;
            set => _Options = value;
        }

        public virtual List<string> DefaultOptions { get => _DefaultOptions; set => _DefaultOptions = value; }

        public virtual bool IsRequired { get => _IsRequired; set => _IsRequired = value; }

        public virtual bool IsHidden
        {
            get => _IsHidden;
            set => _IsHidden = value;
        }

        public virtual bool IsEnabled
        {
            get => _IsEnabled;
            set => _IsEnabled = value;
        }
        public virtual CellStyleModel Style { get => _Style; set => _Style = value; }

        private string _Name = StringTable.GetString1();
        private CellReference _Reference = new();
        private List<string> _Options = new();
        private List<string> _DefaultOptions = new() { StringTable.GetString369(), StringTable.GetString190(), StringTable.GetString185(), StringTable.GetString188() };
        private bool _IsEnabled = true;
    }

    /// <summary>
    /// Name is stored in _Id. Range stays null when ReferenceParser.CreateNamedRange is called
    /// without a range.
    /// </summary>
    public class NamedRange : ComponentBase, IValued
    {
        #region DataModel
        private RangeReference _Area;
        #endregion
        public virtual string Name
        {
            get => _Id;
            set => _Id = value;
        }

        public virtual RangeReference Range
        {
            get => _Area;
            set => _Area = value;
        }
        private string _Id = StringTable.GetString1();
    }

    /// <summary>
    /// Same shape as NamedRange; created through ReferenceParser.CreateRangeTarget with the same
    /// null rules.
    /// </summary>
    public class RangeTarget : ComponentBase, IValued
    {
        public virtual string Name
        {
            get => _Id;
            set => _Id = value;
        }

        public virtual RangeReference Range
        {
            get => _Area;
            set => _Area = value;
        }
        private RangeReference _Area;
        private string _Id = StringTable.GetString1();
    }

    /// <summary>
    /// ValueType defaults to EntityRecord both here and in ReferenceParser.CreateTypedRange.
    /// </summary>
    public class TypedRange : ComponentBase, IValued
    {
        #region DataModel
        private RangeReference _Area;
        private Type _ResultType = typeof(EntityRecord);
        #endregion
        public virtual string Name
        {
            get => _Id;
            set => _Id = value;
        }

        public virtual RangeReference Range
        {
            get => _Area;
            set => _Area = value;
        }

        public virtual Type ValueType
        {
            get => _ResultType;
            set => _ResultType = value;
        }
        private string _Id = StringTable.GetString1();
    }

    public class NamedText : ComponentBase, IValued
    {
        private string _Text;
        public virtual string Text
        {
            get => _Text;
            set => _Text = value;
        }
    }

    /// <summary>
    /// Pairs one Source component with a list of Columns entries typed only as IResettable. Columns
    /// starts as an empty list and Source as null.
    /// </summary>
    public class WorkbookSection : EntityBase
    {
        #region DataModel
        private ComponentBase _LHS;
        #endregion

        public virtual List<IResettable> Columns { get => _RHS; set => _RHS = value; }

        public virtual ComponentBase Source { get => _LHS; set => _LHS = value; }

        private List<IResettable> _RHS = new();
    }

    /// <summary>
    /// Items starts as an empty list, the same List&lt;object&gt; shape that ListJoiner.JoinValues
    /// accepts.
    /// </summary>
    public class ObjectList : EntityBase
    {
        public virtual List<object> Items { get => _ParameterValues; set => _ParameterValues = value; }
        #region DATAMODEL
        private List<object> _ParameterValues = new();
        #endregion
    }

    /// <summary>
    /// Values and Spec both start non-null: an empty list and a new ColumnSpec with its own
    /// defaults.
    /// </summary>
    public class RowData : EntityBase
    {
        public virtual List<object> Values
        {
            get => _Values;
            set => _Values = value;
        }

        public virtual ColumnSpec Spec
        {
            get => _Model;
            set => _Model = value;
        }
        #region DATAMODEL
        private List<object> _Values = new();
        private ColumnSpec _Model = new();
        #endregion
    }

    public class PlaceholderModel : EntityBase
    { }
}

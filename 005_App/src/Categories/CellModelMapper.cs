/*
 * Turns a ClosedXML cell into a CellData record. ToCellData copies the comment, hyperlink and rich
 * text when the cell has them, and the empty text otherwise. It reparses the cell's A1 address
 * through AddressParser and maps the ClosedXML data type to a .NET type with ToType. It reads the
 * value through GetCellValue, which unwraps it with ToValue into a plain boxed object.
 */
using App.Strings;
using static App.Strings.StringTable;
using AssemblyHooks;
using CellAddressing;

namespace Categories
{
    public static class CellModelMapper
    {
        /// <summary>
        /// A null cell maps to null. Address is null whenever the cell's address text fails the
        /// validator, because ParseCellAddress returns null in that case.
        /// </summary>
        public static Models.CellData ToCellData(this ClosedXML.Excel.IXLCell cell) => cell == null ? null : new Models.CellData
        {
            Comment = cell.HasComment ? cell.GetComment().Text : GetEmptyText(),
            Value = GetCellValue(cell),
            Address = AddressParser.ParseCellAddress(cell.Address.ToString()),
            DataType = ToType(cell.DataType),
            FormulaA1 = cell.FormulaA1,
            FormulaR1C1 = cell.FormulaR1C1,
            Hyperlink = cell.HasHyperlink ? cell.GetHyperlink().ExternalAddress?.ToString() ?? GetEmptyText() : GetEmptyText(),
            RichText = cell.HasRichText ? cell.GetRichText().Text : GetEmptyText(),
        };
        public static object GetCellValue(this ClosedXML.Excel.IXLCell cell)
        {
            // When the typed read fails, the cached value is used instead. A warning naming the
            // address is logged only if the cell is flagged for recalculation, since the cached
            // value may then be out of date.
            if (!cell.TryGetValue(out ClosedXML.Excel.XLCellValue value))
            {
                if (cell.NeedsRecalculation) Logger.RecordWarning(CachedString552() + (cell?.Address?.ToString() ?? CachedString553()) + CachedString554());
                value = cell.CachedValue;
            }
            return ToValue(value);
        }
        /// <summary>
        /// Data types without a case here, such as Blank and Error, give a null DataType.
        /// </summary>
        static System.Type ToType(this ClosedXML.Excel.XLDataType dataType) => dataType switch
        {
            ClosedXML.Excel.XLDataType.Boolean => typeof(bool),
            ClosedXML.Excel.XLDataType.DateTime => typeof(System.DateTime),
            ClosedXML.Excel.XLDataType.Number => typeof(double),
            ClosedXML.Excel.XLDataType.Text => typeof(string),
            ClosedXML.Excel.XLDataType.TimeSpan => typeof(System.TimeSpan),
            _ => null,
        };
        /// <summary>
        /// Error values and any unlisted type, such as Blank, come back as null, so a null Value
        /// does not tell an empty cell from an error cell.
        /// </summary>
        static object ToValue(ClosedXML.Excel.XLCellValue value) => value.Type switch
        {
            ClosedXML.Excel.XLDataType.Boolean => value.GetBoolean(),
            ClosedXML.Excel.XLDataType.DateTime => value.GetDateTime(),
            ClosedXML.Excel.XLDataType.Number => value.GetNumber(),
            ClosedXML.Excel.XLDataType.Text => value.GetText(),
            ClosedXML.Excel.XLDataType.TimeSpan => value.GetTimeSpan(),
            ClosedXML.Excel.XLDataType.Error => null,
            _ => null,
        };
    }
}

/*
 * Turns ClosedXML cells into CellModel records and repairs worksheet names until they pass every
 * check. ToCellModel gathers a cell's comment, value, parsed address, value type, both formula
 * notations, hyperlink and rich text. It relies on GetCellValue and the private ToNativeType and
 * ToNativeValue to map ClosedXML values and type tags onto .NET ones. SanitizeSheetName runs a
 * check-and-correct loop: GetWorkSheetNameStatus reports the first failing rule,
 * RespectiveCorrectionStep applies the matching correction, and the new name is checked again
 * against the workbook. Several corrections can therefore chain on one name.
 */
using ExcelUtilities;
using App.Core;
using ExcelModels;
using Contouring.Text;
using Diagnostics2;
using ClosedXML.Excel;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ExcelCellBridge
{
    public static class CellExtensions
    {
        /// <summary>
        /// Returns null for a null cell. A missing comment, hyperlink or rich text becomes the same
        /// default text that CellModel's string fields start with. For a hyperlink the external
        /// address wins, and the internal address is used only when there is no external one. The
        /// address goes through ReferenceParser.ParseCell, which returns null when validation
        /// fails, so Address can be null on a returned model.
        /// </summary>
        public static CellModel ToCellModel(this IXLCell cell)
        {
            if (null == cell) return null;
            return new()
            {
                Comment = cell.HasComment ? cell.GetComment().Text : StringTable.GetString1(),
                Value = cell.GetCellValue(),
                Address = ReferenceParser.ParseCell(cell.Address.ToString()),
                DataType = cell.DataType.ToNativeType(),
                Formula = cell.FormulaA1,
                FormulaR1C1 = cell.FormulaR1C1,
                Hyperlink = cell.HasHyperlink ? cell.GetHyperlink().ExternalAddress?.ToString() ?? cell.GetHyperlink().InternalAddress : StringTable.GetString1(),
                RichText = cell.HasRichText ? cell.GetRichText().Text : StringTable.GetString1(),
            };
        }

        #region Private
        /// <summary>
        /// Reads the value as an XLCellValue. When that read fails it falls back to CachedValue,
        /// the value stored with the file. If the cell is flagged for recalculation it logs a
        /// warning first, since that stored value may be out of date.
        /// </summary>
        public static object GetCellValue(this IXLCell cell)
        {
            if (!cell.TryGetValue(out XLCellValue cachedValue))
            {
                if (cell.NeedsRecalculation)
                {
                    Logger.LogWarning(StringTable.Text483() + (cell?.Address?.ToString() ?? StringTable.Text484()) + StringTable.Text485());
                }
                cachedValue = cell.CachedValue;
            }

            // Error and blank cells both come out as null here.
            return cachedValue.ToNativeValue();
        }

        /// <summary>
        /// Maps ClosedXML's type tag to the .NET type a reader of CellModel.Value should expect.
        /// Blank, Error and any other tag give null, matching the null values ToNativeValue returns
        /// for them.
        /// </summary>
        private static Type ToNativeType(this XLDataType cellDataType)
        {
            return cellDataType switch
            {
                XLDataType.Boolean => typeof(bool),
                XLDataType.DateTime => typeof(DateTime),
                XLDataType.Number => typeof(double),
                XLDataType.Text => typeof(string),
                XLDataType.TimeSpan => typeof(TimeSpan),
                _ => null,
            };
        }

        private static object ToNativeValue(this XLCellValue cellValue)
        {
            return cellValue.Type switch
            {
                XLDataType.Boolean => cellValue.GetBoolean(),
                XLDataType.DateTime => cellValue.GetDateTime(),
                XLDataType.Number => cellValue.GetNumber(),
                XLDataType.Text => cellValue.GetText(),
                XLDataType.TimeSpan => cellValue.GetTimeSpan(),
                XLDataType.Error => null,
                _ => null,
            };
        }
        #endregion
    }

    public class SheetNameSanitizer
    {
        /// <summary>
        /// Returns only once the status is OK, and logs only when the final name differs from the
        /// input. Example: a whitespace-only name becomes the table prefix plus a formatted
        /// timestamp. If that name already exists, the next pass adds a further timestamp prefix.
        /// </summary>
        public static string SanitizeSheetName(string originalWorkSheetName, IXLWorkbook workbook)
        {
            var workSheetName = originalWorkSheetName;
            var status = GetWorkSheetNameStatus(workSheetName, workbook);
            while (status != WorkSheetNameStatus.OK)
            {
                workSheetName = RespectiveCorrectionStep(workSheetName, status);
                status = GetWorkSheetNameStatus(workSheetName, workbook);
            }

            if (workSheetName != originalWorkSheetName)
                Logger.LogInfo(StringTable.Text486() + originalWorkSheetName + StringTable.Text487() + workSheetName + StringTable.GetString96());
            return workSheetName;
        }

        #region Private
        private static WorkSheetNameStatus GetWorkSheetNameStatus(string workSheetName, IXLWorkbook workbook)
        {
            // Only the first failing rule is reported, so a duplicate is renamed before anything
            // else is looked at. Length is checked last, after characters that would count toward
            // it have already been removed.
            if (WorkSheetNameIsDuplicatedInWorkbook(workSheetName, workbook)) return WorkSheetNameStatus.Duplicated;
            if (string.IsNullOrWhiteSpace(workSheetName)) return WorkSheetNameStatus.Empty;
            if (WorkSheetNameIsReserved(workSheetName)) return WorkSheetNameStatus.Reserved;
            if (WorkSheetnameContainsForbiddenChar(workSheetName)) return WorkSheetNameStatus.ForbiddenChar;
            if (WorkSheetNameStartsOrEndsWithForbiddenChar(workSheetName)) return WorkSheetNameStatus.ForbiddenApo;
            if (WorkSheetNameExceedsMaxLength(workSheetName)) return WorkSheetNameStatus.ExceedsMaxLength;
            return WorkSheetNameStatus.OK;
        }

        private static bool WorkSheetNameIsDuplicatedInWorkbook(string workSheetName, IXLWorkbook workbook) => workbook.Worksheets.Contains(workSheetName);

        private static bool WorkSheetNameIsReserved(string workSheetName) => new List<string>() { StringTable.Text488() }.Contains(workSheetName.ToLower());

        private static bool WorkSheetnameContainsForbiddenChar(string workSheetName) => new Regex(StringTable.Text489()).IsMatch(workSheetName);

        private static bool WorkSheetNameStartsOrEndsWithForbiddenChar(string workSheetName) => workSheetName.StartsWith(StringTable.Text490()) || workSheetName.EndsWith(StringTable.Text490());

        /// <summary>
        /// 31 is the limit shared by this check and the truncation in
        /// ExceedsMaxLengthWorkSheetNameCorrection.
        /// </summary>
        private static bool WorkSheetNameExceedsMaxLength(string workSheetName) => workSheetName.Length > 31;

        private static string RespectiveCorrectionStep(string workSheetName, WorkSheetNameStatus status)
        {
            return status switch
            {
                WorkSheetNameStatus.Reserved => ReservedWorkSheetNameCorrection(workSheetName),
                WorkSheetNameStatus.Empty => EmptyWorkSheetNameCorrection(),
                WorkSheetNameStatus.Duplicated => DuplicatedWorkSheetNameCorrection(workSheetName),
                WorkSheetNameStatus.ForbiddenApo => ForbiddenApoInWorkSheetNameCorrection(workSheetName),
                WorkSheetNameStatus.ForbiddenChar => ForbiddenCharInWorkSheetNameCorrection(workSheetName),
                WorkSheetNameStatus.ExceedsMaxLength => ExceedsMaxLengthWorkSheetNameCorrection(workSheetName),
                _ => workSheetName,
            };
        }

        private static string ReservedWorkSheetNameCorrection(string workSheetName) => StringTable.Text491() + workSheetName;

        private static string EmptyWorkSheetNameCorrection() => StringTable.Text492() + DateTime.Now.ToString(StringTable.Text493());

        /// <summary>
        /// Prefixes rather than suffixes, so a name near the limit can grow too long and is then
        /// shortened on a later pass.
        /// </summary>
        private static string DuplicatedWorkSheetNameCorrection(string workSheetName) => DateTime.Now.ToString(StringTable.Text494()) + StringTable.Text495() + workSheetName;

        private static string ForbiddenApoInWorkSheetNameCorrection(string workSheetName)
        {
            // Removes one character from each affected end. The loop re-checks afterwards, so
            // repeated characters at an end are stripped one per pass.
            if (workSheetName.StartsWith(StringTable.Text490())) workSheetName = workSheetName.Substring(1);
            if (workSheetName.EndsWith(StringTable.Text490())) workSheetName = workSheetName.Substring(0, workSheetName.Length - 1);
            return workSheetName;
        }

        private static string ForbiddenCharInWorkSheetNameCorrection(String workSheetName)
        {
            var charactersToRemove = new List<char>() { '[', '/', '?', ']', '*', '\\', ':' };
            // Each listed character is removed wherever it occurs, e.g. "Q1/Q2*" becomes "Q1Q2".
            charactersToRemove.ForEach(c => workSheetName = workSheetName.Replace(c.ToString(), string.Empty));
            return workSheetName;
        }

        private static string ExceedsMaxLengthWorkSheetNameCorrection(string workSheetName)
        {
            var result = workSheetName;
            var charactersToRemove = new List<char>() { ' ', '-', '_', ',' };
            // When the name contains any of these four table texts, it drops spaces, hyphens,
            // underscores and commas instead of truncating. One of those texts is the separator
            // added for duplicates. The result is returned even if still longer than 31, and the
            // loop checks it again.
            if (result.Contains(StringTable.GetString12()) || result.Contains(StringTable.GetString144()) || result.Contains(StringTable.Text495()) || result.Contains(StringTable.GetString220()))
            {
                charactersToRemove.ForEach(c => result = result.Replace(c.ToString(), string.Empty));
                return result;
            }
            // Otherwise keeps the first 31 characters, so a 40-character name loses its last 9.
            return result.Substring(0, 31); // Up to 31 characters
        }
        #endregion
    }
}

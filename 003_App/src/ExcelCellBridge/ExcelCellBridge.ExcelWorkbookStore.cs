using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using ClosedXML.Excel;
using System.Linq;
using App.Core;
using Components;
using Configuration;
using App.ServiceLocator;
using ExcelUtilities;
using Diagnostics2;
using Contouring.Text;
using App.Reflection;
using App.Tagging;
using ExcelModels;

namespace ExcelCellBridge
{
    public class ExcelWorkbookStore : TagEntityBase
    {
        private ValueSettings settings;
        private Stream inputStream; //Input stream
        private Stream outputStream; //Output stream

        public override IEnumerable<object> GetTaggedItems(ComponentBase selection = null, ReadMode mode = ReadMode.Default, ConnectionOptions options = null)
        {
            //selection is the data-structure to extract from the workbook
            if (selection == null)
                selection = new RangeTarget(); //default to this format...

            //This is for [local file] data only...
            if (settings != null && !File.Exists(ServiceHelpers.GetFullPath(settings))) //load from disk, but check that the file exists 1st
            {
                Logger.LogError(StringTable.FileNotFoundMessage()); //display error msg...
                return new List<IResettable>();
            }

            return x9b9a8d05a7ec353b(selection);
        }

        public override List<object> ApplyTags(IEnumerable<object> items, string sheetName = "", Scope scope = Scope.Default, ConnectionOptions options = null)
        {
            //items is a "list of objects" to inject into flat-structured data
            if (items == null || !items.Any())
            {
                Logger.LogError(StringTable.NoItemsMessage()); //display error msg...
                return new List<object>();
            }

            // Nulls are removed first, so the type check below and GetType never see a null item.
            items = items.Where(x => x != null).ToList(); //ClosedXML has issues with nulls ...

            // An input stream alone cannot be saved back, so writing requires both streams.
            if (inputStream != null && outputStream == null) //Input stream without output stream
            {
                Logger.LogError(StringTable.MissingOutputStreamMessage()); //display error msg...
                return new List<object>();
            }

            // Default means Replace, so an existing sheet with the same name is deleted and
            // rebuilt.
            if (scope == Scope.Default) //use "default" setting...
                scope = Scope.Replace;

            ColumnSpec spec = (object)options as ColumnSpec;
            // RowData items supply their own spec per row, so the shared default is only needed
            // for plain objects.
            if (spec == null && !(items.FirstOrDefault() is RowData)) //Row data carries its own spec...
            {
                Logger.LogWarning(StringTable.DefaultColumnSpecWarning()); //display warning...
                spec = new ColumnSpec();
            }

            //All the input data must have the same type
            List<Type> types = items.Select(x => x.GetType()).Distinct().ToList();
            // All items must share one runtime type. Subclasses of the same base count as
            // different types and are rejected.
            if (types.Count != 1) //everything should be the same type...
            {
                Logger.LogError(StringTable.MixedTypesMessage() + string.Join(StringTable.GetString168(), types.Select(x => x.ToString()))); //display error msg...
                return new List<object>();
            }

            XLWorkbook workbook = null;
            if (settings != null) workbook = LoadWorkbook(ServiceHelpers.GetFullPath(settings), scope); //load from disk...
            else if (inputStream != null) workbook = LoadWorkbookFromStream(inputStream); //we are using the input stream...
            else
            {
                Logger.LogError(StringTable.NoSourceMessage()); //display error msg...
                return new List<object>();
            }

            if (workbook == null) //the load error is already reported...
                return new List<object>();

            List<object> written = new List<object>();
            // Each RowData is written separately with its own spec. Only the values of rows that
            // were written successfully are reported back.
            if (items.FirstOrDefault() is RowData)
            {
                foreach (var row in items.OfType<RowData>())
                {
                    if (WriteData(workbook, row.Values, row.Spec, scope))
                        written.AddRange(row.Values);
                }
            }
            else if (WriteData(workbook, items.ToList(), spec, scope))
            {
                // A single write covers all items. On failure written stays empty, but the
                // workbook is still saved below.
                written = items.ToList();
            }

            try
            {
                if (spec != null) //optional spec could be null...
                {
                    ApplyProperties(workbook, spec.Style); //save the workbook properties
                }
                
                if (settings != null)
                    workbook.SaveAs(ServiceHelpers.GetFullPath(settings)); //Save to disk...
                else if (outputStream != null)
                {
                    workbook.SaveAs(outputStream); //save to stream...
                    // The stream is rewound so the caller can read the saved workbook from the
                    // start.
                    outputStream.Position = 0; //reset seek position...
                }
                else
                {
                    Logger.LogError(StringTable.NoTargetMessage()); //display error msg...
                    return new List<object>();
                }

                return written;
            }
            catch (Exception ex)
            {
                Logger.LogError(StringTable.WriteErrorMessage() + ex.Message); //display error msg...
                return new List<object>();
            }
        }

        //HELPER
        private bool WriteData(XLWorkbook workbook, List<object> items, ColumnSpec spec, Scope scope = Scope.Default)
        {
            if (spec == null) //default values...
            {
                Logger.LogWarning(StringTable.DefaultColumnSpecWarning()); //display warning...
                spec = new ColumnSpec();
            }

            //All the input data must have the same type
            List<Type> types = items.Select(x => x.GetType()).Distinct().ToList();
            if (types.Count != 1) //everything should be the same type...
            {
                Logger.LogError(StringTable.MixedRowTypesMessage() + string.Join(StringTable.GetString168(), types.Select(x => x.ToString()))); //display error msg...
                return false;
            }

            bool success = true;
            string name = spec.Name;
            List<ObjectList> rows = new List<ObjectList>();
            // Items that are already ObjectList rows are written as they are. Anything else is
            // flattened into a header row and data rows.
            if (items.All(x => x is ObjectList))
                rows = items.OfType<ObjectList>().ToList();
            else
                rows = BuildRows(items.ToList(), spec.Options, spec.DefaultOptions, spec.IsRequired, spec.IsHidden, spec.IsEnabled);

            switch (scope)
            {
                case Scope.CreateOnly: //only a new worksheet...
                    // CreateOnly leaves an existing sheet untouched and still reports success.
                    if (workbook.Worksheets.All(x => x.Name != name)) //we only create if it doesn't exist...
                        success &= AddWorksheet(workbook, name, rows, spec);

                    break;
                case Scope.Replace: //replace the worksheet...
                    if (rows.Count > 0 && workbook.Worksheets.Any(x => x.Name == name)) //we delete if it already exists...
                        success &= DeleteWorksheet(workbook, name);
                    
                    success &= AddWorksheet(workbook, name, rows, spec);

                    break;
                case Scope.OverwriteExisting: //Existing OVERWRITE only...
                    // If the sheet does not exist, Worksheet throws, and WriteRowsToSheet turns
                    // that into false.
                    success &= WriteRowsToSheet(workbook, name, rows, spec);
                    break;
                case Scope.CreateOrOverwrite: //ANY worksheet...
                    if (workbook.Worksheets.All(x => x.Name != name)) //we create if it doesn't exist...
                        success &= AddWorksheet(workbook, name, rows, spec);
                    else
                        success &= WriteRowsToSheet(workbook, name, rows, spec);
                    break;
                default:
                    Logger.LogError(string.Format(StringTable.UnsupportedScopeFormat(), StringTable.WriteOperationName(), scope)); //display error msg...
                    return false;
            }

            return success;
        }

        private XLWorkbook LoadWorkbook(string path, Scope scope) //the workbook for the right operation...
        {
            //read workbook from file...
            XLWorkbook workbook = null;
            if (!File.Exists(path))
            {
                // Only OverwriteExisting needs the file to exist. The other scopes start from a
                // new empty workbook that is saved to the path later.
                if (scope == Scope.OverwriteExisting) //Overwrite Existing only operation...
                {
                    Logger.LogError(StringTable.WorkbookMissingMessage() + path); //display error msg...
                    return null;
                }

                workbook = new XLWorkbook();
            }
            else
            {
                try
                {
                    workbook = new XLWorkbook(path);
                }
                catch (Exception ex)
                {
                    Logger.LogError(StringTable.WorkbookLoadErrorMessage() + ex.Message); //display error msg...
                    return null;
                }
            }

            return workbook;
        }

        //If using the input stream
        private XLWorkbook LoadWorkbookFromStream(Stream stream)
        {
            //read workbook from input stream...
            try
            {
                XLWorkbook workbook = new XLWorkbook(stream);
                return workbook;
            }
            catch (Exception ex)
            {
                Logger.LogError(StringTable.WorkbookLoadErrorMessage() + ex.Message); //display error msg...
                return null;
            }
        }

        private List<ObjectList> BuildRows(List<object> items, List<string> columns, List<string> excluded, bool flatten = false, bool transpose = false, bool includeHeader = true)
        {
            List<Dictionary<string, object>> records = FlattenObjects(items, flatten);

            if (records.Count < 1)
                return new List<ObjectList>();

            //So we first collect the keys of all the data...
            List<string> headers = new List<string>();
            // An empty column list means every distinct key from all records, in the order it is
            // first seen. A non-empty list is used as given. A null list falls to the else branch
            // and would throw there.
            if (columns != null && columns.Count == 0) //the default case...
                headers = records.SelectMany(x => x.Keys).Distinct().ToList(); //Collect all 'unique' keys discovered in our data payload...
            else
                headers = columns.ToList(); //use the user input field names...

            if (excluded?.Count > 0) //excluded keys...
            {
                // This only runs when the headers came from the data. It removes nothing, because
                // columns is empty at that point.
                if (columns != null && columns.Count == 0)
                    excluded = excluded.Except(columns).ToList();

                headers = headers.Except(excluded).ToList();
            }

            //Build the list of rows...
            List<List<object>> table = new List<List<object>>(); //Return this...
            if (includeHeader) table.Add(headers.ToList<object>()); //1st row is the header row...

            for (int i = 0; i < records.Count; i++)
            {
                // Keys are looked up per record, so a record that lacks a header key gets null in
                // that column. Every row therefore keeps the same width as the header row.
                table.Add(headers.Select(x => records[i].ContainsKey(x) ? records[i][x] : null).ToList()); //ordered columns from the extracted records...
            }

            if (transpose) //turns the rows into columns...
            {
                // This regroups every cell by its column index, so column k becomes row k. If rows
                // have different lengths, the later transposed rows only get cells from the rows
                // that are long enough.
                table = table.SelectMany(x => x.Select((value, index) => new { Value = value, Index = index })).GroupBy(x => x.Index).Select(x => x.Select(y => y.Value).ToList()).ToList(); //"transpose"...
            }

            return table.Select(x => new ObjectList() { Items = x }).ToList();
        }

        //nested entity types may exist...
        private static List<Dictionary<string, object>> FlattenObjects(List<object> items, bool flatten = false)
        {
            List<Dictionary<string, object>> records = new List<Dictionary<string, object>>();

            foreach (var item in items)
            {
                // Nested collections are unrolled into the same flat record list, so one item can
                // produce several records. Strings are kept out because a string is also
                // IEnumerable of char.
                if (item is IEnumerable && !(item is string))
                {
                    var children = (item as IEnumerable).Cast<object>().ToList();
                    records.AddRange(FlattenObjects(children, flatten));
                }
                else
                {
                    Dictionary<string, object> record = new Dictionary<string, object>();
                    FlattenInto(ref record, item, flatten, StringTable.GetString1());  // Recursive method
                    records.Add(record);
                }
            }

            return records;
        }

        //Helper.. // Recursive method to flatten nested objects... // EG. [Prefix.Suffix: Value] ...
        private static void FlattenInto(ref Dictionary<string, object> record, object value, bool flatten = false, string prefix = "")
        {
            // Null members add no key, so that column shows as null later through the ContainsKey
            // check.
            if (value == null)
                return;

            //If the object is a primitive (eg.uint) or string
            if (value.GetType().IsPrimitive || value is string || value is Guid || value is Enum || value is decimal || value is DateTime) //Guid is not primitive
            {
                if (value is Guid)
                    value = value.ToString();

                // A leaf reached with no prefix, meaning a top-level scalar item, is stored under
                // a fixed fallback key.
                string key = prefix.Length > 0 ? prefix : StringTable.GetString21();
                record[key] = value;
                return;
            }

            //not primitive...
            foreach (var pair in ObjectConverter.ToKeyValuePairs(value)) // IEnumerable<KeyValuePair<string, object>>
            {
                /* Name Suffixes */
                string key = prefix.Length > 0 ? prefix + StringTable.GetString96() + pair.Key : pair.Key;

                // Without flatten, nested objects are stored whole as one cell value. With
                // flatten, their members become prefixed keys.
                if (flatten) //Recursively flatten class properties...
                    FlattenInto(ref record, pair.Value, true, key);
                else
                    record[key] = pair.Value;
            }
        }

        private bool AddWorksheet(XLWorkbook workbook, string sheetName, List<ObjectList> rows, ColumnSpec spec)
        {
            if (rows == null || rows.Count == 0)
            {
                Logger.LogError(StringTable.NoRowsMessage()); //display error msg...
                return false;
            }

            // The sanitized name may differ from spec.Name, so later lookups by spec.Name may not
            // find this sheet.
            string uniqueName = SheetNameSanitizer.SanitizeSheetName(sheetName, workbook); //make "unique" sheet name...

            try
            {
                var worksheet = workbook.AddWorksheet(uniqueName);

                //use the spec to find the start location...
                string start = spec?.Reference == null ? StringTable.DefaultStartCell() : ReferenceFormatter.Format(spec.Reference);
                if (string.IsNullOrWhiteSpace(start))
                    return false;

                // Cells are formatted with EnumFormatter before insertion, which WriteRowsToSheet
                // does not do.
                worksheet.Cell(start).InsertData(rows.Select(x => x.Items.Select(y => EnumFormatter.Format(y, false)).ToArray()).ToList());
                return true;
            }
            catch (Exception ex)
            {
                Logger.LogError(StringTable.SheetWriteErrorMessage() + sheetName + StringTable.ErrorSeparator() + ex.Message); //display error msg...
                return false;
            }
        }

        private bool DeleteWorksheet(XLWorkbook workbook, string sheetName)
        {
            try
            {
                // This deletes by the exact name and throws if the sheet is missing. The error is
                // logged and returned as false.
                workbook.Worksheets.Delete(sheetName);
                return true;
            }
            catch (Exception ex)
            {
                Logger.LogError(StringTable.SheetDeleteErrorMessage() + sheetName + StringTable.ErrorSeparator() + ex.Message); //display error msg...
                return false;
            }
        }

        protected override IEnumerable<IResettable> x9b9a8d05a7ec353b(ComponentBase selection, ConnectionOptions options = null)
        {
            XLWorkbook workbook = null;

            // Any load failure leaves workbook null and is reported once below. The exception
            // detail is not kept.
            try //Ignore failed loads...
            {
                if (settings != null)
                {
                    // The share flags let the file be read while another process has it open for
                    // writing or deleting. The stream is closed after loading, so the file is not
                    // held open.
                    FileStream stream = new FileStream(ServiceHelpers.GetFullPath(settings), FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete);
                    workbook = new XLWorkbook(stream); //load from disk...
                    stream.Close();
                }
                else
                    workbook = new XLWorkbook(inputStream); //load from stream...
            }
            catch
            {
                //ignored
            }

            //The sharing flags allow reading a workbook that is open elsewhere...
            if (workbook == null)
            {
                Logger.LogError(StringTable.WorkbookOpenErrorMessage());
                return new List<IResettable>();
            }

            return ExtractData(workbook, selection, options);
        }

        private List<IResettable> ExtractData(XLWorkbook workbook, ComponentBase selection, ConnectionOptions options) //workbook is the workbook to extract from...
        {
            // For TypedRange, the first extracted row is used as the header row for casting to the
            // requested type.
            if (selection is TypedRange)
            {
                var rows = ExtractData(workbook, ((TypedRange)selection).Name, ((TypedRange)selection).Range, true).OfType<ObjectList>().ToList(); //now contains only the data we want to extract...
                return CastRows(rows, ((TypedRange)selection).ValueType);
            }
            else if (selection is RangeTarget) //a selection of values
                return ExtractData(workbook, ((RangeTarget)selection).Name, ((RangeTarget)selection).Range, true);
            else if (selection is NamedRange) //a selection of cell models
                return ExtractData(workbook, ((NamedRange)selection).Name, ((NamedRange)selection).Range, false);
            else if (selection is NamedText) //the worksheet names
                return ExtractData(workbook, (NamedText)selection);
            else if (selection is GroupNode)
                return ((GroupNode)selection).Children.Select(x => new WorkbookSection { Columns = ExtractData(workbook, x, options), Source = x }).ToList<IResettable>();

            Logger.LogError(string.Format(StringTable.UnsupportedSelectionFormat(), selection?.GetType()));
            return new List<IResettable>();
        }

        private List<IResettable> ExtractData(XLWorkbook workbook, NamedText filter) //Gets the worksheet names...
        {
            //Get all worksheets...
            var sheets = GetWorksheets(workbook, null).Select(x => new PlaceholderModel { Name = x.Name }).ToList();
            
            //Filter by name...
            if (!string.IsNullOrEmpty(filter.Text))
                sheets = sheets.Where(x => x.Name.ToLower().Contains(filter.Text.ToLower())).ToList();

            return sheets.Cast<IResettable>().ToList();
        }

        private List<IResettable> ExtractData(XLWorkbook workbook, string sheetName, RangeReference range, bool asValues)
        {
            // An empty address with no range makes GetRange fall back to the used range of the
            // sheet.
            string address = StringTable.GetString1();
            if (range != null)
            {
                //===============================Set and correct any invalid default settings===========================

                // [0, the first cell]...
                if (string.IsNullOrEmpty(range.Start.Column))
                    range.Start.Column = StringTable.DefaultFirstColumn();

                // -1 marks an unset row. The start defaults to row 1 and the end defaults to the
                // last used row. This mutates the caller's range object.
                if (range.Start.Row == -1)
                    range.Start.Row = 1;

                // [1, Getting the max Selection]...
                if (string.IsNullOrEmpty(range.End.Column))
                    range.End.Column = LastColumnLetters(workbook, sheetName);

                if (range.End.Row == -1)
                    range.End.Row = LastRowNumber(workbook, sheetName);

                address = ReferenceFormatter.Format(range);
                if (string.IsNullOrWhiteSpace(address))
                    return new List<IResettable>();
            }

            // Columns are read by position within the range, while cells are read from the
            // worksheet by absolute row and column numbers.
            return ExtractData(workbook, sheetName, address, asValues);
        }

        private List<IResettable> ExtractData(XLWorkbook workbook, string sheetName, string address, bool asValues)
        {
            IXLWorksheet worksheet = GetWorksheets(workbook, sheetName).FirstOrDefault();
            if (worksheet == null)
            {
                Logger.LogError(StringTable.SheetNotFoundMessage()); //Stop processing...
                return new List<IResettable>();
            }

            var range = GetRange(worksheet, address);
            if (range == null)
            {
                Logger.LogError(StringTable.RangeNotFoundMessage()); //stop processing...
                return new List<IResettable>();
            }

            var table = new List<List<object>>();
            foreach (var row in range.Rows()) //Rows...
            {
                var values = new List<object>();
                foreach (var column in range.Columns())
                {
                    if (asValues)
                        values.Add(CellExtensions.GetCellValue(worksheet.Cell(row.RowNumber(), column.ColumnNumber())));
                    else
                        values.Add(CellExtensions.ToCellModel(worksheet.Cell(row.RowNumber(), column.ColumnNumber())));
                }

                table.Add(values);
            }

            return table.Select(x => new ObjectList() { Items = x }).Cast<IResettable>().ToList(); //it must be cast to the interface...
        }

        private IEnumerable<IXLWorksheet> GetWorksheets(IXLWorkbook workbook, string sheetName)
        {
            if (!string.IsNullOrWhiteSpace(sheetName))
            {
                try
                {
                    // Worksheet(name) throws when the name is absent. That is treated as an empty
                    // result.
                    return new List<IXLWorksheet>() { workbook.Worksheet(sheetName) };
                }
                catch
                {
                    Logger.LogError(StringTable.SheetLookupErrorMessage()); //display error msg...
                    return new List<IXLWorksheet>(); //same as not found...
                }
            }
            else
                return workbook.Worksheets; //All ...
        }

        private IXLRange GetRange(IXLWorksheet worksheet, string address)
        {
            if (!string.IsNullOrWhiteSpace(address))
            {
                try
                {
                    return worksheet.Range(address);
                }
                catch
                {
                    return null;
                }
            }
            else
            {
                var firstCell = worksheet.FirstCellUsed();
                if (firstCell == null) //empty worksheet...
                    return null;

                // Both corners come from used cells. LastCellUsed is not null here because
                // FirstCellUsed was not null.
                return worksheet.Range(firstCell.Address, worksheet.LastCellUsed().Address); //the used range...
            }
        }

        //casts the extracted rows to the requested type
        private List<IResettable> CastRows(List<ObjectList> rows, Type valueType)
        {
            // The first row is taken as the header, so fewer than two rows yields no records.
            if (rows.Count < 2)
                return new List<IResettable>();

            if (valueType == null || valueType == typeof(EntityRecord)) //just untyped rows...
                return ToEntityRecords(rows); //a list of untyped rows

            // Only types that implement IResettable can be returned, because the results are
            // filtered with OfType.
            if (!typeof(IResettable).IsAssignableFrom(valueType)) //we are not an "object list"
            {
                Logger.LogError(string.Format(StringTable.UnsupportedTypeFormat(), valueType));
                return new List<IResettable>();
            }

            var headers = rows.First().Items.Select(x => x.ToString()).ToList(); //field names are 1st row...

            return rows.Skip(1).Select(x =>
            {
                object instance = Activator.CreateInstance(valueType); //Create instance of the type

                // The loop stops at the shorter of the header and the row. Extra cells are ignored
                // and missing cells leave properties unset.
                for (int i = 0; i < headers.Count && i < x.Items.Count; i++)
                {
                    ElementFactory.SetProperty(instance, headers[i], x.Items[i]); //field-names in the 1st-row
                }

                return instance as IResettable;
            }).OfType<IResettable>().ToList(); //casting from object to Model could fail...
        }

        private List<IResettable> ToEntityRecords(List<ObjectList> rows)
        {
            if (rows.Count < 2)
                return new List<IResettable>();

            //Names of the static members of the record...
            List<string> staticNames = typeof(EntityRecord).GetProperties().Select(x => x.Name).ToList();

            List<string> headers = rows.First().Items.Select(x => x.ToString()).ToList(); //field names are 1st row...
            
            return rows.Skip(1).Select(x =>
            {
                EntityRecord record = new EntityRecord();

                Dictionary<string, object> values = new Dictionary<string, object>(); //for the dynamic members...
                for (int i = 0; i < headers.Count && i < x.Items.Count; i++)
                {
                    //Static members are set directly, the rest go to the dynamic properties...
                    if (staticNames.Contains(headers[i]))
                        ElementFactory.SetProperty(record, headers[i], x.Items[i]);
                    else
                        values[headers[i]] = x.Items[i];
                }

                record.Properties = values;

                return record;
            }).Cast<IResettable>().ToList();
        }

        private string LastColumnLetters(XLWorkbook workbook, string sheetName)
        {
            //get the last used column from the first sheet...
            IXLWorksheet worksheet = GetWorksheets(workbook, sheetName).FirstOrDefault();
            if (worksheet == null)
                return StringTable.DefaultLastColumn();

            var lastColumn = worksheet.LastColumnUsed();
            if (lastColumn == null) //empty worksheet...
                return StringTable.DefaultLastColumn();

            int columnNumber = lastColumn.ColumnNumber();

            return ToColumnLetters(columnNumber); //convert the column number to letters
        }

        private int LastRowNumber(XLWorkbook workbook, string sheetName)
        {
            IXLWorksheet worksheet = GetWorksheets(workbook, sheetName).FirstOrDefault();
            // 1048576 is used as the row limit when no sheet or used row is found, so the range
            // covers the whole height.
            if (worksheet == null) //the maximum row count...
                return 1048576;

            var lastRow = worksheet.LastRowUsed();
            if (lastRow == null) //empty worksheet...
                return 1048576;

            return lastRow.RowNumber();
        }

        private string ToColumnLetters(int columnNumber)
        {
            int remainder = 0;
            string letters = StringTable.GetString1();
            while (columnNumber > 0)
            {
                // Subtracting 1 makes the letters bijective base-26 with no zero digit, so 26 maps
                // to "Z" and 27 maps to "AA". For example, 28 gives remainder 1 ("B"), then
                // (28-1)/26 = 1 gives remainder 0 ("A"), so the result is "AB".
                remainder = (columnNumber - 1) % 26;
                letters = Convert.ToChar(65 + remainder).ToString() + letters;
                // The remainder is removed before dividing, so the division is exact. Each pass
                // moves one letter to the left until the number reaches zero.
                columnNumber = (columnNumber - remainder) / 26;
            }

            return letters;
        }

        public bool WriteRowsToSheet(IXLWorkbook workbook, string sheetName, List<ObjectList> rows, ColumnSpec spec)
        {
            //hard-overwrite
            if (rows == null || rows.Count == 0)
            {
                Logger.LogError(StringTable.NoRowsMessage()); //display error msg...
                return false;
            }

            try
            {
                var worksheet = workbook.Worksheet(sheetName);

                //spec is optional...
                //use the spec to find the start location...
                string start = spec?.Reference == null ? StringTable.DefaultStartCell() : ReferenceFormatter.Format(spec.Reference);
                if (string.IsNullOrWhiteSpace(start))
                    return false;

                // This writes from the start cell over existing content. Cells beyond the new data
                // keep their old values.
                worksheet.Cell(start).InsertData(rows.Select(x => x.Items.ToArray()).ToList());
                return true;
            }
            catch (Exception ex)
            {
                Logger.LogError(StringTable.SheetWriteErrorMessage() + sheetName + StringTable.ErrorSeparator() + ex.Message); //display error msg...
                return false;
            }
        }

        public void ApplyProperties(IXLWorkbook workbook, CellStyleModel style)
        {
            if (workbook != null && style != null)
            {
                // The style fields are copied into the workbook metadata properties as they are,
                // one to one.
                workbook.Properties.Author = style.FontName;
                workbook.Properties.Title = style.FontColor;
                workbook.Properties.Subject = style.FillColor;
                workbook.Properties.Category = style.BorderStyle;
                workbook.Properties.Keywords = style.NumberFormat;
                workbook.Properties.Comments = style.HorizontalAlignment;
                workbook.Properties.Status = style.VerticalAlignment;
                workbook.Properties.LastModifiedBy = style.Indent;
                workbook.Properties.Company = style.Pattern;
                workbook.Properties.Manager = style.Prefix;
            }
        }

        public ExcelWorkbookStore(ValueSettings settings = null) //workbook file
        {
            if (settings == null)
            {
                Logger.LogError(StringTable.MissingSettingsMessage()); //display error msg...
                return;
            }
            // Only the two accepted extensions pass. Otherwise settings stays null, and later
            // calls fall through to the stream paths or the no-source error.
            if (!Path.HasExtension(settings.Host) || Path.GetExtension(settings.Host) != StringTable.WorkbookExtension() && Path.GetExtension(settings.Host) != StringTable.AlternateExtension())
            {
                Logger.LogError(StringTable.UnsupportedExtensionMessage());
                return;
            }

            this.settings = settings; //what we pass in...
        }

        public ExcelWorkbookStore(Stream input, Stream output = null) //streams...
        {
            // If input is null, both streams stay null, so reading or writing reports that there
            // is no source.
            if (input == null)
            {
                Logger.LogError(StringTable.MissingStreamMessage()); //display error msg...
                return;
            }

            inputStream = input;
            outputStream = output;
        }

        public override bool TryConvertToTag(object value, out ComponentBase tag)
        {
            if (value == null)
            {
                // A null value maps to the default RangeTarget selection, the same default that
                // GetTaggedItems uses.
                tag = new RangeTarget(); //default...
                return true;
            }

            return base.TryConvertToTag(value, out tag);
        }

    }
}

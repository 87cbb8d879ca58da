/*
 * Reads and writes spreadsheet workbooks through ClosedXML, using either a file path or a pair of
 * streams as the backing store. Writing flattens objects into rows of cells, one worksheet per
 * table, and then saves the workbook back to the file or the write stream. Reading loads the
 * workbook, picks a sheet and range from the criterion, and returns rows of raw values or cell
 * data, a list of sheet names, or typed objects built from a header row. Each constructor sets
 * either the path or the streams, and every public operation checks which one is present.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClosedXML.Excel;

namespace Categories
{
	public class ExcelConverter : Storage.FileSystem
	{
		/// <summary>
		/// When set, the file path takes precedence over the streams in both reading and writing.
		/// </summary>
		private Containers.ExportPath filePath = null;
		private Stream readStream = null;
		private Stream writeStream = null;
		/// <summary>
		/// A path is kept only if its extension is one of the two accepted workbook extensions.
		/// Otherwise the failure is logged and the instance has no file source.
		/// </summary>
		public ExcelConverter(Containers.ExportPath location = null)
		{
			if (location == null)
			{
				Logger.Write(App.Strings.StringTable.CachedString6130());
			}
			else if (!Path.HasExtension(location.FilePath) || (Path.GetExtension(location.FilePath) != App.Strings.StringTable.WorkbookExtension() && Path.GetExtension(location.FilePath) != App.Strings.StringTable.CachedString6131()))
			{
				Logger.Write(App.Strings.StringTable.CachedString6132());
			}
			else filePath = location;
		}
		/// <summary>
		/// The read stream is required. Without the optional write stream, the instance can read
		/// but WriteRecords refuses to write.
		/// </summary>
		public ExcelConverter(Stream o, Stream p = null)
		{
			if (o == null)
			{
				Logger.Write(App.Strings.StringTable.CachedString6133());
			}
			else
			{
				readStream = o;
				writeStream = p;
			}
		}
		public override IEnumerable<object> ReadRecords(DataModel.ElementCriterion p = null, Containers.ScopeKind q = Containers.ScopeKind.Default, Containers.TableModelBase r = null)
		{
			// When no criterion is given, the whole used range of the first sheet is read as plain
			// values.
			if (p == null) p = new Models.TableReference();
			if (filePath != null && !File.Exists(Paths.PathResolver.GetFullPath(filePath)))
			{
				Logger.Write(App.Strings.StringTable.CachedString6105());
				return new List<Core.IProperties>();
			}
			return ReadEntries(p, (Containers.TableModelBase)null);
		}
		/// <summary>
		/// Returns the records whose table was written, and only after the save succeeds. Any
		/// failure returns an empty list rather than throwing.
		/// </summary>
		public override List<object> WriteRecords(IEnumerable<object> o, string p = "", Containers.LookupMode q = Containers.LookupMode.Value6, Containers.TableModelBase r = null)
		{
			if (o == null || !o.Any())
			{
				Logger.Write(App.Strings.StringTable.CachedString6106());
				return new List<object>();
			}
			// Nulls are dropped only after the emptiness check, so a list holding only nulls gets
			// past it.
			o = o.Where(A => A != null).ToList();
			if (readStream != null && writeStream == null)
			{
				Logger.Write(App.Strings.StringTable.CachedString6107());
				return new List<object>();
			}
			// The default mode is treated as the delete-and-recreate mode handled in WriteTable.
			if (q == Containers.LookupMode.Value6) q = Containers.LookupMode.Value5;
			var s = r as Models.TableDefinition;
			// RowSet items carry their own table definition, so the fallback definition is made
			// only for plain records.
			if (s == null && !(o.FirstOrDefault() is Models.RowSet))
			{
				Logger.Write(App.Strings.StringTable.CachedString6108());
				s = new Models.TableDefinition();
			}
			var t = o.Select(A => A.GetType()).Distinct().ToList();
			if (!(t.Count == 1))
			{
				var u = App.Strings.StringTable.CachedString6109() + t.Select(A => A.ToString()).Aggregate((A, B) => A + App.Strings.StringTable.Text240() + B);
				Logger.Write(u);
				return new List<object>();
			}
			XLWorkbook v = null;
			// A missing file gives a new empty workbook, except in the mode that only writes into
			// an existing sheet.
			if (filePath != null) v = OpenWorkbook(Paths.PathResolver.GetFullPath(filePath), q);
			else if (readStream != null) v = OpenWorkbook(readStream);
			else
			{
				Logger.Write(App.Strings.StringTable.CachedString6110());
				return new List<object>();
			}
			if (v == null) return new List<object>();
			var w = new List<object>();
			if (o.FirstOrDefault() is Models.RowSet)
			{
				foreach (Models.RowSet x in o.OfType<Models.RowSet>())
				{
					// Each RowSet is written to its own table. Only the values of tables that were
					// written successfully are counted in the result.
					if (WriteTable(v, x.Values, x.Table, q)) w.AddRange(x.Values);
				}
			}
			else
			{
				if (WriteTable(v, o.ToList(), s, q)) w = o.ToList();
			}
			try
			{
				// Document properties come only from the definition passed in or created here, so
				// a RowSet write without a definition leaves them unset.
				if (s != null) SetDocumentProperties(v, s.Attributes);
				if (filePath != null) v.SaveAs(Paths.PathResolver.GetFullPath(filePath));
				else if (writeStream != null)
				{
					v.SaveAs(writeStream);
					// The write stream is rewound so the caller can read the saved workbook from
					// its start.
					writeStream.Position = 0;
				}
				else
				{
					Logger.Write(App.Strings.StringTable.CachedString6111());
					return new List<object>();
				}
				return w;
			}
			catch (Exception ex)
			{
				Logger.Write(App.Strings.StringTable.CachedString6112() + ex.Message);
				return new List<object>();
			}
		}
		/// <summary>
		/// Converts the records to rows and then applies the mode. The first mode writes only when
		/// no sheet has the name. The delete mode replaces an existing sheet, but only when there
		/// are rows. The next mode writes into a sheet that must already exist. The last one
		/// creates the sheet if it is absent and writes into it otherwise. The results are ANDed,
		/// so a failed delete makes the whole result false.
		/// </summary>
		private bool WriteTable(XLWorkbook o, List<object> p, Models.TableDefinition q, Containers.LookupMode r = Containers.LookupMode.Value6)
		{
			if (q == null)
			{
				Logger.Write(App.Strings.StringTable.CachedString6108());
				q = new Models.TableDefinition();
			}
			var t = p.Select(A => A.GetType()).Distinct().ToList();
			if (!(t.Count == 1))
			{
				var v = App.Strings.StringTable.CachedString6113() + string.Join(App.Strings.StringTable.Text240(), t.Select(A => A.ToString()));
				Logger.Write(v);
				return false;
			}
			var u = true;
			var w = q.Name;
			var x = new List<Models.MixedDataCollection>();
			// Rows that are already collections are used as they are. Anything else is flattened
			// using the definition's header options.
			if (p.All(A => A is Models.MixedDataCollection)) x = p.OfType<Models.MixedDataCollection>().ToList();
			else x = DictionaryTable(p.ToList(), q.Headers, q.ReservedNames, q.HasHeaderRow, q.ShowTotals, q.AutoFilter);
			switch (r)
			{
				case Containers.LookupMode.Value2:
					if (o.Worksheets.All(A => A.Name != w)) u &= WriteXLS(o, w, x, q);
					break;
				case Containers.LookupMode.Value5:
					if (x.Count > 0 && o.Worksheets.Any(A => A.Name == w)) u &= DeleteXLSSheetIfExists(o, w);
					u &= WriteXLS(o, w, x, q);
					break;
				case Containers.LookupMode.Value3:
					u &= WriteRecordsToSheet(o, w, x, q);
					break;
				case Containers.LookupMode.Value4:
					if (o.Worksheets.All(A => A.Name != w)) u &= WriteXLS(o, w, x, q);
					else u &= WriteRecordsToSheet(o, w, x, q);
					break;
				default:
					Logger.Write(string.Format(App.Strings.StringTable.CachedString6114(), App.Strings.StringTable.CachedString6115(), r));
					return false;
			}
			return u;
		}
		private XLWorkbook OpenWorkbook(string o, Containers.LookupMode p)
		{
			XLWorkbook q = null;
			if (!File.Exists(o))
			{
				if (p == Containers.LookupMode.Value3)
				{
					Logger.Write(App.Strings.StringTable.CachedString6116() + o);
					return null;
				}
				q = new XLWorkbook();
			}
			else
			{
				try { q = new XLWorkbook(o); }
				catch (Exception ex)
				{
					Logger.Write(App.Strings.StringTable.CachedString6117() + ex.Message);
					return null;
				}
			}
			return q;
		}
		private XLWorkbook OpenWorkbook(Stream o)
		{
			try { return new XLWorkbook(o); }
			catch (Exception ex)
			{
				Logger.Write(App.Strings.StringTable.CachedString6117() + ex.Message);
				return null;
			}
		}
		/// <summary>
		/// Builds a table from objects. With an empty header list, the headers are every distinct
		/// key in first-seen order. Reserved names are then removed. Each row lists its values in
		/// header order, with null for missing keys. The header row is added only when the last
		/// flag is set.
		/// </summary>
		private List<Models.MixedDataCollection> DictionaryTable(List<object> o, List<string> p, List<string> q, bool r = false, bool s = false, bool t = true)
		{
			var v = ConvertToDictionary(o, r);
			if (v.Count < 1) return new List<Models.MixedDataCollection>();
			var w = new List<string>();
			if (p?.Count == 0) w = v.SelectMany(A => A.Keys).Distinct().ToList();
			else w = p.ToList();
			if (q?.Count > 0)
			{
				if (p?.Count == 0) q = q.Except(p).ToList();
				w = w.Except(q).ToList();
			}
			var x = new List<List<object>>();
			if (t) x.Add(w.ToList<object>());
			for (var y = 0; y < v.Count; y++) x.Add(w.Select(A => v[y].ContainsKey(A) ? v[y][A] : null).ToList());
			// When the flag is set, rows and columns are swapped by grouping the cells by column
			// index. For example, [[A,B],[1,2]] becomes [[A,1],[B,2]].
			if (s) x = x.SelectMany((A, B) => A.Select((C, D) => new { Value = C, Index = D })).GroupBy(A => A.Index, A => A.Value).Select(A => A.ToList()).ToList();
			return x.Select(A => new Models.MixedDataCollection { Items = A }).ToList();
		}
		private static List<Dictionary<string, object>> ConvertToDictionary(List<object> o, bool p = false)
		{
			var q = new List<Dictionary<string, object>>();
			foreach (var s in o)
			{
				// Non-string enumerables are flattened recursively, so nested lists add their
				// items as separate rows rather than as one row.
				if (s is System.Collections.IEnumerable && !(s is string))
				{
					q.AddRange(ConvertToDictionary((s as System.Collections.IEnumerable).Cast<object>().ToList(), p));
					continue;
				}
				var u = new Dictionary<string, object>();
				ProccessToDictionary(ref u, s, p, App.Strings.StringTable.Text9());
				q.Add(u);
			}
			return q;
		}
		/// <summary>
		/// Fills the dictionary with one key per property. In recursive mode, nested objects are
		/// expanded and their keys are joined to the parent key path with a separator. Otherwise
		/// each property value is stored as it is under its own name.
		/// </summary>
		private static void ProccessToDictionary(ref Dictionary<string, object> o, object p, bool q = false, string r = "")
		{
			if (p == null) return;
			// A primitive, string, Guid, enum, decimal or date/time ends the recursion and is stored under the
			// current key path. A Guid is stored as its text.
			if (p.GetType().IsPrimitive || p is string || p is Guid || p is Enum || p is decimal || p is DateTime || p is DateTimeOffset)
			{
				if (p is Guid) p = p.ToString();
				// A scalar with no key path, meaning a bare scalar record, is stored under a fixed
				// default key.
				var v = r.Length > 0 ? r : App.Strings.StringTable.Text28();
				o[v] = p;
				return;
			}
			var pIPHY = Reflection.Documentation.ReflectionHelpers.GetPropertyValues(p);
			foreach (var t in pIPHY)
			{
				var u = r.Length > 0 ? r + App.Strings.StringTable.Text168() + t.Key : t.Key;
				if (q) ProccessToDictionary(ref o, t.Value, true, u);
				else o[u] = t.Value;
			}
		}
		private bool WriteXLS(IXLWorkbook o, string p, List<Models.MixedDataCollection> q, Models.TableDefinition r)
		{
			if (q == null || q.Count == 0)
			{
				Logger.Write(App.Strings.StringTable.CachedString6118());
				return false;
			}
			// The name is sanitized against the workbook, so it can differ from the definition's
			// name.
			var s = SheetNameSanitizer.SanitizeSheetName(p, o);
			try
			{
				var v = o.AddWorksheet(s);
				// Without a definition address, the data starts at a fixed default cell.
				var w = r?.Address == null ? App.Strings.StringTable.CachedString6119() : CellAddressing.AddressFormatter.FormatCell(r.Address);
				if (string.IsNullOrWhiteSpace(w)) return false;
				// Each value goes through the enum helper's text conversion before insertion.
				// WriteRecordsToSheet inserts the raw values instead.
				v.Cell(w).InsertData(q.Select(A => A.Items.Select(B => AssemblyHooks.EnumHelper.ToText(B, false)).ToArray()).ToList());
				return true;
			}
			catch (Exception o2)
			{
				Logger.Write(App.Strings.StringTable.CachedString6120() + p + App.Strings.StringTable.CachedString6121() + o2.Message);
				return false;
			}
		}
		private bool DeleteXLSSheetIfExists(IXLWorkbook o, string p)
		{
			try
			{
				o.Worksheets.Delete(p);
				return true;
			}
			catch (Exception q)
			{
				Logger.Write(App.Strings.StringTable.CachedString6122() + p + App.Strings.StringTable.CachedString6121() + q.Message);
				return false;
			}
		}
		protected override IEnumerable<Core.IProperties> ReadEntries(DataModel.ElementCriterion o, Containers.TableModelBase p = null)
		{
			XLWorkbook q = null;
			try
			{
				if (filePath != null)
				{
					// The file is opened with read, write and delete sharing, so a workbook held
					// open by another process can still be loaded. The stream is closed once the
					// workbook has been read into memory.
					var s = new FileStream(Paths.PathResolver.GetFullPath(filePath), FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete);
					q = new XLWorkbook(s);
					s.Close();
				}
				else q = new XLWorkbook(readStream);
			}
			catch
			{
			}
			if (q == null)
			{
				Logger.Write(App.Strings.StringTable.CachedString6123());
				return new List<Core.IProperties>();
			}
			return ReadFromTable(q, o, p);
		}
		/// <summary>
		/// Dispatches on the criterion type, and the first matching branch wins. Typed references
		/// read plain values and map them onto objects. Table references return plain values, sheet
		/// references return cell data, and sheet-list requests return names. Groups recurse per
		/// child and pair each result with its child criterion.
		/// </summary>
		private List<Core.IProperties> ReadFromTable(XLWorkbook o, DataModel.ElementCriterion p, Containers.TableModelBase q)
		{
			if (p is Models.TypedReference)
			{
				var t = ReadFromTable(o, ((Models.TypedReference)p).SheetName, ((Models.TypedReference)p).Range, true);
				var u = t.OfType<Models.MixedDataCollection>().ToList();
				return RowCollection(u, ((Models.TypedReference)p).TargetType);

			}
			else if (p is Models.TableReference)
			{
				return ReadFromTable(o, ((Models.TableReference)p).SheetName, ((Models.TableReference)p).Range, true);
			}
			else if (p is Models.SheetReference)
			{
				return ReadFromTable(o, ((Models.SheetReference)p).SheetName, ((Models.SheetReference)p).Range, false);
			}
			else if (p is Models.SheetListRequest)
			{
				return ReadFromTable(o, (Models.SheetListRequest)p);
			}
			var r = p as DataModel.NodeGroup;
			if (r != null)
			{
				return r.Children.Select(A => new Models.SheetReadResult { Records = ReadFromTable(o, A, q), Criterion = A }).Cast<Core.IProperties>().ToList();
			}
			Logger.Write(string.Format(App.Strings.StringTable.CachedString6124(), p?.GetType()));
			return new List<Core.IProperties>();
		}
		private List<Core.IProperties> ReadFromTable(XLWorkbook o, Models.SheetListRequest p)
		{
			var q = WorksheetsToRead(o, null);
			var r = q.Select(A => new Models.WorksheetData { SheetName = A.Name }).ToList();
			// The name filter is a case-insensitive substring match.
			if (!string.IsNullOrEmpty(p.NameFilter)) r = r.Where(A => A.SheetName.ToLower().Contains(p.NameFilter.ToLower())).ToList();
			return r.Cast<Core.IProperties>().ToList();
		}
		/// <summary>
		/// Fills in unspecified range bounds. A missing start column becomes the first column, a
		/// start row of -1 becomes 1, and missing end bounds take the sheet's last used column and
		/// row. These changes are written back into the caller's range object.
		/// </summary>
		private List<Core.IProperties> ReadFromTable(XLWorkbook o, string p, Models.CellRange q, bool r)
		{
			var s = App.Strings.StringTable.Text9();
			if (q != null)
			{
				if (string.IsNullOrEmpty(q.Start.Column)) q.Start.Column = App.Strings.StringTable.FirstColumnLetter();
				if (q.Start.Row == -1) q.Start.Row = 1;
				if (string.IsNullOrEmpty(q.End.Column)) q.End.Column = LastColumn(o, p);
				if (q.End.Row == -1) q.End.Row = LastRow(o, p);
				s = CellAddressing.AddressFormatter.FormatRange(q);
				if (string.IsNullOrWhiteSpace(s)) return new List<Core.IProperties>();
			}
			return ReadFromTable(o, p, s, r);
		}
		/// <summary>
		/// Reads each row of the range, column by column, through sheet coordinates. The flag
		/// chooses plain cell values or full cell data.
		/// </summary>
		private List<Core.IProperties> ReadFromTable(XLWorkbook o, string p, string q, bool r)
		{
			var t = WorksheetsToRead(o, p).FirstOrDefault();
			if (t == null)
			{
				Logger.Write(App.Strings.StringTable.CachedString6125());
				return new List<Core.IProperties>();
			}
			var u = RangeToRead(t, q);
			if (u == null)
			{
				Logger.Write(App.Strings.StringTable.CachedString6126());
				return new List<Core.IProperties>();
			}
			var RowsD = new List<List<object>>();
			foreach (var v in u.Rows())
			{
				var RowD = new List<object>();
				foreach (var w in u.Columns())
				{
					if (r) RowD.Add(CellModelMapper.GetCellValue(t.Cell(v.RowNumber(), w.ColumnNumber())));
					else RowD.Add(CellModelMapper.ToCellData(t.Cell(v.RowNumber(), w.ColumnNumber())));
				}
				RowsD.Add(RowD);
			}
			return RowsD.Select(A => new Models.MixedDataCollection { Items = A }).Cast<Core.IProperties>().ToList();
		}
		private IEnumerable<IXLWorksheet> WorksheetsToRead(IXLWorkbook o, string p)
		{
			if (!string.IsNullOrWhiteSpace(p))
			{
				// A missing sheet name makes the lookup throw. That is logged and turned into an
				// empty list.
				try { return new List<IXLWorksheet> { o.Worksheet(p) }; }
				catch
				{
					Logger.Write(App.Strings.StringTable.CachedString6127());
					return new List<IXLWorksheet>();
				}
			}
			return o.Worksheets;
		}
		private IXLRange RangeToRead(IXLWorksheet o, string p)
		{
			if (!string.IsNullOrWhiteSpace(p))
			{
				try { return o.Range(p); }
				catch { return null; }
			}
			// With no address, the range is the bounding box from the first used cell to the last
			// one. An empty sheet gives null.
			var q = o.FirstCellUsed();
			if (q == null) return null;
			return o.Range(q.Address, o.LastCellUsed().Address);
		}
		/// <summary>
		/// The first row supplies property names, so at least one header row and one data row are
		/// needed. Each later row creates an instance and sets only the first min(header count, row
		/// length) columns. With 3 headers and a 2-item row, only the first two properties are set.
		/// </summary>
		private List<Core.IProperties> RowCollection(List<Models.MixedDataCollection> o, System.Type p)
		{
			if (o.Count < 2) return new List<Core.IProperties>();
			if (p == null || p == typeof(Core.DefaultType)) return GetObject(o);
			else if (!typeof(Core.IProperties).IsAssignableFrom(p))
			{
				Logger.Write(string.Format(App.Strings.StringTable.CachedString6128(), p));
				return new List<Core.IProperties>();
			}
			var q = o.First().Items.Select(A => A.ToString()).ToList();
			return o.Skip(1).Select(A =>
			{
				var B = Activator.CreateInstance(p);
				for (int i = 0; i < Math.Min(q.Count(), (A.Items?.Count).Value); i++)
				{
					Diagnostics.ObjectExtensions.SetPropertyValue(B, q[i], A.Items[i]);
				}
				return B;
			}).OfType<Core.IProperties>().ToList();
		}
		/// <summary>
		/// Columns whose header matches a DefaultType property set that property. All other columns
		/// go into the Extra dictionary, where a repeated header keeps its last value.
		/// </summary>
		private List<Core.IProperties> GetObject(List<Models.MixedDataCollection> o)
		{
			if (o.Count < 2) return new List<Core.IProperties>();
			List<string> p = typeof(Core.DefaultType).GetProperties().Select(A => A.Name).ToList();
			var q = o.First().Items.Select(A => A.ToString()).ToList();
			return o.Skip(1).Select(A =>
			{
				var r = new Core.DefaultType();
				var s = new Dictionary<string, object>();
				for (int i = 0; i < Math.Min(q.Count(), (A.Items?.Count).Value); i++)
				{
					if (p.Contains(q[i])) Diagnostics.ObjectExtensions.SetPropertyValue(r, q[i], A.Items[i]);
					else s[q[i]] = A.Items[i];
				}
				r.Extra = s;
				return r;
			}).Cast<Core.IProperties>().ToList();
		}
		private string LastColumn(IXLWorkbook o, string p)
		{
			var q = WorksheetsToRead(o, p).FirstOrDefault();
			if (q == null) return App.Strings.StringTable.CachedString6129();
			// An empty sheet counts as column 1, so the end column is the first letter.
			var r = q.LastColumnUsed()?.ColumnNumber() ?? 1;
			return ConvertToLetters(r);
		}
		private int LastRow(IXLWorkbook o, string p)
		{
			var q = WorksheetsToRead(o, p).FirstOrDefault();
			// A missing sheet yields this fixed row number instead of a used-row count.
			if (q == null) return 1048576;
			return q.LastRowUsed()?.RowNumber() ?? 1;
		}
		/// <summary>
		/// Converts a 1-based column number to letters. For 28, (28-1)%26=1 gives B and (28-1)/26=1
		/// leaves 1. Then 0 gives A and 0 remains, so the result is AB.
		/// </summary>
		private string ConvertToLetters(int o)
		{
			int p = 0;
			string q = App.Strings.StringTable.Text9();
			while (o > 0)
			{
				p = (o - 1) % 26;
				q = Convert.ToChar(65 + p) + q;
				o = (o - p) / 26;
			}
			return q;
		}
		/// <summary>
		/// The sheet must already exist, because Worksheet(p) throws otherwise and the call returns
		/// false. Values are inserted without text conversion.
		/// </summary>
		public bool WriteRecordsToSheet(IXLWorkbook o, string p, List<Models.MixedDataCollection> q, Models.TableDefinition r)
		{
			if (q == null || q.Count == 0)
			{
				Logger.Write(App.Strings.StringTable.CachedString6118());
				return false;
			}
			try
			{
				var v = o.Worksheet(p);
				var w = r?.Address == null ? App.Strings.StringTable.CachedString6119() : CellAddressing.AddressFormatter.FormatCell(r.Address);
				if (string.IsNullOrWhiteSpace(w)) return false;
				v.Cell(w).InsertData(q.Select(A => A.Items.ToArray()).ToList());
				return true;
			}
			catch (Exception x)
			{
				Logger.Write(App.Strings.StringTable.CachedString6120() + p + App.Strings.StringTable.CachedString6121() + x.Message);
				return false;
			}
		}
		/// <summary>
		/// Copies ten text attributes onto the workbook properties through a fixed field-to-field
		/// mapping. Nothing happens if either argument is null.
		/// </summary>
		public void SetDocumentProperties(IXLWorkbook o, Models.TextAttributes p)
		{
			if (o != null && p != null)
			{
				o.Properties.Author = p.Header;
				o.Properties.Title = p.Footer;
				o.Properties.Subject = p.Title;
				o.Properties.Category = p.Subtitle;
				o.Properties.Keywords = p.Caption;
				o.Properties.Comments = p.Note;
				o.Properties.Status = p.Summary;
				o.Properties.LastModifiedBy = p.Description;
				o.Properties.Company = p.Source;
				o.Properties.Manager = p.Unit;
			}
		}
		public override bool TryCreateSource(object o, out DataModel.ElementCriterion p)
		{
			// A null source is accepted and given the default table criterion, matching the
			// default used by ReadRecords.
			if (o == null)
			{
				p = new Models.TableReference();
				return true;
			}
			return base.TryCreateSource(o, out p);
		}
	}
}

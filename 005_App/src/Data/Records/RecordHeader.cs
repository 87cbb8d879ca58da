/*
 * Pairs a title, weight and tolerance with a list of export entries as virtual pass-through
 * properties on a RecordBase-derived record.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Core;
using Data.Items;

namespace Data.Records;

public class RecordHeader : RecordBase, IRecord, IProperties, IDescribable
{
    public virtual string Title { get => title; set => title = value; }
    public virtual double Weight { get => weight; set => weight = value; }
    public virtual double Tolerance { get => tolerance; set => tolerance = value; }
    public virtual List<ExportItem> Entries { get => entries; set => entries = value; }

    /// <summary>
    /// The initial title comes from StringTable.GetEmptyText, which is called once per instance
    /// when the field initializer runs, before the constructor body.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string title = App.Strings.StringTable.GetEmptyText();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double weight = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double tolerance = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<ExportItem> entries = new List<ExportItem>();

    public RecordHeader() { }
}

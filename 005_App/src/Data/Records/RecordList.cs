/*
 * Wraps a single list of export items that starts empty for each instance; assigning Items
 * replaces the whole list reference.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Core;
using Data.Items;

namespace Data.Records;

public class RecordList : RecordBase, IRecord, IProperties, IDescribable
{
    public virtual List<ExportItem> Items { get => items; set => items = value; }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<ExportItem> items = new List<ExportItem>();

    public RecordList() { }
}

/*
 * Groups an origin holder, a monitored threshold, a sort mode, a list of export items and a limit
 * on a RecordBase-derived record. Each is a virtual property over a private field.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Core;
using Data.Items;
using Options;
using PropertyTags;
using RecordContracts;

namespace Data.Records;

public class RecordDetail : RecordBase, IRecord, IProperties, IDescribable, INotifyChanged, IConfigurable
{
    /// <summary>
    /// Each instance creates its own ValueHolder in the field initializer, so two records never
    /// share an origin unless a caller assigns the same object to both.
    /// </summary>
    public virtual Sheets.ValueHolder Origin { get => origin; set => origin = value; }

    [Monitored]
    public virtual double Threshold { get => threshold; set => threshold = value; }

    public virtual SortOrder Mode { get => mode; set => mode = value; }
    public virtual List<ExportItem> Records { get => records; set => records = value; }
    public virtual double Limit { get => limit; set => limit = value; }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Sheets.ValueHolder origin = new Sheets.ValueHolder();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double threshold = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private SortOrder mode = SortOrder.Value0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<ExportItem> records = new List<ExportItem>();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double limit = 0;

    public RecordDetail() { }
}

/*
 * Holds an anchor holder, a monitored distance, a direction, a list of export items and two
 * further doubles on a RecordBase-derived record that implements INotifyChanged and IConfigurable.
 * Every property is a virtual pass-through to a private field. No setter here raises a
 * notification itself.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Core;
using Data.Items;
using Options;
using PropertyTags;
using RecordContracts;

namespace Data.Records;

public class ExtendedRecordDetail : RecordBase, IRecord, IProperties, IDescribable, INotifyChanged, IConfigurable
{
    public virtual Sheets.ValueHolder Anchor { get => anchor; set => anchor = value; }

    [Monitored]
    public virtual double Distance { get => distance; set => distance = value; }

    public virtual MeasureType Direction { get => direction; set => direction = value; }
    /// <summary>
    /// Segments starts as an empty list owned by this instance, and the setter replaces the
    /// reference without a null check.
    /// </summary>
    public virtual List<ExportItem> Segments { get => segments; set => segments = value; }

    [Display]
    public virtual double Ratio { get => ratio; set => ratio = value; }

    public virtual double Bias { get => bias; set => bias = value; }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Sheets.ValueHolder anchor = new Sheets.ValueHolder();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double distance = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private MeasureType direction = MeasureType.Value0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<ExportItem> segments = new List<ExportItem>();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double ratio = 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double bias = 0;

    public ExtendedRecordDetail() { }
}

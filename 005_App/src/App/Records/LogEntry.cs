/*
 * Mutable log record that exposes Name, Status and Timestamp through explicit IStampRecord members
 * under that interface's own names.
 */
using System;
using App.Stamps;
using App.Strings;
using Core;

namespace App.Records;

public class LogEntry : IStampRecord, IDescribable
{
    string IStampRecord.Label => Name;

    StampKind IStampRecord.Kind => Status;

    DateTime IStampRecord.Stamped => Timestamp;

    public virtual string Name { get; set; } = StringTable.GetEmptyText();

    public virtual StampKind Status { get; set; } = StampKind.Value0;

    /// <summary>
    /// Defaults to the UTC time at which the entry is constructed.
    /// </summary>
    public virtual DateTime Timestamp { get; set; } = DateTime.UtcNow;

    public virtual string Description { get; set; } = StringTable.GetEmptyText();
}

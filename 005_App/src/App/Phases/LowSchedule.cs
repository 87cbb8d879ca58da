/*
 * Holds a record of three exposed rates and a fixed list of curves, reported through IPhaseSource
 * as code Value0. CompactSchedule has the same fields, but it uses code Value22 and has no
 * [Exposed] marks.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Annotations;
using Core;
using Geometry;

namespace App.Phases;

public class LowSchedule : RecordBase, IPhaseSource, IProperties, IDescribable, IDescribed2 {
    public virtual PhaseCode Kind { get; } = PhaseCode.Value0;
    [Exposed]
    public virtual double Rate1 { get; }
    [Exposed]
    public virtual double Rate2 { get; }
    [Exposed]
    public virtual double Rate3 { get; }
    public virtual ReadOnlyCollection<Curve2> Items { get; }
    // IPhaseSource names the record's code and curves Code and Elements.
    PhaseCode IPhaseSource.Code => Kind;
    ReadOnlyCollection<Curve2> IPhaseSource.Elements => Items;

    public LowSchedule(double rate1, double rate2, double rate3, IEnumerable<Curve2> items) {
        Rate1 = rate1;
        Rate2 = rate2;
        Rate3 = rate3;
        // Items is a read-only snapshot of the sequence taken here, and a null items argument
        // throws.
        Items = items.ToList().AsReadOnly();
    }
}

/*
 * Holds a record of two exposed rates and a fixed list of curves, reported through IPhaseSource as
 * code Value6.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Annotations;
using Core;
using Geometry;

namespace App.Phases;

public class SimpleSchedule : RecordBase, IPhaseSource, IProperties, IDescribable, IDescribed2 {
    public virtual PhaseCode Kind { get; } = PhaseCode.Value6;
    [Exposed]
    public virtual double Rate1 { get; }
    [Exposed]
    public virtual double Rate2 { get; }
    public virtual ReadOnlyCollection<Curve2> Items { get; }
    // IPhaseSource names the record's code and curves Code and Elements.
    PhaseCode IPhaseSource.Code => Kind;
    ReadOnlyCollection<Curve2> IPhaseSource.Elements => Items;

    public SimpleSchedule(double rate1, double rate2, IEnumerable<Curve2> items) {
        Rate1 = rate1;
        Rate2 = rate2;
        // Items is copied from the sequence here, and a null items argument throws.
        Items = items.ToList().AsReadOnly();
    }
}

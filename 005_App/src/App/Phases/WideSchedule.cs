/*
 * Holds a record of seven rates and a fixed list of curves, reported through IPhaseSource as code
 * Value3, the same code ShortSchedule uses. It mirrors ExtendedSchedule without IsEnabled.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Annotations;
using Core;
using Geometry;

namespace App.Phases;

public class WideSchedule : RecordBase, IPhaseSource, IProperties, IDescribable, IDescribed2 {
    public virtual PhaseCode Kind { get; } = PhaseCode.Value3;
    [Exposed]
    public virtual double Rate1 { get; }
    [Exposed]
    public virtual double Rate2 { get; }
    [Exposed]
    public virtual double Rate3 { get; }
    [Exposed]
    public virtual double Rate4 { get; }
    /// <summary>
    /// Rate5 alone is marked [ReadOnly] instead of [Exposed], as in ExtendedSchedule.
    /// </summary>
    [ReadOnly]
    public virtual double Rate5 { get; }
    [Exposed]
    public virtual double Rate6 { get; }
    [Exposed]
    public virtual double Rate7 { get; }
    public virtual ReadOnlyCollection<Curve2> Items { get; }
    // IPhaseSource names the record's code and curves Code and Elements.
    PhaseCode IPhaseSource.Code => Kind;
    ReadOnlyCollection<Curve2> IPhaseSource.Elements => Items;

    public WideSchedule(double rate1, double rate2, double rate3, double rate4, double rate5, double rate6, double rate7, IEnumerable<Curve2> items) {
        Rate1 = rate1;
        Rate2 = rate2;
        Rate3 = rate3;
        Rate4 = rate4;
        Rate5 = rate5;
        Rate6 = rate6;
        Rate7 = rate7;
        // ToList takes a snapshot, so edits to the caller's collection after construction do not
        // reach Items, and a null sequence throws.
        Items = items.ToList().AsReadOnly();
    }
}

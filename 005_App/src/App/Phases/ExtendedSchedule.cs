/*
 * Holds a record of seven rates, an enabled flag and a fixed list of curves, reported through
 * IPhaseSource as code Value5. It has the same rates as WideSchedule plus IsEnabled, and every
 * value is fixed by the constructor.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Annotations;
using Core;
using Geometry;

namespace App.Phases;

public class ExtendedSchedule : RecordBase, IPhaseSource, IProperties, IDescribable, IDescribed2 {
    public virtual PhaseCode Kind { get; } = PhaseCode.Value5;
    [Exposed]
    public virtual double Rate1 { get; }
    [Exposed]
    public virtual double Rate2 { get; }
    [Exposed]
    public virtual double Rate3 { get; }
    [Exposed]
    public virtual double Rate4 { get; }
    /// <summary>
    /// Rate5 alone is marked [ReadOnly] rather than [Exposed], the same split that WideSchedule
    /// uses.
    /// </summary>
    [ReadOnly]
    public virtual double Rate5 { get; }
    [Exposed]
    public virtual double Rate6 { get; }
    [Exposed]
    public virtual double Rate7 { get; }
    public virtual bool IsEnabled { get; }
    public virtual ReadOnlyCollection<Curve2> Items { get; }
    // IPhaseSource names the record's code and curves Code and Elements.
    PhaseCode IPhaseSource.Code => Kind;
    ReadOnlyCollection<Curve2> IPhaseSource.Elements => Items;

    public ExtendedSchedule(double rate1, double rate2, double rate3, double rate4, double rate5, double rate6, double rate7, bool isEnabled, IEnumerable<Curve2> items) {
        Rate1 = rate1;
        Rate2 = rate2;
        Rate3 = rate3;
        Rate4 = rate4;
        Rate5 = rate5;
        Rate6 = rate6;
        Rate7 = rate7;
        IsEnabled = isEnabled;
        // ToList snapshots the curves, so the caller can change its own collection afterwards
        // without affecting Items, and a null sequence throws.
        Items = items.ToList().AsReadOnly();
    }
}

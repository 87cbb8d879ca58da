/*
 * Holds a record of six exposed rates and a fixed list of curves, reported through IPhaseSource as
 * code Value3. It matches BoundedSchedule without IsEnabled, and it shares its code with
 * WideSchedule, so Code alone does not tell these two records apart.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Annotations;
using Core;
using Geometry;

namespace App.Phases;

public class ShortSchedule : RecordBase, IPhaseSource, IProperties, IDescribable, IDescribed2 {
    public virtual PhaseCode Kind { get; } = PhaseCode.Value3;
    [Exposed]
    public virtual double Rate1 { get; }
    [Exposed]
    public virtual double Rate2 { get; }
    [Exposed]
    public virtual double Rate3 { get; }
    [Exposed]
    public virtual double Rate4 { get; }
    [Exposed]
    public virtual double Rate5 { get; }
    [Exposed]
    public virtual double Rate6 { get; }
    public virtual ReadOnlyCollection<Curve2> Items { get; }
    // IPhaseSource names the record's code and curves Code and Elements.
    PhaseCode IPhaseSource.Code => Kind;
    ReadOnlyCollection<Curve2> IPhaseSource.Elements => Items;

    public ShortSchedule(double rate1, double rate2, double rate3, double rate4, double rate5, double rate6, IEnumerable<Curve2> items) {
        Rate1 = rate1;
        Rate2 = rate2;
        Rate3 = rate3;
        Rate4 = rate4;
        Rate5 = rate5;
        Rate6 = rate6;
        // ToList snapshots the curves, so later changes to the caller's collection are not seen,
        // and a null sequence throws.
        Items = items.ToList().AsReadOnly();
    }
}

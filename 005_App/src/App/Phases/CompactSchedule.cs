/*
 * Holds a record of three rates and a fixed list of curves, reported through IPhaseSource as code
 * Value22.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core;
using Geometry;

namespace App.Phases;

public class CompactSchedule : RecordBase, IPhaseSource, IProperties, IDescribable, IDescribed2 {
    public virtual PhaseCode Kind { get; } = PhaseCode.Value22;
    /// <summary>
    /// None of these rates carries [Exposed], unlike the three rates of LowSchedule, which has the
    /// same shape.
    /// </summary>
    public virtual double Rate1 { get; }
    public virtual double Rate2 { get; }
    public virtual double Rate3 { get; }
    public virtual ReadOnlyCollection<Curve2> Items { get; }
    // IPhaseSource names the record's code and curves Code and Elements.
    PhaseCode IPhaseSource.Code => Kind;
    ReadOnlyCollection<Curve2> IPhaseSource.Elements => Items;

    public CompactSchedule(double rate1, double rate2, double rate3, IEnumerable<Curve2> items) {
        Rate1 = rate1;
        Rate2 = rate2;
        Rate3 = rate3;
        // Items is a read-only snapshot taken here, and a null sequence throws.
        Items = items.ToList().AsReadOnly();
    }
}

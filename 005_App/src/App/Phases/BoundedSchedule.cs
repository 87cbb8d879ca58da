/*
 * Holds one record of six rates, an enabled flag and a fixed list of curves, and hands it to phase
 * consumers through IPhaseSource. Every value is set once in the constructor, and no property has
 * a setter.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Annotations;
using Core;
using Geometry;

namespace App.Phases;

public class BoundedSchedule : RecordBase, IPhaseSource, IProperties, IDescribable, IDescribed2 {
    /// <summary>
    /// Fixed at PhaseCode.Value4, the same code FullSchedule carries, so Code alone does not tell
    /// the two records apart.
    /// </summary>
    public virtual PhaseCode Kind { get; } = PhaseCode.Value4;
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
    public virtual bool IsEnabled { get; }
    public virtual ReadOnlyCollection<Curve2> Items { get; }
    // IPhaseSource names the record's code and curves Code and Elements.
    PhaseCode IPhaseSource.Code => Kind;
    ReadOnlyCollection<Curve2> IPhaseSource.Elements => Items;

    public BoundedSchedule(double rate1, double rate2, double rate3, double rate4, double rate5, double rate6, bool isEnabled, IEnumerable<Curve2> items) {
        Rate1 = rate1;
        Rate2 = rate2;
        Rate3 = rate3;
        Rate4 = rate4;
        Rate5 = rate5;
        Rate6 = rate6;
        IsEnabled = isEnabled;
        // ToList copies the sequence, so later changes to the caller's collection never reach
        // Items, and a null items argument throws.
        Items = items.ToList().AsReadOnly();
    }
}

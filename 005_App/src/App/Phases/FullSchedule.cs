/*
 * Holds a record of six rates, an enabled flag and a fixed list of curves, reported through
 * IPhaseSource as code Value4. It matches BoundedSchedule in shape and code, except that Rate6
 * here carries no [Exposed] attribute.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Annotations;
using Core;
using Geometry;

namespace App.Phases;

public class FullSchedule : RecordBase, IPhaseSource, IProperties, IDescribable, IDescribed2 {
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
    /// <summary>
    /// Unlike Rate1 to Rate5, this rate has no [Exposed] mark.
    /// </summary>
    public virtual double Rate6 { get; }
    public virtual bool IsEnabled { get; }
    public virtual ReadOnlyCollection<Curve2> Items { get; }
    // IPhaseSource names the record's code and curves Code and Elements.
    PhaseCode IPhaseSource.Code => Kind;
    ReadOnlyCollection<Curve2> IPhaseSource.Elements => Items;

    public FullSchedule(double rate1, double rate2, double rate3, double rate4, double rate5, double rate6, bool isEnabled, IEnumerable<Curve2> items) {
        Rate1 = rate1;
        Rate2 = rate2;
        Rate3 = rate3;
        Rate4 = rate4;
        Rate5 = rate5;
        Rate6 = rate6;
        IsEnabled = isEnabled;
        // Items is copied from the sequence here, so later edits to the caller's collection do not
        // show, and a null items argument throws.
        Items = items.ToList().AsReadOnly();
    }
}

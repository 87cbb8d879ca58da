/*
 * Groups other phase sources under double keys, together with a list of ints. It reports whatever
 * code the caller passes, and it has no curves of its own.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core;
using Geometry;

namespace App.Phases;

public class LookupSchedule : RecordBase, IPhaseSource, IProperties, IDescribable, IDescribed2 {
    /// <summary>
    /// The constructor overwrites this initializer, so Kind ends up as the caller's code.
    /// </summary>
    public virtual PhaseCode Kind { get; } = PhaseCode.Value9;
    public virtual List<int> Ids { get; set; }
    public virtual ReadOnlyDictionary<double, IPhaseSource> Lookup { get; }
    public virtual ReadOnlyCollection<Curve2> Items { get; }
    // IPhaseSource names the record's code and curves Code and Elements.
    PhaseCode IPhaseSource.Code => Kind;
    ReadOnlyCollection<Curve2> IPhaseSource.Elements => Items;

    public LookupSchedule(IDictionary<double, IPhaseSource> lookup, List<int> ids, PhaseCode kind) {
        // The wrapper does not copy lookup, so later changes to that dictionary show through, and
        // a null lookup throws.
        Lookup = new ReadOnlyDictionary<double, IPhaseSource>(lookup);
        // Elements is always empty for this record.
        Items = new List<Curve2>().AsReadOnly();
        // Ids keeps the caller's own list, and its public setter allows replacing it later.
        Ids = ids;
        Kind = kind;
    }
}

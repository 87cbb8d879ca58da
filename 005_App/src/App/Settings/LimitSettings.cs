/*
 * Settings record with a label, four SortKind states that each start at Value0, and four numeric
 * values. Three of the values carry [Child] and the last carries [Secondary].
 */
using App.Annotations;
using App.Comparison;
using Core;

namespace App.Settings;

public class LimitSettings : RecordBase, IComparableRecord, IDescribable
{
    public override string Label { get; set; }

    public virtual SortKind FirstState { get; set; } = SortKind.Value0;

    public virtual SortKind SecondState { get; set; } = SortKind.Value0;

    public virtual SortKind ThirdState { get; set; } = SortKind.Value0;

    public virtual SortKind FourthState { get; set; } = SortKind.Value0;

    /// <summary>
    /// Starts at zero, like every value here.
    /// </summary>
    [Child]
    public virtual double FirstValue { get; set; }

    [Child]
    public virtual double SecondValue { get; set; }

    [Child]
    public virtual double ThirdValue { get; set; }

    [Secondary]
    public virtual double FourthValue { get; set; }
}

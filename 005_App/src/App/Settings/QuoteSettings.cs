/*
 * Settings record with a label, three ratios marked [Child], three offsets marked [Secondary] and
 * six SortKind levels. Every level starts at Value0.
 */
using App.Annotations;
using App.Comparison;
using Core;

namespace App.Settings;

public class QuoteSettings : RecordBase, IComparableRecord, IDescribable
{
    public override string Label { get; set; }

    /// <summary>
    /// Ratios and offsets form matching first, second and third sets, and all start at zero.
    /// </summary>
    [Child]
    public virtual double FirstRatio { get; set; }

    [Child]
    public virtual double SecondRatio { get; set; }

    [Child]
    public virtual double ThirdRatio { get; set; }

    [Secondary]
    public virtual double FirstOffset { get; set; }

    [Secondary]
    public virtual double SecondOffset { get; set; }

    [Secondary]
    public virtual double ThirdOffset { get; set; }

    public virtual SortKind FirstLevel { get; set; } = SortKind.Value0;

    public virtual SortKind SecondLevel { get; set; } = SortKind.Value0;

    public virtual SortKind ThirdLevel { get; set; } = SortKind.Value0;

    public virtual SortKind FourthLevel { get; set; } = SortKind.Value0;

    public virtual SortKind FifthLevel { get; set; } = SortKind.Value0;

    public virtual SortKind SixthLevel { get; set; } = SortKind.Value0;
}

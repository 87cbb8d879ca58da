/*
 * Settings record holding a label and twelve independent boolean flags. Each flag defaults to
 * false and has no link to any other member.
 */
using App.Comparison;
using Core;

namespace App.Settings;

public class FlagSettings : RecordBase, IComparableRecord, IDescribable
{
    /// <summary>
    /// Overrides the RecordBase label with a plain settable property.
    /// </summary>
    public override string Label { get; set; }

    public virtual bool FlagOne { get; set; }

    public virtual bool FlagTwo { get; set; }

    public virtual bool FlagThree { get; set; }

    public virtual bool FlagFour { get; set; }

    public virtual bool FlagFive { get; set; }

    public virtual bool FlagSix { get; set; }

    public virtual bool FlagSeven { get; set; }

    public virtual bool FlagEight { get; set; }

    public virtual bool FlagNine { get; set; }

    public virtual bool FlagTen { get; set; }

    public virtual bool FlagEleven { get; set; }

    public virtual bool FlagTwelve { get; set; }
}

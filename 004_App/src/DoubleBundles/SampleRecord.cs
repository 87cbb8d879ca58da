/*
 * Holds sampling settings, count, rate, delay, period, phase and offset, as read-only SingleOrder
 * doubles fixed at construction.
 */
using App.Items;

namespace DoubleBundles;

/// <summary>
/// サンプリング設定を保持するクラス
/// </summary>
public class SampleRecord : ModelBase, IDoubleSet, ComponentHost, IIdentified, IIndexed
{
    [SingleOrder]
    public virtual double Count { get; }
    [SingleOrder]
    public virtual double Rate { get; }
    [SingleOrder]
    public virtual double Delay { get; }
    [SingleOrder]
    public virtual double Period { get; }
    [SingleOrder]
    public virtual double Phase { get; }
    [SingleOrder]
    public virtual double Offset { get; }

    /// <summary>
    /// Count is a double like the rest, so a fractional count is stored as given; no value is
    /// derived or validated.
    /// </summary>
    public SampleRecord(double count, double rate, double delay, double period, double phase, double offset)
    {
        Count = count;
        Rate = rate;
        Delay = delay;
        Period = period;
        Phase = phase;
        Offset = offset;
    }
}

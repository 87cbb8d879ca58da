/*
 * Holds lower and upper limits with four statistics, mean, variance, skew and kurtosis, as
 * read-only SingleOrder doubles set only in the constructor.
 */
using App.Items;

namespace DoubleBundles;

/// <summary>
/// 上下限と統計値を保持するクラス
/// </summary>
public class LimitRecord : ModelBase, IDoubleSet, ComponentHost, IIdentified, IIndexed
{
    [SingleOrder]
    public virtual double Low { get; }
    [SingleOrder]
    public virtual double High { get; }
    [SingleOrder]
    public virtual double Mean { get; }
    [SingleOrder]
    public virtual double Variance { get; }
    [SingleOrder]
    public virtual double Skew { get; }
    [SingleOrder]
    public virtual double Kurtosis { get; }

    /// <summary>
    /// Values are stored as passed, so a low above the high, or a negative variance, is kept as
    /// given.
    /// </summary>
    public LimitRecord(double low, double high, double mean, double variance, double skew, double kurtosis)
    {
        Low = low;
        High = high;
        Mean = mean;
        Variance = variance;
        Skew = skew;
        Kurtosis = kurtosis;
    }
}

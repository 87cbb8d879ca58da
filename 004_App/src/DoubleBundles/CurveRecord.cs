/*
 * Holds five curve coefficients, gain, bias, slope, intercept and threshold, as read-only
 * SingleOrder doubles fixed at construction.
 */
using App.Items;

namespace DoubleBundles;

/// <summary>
/// 曲線の係数を保持するクラス
/// </summary>
public class CurveRecord : ModelBase, IDoubleSet, ComponentHost, IIdentified, IIndexed
{
    [SingleOrder]
    public virtual double Gain { get; }
    [SingleOrder]
    public virtual double Bias { get; }
    [SingleOrder]
    public virtual double Slope { get; }
    [SingleOrder]
    public virtual double Intercept { get; }
    [SingleOrder]
    public virtual double Threshold { get; }

    /// <summary>
    /// Copies each argument straight to its property; nothing is computed from the coefficients
    /// here.
    /// </summary>
    public CurveRecord(double gain, double bias, double slope, double intercept, double threshold)
    {
        Gain = gain;
        Bias = bias;
        Slope = slope;
        Intercept = intercept;
        Threshold = threshold;
    }
}

/*
 * Pairs a Sample with two doubles, alpha and beta, all set once in the constructor.
 */
using App.Items;

namespace DoubleBundles;

/// <summary>
/// サンプルと2つの値を保持するクラス
/// </summary>
public class ScoredRecord : ModelBase, IDoubleSet, ComponentHost, IIdentified, IIndexed
{
    /// <summary>
    /// Unlike the two numbers, this property has no SingleOrder attribute.
    /// </summary>
    public virtual Sample Source { get; }
    [SingleOrder]
    public virtual double Alpha { get; }
    [SingleOrder]
    public virtual double Beta { get; }

    public ScoredRecord(Sample source, double alpha, double beta)
    {
        Source = source;
        Alpha = alpha;
        Beta = beta;
    }
}

/*
 * Pairs positions with weights matched by index, built from two sequences or from a single
 * position given weight 1.
 */
using System.Collections.Generic;
using System.Linq;
using App.Items;

namespace Portfolio;

/// <summary>
/// 要素と重みの組を保持するクラス
/// </summary>
public class WeightedBasket : ModelBase, IValueHolder, ComponentHost, IIdentified, IIndexed
{
    public virtual IReadOnlyList<Position> Positions { get; } = new List<Position>();

    [ExtendedName]
    public virtual IReadOnlyList<double> Weights { get; } = new List<double>();

    /// <summary>
    /// ToList copies each sequence, so later source changes do not show; a null argument leaves the
    /// property null, replacing the empty default.
    /// </summary>
    public WeightedBasket(IEnumerable<Position>? positions, IEnumerable<double>? weights)
    {
        Positions = positions != null ? positions.ToList() : null;
        Weights = weights != null ? weights.ToList() : null;
    }

    /// <summary>
    /// 単一の要素を重み1で変換する
    /// </summary>
    public static explicit operator WeightedBasket(Position position)
    {
        return new WeightedBasket(new List<Position> { position }, new double[] { 1d });
    }
}

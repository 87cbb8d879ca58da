/*
 * Holds weighted entries, built from a WeightedBasket by an explicit conversion that pairs
 * positions with weights by index.
 */
using System.Collections.Generic;

namespace Portfolio;

/// <summary>
/// 重み付きの要素一覧を保持するクラス
/// </summary>
public class PositionSet : ModelBase
{
    public virtual List<PositionEntry> Items { get; set; } = new List<PositionEntry>();

    public PositionSet()
    {
    }

    /// <summary>
    /// 各要素に重みと重み付きの値を付けて変換する
    /// </summary>
    public static explicit operator PositionSet?(WeightedBasket? basket)
    {
        //nullチェック
        if (basket == null) return null;

        List<PositionEntry> items = new List<PositionEntry>();
        for (int i = 0; i < basket.Positions.Count; i++)
        {
            Position position = basket.Positions[i];
            double ratio = basket.Weights[i];
            // Amount is the ratio times the position's own Weight: 0.5 and 4 give 2; an unset
            // Weight (NaN) gives NaN.
            items.Add(new PositionEntry
            {
                Position = position,
                Ratio = ratio,
                Amount = ratio * position.Weight
            });
        }

        // New dictionary and set, so editing the result's tags or extended properties leaves the
        // basket's untouched; Position objects stay shared.
        return new PositionSet
        {
            Items = items,
            ExtendedProperties = new Dictionary<string, object>(basket.ExtendedProperties),
            Id = basket.Id,
            Tags = new HashSet<string>(basket.Tags),
            UpgradeManager = new UpgradeManager(basket.UpgradeManager)
        };
    }
}

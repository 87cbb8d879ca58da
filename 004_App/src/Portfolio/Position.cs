/*
 * Mutable holder of a weight and a list of persistable contributions; the weight starts as NaN
 * until it is set.
 */
using System.Collections.Generic;
using App.Items;

namespace Portfolio;

/// <summary>
/// 重みと構成要素を保持するクラス
/// </summary>
public class Position : ModelBase, IValueHolder, ComponentHost, IIdentified
{
    [ItemFifteen]
    public virtual double Weight { get; set; } = double.NaN;

    public virtual List<IPersistable> Contributions { get; set; } = new List<IPersistable>();

    public Position()
    {
    }
}

/*
 * Holds minimum and maximum X, Y and Z as six read-only SingleOrder doubles set in the
 * constructor.
 */
using App.Items;

namespace DoubleBundles;

/// <summary>
/// XYZの最小値と最大値を保持するクラス
/// </summary>
public class RangeRecord : ModelBase, IDoubleSet, ComponentHost, IIdentified, IIndexed
{
    [SingleOrder]
    public virtual double MinX { get; }
    [SingleOrder]
    public virtual double MinY { get; }
    [SingleOrder]
    public virtual double MinZ { get; }
    [SingleOrder]
    public virtual double MaxX { get; }
    [SingleOrder]
    public virtual double MaxY { get; }
    [SingleOrder]
    public virtual double MaxZ { get; }

    /// <summary>
    /// All the minimums come before the maximums; values are kept unchecked, so a min above its max
    /// survives.
    /// </summary>
    public RangeRecord(double minX, double minY, double minZ, double maxX, double maxY, double maxZ)
    {
        MinX = minX;
        MinY = minY;
        MinZ = minZ;
        MaxX = maxX;
        MaxY = maxY;
        MaxZ = maxZ;
    }
}

/*
 * Holds a pair of 3D points, start XYZ then end XYZ, as six read-only SingleOrder doubles fixed
 * when constructed.
 */
using App.Items;

namespace DoubleBundles;

/// <summary>
/// 始点と終点のXYZを保持するクラス
/// </summary>
public class OffsetRecord : ModelBase, IDoubleSet, ComponentHost, IIdentified, IIndexed
{
    [SingleOrder]
    public virtual double StartX { get; }
    [SingleOrder]
    public virtual double StartY { get; }
    [SingleOrder]
    public virtual double StartZ { get; }
    [SingleOrder]
    public virtual double EndX { get; }
    [SingleOrder]
    public virtual double EndY { get; }
    [SingleOrder]
    public virtual double EndZ { get; }

    /// <summary>
    /// The parameter order is start x, y, z, then end x, y, z; swapping the two groups silently
    /// reverses the offset.
    /// </summary>
    public OffsetRecord(double startX, double startY, double startZ, double endX, double endY, double endZ)
    {
        StartX = startX;
        StartY = startY;
        StartZ = startZ;
        EndX = endX;
        EndY = endY;
        EndZ = endZ;
    }
}

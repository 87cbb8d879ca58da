/*
 * Holds rotation and scale, pitch, yaw and roll followed by per-axis scale factors, as six
 * read-only SingleOrder doubles fixed at construction.
 */
using App.Items;

namespace DoubleBundles;

/// <summary>
/// 回転と拡大率を保持するクラス
/// </summary>
public class SpanRecord : ModelBase, IDoubleSet, ComponentHost, IIdentified, IIndexed
{
    [SingleOrder]
    public virtual double Pitch { get; }
    [SingleOrder]
    public virtual double Yaw { get; }
    [SingleOrder]
    public virtual double Roll { get; }
    [SingleOrder]
    public virtual double ScaleX { get; }
    [SingleOrder]
    public virtual double ScaleY { get; }
    [SingleOrder]
    public virtual double ScaleZ { get; }

    /// <summary>
    /// Rotation comes first, then scale X, Y, Z; values are stored as given, with no unit
    /// conversion or normalization.
    /// </summary>
    public SpanRecord(double pitch, double yaw, double roll, double scaleX, double scaleY, double scaleZ)
    {
        Pitch = pitch;
        Yaw = yaw;
        Roll = roll;
        ScaleX = scaleX;
        ScaleY = scaleY;
        ScaleZ = scaleZ;
    }
}

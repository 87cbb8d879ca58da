/*
 * Holds dimensions, width, height, depth and margin, as four read-only SingleOrder doubles set
 * once in the constructor.
 */
using App.Items;

namespace DoubleBundles;

/// <summary>
/// 寸法を保持するクラス
/// </summary>
public class SizeRecord : ModelBase, IDoubleSet, ComponentHost, IIdentified, IIndexed
{
    [SingleOrder]
    public virtual double Width { get; }
    [SingleOrder]
    public virtual double Height { get; }
    [SingleOrder]
    public virtual double Depth { get; }
    [SingleOrder]
    public virtual double Margin { get; }

    /// <summary>
    /// The arguments are stored unchanged; margin is not added to any dimension here.
    /// </summary>
    public SizeRecord(double width, double height, double depth, double margin)
    {
        Width = width;
        Height = height;
        Depth = depth;
        Margin = margin;
    }
}

/*
 * Holds eight color values, red, green, blue, alpha, tint, shade, gloss and sheen, as read-only
 * doubles marked SingleOrder and set once by the constructor.
 */
using App.Items;

namespace DoubleBundles;

/// <summary>
/// 色に関する値を保持するクラス
/// </summary>
public class ColorRecord : ModelBase, IDoubleSet, ComponentHost, IIdentified, IIndexed
{
    [SingleOrder]
    public virtual double ColorRed { get; }
    [SingleOrder]
    public virtual double ColorGreen { get; }
    [SingleOrder]
    public virtual double ColorBlue { get; }
    [SingleOrder]
    public virtual double ColorAlpha { get; }
    [SingleOrder]
    public virtual double Tint { get; }
    [SingleOrder]
    public virtual double Shade { get; }
    [SingleOrder]
    public virtual double Gloss { get; }
    [SingleOrder]
    public virtual double Sheen { get; }

    /// <summary>
    /// Stores the arguments as given, in declaration order; there is no validation, so out-of-range
    /// or NaN values pass through unchanged.
    /// </summary>
    public ColorRecord(double colorRed, double colorGreen, double colorBlue, double colorAlpha,
        double tint, double shade, double gloss, double sheen)
    {
        ColorRed = colorRed;
        ColorGreen = colorGreen;
        ColorBlue = colorBlue;
        ColorAlpha = colorAlpha;
        Tint = tint;
        Shade = shade;
        Gloss = gloss;
        Sheen = sheen;
    }
}

/*
 * Material enums and a density contract: a kind with five members, a shade with four, a code with
 * fifty and a tag with twenty, all numbered implicitly from zero.
 */
namespace App.Materials
{
    public enum MaterialKind
    {
        Value0,
        Value1,
        Value2,
        Value3,
        Value4
    }

    public enum MaterialShade
    {
        Value0,
        Value1,
        Value2,
        Value3
    }

    /// <summary>
    /// Each of the fifty members equals its suffix, so casting an int outside 0 to 49 gives a value
    /// that Enum.IsDefined rejects.
    /// </summary>
    public enum MaterialCode
    {
        Value0,
        Value1,
        Value2,
        Value3,
        Value4,
        Value5,
        Value6,
        Value7,
        Value8,
        Value9,
        Value10,
        Value11,
        Value12,
        Value13,
        Value14,
        Value15,
        Value16,
        Value17,
        Value18,
        Value19,
        Value20,
        Value21,
        Value22,
        Value23,
        Value24,
        Value25,
        Value26,
        Value27,
        Value28,
        Value29,
        Value30,
        Value31,
        Value32,
        Value33,
        Value34,
        Value35,
        Value36,
        Value37,
        Value38,
        Value39,
        Value40,
        Value41,
        Value42,
        Value43,
        Value44,
        Value45,
        Value46,
        Value47,
        Value48,
        Value49
    }
    /// <summary>
    /// Twenty members, numbered 0 to 19.
    /// </summary>
    public enum MaterialTag
    {

        Value0,
        Value1,
        Value2,
        Value3,
        Value4,
        Value5,
        Value6,
        Value7,
        Value8,
        Value9,
        Value10,
        Value11,
        Value12,
        Value13,
        Value14,
        Value15,
        Value16,
        Value17,
        Value18,
        Value19
    }

    /// <summary>
    /// Density is a plain settable double, and the contract fixes no unit or range for it.
    /// </summary>
    public interface IMaterialDensity : Core.IProperties, Core.IDescribable
    {
        double Density
        {
            get;
            set;
        }
    }
}

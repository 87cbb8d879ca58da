/*
 * Seven size enums numbered implicitly from zero: kind has 3 members, class 4, grade 4, rank 5,
 * tier 4, set 9 and range 13.
 */
namespace App.Sizes
{
    public enum SizeKind
    {
        Value0,
        Value1,
        Value2
    }

    public enum SizeClass
    {
        Value0,
        Value1,
        Value2,
        Value3
    }

    public enum SizeGrade
    {
        Value0,
        Value1,
        Value2,
        Value3
    }

    public enum SizeRank
    {
        Value0,
        Value1,
        Value2,
        Value3,
        Value4
    }

    public enum SizeTier
    {
        Value0,
        Value1,
        Value2,
        Value3
    }

    public enum SizeSet
    {
        Value0,
        Value1,
        Value2,
        Value3,
        Value4,
        Value5,
        Value6,
        Value7,
        Value8
    }

    /// <summary>
    /// Thirteen members, so a valid range value lies between 0 and 12.
    /// </summary>
    public enum SizeRange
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
        Value12
    }
}

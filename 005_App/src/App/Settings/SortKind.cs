/*
 * Sort enum with fourteen members, numbered 0 to 13, with Value0 as the default.
 */
namespace App.Settings
{
    public enum SortKind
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
        Value13
    }
}

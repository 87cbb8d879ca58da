/*
 * Four plain enums numbered implicitly from zero: KindA has three members, KindB six, KindC four
 * and KindD nine.
 */
namespace App.Kinds
{
    public enum KindA
    {
        Value0,
        Value1,
        Value2
    }

    public enum KindB
    {
        Value0,
        Value1,
        Value2,
        Value3,
        Value4,
        Value5
    }

    public enum KindC
    {
        Value0,
        Value1,
        Value2,
        Value3
    }

    public enum KindD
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
}

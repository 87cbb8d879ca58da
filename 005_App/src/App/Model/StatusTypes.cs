/*
 * Two status enums: a level with three members and a kind with five.
 */
namespace App.Model
{
    public enum StatusLevel
    {
        Value0,
        Value1,
        Value2
    }

    public enum StatusKind
    {
        Value0,
        Value1,
        Value2,
        Value3,
        Value4
    }
}

/*
 * Four priorities, numbered 0 to 3 in declaration order.
 */
namespace App.Priorities
{
    public enum PriorityLevel
    {
        Value0,
        Value1,
        Value2,
        Value3
    }
}

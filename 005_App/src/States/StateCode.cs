/*
 * Declares StateCode, with the values 0 to 4.
 */
namespace States
{
    public enum StateCode
    {
        Value0, Value1, Value2, Value3, Value4,
    }
}

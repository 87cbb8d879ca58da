/*
 * Declares FlagState, with the values 0 to 2; default(FlagState) is Value0.
 */
namespace Flags
{
    public enum FlagState
    {
        Value0, Value1, Value2,
    }
}

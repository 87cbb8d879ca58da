/*
 * Declares ModeKind, with the values 0 to 2.
 */
namespace Modes2
{
    public enum ModeKind
    {
        Value0, Value1, Value2,
    }
}

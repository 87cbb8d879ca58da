/*
 * Three-member mode enum, numbered 0 to 2, with Value0 as the default.
 */
namespace App.Modes
{
    public enum ModeKind
    {
        Value0,
        Value1,
        Value2
    }
}

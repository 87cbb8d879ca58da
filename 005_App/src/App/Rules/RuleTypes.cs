/*
 * Four rule enums with implicit values: kind and mode have five members each, scope has four and
 * target has seven.
 */
namespace App.Rules
{
    public enum RuleKind
    {
        Value0,
        Value1,
        Value2,
        Value3,
        Value4
    }

    public enum RuleMode
    {
        Value0,
        Value1,
        Value2,
        Value3,
        Value4
    }

    public enum RuleScope
    {
        Value0,
        Value1,
        Value2,
        Value3
    }

    public enum RuleTarget
    {
        Value0,
        Value1,
        Value2,
        Value3,
        Value4,
        Value5,
        Value6
    }
}

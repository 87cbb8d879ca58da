/*
 * Default is an alias for Value0, both 0. Because the two names share one value, ToString on that
 * value may return either name.
 */
namespace Levels
{
    public enum Kind
    {
        Value0, Value1, Value2, Value3, Value4,
        Default = Value0,
    }
}

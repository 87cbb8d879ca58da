/*
 * Declares UnitKind, with the values 0 to 2.
 */
namespace Units
{
    public enum UnitKind
    {
        Value0, Value1, Value2,
    }
}

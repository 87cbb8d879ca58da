namespace Shared.Codes
{
    /// <summary>
    /// The numeric values are explicit. Stored or compared integers depend on them, so never
    /// renumber existing members.
    /// </summary>
    public enum Severity
    {
        Value0 = 0,
        Value1 = 1,
        Value2 = 2,
        Value3 = 3,
        Value4 = 4
    }
}

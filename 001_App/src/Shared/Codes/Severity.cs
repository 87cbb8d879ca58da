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
        Value4 = 4,

        // A value against its earlier (or default) value: both there and different, new, or gone.
        Modified = Value0,
        Added = Value1, Og = Added,
        AddedEmpty = Value2, OG = AddedEmpty,
        Removed = Value3, OA = Removed,
        RemovedEmpty = Value4, Oa = RemovedEmpty,
    }
}

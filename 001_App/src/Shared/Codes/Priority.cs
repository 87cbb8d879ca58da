namespace Shared.Codes
{
    /// <summary>
    /// Numbering starts at 1, so default(Priority) is 0, which matches no named member. Treat an
    /// unset value as distinct from Value1.
    /// </summary>
    public enum Priority
    {
        Value1 = 1,
        // The name the chart options give their first value.
        Normal = Value1,
        Value2 = 2,
        Value3 = 3
    }
}

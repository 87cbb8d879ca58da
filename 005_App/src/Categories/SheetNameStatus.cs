namespace Categories
{
    /// <summary>
    /// Numbered implicitly from 0 to 6.
    /// </summary>
    public enum SheetNameStatus
    {
        Value0, Value1, Value2, Value3, Value4, Value5, Value6,
    }
}

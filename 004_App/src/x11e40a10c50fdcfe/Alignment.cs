namespace x11e40a10c50fdcfe
{
    /// <summary>How a filter group lines up its members.</summary>
    public enum Alignment
    {
        Default
    }
}

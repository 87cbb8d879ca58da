namespace x13383f442cc43c3f
{
    /// <summary>How a category's elements are referenced in a display.</summary>
    public enum ReferenceKind
    {
        Default
    }
}

namespace ReferenceKinds
{
    /// <summary>How a category's elements are referenced in a display.</summary>
    public enum ReferenceKind
    {
        Default
    }
}

namespace Metadata
{
    /// <summary>A value a filter key maps to (registry entries, links, labelled items).</summary>
    public interface Target2 { }
}

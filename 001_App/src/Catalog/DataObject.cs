namespace Catalog
{
    /// <summary>
    /// Marker of the items a result section lists (element, view, schedule, type and family references, property bags).
    /// </summary>
    public interface DataObject { }
}

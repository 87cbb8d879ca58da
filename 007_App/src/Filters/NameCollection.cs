namespace Filters
{
    /// <summary>Marker of a filter that matches names.</summary>
    public interface NameCollection { }
}

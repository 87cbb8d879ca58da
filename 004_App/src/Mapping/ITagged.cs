namespace Mapping
{
    /// <summary>Marker of a collection of tags.</summary>
    public interface ITagged { }
}

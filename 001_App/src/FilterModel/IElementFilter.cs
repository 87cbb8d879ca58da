namespace FilterModel
{
    /// <summary>
    /// Marker of the element filters that rows and filter models hold.
    /// </summary>
    public interface IElementFilter { }
}

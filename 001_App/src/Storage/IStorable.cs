namespace Storage
{
    /// <summary>
    /// Marker of the records that are kept in a project's store (tags, nodes, project items).
    /// </summary>
    public interface IStorable { }
}

namespace Records3
{
    /// <summary>
    /// Marker of the named tag-type records (label texts placed on centre lines).
    /// </summary>
    public interface INameable { }

    /// <summary>
    /// A fragment of a structure graph: node groups (child curves with their ids) and edge groups
    /// (link curves with their ids); GraphExtensions2.ConvertFragment turns each kind into bonds.
    /// </summary>
    public interface IFragment { }
}

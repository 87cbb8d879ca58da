namespace App.Graph
{
    /// <summary>
    /// Marker of the nodes that hold other nodes.
    /// </summary>
    public interface IIdentifiable { }
}

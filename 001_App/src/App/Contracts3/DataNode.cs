namespace App.Contracts3
{
    /// <summary>
    /// Marker of the data-node records (analytics nodes, node lists, file model nodes).
    /// </summary>
    public interface DataNode
    {
    }
}

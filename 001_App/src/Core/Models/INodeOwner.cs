namespace Core.Models
{
    /// <summary>
    /// Marker of the owner a node group points back at.
    /// </summary>
    public interface INodeOwner { }
}

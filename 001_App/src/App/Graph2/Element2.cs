namespace App.Graph2
{
    /// <summary>
    /// The option and strength records that a node links to (entities: their Name names the node).
    /// </summary>
    public interface Element2 : App.Contracts3.IEntity { }
}

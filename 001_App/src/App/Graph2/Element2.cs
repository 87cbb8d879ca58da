namespace App.Graph2
{
    /// <summary>
    /// Marker of the option and strength records that a node links to.
    /// </summary>
    public interface Element2 { }
}

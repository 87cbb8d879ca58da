namespace App.Parsing
{
    /// <summary>
    /// Marker of the entries an entry collection holds.
    /// </summary>
    public interface IStateful { }
}

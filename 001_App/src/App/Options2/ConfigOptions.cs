namespace App.Options2
{
    /// <summary>
    /// Marker of the layout hosts and element selections that carry configuration options.
    /// </summary>
    public interface ConfigOptions { }
}

namespace Configuration
{
    /// <summary>
    /// Marker of the settings types the pane registry loads at start-up and saves when the ribbon
    /// unloads.
    /// </summary>
    public interface IValidatable : App.Contracts3.IRecord
    {
        string Name { get; set; }
    }
}

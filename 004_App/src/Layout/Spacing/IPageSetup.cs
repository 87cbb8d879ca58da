namespace Layout.Spacing
{
    /// <summary>Marker of the page setup of a sheet.</summary>
    public interface IPageSetup { }
}

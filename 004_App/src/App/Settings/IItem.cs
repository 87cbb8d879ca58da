namespace App.Settings
{
    /// <summary>Marker of an item of an item list.</summary>
    public interface IItem { }
}

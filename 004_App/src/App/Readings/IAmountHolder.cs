namespace App.Readings
{
    /// <summary>Marker of a value that holds one amount.</summary>
    public interface IAmountHolder { }
}

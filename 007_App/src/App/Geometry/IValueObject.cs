namespace App.Geometry
{
    /// <summary>Marker of the value records (Dimensions, Range, DateStamp).</summary>
    public interface IValueObject { }
}

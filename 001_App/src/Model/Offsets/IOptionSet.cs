namespace Model.Offsets
{
    /// <summary>
    /// Marker of the offset, range, scale and weight option records.
    /// </summary>
    public interface IOptionSet { }
}

namespace Models
{
    /// <summary>
    /// Marker of the results of a conversion (entry lists and the records built from them).
    /// </summary>
    public interface ConvertedValue : App.Contracts3.IEntity { }
}

namespace Loading
{
    /// <summary>
    /// Marker of the records that carry a price or rate rule (price quotes, coefficient sets).
    /// </summary>
    public interface AbstractTypeRule : App.Contracts3.IEntity { }
}

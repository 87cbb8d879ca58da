namespace App.Contracts2
{
    /// <summary>
    /// Marker of the records that sort among each other (sort keys, ordered records and groups,
    /// measures); each also implements IComparable of IOrderable.
    /// </summary>
    public interface IOrderable { }
}

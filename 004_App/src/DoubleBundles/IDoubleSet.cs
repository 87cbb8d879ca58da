namespace DoubleBundles
{
    /// <summary>Marker of a record of a fixed set of numbers.</summary>
    public interface IDoubleSet { }
}

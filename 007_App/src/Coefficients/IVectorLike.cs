namespace Models2
{
    /// <summary>Marker of the coefficient sets (Coefficients/*), which Models2's quotes hold as terms.</summary>
    public interface IVectorLike { }
}

namespace Conversion
{
    /// <summary>
    /// Marker of the records that a valuation converts (bindings, nodes, series, ledger and order records).
    /// </summary>
    public interface ConversionInput { }
}

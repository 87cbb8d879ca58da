namespace TradeModels
{
    /// <summary>Marker of the trade records (TradeStats, TradeSummary), which the order models list.</summary>
    public interface ITrade { }
}

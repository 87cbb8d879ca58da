// PriceQuote.GetQuantity(), as BondAnalytics BuildRouteTree/MeasureRoute call it: the quote's
// amount (its only number).
namespace Loading
{
    public static class PriceQuoteExtensions
    {
        public static double GetQuantity(this PriceQuote quote) => quote.Amount;
    }
}

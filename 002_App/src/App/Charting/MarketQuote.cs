/*
 * Holds market data records for charting as four classes derived from DataEntityBase, with quote,
 * summary, depth and snapshot values kept as plain auto-properties. None of them has logic. Each
 * double or Vector3 property carries an attribute from Geometry.Metadata, and fields with the same
 * name can carry different attributes in different classes. Book-side values use Vector3 from
 * Geometry.Shapes instead of double.
 */
using Geometry.Metadata;
using Geometry.Shapes;

namespace App.Charting
{
    /// <summary>
    /// Top-of-book quote holding bid, ask, their sizes and open/high/low; it implements
    /// IQuoteSource, as MarketSummary does.
    /// </summary>
    public class MarketQuote : DataEntityBase, IQuoteSource
    {
        /// <summary>
        /// Overrides a member of DataEntityBase with no setter check, so it stays null until
        /// assigned.
        /// </summary>
        public override string Symbol { get; set; }

        [OmicronDescriptor]
        public virtual double Bid { get; set; }
        [ValueSet25]
        public virtual double BidSize { get; set; }
        [ValueSet25]
        public virtual double Ask { get; set; }
        [ValueSet34]
        public virtual double AskSize { get; set; }
        [DepthAttribute]
        public virtual double Open { get; set; }
        [ValueSet32]
        public virtual double High { get; set; }
        [ValueSet32]
        public virtual double Low { get; set; }
    }

    /// <summary>
    /// Also implements IQuoteSource, but overrides Label instead of Symbol as its text key.
    /// </summary>
    public class MarketSummary : DataEntityBase, IQuoteSource
    {
        public override string Label { get; set; }

        [OmicronDescriptor]
        public virtual double Last { get; set; }
        [ValueSet25]
        public virtual double LastSize { get; set; }
        [ValueSet25]
        public virtual double Volume { get; set; }
        [ValueSet34]
        public virtual double Vwap { get; set; }
        [DepthAttribute]
        public virtual double Change { get; set; }
    }

    /// <summary>
    /// Order book record keyed by Exchange, with bids, asks, trades and orders each held as a
    /// Vector3.
    /// </summary>
    public class MarketDepth : DataEntityBase, IOrderBookSide
    {
        public override string Exchange { get; set; }

        [OmicronDescriptor]
        public virtual double Spread { get; set; }
        [ValueSet25]
        public virtual double Midpoint { get; set; }

        [DepthAttribute]
        public virtual Vector3 Bids { get; set; }
        [ValueSet25]
        public virtual Vector3 Asks { get; set; }

        [ValueSet34]
        public virtual Vector3 Trades { get; set; }
        [ValueSet28]
        public virtual Vector3 Orders { get; set; }
    }

    /// <summary>
    /// Gathers most quote, summary and depth fields in one class and implements both IChartSeries
    /// and IOrderBookSide.
    /// </summary>
    public class MarketSnapshot : DataEntityBase, IChartSeries, IOrderBookSide
    {
        public override string Symbol { get; set; }

        [OmicronDescriptor]
        public virtual double Bid { get; set; }
        /// <summary>
        /// Unlike in MarketQuote, Ask here carries the same attribute as Bid.
        /// </summary>
        [OmicronDescriptor]
        public virtual double Ask { get; set; }
        [ValueSet25]
        public virtual double Last { get; set; }

        [DepthAttribute]
        public virtual Vector3 Bids { get; set; }
        [ValueSet28]
        public virtual Vector3 Asks { get; set; }
        [ValueSet25]
        public virtual Vector3 Trades { get; set; }
        [ValueSet34]
        public virtual Vector3 Quotes { get; set; }

        /// <summary>
        /// All four open/high/low/close values share one attribute; unset numeric fields read as 0.
        /// </summary>
        [DepthAttribute]
        public virtual double Open { get; set; }
        [DepthAttribute]
        public virtual double High { get; set; }
        [DepthAttribute]
        public virtual double Low { get; set; }
        [DepthAttribute]
        public virtual double Close { get; set; }
        [ValueSet28]
        public virtual double Volume { get; set; }
        [ValueSet28]
        public virtual double Vwap { get; set; }
        [ValueSet28]
        public virtual double Spread { get; set; }
        [ValueSet28]
        public virtual double Midpoint { get; set; }
        [ValueSet32]
        public virtual double Change { get; set; }
        [ValueSet32]
        public virtual double ChangePercent { get; set; }
        [ValueSet32]
        public virtual double BidSize { get; set; }
        [ValueSet32]
        public virtual double AskSize { get; set; }
        [ValueSet32]
        public virtual double LastSize { get; set; }
        /// <summary>
        /// Count is stored as a double, like every other numeric field in these classes.
        /// </summary>
        [ValueSet32]
        public virtual double Count { get; set; }
        [ValueSet32]
        public virtual double Weight { get; set; }
    }
}

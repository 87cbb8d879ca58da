namespace App.Charting
{
    /// <summary>Marker of a chart series record.</summary>
    public interface IChartSeries { }

    /// <summary>Marker of one side of an order book.</summary>
    public interface IOrderBookSide { }

    /// <summary>Marker of a record drawn as a marker.</summary>
    public interface IMarker { }

    /// <summary>Marker of a source of quotes.</summary>
    public interface IQuoteSource { }
}

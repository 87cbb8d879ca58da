using App.Charting;

public static class LocationFactory
{
    /// <summary>
    /// Builds a location whose span covers start to end; the third argument to the span builder is
    /// always zero here.
    /// </summary>
    public static Location CreateLocation(Terrain terrain, double start, double end, double value)
    {
        SpanSeries series = CoordinateMath.x50787dd150c21f7a(start, end, 0);
        return new Location()
        {
            DnI = terrain,
            DnH = series,
            Dnh = value
        };
    }
    /// <summary>
    /// Single-term overload: the location is built from one term instead of a start and end pair.
    /// </summary>
    public static Location CreateLocation(Terrain terrain, double term, double value)
    {
        SingleTerms terms = CoordinateMath.x17f91d4511dad431(term);
        return new Location()
        {
            DnI = terrain,
            DnH = terms,
            Dnh = value
        };
    }
}

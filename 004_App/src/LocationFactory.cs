/*
 * Builds a Location for a terrain and a value, with its extent either a span or a single term made
 * by CoordinateMath.
 */
using App.Charting;

public static class LocationFactory
{
    public static Location CreateLocation(Terrain terrain, double start, double end, double value)
    {
        // The span runs from start to end with 0 as its third argument, and start and end are
        // passed on unchecked.
        SpanSeries series = CoordinateMath.CreateSpan(start, end, 0);
        return new Location()
        {
            Terrain = terrain,
            Extent = series,
            Value = value
        };
    }
    public static Location CreateLocation(Terrain terrain, double term, double value)
    {
        SingleTerms terms = CoordinateMath.CreateTerm(term);
        return new Location()
        {
            Terrain = terrain,
            Extent = terms,
            Value = value
        };
    }
}

using App.Charting;

/// <summary>The ground a location is set on.</summary>
public class Terrain : ModelBase, IIdentified { }

/// <summary>A location on a terrain: its extent (a span series or single terms) and its value.</summary>
public class Location : ModelBase, IIdentified
{
    public virtual Terrain Terrain { get; set; }
    public virtual ModelBase Extent { get; set; }
    public virtual double Value { get; set; }
}

/// <summary>Builds the extents of locations.</summary>
public static class CoordinateMath
{
    /// <summary>The span from start to end by step, with no samples yet.</summary>
    public static SpanSeries CreateSpan(double start, double end, double step) =>
        new SpanSeries(start, end, step, new ShapeModels.Sample[0]);

    /// <summary>The single term, with no samples yet.</summary>
    public static SingleTerms CreateTerm(double term) =>
        new SingleTerms(term, new ShapeModels.Sample[0]);
}

namespace Materials
{
    public enum MaterialClass
    {
        Value0, Value1, Value2, Value3,
    }

    public enum DisplayGeometry
    {
        Value0, Value1, Value2, Value3,
    }

    /// <summary>
    /// This enum shares the name ElementData with the interface in Analytics and is told apart only
    /// by namespace.
    /// </summary>
    public enum ElementData
    {
        Value0, Value1, Value2,
    }

    public enum MaterialFace
    {
        Value0, Value1, Value2, Value3,
    }

    public enum CurveKind
    {
        Value0, Value1, Value2, Value3,
        // The route planner's name (its fast mode besides the default); slot by first use.
        Py = Value1,
    }

    public enum Maneuver
    {
        Value0, Value1, Value2, Value3,
    }

    /// <summary>
    /// Numbered implicitly from 0 to 9.
    /// </summary>
    public enum Bearing
    {
        Value0, Value1, Value2, Value3, Value4, Value5, Value6, Value7, Value8, Value9,
    }

    public enum DisplayMode
    {
        Value0, Value1, Value2, Value3, Value4, Value5, Value6, Value7, Value8,
        // The starting mode of a selected element (Projects.ElementSelection); slot by first use.
        po = Value0,
    }

    /// <summary>
    /// All three properties are settable.
    /// </summary>
    public interface IMaterialProperties
    {
        bool IsOpaque { get; set; }

        CurveInfo Finish { get; set; }

        CurveSettings Texture { get; set; }
    }

    public enum ElementState
    {
        Value0, Value1, Value2,
    }

    public enum MaterialSide
    {
        Value0, Value1,
    }

    /// <summary>
    /// Value4 is missing, so Value5 is 5. Casting 4 gives an unnamed ElementFlag.
    /// </summary>
    public enum ElementFlag
    {
        Value0 = 0, Value1 = 1, Value2 = 2, Value3 = 3, Value5 = 5,
    }

    public enum MaterialLayer
    {
        Value0, Value1, Value2,
    }

    public enum MaterialPattern
    {
        Value0, Value1, Value2, Value3, Value4,
    }

    public enum SearchMode
    {
        Value0, Value1, Value2, Value3, Value4,
    }

    public enum MaterialUsage
    {
        Value0, Value1, Value2, Value3, Value4,
    }

    /// <summary>
    /// This enum shares the name Tolerance with the IPreciseMeasure property.
    /// </summary>
    public enum Tolerance
    {
        Value0, Value1, Value2,
        // The route planner's cost kinds; slots by first use.
        pT = Value0, pU = Value1, pt = Value2,
    }
}

namespace App.Charting
{
    /// <summary>The category a series or a curve is filed under.</summary>
    public enum Category
    {
        OP,
        OQ,
        OR,
        OS,
        OT,
        Oo,
        Op,
        Oq,
        Or,
        Os,
        Ot
    }

    /// <summary>Marker of a curve given by its terms.</summary>
    public interface ICurveData { }

    /// <summary>Marker of a curve given over a span.</summary>
    public interface YieldCurve { }
}

namespace App.Profiles
{
    /// <summary>Marker of a profile record (a scenario or a snapshot of values).</summary>
    public interface Exposure { }

    /// <summary>The shape of a profile record.</summary>
    public enum ProfileKind
    {
        Standard,
        WithFlags,
        SingleValue,
        SevenValues,
        EightValues,
        ListOnly,
        Oo,
        OQ,
        Oq,
        OR,
        Or,
        OT,
        Ot
    }
}

namespace Documents2
{
    public enum ValueKind
    {
        Value0, Value1, Value2, Value3, Value4,
    }

    /// <summary>
    /// Explicit values with gaps: 9 is absent and numbering jumps from 12 to 115 and then to 214.
    /// Casting an absent integer gives an unnamed DocumentCode.
    /// </summary>
    public enum DocumentCode
    {
        Value0 = 0, Value1 = 1, Value2 = 2, Value3 = 3, Value4 = 4, Value5 = 5, Value6 = 6,
        Value7 = 7, Value8 = 8, Value10 = 10, Value11 = 11, Value12 = 12,
        Value115 = 115, Value116 = 116, Value117 = 117, Value118 = 118, Value119 = 119,
        Value120 = 120, Value121 = 121, Value122 = 122, Value123 = 123, Value124 = 124,
        Value125 = 125, Value126 = 126, Value214 = 214,
    }

    /// <summary>
    /// No member is 0, so default(ViewMode) is an unnamed value.
    /// </summary>
    public enum ViewMode
    {
        Value1 = 1, Value2 = 2, Value3 = 3,
    }

    /// <summary>
    /// Numbered implicitly from 0 to 5.
    /// </summary>
    public enum AreaStatus
    {
        Error, InvalidLocation, InvalidArea, NoArea, NoVolume, Ok,
        // The space commands name the statuses as the host does (placed, not placed, redundant: a
        // boundary but no area, not enclosed: no boundary); a phase record starts unassessed.
        NotPlaced = InvalidLocation, Redundant = InvalidArea, NotEnclosed = NoArea, Placed = Ok, fQ = Error,
    }

    public enum ElementKind
    {
        Value0, Value1, Value2, Value3, Value4, Value5,
    }
}

namespace x288f986393a2a6c6
{
    /// <summary>Marker of a set of display options.</summary>
    public interface IOptionSet { }
}

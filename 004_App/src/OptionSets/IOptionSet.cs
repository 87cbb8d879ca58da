namespace OptionSets
{
    /// <summary>Marker of a set of display options.</summary>
    public interface IOptionSet { }
}

namespace OptionBases
{
    /// <summary>Base of the access options.</summary>
    public class OptionsBase : ModelBase { }
}

namespace OptionBases
{
    /// <summary>Base of the access options.</summary>
    public class GV : ModelBase { }
}

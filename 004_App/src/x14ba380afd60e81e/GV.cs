namespace x14ba380afd60e81e
{
    /// <summary>Base of the access options.</summary>
    public class GV : ModelBase { }
}

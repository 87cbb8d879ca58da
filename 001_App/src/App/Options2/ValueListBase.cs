namespace App.Options2
{
    /// <summary>
    /// Base of the read-only value lists an element group targets.
    /// </summary>
    public abstract class ValueListBase : Annotations5.TargetList { }
}

namespace Annotations5
{
    /// <summary>
    /// What an <see cref="ElementGroupAttribute"/> restricts a method to: built-in categories,
    /// category types or disciplines.
    /// </summary>
    public abstract class TargetList { }
}

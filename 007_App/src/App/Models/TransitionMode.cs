namespace App.Models
{
    /// <summary>The start and end modes of a transition; xR is the one TransitionSettings starts with.</summary>
    public enum TransitionMode { xR }
}

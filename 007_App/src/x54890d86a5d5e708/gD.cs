namespace x54890d86a5d5e708
{
    /// <summary>Marker of the options and filters of the file models.</summary>
    public interface gD { }
}

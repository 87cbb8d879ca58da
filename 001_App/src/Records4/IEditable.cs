namespace Records4
{
    /// <summary>
    /// Marker of the records that a user may edit.
    /// </summary>
    public interface IEditable { }
}

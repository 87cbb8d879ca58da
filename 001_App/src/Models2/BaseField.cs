namespace Models2
{
    /// <summary>
    /// Marker of the editable fields that the parameter dialog builds a control for.
    /// </summary>
    public interface BaseField { }
}

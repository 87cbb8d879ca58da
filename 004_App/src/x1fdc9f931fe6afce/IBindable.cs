namespace x1fdc9f931fe6afce
{
    /// <summary>Marker of a record that can be bound to a view.</summary>
    public interface IBindable { }
}

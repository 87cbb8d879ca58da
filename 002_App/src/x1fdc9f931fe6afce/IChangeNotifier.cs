namespace x1fdc9f931fe6afce
{
    /// <summary>Marker of a record that raises change notifications.</summary>
    public interface IChangeNotifier { }
}

namespace App.Binding
{
    /// <summary>
    /// Marker of the binding helpers (converters, pair comparers) that an EquatableSet holds, one
    /// per type.
    /// </summary>
    public interface IBindingBase { }
}

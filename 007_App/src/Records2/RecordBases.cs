namespace Records2
{
    /// <summary>Marker of a record that offers a list of items.</summary>
    public interface IItemSource { }

    /// <summary>Base of the diagnostic records.</summary>
    public abstract class DiagnosticBase : ModelBase { }
}

namespace Records4
{
    /// <summary>
    /// Marker of the shapes that touch along a curve (segments, arcs, circles, polycurves).
    /// </summary>
    public interface Contact : IDescribable, App.Contracts3.IRecord { }

    /// <summary>
    /// Marker of closed regions and loops.
    /// </summary>
    public interface IPersistable : IDescribable, App.Contracts3.IRecord { }

    /// <summary>
    /// Marker of records with a describable shape.
    /// </summary>
    public interface IDescribable { }

    /// <summary>
    /// Marker of point-like components.
    /// </summary>
    public interface IComponent : IDescribable { }
}

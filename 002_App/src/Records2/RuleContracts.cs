namespace Records2
{
    /// <summary>Marker of a rule.</summary>
    public interface Kc { }

    /// <summary>Marker of a threshold rule.</summary>
    public interface Nx { }

    /// <summary>Marker of a limit rule.</summary>
    public interface Ny { }

    public enum Er
    {
        Xs
    }

    public enum ER
    {
        wt
    }
}

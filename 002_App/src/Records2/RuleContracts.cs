namespace Records2
{
    /// <summary>Marker of a rule.</summary>
    public interface IRule { }

    /// <summary>Marker of a threshold rule.</summary>
    public interface IThresholdRule { }

    /// <summary>Marker of a limit rule.</summary>
    public interface ILimitRule { }

    public enum Er
    {
        Xs
    }

    public enum ER
    {
        wt
    }
}

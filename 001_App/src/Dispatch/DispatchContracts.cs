namespace Dispatch
{
    /// <summary>Marker of the first coefficient block (DoubleBlockPrimary), read by name in Extensions.EvaluationHelper.</summary>
    public interface CoefficientsA { }

    /// <summary>Marker of the second coefficient block (DoubleBlockSecondary), read by name in Extensions.EvaluationHelper.</summary>
    public interface CoefficientsB { }

    /// <summary>Marker of Telemetry.</summary>
    public interface IDoubleBlockExtended { }
}

namespace Quotes.Portfolios
{
    public interface ICashFlowSet { }

    public interface IPositionSet { }

    /// <summary>The side of a trade.</summary>
    public enum TradeSide
    {
    }
}

namespace Quotes.Sensitivities
{
    public interface ICurveSensitivity { }
}

namespace Pricing
{
    public interface IPricingModel { }

    public interface IDescribable { }

    public interface IRecord { }

    public enum Convention
    {
        Default
    }

    public enum Basis
    {
        Default
    }

    /// <summary>The metadata a snapshot is taken with.</summary>
    public class Metadata2 : ModelBase, IIdentified { }

    /// <summary>The context a snapshot is taken in.</summary>
    public class Context : ModelBase, IIdentified { }
}

namespace Quotes.Sensitivities
{
    /// <summary>The calendar of a pricing model.</summary>
    public class Calendar : ModelBase, IIdentified { }
}

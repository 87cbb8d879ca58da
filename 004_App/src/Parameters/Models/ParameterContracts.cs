namespace Parameters.Models
{
    public interface IPriceable { }

    public interface IRateSource { }

    public interface IScheduleSource { }

    public interface ISnapshot { }

    /// <summary>What values a record or a pricing model.</summary>
    public class ValuationHandler : ModelBase, IIdentified { }
}

// IWeighted.Weight stands in Quantity<A> as its one settable double, Amount.
namespace Measurements3
{
    public partial class Quantity<A>
    {
        double IWeighted.Weight { get => Amount; set => Amount = value; }
    }
}

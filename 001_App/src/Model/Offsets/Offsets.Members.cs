// IOffset.Horizontal/Vertical stand in the range options under other names, in declaration order
// (nothing reads them through IOffset): the first and second bound.
namespace Model.Offsets
{
    public partial class RangeOptions
    {
        double IOffset.Horizontal { get => Min; set => Min = value; }
        double IOffset.Vertical { get => Max; set => Max = value; }
    }

    public partial class TripleRangeOptions
    {
        double IOffset.Horizontal { get => Low; set => Low = value; }
        double IOffset.Vertical { get => Mid; set => Mid = value; }
    }
}

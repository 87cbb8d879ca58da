// The kinds of load record ModelFactory.CreateElementFromType builds, one case each, in the order
// the switch names them.
namespace Geometry4
{
    public enum LoadType
    {
        Assignment,
        Area,
        Surface,
        Volume,
        Line,
        Distributed,
        Vector,
        Group
    }
}

// Written from its one caller, ModelFactory.CreateElementFromType (held by no file): the kinds of
// load record that method builds, one case each, in the order the switch names them.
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

// The contract of the nodes a node list holds (Models2/CashflowCalculator.cs), and the curve of a
// quote or pillar (in xc784731f958ef073, which that file imports); nothing reads a member of them.
namespace Models2
{
    public interface INode { }
}

namespace xc784731f958ef073
{
    public class Leg { }
}

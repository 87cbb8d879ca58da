// Written from their callers (Models2/CashflowCalculator.cs): the contract of the nodes a node list
// holds, and the curve of a quote or pillar (no member is read). Which namespace holds which is not in
// the source; the file imports xc784731f958ef073 beside Models2.
namespace Models2
{
    public interface INode { }
}

namespace xc784731f958ef073
{
    public class Leg { }
}

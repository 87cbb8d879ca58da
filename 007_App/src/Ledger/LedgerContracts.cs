// The ledger records' contract and the codes they hold. The records also import a namespace
// Display, of which they use nothing.
namespace Ledger
{
    public interface IReceipt { }

    public enum Currency { None }

    public enum Priority { Normal }

    public enum Status { None }
}

namespace Display
{
}

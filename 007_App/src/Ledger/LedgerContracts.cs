// Written from their callers (Ledger/*): the records' contract and the codes they hold (only the
// value each default names is known). The files also import a namespace Display, of which they use
// nothing.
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

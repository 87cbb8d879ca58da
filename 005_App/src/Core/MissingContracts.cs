// Missing own types written from their callers: interfaces that 005's records and rules list in
// their base lists and that no caller reads a member through. Where callers name one interface
// under two namespaces, the second derives from the first.
namespace x1fdc9f931fe6afce
{
    public interface IComparableRecord { }
}

namespace xf21e3c166a23d2d0
{
    public interface IConfigurable { }

    public interface INotifyChanged { }

    public interface IPersistable { }

    public interface ICacheable { }
}

namespace Contracts
{
    public interface IConfigurable : xf21e3c166a23d2d0.IConfigurable { }

    public interface INotifyChanged : xf21e3c166a23d2d0.INotifyChanged { }

    public interface ICacheable : xf21e3c166a23d2d0.ICacheable { }
}

namespace App.Bounds
{
    public interface IDisplayable { }
}

namespace App.Queries
{
    /// <summary>An element row of a query result (schedule, view, sheet, phase and room records).</summary>
    public interface ElementInfo { }
}

namespace DataModel
{
    public interface ElementCriterion { }
}

namespace FilterRules
{
    public interface IFilterCondition { }
}

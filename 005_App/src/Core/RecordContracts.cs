// Interfaces that 005's records and rules list in their base lists and that no caller reads a
// member through. Where callers name one interface under two namespaces, the second derives from
// the first.
namespace x1fdc9f931fe6afce
{
    public interface IComparableRecord { }
}

namespace RecordContracts
{
    public interface IConfigurable { }

    public interface INotifyChanged { }

    public interface IPersistable { }

    public interface ICacheable { }
}

namespace Contracts
{
    public interface IConfigurable : RecordContracts.IConfigurable { }

    public interface INotifyChanged : RecordContracts.INotifyChanged { }

    public interface ICacheable : RecordContracts.ICacheable { }
}

namespace App.Bounds
{
    public interface IDisplayable { }
}

namespace App.Queries
{
    /// <summary>An element row of a query result (schedule, view, sheet, phase and room records).</summary>
    /// <remarks>The items of part 001's result sections (Catalog.DataObject), so the dispatcher lists 005's results too.</remarks>
    public interface ElementInfo : global::Catalog.DataObject { }
}

namespace DataModel
{
    public interface ElementCriterion { }
}

namespace FilterRules
{
    public interface IFilterCondition { }
}

namespace App.Lookups
{
    /// <summary>The document scope of an element query (all elements, an id set, a filter).</summary>
    public interface QueryContext { }
}

namespace DataModel
{
    /// <summary>A criterion node with several children (ChildCollection, ChildList).</summary>
    public abstract class AnnotatedBase { }
}

namespace Annotations2
{
    public interface IAnnotatable { }
}

// The contracts the sortable items and groups (App/Sorting: SortableItem, SortableGroup)
// implement. Nothing reads a member of them.
namespace App.Keys
{
    public interface IRangeStep { }

    public interface IRangeValue { }

    public interface IPayloadCarrier { }

    public interface IRangeKey { }

    /// <summary>A group sorted by its keys, holding items of T.</summary>
    public interface SortKeyBase<T> { }
}

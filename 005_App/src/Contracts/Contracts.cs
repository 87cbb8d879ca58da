using System.Collections.Generic;
using Materials;

namespace Contracts
{
    /// <summary>
    /// Declares data contracts whose collection types are constrained to CurveBase items owned by
    /// an IContainerOwner. It also declares per-element session info and a dimensions record.
    /// </summary>
    public interface IElementInfo
    {
        bool IsVisible { get; set; }

        SessionConfig Owner { get; set; }

        SourceInfo Source { get; set; }
    }

    /// <summary>
    /// Groups is a list of lists, so it keeps both each item's group and the order of the groups.
    /// Because the property is settable, a caller can swap the whole structure at once.
    /// </summary>
    public interface IGroupedCollection<TItem, TParent>
        where TItem : CurveBase
        where TParent : IContainerOwner
    {
        List<List<TItem>> Groups { get; set; }

        TParent Parent { get; set; }
    }

    /// <summary>
    /// ICollectionHolder is the flat counterpart of IGroupedCollection, with the same constraints
    /// and a single Items list.
    /// </summary>
    public interface ICollectionHolder<TItem, TParent>
        where TItem : CurveBase
        where TParent : IContainerOwner
    {
        List<TItem> Items { get; set; }

        TParent Parent { get; set; }
    }

    /// <summary>
    /// Width, Height and Depth are independent doubles. Points, IsClosed, IsLocked and IsHidden sit
    /// beside them, and nothing here links any of them.
    /// </summary>
    public interface IDimensions
    {
        double Width { get; set; }

        double Height { get; set; }

        double Depth { get; set; }

        List<IdValuePair> Points { get; set; }

        bool IsClosed { get; set; }

        bool IsLocked { get; set; }

        bool IsHidden { get; set; }
    }
}

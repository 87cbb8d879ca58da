/*
 * Declares the project scope and flag enums, a generic item holder constrained to IContainerOwner,
 * and IProjectContext. IProjectContext bundles a Revit Document with view settings and a
 * selection.
 */
using Autodesk.Revit.DB;
using Contracts;

namespace Projects
{
    public enum ProjectScope
    {
        Value0, Value1, Value2,
    }

    /// <summary>
    /// The constraint lets Item be used as an IContainerOwner without a cast.
    /// </summary>
    public interface IProjectItem<TItem> where TItem : IContainerOwner
    {
        TItem Item { get; set; }
    }

    public enum ProjectFlag
    {
        Value0, Value1,
    }

    public interface IProjectContext
    {
        Document Document { get; set; }

        ViewContext Settings { get; set; }

        TagLists Selection { get; set; }
    }
}

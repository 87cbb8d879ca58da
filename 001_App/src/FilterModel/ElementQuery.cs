/*
 * Describes an element query by id lists, parent ids, an optional filter node and an invert flag.
 */
using FilterModel;
using App.Graph;
using App.Contracts3;
using System.Collections.Generic;
namespace FilterModel;
public class ElementQuery : EntityBase
{
    public virtual List<long> Ids { get; set; } = new();
    public virtual List<long> ParentIds { get; set; } = new();
    /// <summary>
    /// Stays null unless assigned, so a query may have no filter node.
    /// </summary>
    public virtual IParentNode Filter { get; set; } = null;
    public virtual bool IsInverted { get; set; } = false;
}

/*
 * Display options with a set of element ids and an inclusive flag that is true by default.
 */
using FilterModel;
using System.Collections.Generic;
using App.Graph;
using App.Contracts3;
namespace FilterModel;
public class IdFilter : DisplayOptions, IRecord
{
    public virtual bool IsInclusive { get; set; } = true;
    public virtual HashSet<long> Ids { get; set; } = new();
}

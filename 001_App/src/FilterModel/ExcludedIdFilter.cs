/*
 * Display options that carry a set of element ids to exclude, with repeated ids stored once.
 */
using FilterModel;
using System.Collections.Generic;
using App.Graph;
using App.Contracts3;
namespace FilterModel;
public class ExcludedIdFilter : DisplayOptions, IRecord
{
    public virtual HashSet<long> ExcludedIds { get; set; } = new();
}

using Rules;
using System.Collections.Generic;
using Annotations5;
using App.Graph;
using App.Options2;
using FilterModel;
using App.Contracts3;
namespace FilterModel;
public class ElementSelection2 : IElementFilter, ConfigOptions, IRecord
{
    /// <summary>
    /// Starts as an EmptyRecord instead of null; Selection, unlike Record, does start null and
    /// needs a check.
    /// </summary>
    public virtual DisplayOptions Record { get; set; } = new EmptyRecord();
    public virtual List<FilterRule2> FilterRules { get; set; } = new();
    public virtual FilterItem Selection { get; set; } = null;
    // The settings records name the rule list Dir when they set it, the commands Rules.
    public virtual List<FilterRule2> Dir { get => FilterRules; set => FilterRules = value; }
    public virtual List<FilterRule2> Rules { get => FilterRules; set => FilterRules = value; }
}

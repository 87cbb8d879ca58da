// The pipe and duct insulation settings (NetworkList, SegmentList) that the insulation commands
// read their rule groups from.
namespace CollectionModels
{
    /// <summary>The pipe or duct insulation settings: their rule groups, each a filter with thickness margins.</summary>
    public interface InsulationSettings
    {
        System.Collections.Generic.List<RuleSets.FilterGroup> Groups { get; }
    }
}

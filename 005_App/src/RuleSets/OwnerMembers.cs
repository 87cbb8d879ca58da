// The owner contracts (App.Owners) name the rule sets' members under other names: the name and
// alias are a set's key or title and its label or description, its owners are its criteria.
namespace RuleSets
{
    public partial class FilterGroup
    {
        string App.Owners.IOwnerName.Name { get => Key; set => Key = value; }
        string App.Owners.IOwnerName.Alias { get => Label; set => Label = value; }
        App.Lookups.FilterCriteria App.Owners.IOwnerSingle.Owner { get => Filter; set => Filter = value; }
    }

    public partial class LabelRule
    {
        string App.Owners.IOwnerName.Name { get => Title; set => Title = value; }
        string App.Owners.IOwnerName.Alias { get => Description; set => Description = value; }
        App.Lookups.FilterCriteria App.Owners.IOwnerPair.Start { get => IncludeFilter; set => IncludeFilter = value; }
        App.Lookups.FilterCriteria App.Owners.IOwnerPair.End { get => ExcludeFilter; set => ExcludeFilter = value; }
    }

    public partial class ViewRule
    {
        string App.Owners.IOwnerName.Name { get => Caption; set => Caption = value; }
        string App.Owners.IOwnerName.Alias { get => Label; set => Label = value; }
        App.Lookups.FilterCriteria App.Owners.IOwnerPair.Start { get => PrimaryFilter; set => PrimaryFilter = value; }
        App.Lookups.FilterCriteria App.Owners.IOwnerPair.End { get => SecondaryFilter; set => SecondaryFilter = value; }
    }
}

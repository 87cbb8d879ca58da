// The row contracts (Model.Rows) name the rules' members under other names: the prefix and
// suffix are a rule's two texts, the paired filters its primary/left and secondary/right filters,
// the fallback filter a layer's filter.
using FilterModel;
using Model.Rows;

namespace FilterModels
{
    public partial class SourceFilterPair
    {
        string IPrefixed.Prefix { get => Title; set => Title = value; }
        string IPrefixed.Suffix { get => Label; set => Label = value; }
        IElementFilter IPairedRow.Primary { get => PrimaryFilter; set => PrimaryFilter = value; }
        IElementFilter IPairedRow.Secondary { get => SecondaryFilter; set => SecondaryFilter = value; }
    }

    public partial class TargetFilterPair
    {
        string IPrefixed.Prefix { get => Heading; set => Heading = value; }
        string IPrefixed.Suffix { get => Tag; set => Tag = value; }
        IElementFilter IPairedRow.Primary { get => LeftFilter; set => LeftFilter = value; }
        IElementFilter IPairedRow.Secondary { get => RightFilter; set => RightFilter = value; }
    }

    public partial class LayerDefinition
    {
        string IPrefixed.Prefix { get => Name; set => Name = value; }
        string IPrefixed.Suffix { get => Code; set => Code = value; }
        IElementFilter IFallbackRow.Fallback { get => Filter; set => Filter = value; }
    }
}

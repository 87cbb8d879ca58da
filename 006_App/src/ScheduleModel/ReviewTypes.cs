namespace ScheduleModel
{
    // Types of the tagging engine that the built review records (App.Codes.FilterSet, ElementGroup,
    // App.ElementExport.TagViewEntry) name; no built code calls a member of them yet.
    public partial class ItemContext
    {
    }

    public partial class TagElement
    {
    }

    public partial class ScaleSource
    {
    }

    public class RuleEntry : RuleItem
    {
    }

    public class ExclusionEntry : ExclusionItem
    {
    }

    public class ConditionEntry : ConditionItem
    {
    }
}

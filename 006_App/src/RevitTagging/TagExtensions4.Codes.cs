using Fentetor.Data;
using App.Modes;
using ScheduleModel;

namespace RevitTagging
{
    public static partial class TagExtensions4
    {

        public static CategoryKey ToTargetCode(this TagTargetType target, ViewMode mode)
        {
            switch (target)
            {
                case TagTargetType.TagGroupedHosts:
                    if (mode == ViewMode.Medium) return CategoryKey.Clustered;
                    return CategoryKey.Grouped;
                case TagTargetType.TagVerticalHosts:
                    return CategoryKey.Grouped;
                case TagTargetType.TagTypicalHosts:
                    return CategoryKey.Typical;
                default:
                    return CategoryKey.Individual;
            }
        }

        public static TagTargetType ToTargetType(this CategoryKey code, ViewMode mode)
        {
            switch (code)
            {
                case CategoryKey.Individual:
                    return TagTargetType.TagIndividualHosts;
                case CategoryKey.Typical:
                    return TagTargetType.TagTypicalHosts;
                case CategoryKey.Clustered:
                    return TagTargetType.TagGroupedHosts;
                case CategoryKey.Grouped:
                case CategoryKey.GroupedHorizontal:
                case CategoryKey.GroupedVertical:
                    if (mode == ViewMode.Medium) return TagTargetType.TagVerticalHosts;
                    return TagTargetType.TagGroupedHosts;
                default:
                    return TagTargetType.Invalid;
            }
        }
    }
}

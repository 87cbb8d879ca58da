using App.Modes;
using Fentetor.Data;
using ScheduleModel;

namespace RevitTagging
{
    public static partial class TagExtensions4
    {
        /// <summary>
        /// Where a tag type of a setting card tags its hosts (written from its callers): one tag per
        /// host, per group of hosts (vertical groups apart), or per typical host.
        /// </summary>
        public static CategoryKey ToTargetCode(this TagTargetType location, ViewMode kind)
        {
            switch (location)
            {
                case TagTargetType.TagIndividualHosts:
                    return CategoryKey.Individual;
                case TagTargetType.TagGroupedHosts:
                    return CategoryKey.Grouped;
                case TagTargetType.TagVerticalHosts:
                    return CategoryKey.GroupedVertical;
                case TagTargetType.TagTypicalHosts:
                    return CategoryKey.Typical;
                default:
                    return CategoryKey.None;
            }
        }
    }
}

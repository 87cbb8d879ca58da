/*
 * Maps mode codes to view modes and casts between the two host container enums.
 */
using Fentetor.Data;
using App.Modes;
using ScheduleModel;
using HostContainerCode = ScheduleModel.LayoutMode;

namespace RevitTagging
{
    public static partial class TagExtensions4
    {
        /// <summary>
        /// Any code other than Small, Medium or Wide, including one with no case here, becomes
        /// Tall.
        /// </summary>
        public static ViewMode ToPlacementKind(this ModeCode code)
        {
            switch (code)
            {
                case ModeCode.Small: return ViewMode.Small;
                case ModeCode.Medium: return ViewMode.Medium;
                case ModeCode.Wide: return ViewMode.Wide;
                default: return ViewMode.Tall;
            }
        }

        /// <summary>
        /// The cast is by underlying number, so both enums must keep matching numeric values. An
        /// undefined value passes through without any check.
        /// </summary>
        public static HostContainerCode ToHostContainerCode(this HostContainerType type)
        {
            return (HostContainerCode)type;
        }

        public static HostContainerType ToHostContainerType(this HostContainerCode code)
        {
            return (HostContainerType)code;
        }
    }
}

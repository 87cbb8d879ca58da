using ScheduleModel;

namespace ItemOperations
{
    public static partial class Geometry
    {
        /// <summary>How an element's tag is placed: as a member of a group, else on its own.</summary>
        public static RequestModel.RequestContext CreateContext(ItemMode mode) => new RequestModel.RequestContext(mode);

        public static CategoryKey GetPlacementType(CenterBase host) => host is GroupedElement ? CategoryKey.Grouped : CategoryKey.Individual;
    }
}

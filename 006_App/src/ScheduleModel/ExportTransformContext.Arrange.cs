using GeometryModel;

namespace ScheduleModel
{
    public partial class ExportTransformContext
    {
        /// <summary>The view's direction (<see cref="GetViewDirection"/>; TagExtensions2.ComputeTagLengths reads it as TagExtensions3's leader segments do).</summary>
        public DirectionInfo x7b1a5fe7d6b35a3b() => GetViewDirection();
    }
}

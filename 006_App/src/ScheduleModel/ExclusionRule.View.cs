using Autodesk.Revit.DB;

namespace ScheduleModel
{
    /// <summary>The view a tagging run works in.</summary>
    public partial class ExclusionRule
    {
        private View view;

        public View GetView() => view;

        public void SetView(View value)
        {
            view = value;
            if (value != null) Init(value.Scale);
        }
    }
}

namespace ScheduleModel
{
    using ElementHelpers;
    using GeometryModel;

    /// <summary>The directions of the run's view.</summary>
    public partial class ExportTransformContext
    {
        public DirectionInfo GetViewDirection() => GetView() == null ? null : VectorConverter.ToDirection(GetView().ViewDirection);

        public DirectionInfo GetUpDirection() => GetView() == null ? null : VectorConverter.ToDirection(GetView().UpDirection);
    }
}

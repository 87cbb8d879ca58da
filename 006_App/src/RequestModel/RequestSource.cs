namespace RequestModel
{
    /// <summary>
    /// The request of a setting row or of the layout rules: the tag
    /// request it carries.
    /// </summary>
    public partial class RequestSource
    {
        private TagRequest tagRequest = new TagRequest();

        public TagRequest GetTagRequest() => tagRequest;

        private RequestContext context;

        public RequestContext GetContext() => context;

        public void SetContext(RequestContext value) => context = value;

    }

    /// <summary>The context requests are made in: its item mode.</summary>
    public partial class RequestContext
    {
        private readonly ScheduleModel.ItemMode mode;

        public RequestContext(ScheduleModel.ItemMode mode)
        {
            this.mode = mode;
        }

        public ScheduleModel.ItemMode GetMode() => mode;
    }

    /// <summary>What a setting row asks of its tags: the leader angle.</summary>
    public partial class TagRequest
    {
        private double angle = 45d;

        public double GetAngle() => angle;

        public void SetAngle(double value) => angle = value;
    }
}

namespace RequestModel
{
    /// <summary>
    /// The request of a setting row or of the layout rules (written from its callers): the tag
    /// request it carries.
    /// </summary>
    public class RequestSource
    {
        private TagRequest tagRequest = new TagRequest();

        public TagRequest GetTagRequest() => tagRequest;
    }

    /// <summary>What a setting row asks of its tags (written from its callers): the leader angle.</summary>
    public partial class TagRequest
    {
        private double angle = 45d;

        public double GetAngle() => angle;

        public void SetAngle(double value) => angle = value;
    }
}

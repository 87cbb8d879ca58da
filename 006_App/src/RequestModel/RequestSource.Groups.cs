namespace RequestModel
{
    // The request members that applying the saved settings reads (TagExtensions5.ApplyTagSettings).
    // A row's request is read both as a tag request and as the holder of one (GetTagRequest): the source is a tag request whose search options are the tag
    // request it holds.

    public partial class RequestSource : TagRequest
    {
    }

    public partial class TagRequest
    {
        private int searchStep;
        private int searchRange;
        private bool strictMode;
        private double maxLeaderLength = double.NaN;
        private int maxShift;
        private int maxAngle;
        private bool allowOverlap;
        private bool allowCrossing;

        /// <summary>The request's search options: the request itself (a row's source hands on the request it holds).</summary>
        public virtual TagRequest GetSearchOptions() => this;

        public void SetSearchStep(int value) => searchStep = value;

        public void SetSearchRange(int value) => searchRange = value;

        public void SetStrictMode(bool value) => strictMode = value;

        public void SetMaxLeaderLength(double value) => maxLeaderLength = value;

        public void SetMaxShift(int value) => maxShift = value;

        public void SetMaxAngle(int value) => maxAngle = value;

        public void SetAllowOverlap(bool value) => allowOverlap = value;

        public void SetAllowCrossing(bool value) => allowCrossing = value;
    }

    public partial class DimensionRequest
    {
        private bool alignToDimension;
        private bool placeInside;
        private double minLength;

        public void SetAlignToDimension(bool value) => alignToDimension = value;

        public void SetPlaceInside(bool value) => placeInside = value;

        public void SetMinLength(double value) => minLength = value;
    }
}

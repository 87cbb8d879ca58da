namespace GeometryModel
{
    // The point as TagExtensions2.PreviewBoundingBox builds its corners: made empty, then set.
    public partial class Candidate
    {
        public Candidate() { }

        public void SetX(double value) => x = value;
        public void SetY(double value) => y = value;
        public void SetZ(double value) => z = value;
    }
}

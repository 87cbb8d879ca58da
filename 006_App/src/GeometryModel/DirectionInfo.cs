namespace GeometryModel
{
    /// <summary>A direction of the tagging engine (a unitless vector).</summary>
    public class DirectionInfo
    {
        public DirectionInfo(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }
    }
}

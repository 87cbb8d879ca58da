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

        public double GetLength() => System.Math.Sqrt(X * X + Y * Y + Z * Z);

        public static DirectionInfo operator *(DirectionInfo d, double factor) => new DirectionInfo(d.X * factor, d.Y * factor, d.Z * factor);
    }
}

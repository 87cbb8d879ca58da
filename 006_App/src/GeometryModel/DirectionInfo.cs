namespace GeometryModel
{
    /// <summary>A direction of the tagging engine (a unitless vector).</summary>
    public partial class DirectionInfo
    {
        public DirectionInfo(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public DirectionInfo() { }

        public double X { get; private set; }
        public double Y { get; private set; }
        public double Z { get; private set; }

        public double GetX() => X;
        public double GetY() => Y;
        public double GetZ() => Z;
        public void SetX(double x) => X = x;
        public void SetY(double y) => Y = y;
        public void SetZ(double z) => Z = z;

        public static DirectionInfo operator -(DirectionInfo d) => new DirectionInfo(-d.X, -d.Y, -d.Z);

        public double GetLength() => System.Math.Sqrt(X * X + Y * Y + Z * Z);

        public static DirectionInfo operator *(DirectionInfo d, double factor) => new DirectionInfo(d.X * factor, d.Y * factor, d.Z * factor);
    }
}

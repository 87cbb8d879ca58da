namespace GeometryModel
{
    /// <summary>
    /// A point of the tagging engine, in the engine's length unit (metres, see
    /// ElementHelpers.VectorConverter).
    /// </summary>
    public partial class Candidate
    {
        private double x;
        private double y;
        private double z;

        public Candidate(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>The model's origin, the point the grid corners are measured from.</summary>
        public static Candidate Origin { get; } = new Candidate(0, 0, 0);

        public double GetX() => x;
        public double GetY() => y;
        public double GetZ() => z;

        public static DirectionInfo operator -(Candidate a, Candidate b) => new DirectionInfo(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Candidate operator +(Candidate a, DirectionInfo d) => new Candidate(a.x + d.X, a.y + d.Y, a.z + d.Z);
        public static Candidate operator -(Candidate a, DirectionInfo d) => new Candidate(a.x - d.X, a.y - d.Y, a.z - d.Z);

        /// <summary>How far the other point lies from this one along the direction.</summary>
        public double ProjectedOffset(Candidate other, DirectionInfo direction) =>
            (other.x - x) * direction.X + (other.y - y) * direction.Y + (other.z - z) * direction.Z;
    }
}

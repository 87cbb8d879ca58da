namespace GeometryModel
{
    /// <summary>
    /// A curve of the tagging engine (engine units, see <c>VectorConverter</c>): a line
    /// (<see cref="GeometryCurve"/>) or an arc (<see cref="GeometryArc"/>), such as a grid's curve.
    /// </summary>
    public abstract class GridOffset
    {
        public abstract Candidate GetStart();
        public abstract Candidate GetEnd();
    }

    /// <summary>A straight curve from its start to its end point.</summary>
    public class GeometryCurve : GridOffset
    {
        private Candidate start;
        private Candidate end;

        public void SetStart(Candidate start) => this.start = start;
        public void SetEnd(Candidate end) => this.end = end;
        public override Candidate GetStart() => start;
        public override Candidate GetEnd() => end;
        public double GetLength() => (end - start).GetLength();
    }

    /// <summary>
    /// An arc in a plane parallel to the plan, at height Z: its centre, radius, start angle and signed
    /// sweep (counter-clockwise positive, radians).
    /// </summary>
    public class GeometryArc : GridOffset
    {
        public GeometryArc(Candidate center, double radius, double startAngle, double sweep)
        {
            Center = center;
            Radius = radius;
            StartAngle = startAngle;
            Sweep = sweep;
        }

        public Candidate Center { get; }
        public double Radius { get; }
        public double StartAngle { get; }
        public double Sweep { get; }

        public Candidate PointAt(double angle) => new Candidate(
            Center.GetX() + Radius * System.Math.Cos(angle), Center.GetY() + Radius * System.Math.Sin(angle), Center.GetZ());

        public override Candidate GetStart() => PointAt(StartAngle);
        public override Candidate GetEnd() => PointAt(StartAngle + Sweep);

        /// <summary>Whether the direction of the angle lies within the arc's sweep (within the angular tolerance).</summary>
        public bool CoversAngle(double angle, double tolerance)
        {
            double twoPi = 2 * System.Math.PI;
            double offset = (angle - StartAngle) * System.Math.Sign(Sweep == 0 ? 1 : Sweep);
            offset = ((offset % twoPi) + twoPi) % twoPi;
            return offset <= System.Math.Abs(Sweep) + tolerance || offset >= twoPi - tolerance;
        }
    }

    /// <summary>
    /// A plan frame of the tagging engine: an origin and the direction of its first axis; the second
    /// axis is the first turned a quarter counter-clockwise in the plan. Points and curves are given
    /// in it by <c>CurveTransforms</c>.
    /// </summary>
    public class LeaderBuilder
    {
        private Candidate origin = new Candidate(0, 0, 0);
        private DirectionInfo direction = new DirectionInfo(1, 0, 0);

        /// <summary>The model's own frame: origin at zero, first axis along X.</summary>
        public static LeaderBuilder Identity => new LeaderBuilder();

        /// <summary>The frame a new builder starts with, the model's own.</summary>
        public static LeaderBuilder Default => new LeaderBuilder();

        public void SetOrigin(Candidate origin) => this.origin = origin;
        public void SetDirection(DirectionInfo direction) => this.direction = direction;
        public Candidate GetOrigin() => origin;
        public DirectionInfo GetDirection() => direction;
    }
}

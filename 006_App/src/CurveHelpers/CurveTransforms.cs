using System;
using GeometryModel;

namespace CurveHelpers
{
    /// <summary>
    /// Changes of frame of the tagging engine's points, vectors and curves, with only the members
    /// its callers use. A point is given in a <see cref="LeaderBuilder"/> frame as its
    /// offsets along the frame's two plan axes and its height above the frame's origin.
    /// </summary>
    public static partial class CurveTransforms
    {
        public static DirectionInfo Normalize(DirectionInfo vector)
        {
            double length = vector.GetLength();
            return length == 0 ? vector : vector * (1 / length);
        }

        /// <summary>The point in the frame.</summary>
        public static Candidate Transform(Candidate point, LeaderBuilder builder)
        {
            DirectionInfo axis = Normalize(new DirectionInfo(builder.GetDirection().X, builder.GetDirection().Y, 0));
            DirectionInfo offset = point - builder.GetOrigin();
            return new Candidate(offset.X * axis.X + offset.Y * axis.Y, offset.Y * axis.X - offset.X * axis.Y, offset.Z);
        }

        /// <summary>The curve in the frame.</summary>
        public static GridOffset Apply(GridOffset curve, LeaderBuilder builder)
        {
            if (curve is GeometryArc arc)
            {
                double turn = Math.Atan2(builder.GetDirection().Y, builder.GetDirection().X);
                return new GeometryArc(Transform(arc.Center, builder), arc.Radius, arc.StartAngle - turn, arc.Sweep);
            }
            GeometryCurve line = new GeometryCurve();
            line.SetStart(Transform(curve.GetStart(), builder));
            line.SetEnd(Transform(curve.GetEnd(), builder));
            return line;
        }

        /// <summary>The point in the frame, dropped onto its plan (height zero).</summary>
        public static Candidate Project(Candidate point, LeaderBuilder builder)
        {
            Candidate inFrame = Transform(point, builder);
            return new Candidate(inFrame.GetX(), inFrame.GetY(), 0);
        }

        /// <summary>The point dropped onto the model's plan (height zero).</summary>
        public static Candidate Project(Candidate point) => Project(point, LeaderBuilder.Identity);

    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using CurveHelpers;

namespace GeometryModel
{
    // The review's leader directions: members TagExtensions2.TagUpdates (CopyTagWithLeaders) and
    // TagSession use.

    public partial class Candidate
    {
        /// <summary>
        /// The point turned in the plan about the builder's origin by the angle of the builder's
        /// direction from the model's X axis (the height is kept): a leader along X is aimed along the
        /// direction.
        /// </summary>
        public Candidate ApplyTransform(LeaderBuilder builder)
        {
            DirectionInfo axis = CurveTransforms.Normalize(new DirectionInfo(builder.GetDirection().X, builder.GetDirection().Y, 0));
            DirectionInfo offset = this - builder.GetOrigin();
            return new Candidate(
                builder.GetOrigin().GetX() + offset.X * axis.X - offset.Y * axis.Y,
                builder.GetOrigin().GetY() + offset.X * axis.Y + offset.Y * axis.X,
                GetZ());
        }
    }

    public partial class GeometrySketch
    {
        /// <summary>A closed plan outline: the box of the given size centred on the point.</summary>
        public static GeometrySketch Box(Candidate center, double width, double height)
        {
            double x = center.GetX(), y = center.GetY(), z = center.GetZ();
            GeometrySketch box = new GeometrySketch();
            box.SetPoints(new List<Candidate>
            {
                new Candidate(x - width / 2, y - height / 2, z), new Candidate(x + width / 2, y - height / 2, z),
                new Candidate(x + width / 2, y + height / 2, z), new Candidate(x - width / 2, y + height / 2, z),
                new Candidate(x - width / 2, y - height / 2, z),
            });
            return box;
        }

        /// <summary>Each point turned as <see cref="Candidate.ApplyTransform"/> does.</summary>
        public GeometrySketch ApplyTransform(LeaderBuilder builder)
        {
            GeometrySketch sketch = new GeometrySketch();
            sketch.SetPoints(points.Select(point => point.ApplyTransform(builder)).ToList());
            return sketch;
        }

        /// <summary>The length along the points.</summary>
        public double GetLength() => CurveMeasures.GetLines(this).Sum(line => line.GetLength());

        /// <summary>The plan area the points enclose (as a closed outline).</summary>
        public double GetArea()
        {
            double twice = 0;
            for (int i = 0; i < points.Count; i++)
            {
                Candidate a = points[i], b = points[(i + 1) % points.Count];
                twice += a.GetX() * b.GetY() - b.GetX() * a.GetY();
            }
            return Math.Abs(twice) / 2;
        }

        /// <summary>Where the line crosses the pieces of the outline, in the outline's order.</summary>
        public List<Candidate> IntersectWith(GeometryCurve line, bool extend, double tolerance) =>
            CurveMeasures.GetLines(this).SelectMany(piece => CurveMeasures.IntersectLines(piece, line, extend, tolerance)).ToList();
    }
}

using Contouring.Text;
using Defaults;
using Diagnostics2;
using Geometry.Model;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Geometry
{
    public static partial class CurveExtensions2
    {
        /// <summary>
        /// Splits a path at the given points
        /// </summary>
        /// <param name="polycurve">The path to split</param>
        /// <param name="supportingPolycurves">The points at which to split</param>
        /// <param name="tol">Points with a distance below this value are considered coincident.</param>
        /// <returns>If successful, a list of curves that form a segmentation of the path. Else Nothing</returns>
        public static List<Curve3> Split(this Path2 polycurve, List<Point2> supportingPolycurves, double tol = 1e-6)
        {
            // Distances are compared squared to avoid square roots, so the tolerance is squared
            // too; tol 1e-6 gives 1e-12.
            double tolSquared = 0;
            // A null path or null point list yields null rather than an empty list.
            if (polycurve == null || supportingPolycurves == null) return null;
            // With no split points the same path instance is returned as the only piece, not a
            // copy.
            if (supportingPolycurves.Count == 0) return new List<Curve3> { polycurve };
            List<Curve3> results = new List<Curve3>();
            List<Curve3> polycurveSegments =
                GeometryExtensions3.Explode((Curve3)polycurve).ToList();
            List<Point2> knotsOrderedByCurveParam =
                GeometryExtensions2.RemoveDuplicates(supportingPolycurves, tol);
            // Holds pieces that do not yet end at a split point. They are carried across segment
            // boundaries until a knot closes them, so one result may span several segments.
            Path2 tmpPolycurve = null;
            tolSquared = tol * tol;
            for (int i = 0; i < polycurveSegments.Count; i++)
            {
                var segment = polycurveSegments[i];
                var pieces = SplitCurve(
                    segment, knotsOrderedByCurveParam, tol);
                // An unsplittable segment is logged and skipped. Any pending pieces carry over to
                // the next segment.
                if (pieces.Count == 0)
                {
                    Logger.LogWarning(string.Format(StringTable.Text798(),
                        segment.GetType()));
                    continue;
                }
                var startKnot = GeometryExtensions3.GetFirstPoint(pieces
                    .First()); // probable knot at the start of the current curve
                var endKnot = GeometryExtensions3.GetLastPoint(pieces
                    .Last()); // probable knot at the end of the current curve
                var startsAtKnot =
                    knotsOrderedByCurveParam.Any(knot =>
                        GeometryExtensions3.SquaredDistance(knot, startKnot) < tolSquared);
                var endsAtKnot =
                    knotsOrderedByCurveParam.Any(knot =>
                        GeometryExtensions3.SquaredDistance(knot, endKnot) < tolSquared);
                for (int j = 0; j < pieces.Count; j++)
                {
                    // The segment begins at a knot, so whatever is pending ends here. It is
                    // emitted as its own result, unwrapped when it holds a single curve.
                    if (j == 0 && startsAtKnot)
                    {
                        if (tmpPolycurve != null)
                        {
                            if (tmpPolycurve.Curves.Count == 1)
                                results.Add(tmpPolycurve.Curves[0]);
                            else
                                results.Add(tmpPolycurve);
                        }

                        tmpPolycurve = null;
                    }

                    // Every piece except the last ends at a knot by construction. The last one
                    // only does if the segment's end is a knot. Such pieces complete a result,
                    // together with any pending pieces in front of them.
                    if (j != pieces.Count - 1 || endsAtKnot)
                    {
                        if (tmpPolycurve != null)
                        {
                            tmpPolycurve.Curves.Add(pieces[j]);
                            results.Add(tmpPolycurve);
                            tmpPolycurve = null;
                        }
                        else results.Add(pieces[j]);
                    }
                    else
                    {
                        // The last piece runs past the segment end without meeting a knot, so it
                        // is kept pending and joined with the next segment's first piece.
                        if (tmpPolycurve != null)
                            tmpPolycurve.Curves.Add(pieces[j]);
                        else
                            tmpPolycurve = new Path2
                            {
                                Curves = new List<Curve3>
                                {
                                    pieces[j],
                                },
                            };
                    }
                }
            }

            // Pieces left pending reach the path end without a knot. On a closed path the seam is
            // not a split point, so they are prepended to the first result, which is exploded so
            // the merged path holds plain curves. On an open path they become the final result.
            if (tmpPolycurve != null)
                if (GeometryExtensions3.SquaredDistance(GeometryExtensions3.ComputeStartpoint(polycurve), GeometryExtensions3.ComputeEndpoint(polycurve)) < tolSquared && results.Count != 0)
                {
                    // The order keeps travel direction: tail curves first, then the curves that
                    // began the path.
                    tmpPolycurve.Curves.AddRange(GeometryExtensions3.Explode(results[0]));
                    results[0] = tmpPolycurve;
                }
                else
                if (tmpPolycurve.Curves.Count == 1)
                    results.Add(tmpPolycurve.Curves[0]);
                else results.Add(tmpPolycurve);

            return results;
        }

        /// <summary>
        /// Splits a polyline at the given points
        /// </summary>
        /// <param name="polycurve">The polyline to split</param>
        /// <param name="supportingPolycurves">The points at which to split</param>
        /// <param name="tol">Points with a distance below this value are considered coincident.</param>
        /// <returns>A list of polylines that form a segmentation of the polyline</returns>
		public static List<Polyline> Split(this Polyline polycurve, List<Point2> supportingPolycurves, double tol = 0.000001d)
        {
            //Return the polycurve if there are no supporting points
            if (supportingPolycurves.Count == 0)
                return new List<Polyline> { polycurve };

            //Init output variables
            List<Polyline> result = new List<Polyline>();

            //Get the segments of the polyline
            List<Segment> lineAndCircle = GeometryExtensions3.GetSegments(polycurve);

            //Init new pipeSegment
            Polyline pipeSegment = new Polyline
            {
                Points = new List<Point2>()
            };

            //Stitch the first segment to the last segment if the polyline is closed
            bool stitch = GeometryExtensions3.IsClosed(polycurve, tol);
            // A point within tol of a segment start counts as that start.
            double tol2 = tol * tol;

            //Iterate all lines in the polycurve
            for (int i = 0; i < lineAndCircle.Count; i++)
            {
                Segment item = lineAndCircle[i];
                // True when a split point coincides with this segment's start, which ends the
                // current piece there.
                bool exact = false;
                List<Point2> partialMatch = new List<Point2>();
                // Points at a segment's end are not taken as partial matches. They are found as
                // the next segment's start, so each knot splits only once. With segment
                // (0,0)-(10,0) and points (5,0) and (10,0), only (5,0) splits here.
                foreach (Point2 supportingPolycurve in supportingPolycurves)
                    if (GeometryExtensions3.SquaredDistance(supportingPolycurve, item.Start) <= tol2)
                    {
                        exact = true;
                        // A split point at the first start lies on the seam of a closed polyline,
                        // which already breaks there, so no stitching is needed.
                        if (i == 0)
                            stitch = false;
                    }
                    //Check if only end point is on line
                    else if (GeometryExtensions3.SquaredDistance(supportingPolycurve, item.End) > tol2 && GeometryExtensions3.SquaredDistance(supportingPolycurve, item, false) <= tol2)
                        partialMatch.Add(supportingPolycurve);

                //Add the start point of the line
                pipeSegment.Points.Add(item.Start);

                //If one point is exactly on the previous line, then the segment is finished
                if (exact && pipeSegment.Points.Count > 1)
                {
                    // Checking Count > 1 avoids emitting a one-point piece when the very first
                    // start is a split point.
                    result.Add(pipeSegment);
                    // Each new piece starts at the split point, so neighbouring pieces share it.
                    pipeSegment = new Polyline { Points = new List<Point2> { item.Start } };
                }

                //For each match, split the segment order by the curve position
                if (partialMatch.Count > 0)
                {
                    // Coincident points would otherwise give zero-length pieces.
                    partialMatch = GeometryExtensions2.RemoveDuplicates(partialMatch, tol);
                    // Points are ordered along the segment so pieces come out in travel order.
                    partialMatch = GeometryExtensions2.SortPointsByGradient(partialMatch, item, tol, 1e-06);

                    //Add the knuckle to the PipeSegment and start a new segment
                    foreach (Point2 knuckle in partialMatch)
                    {
                        pipeSegment.Points.Add(knuckle);
                        result.Add(pipeSegment);
                        pipeSegment = new Polyline
                        {
                            Points = new List<Point2> { knuckle }
                        };
                    }
                }
            }

            //Add the last point of the line
            pipeSegment.Points.Add(polycurve.Points.Last());
            result.Add(pipeSegment);

            // On a closed polyline with no knot at the seam, the first and last pieces are one
            // run. Example: closed A,B,C,D,A split at C gives [A,B,C] and [C,D,A], which stitch to
            // [C,D,A,B,C].
            if (result.Count > 1 && stitch)
            {
                //Stitch the last segment together with the first segment because the polyline is closed
                result[0].Points.RemoveAt(0);
                result[0].Points.InsertRange(0, result.Last().Points);
                result.RemoveAt(result.Count - 1);
            }
            return result;
        }

        /// <summary>
        /// Splits a curve at the given points
        /// </summary>
        /// <param name="polySegment">The curve to split</param>
        /// <param name="supportingPolycurves">The points at which to split</param>
        /// <param name="tol">Points with a distance below this value are considered coincident.</param>
        /// <returns>A list of curves that form a segmentation of the curve; empty if the curve type is not supported</returns>
        public static List<Curve3> SplitCurve(this Curve3 polySegment, List<Point2> supportingPolycurves, double tol = 0.000001d)
        {
            List<Curve3> result = new List<Curve3>();
            // IList is used because the branches return lists of different element types.
            IList pieces;
            switch (polySegment)
            {
                case Circle circle:
                    pieces = SplitArc(circle, supportingPolycurves, tol);
                    break;
                case Segment segment:
                    pieces = SplitLine(segment, supportingPolycurves, tol);
                    break;
                case Ray ray:
                    pieces = SplitCircle(ray, supportingPolycurves, tol);
                    break;
                case Path2 path:
                    pieces = Split(path, supportingPolycurves, tol);
                    break;
                case Polyline polyline:
                    pieces = Split(polyline, supportingPolycurves, tol);
                    break;
                default:
                    pieces = LogUnsupportedSplit(polySegment, supportingPolycurves, tol);
                    break;
            }

            // A null from the unsupported branch ends as an empty list, which callers treat as
            // "could not split". Elements that are not Curve3 become null through the as cast.
            if (pieces != null)
                for (int i = 0; i < pieces.Count; i++)
                    result.Add(pieces[i] as Curve3);
            return result;
        }

        /// <summary>
        /// Logs that the curve type cannot be split
        /// </summary>
        /// <param name="polySegment">The curve that was to be split</param>
        /// <param name="supportingPolycurves">The points at which to split</param>
        /// <param name="tol">Points with a distance below this value are considered coincident.</param>
        /// <returns>Nothing</returns>
        private static List<Curve3> LogUnsupportedSplit(this Curve3 polySegment, List<Point2> supportingPolycurves, double tol = 0.000001d)
        {
            // Returns null so that SplitCurve yields an empty list.
            Logger.LogError(StringTable.Text799() + polySegment.GetType().Name + StringTable.GetString96());
            return null;
        }



        /// <summary>
        /// The list must hold at least one value, since list[0] is read unconditionally. Each value
        /// is compared with the last member of the current group, not its first, so a group can
        /// span more than tol. With tol 0.5, the values 1.0, 1.4 and 1.8 form one group averaging
        /// 1.4.
        /// </summary>
        private static List<double> ClusterValues(this List<double> list, double tol)
        {
            // Sorting makes close values adjacent, which the single pass relies on.
            list = list.OrderBy(d => d).ToList();

            // Group sorted list of values and only keep representative values when values are within threshold tol
            List<List<double>> temp = new List<List<double>> { new List<double> { list[0] } };
            int i = 0;
            for (int v = 1; v < list.Count; v++)
                if (list[v] - temp[i].Last() < tol)
                    temp[i].Add(list[v]);
                else
                {
                    temp.Add(new List<double> { list[v] });
                    i++;
                }

            // Each group is reduced to its mean, so the output is ascending with one value per
            // cluster.
            return temp.Select(x => x.Average()).ToList();
        }

        /// <summary>
        /// Transform a point by the given Transform
        /// </summary>
        /// <param name="point">Point</param>
        /// <param name="transformation">Transform</param>
        /// <returns>Transformed point</returns>
        public static Point2 TransformBy(this Point2 point, Transform2 transformation)
        {
            // Affine transform of a point: the fourth column adds the translation.
            var etab = transformation.Matrix;
            return new Point2
            {
                X = etab[0, 0] * point.X + etab[0, 1] * point.Y + etab[0, 2] * point.Z + etab[0, 3],
                Y = etab[1, 0] * point.X + etab[1, 1] * point.Y + etab[1, 2] * point.Z + etab[1, 3],
                Z = etab[2, 0] * point.X + etab[2, 1] * point.Y + etab[2, 2] * point.Z + etab[2, 3]
            };
        }

        /// <summary>
        /// Transform a vector by the given Transform
        /// </summary>
        /// <param name="vector">Vector</param>
        /// <param name="transformation">Transform</param>
        /// <returns>Transformed vector</returns>
        public static Vector TransformBy(this Vector vector, Transform2 transformation)
        {
            // A vector has no position, so the translation column is left out.
            var etab = transformation.Matrix;
            return new Vector
            {
                X = etab[0, 0] * vector.X + etab[0, 1] * vector.Y + etab[0, 2] * vector.Z,
                Y = etab[1, 0] * vector.X + etab[1, 1] * vector.Y + etab[1, 2] * vector.Z,
                Z = etab[2, 0] * vector.X + etab[2, 1] * vector.Y + etab[2, 2] * vector.Z
            };
        }

        /// <summary>
        /// Scaling changes the direction's length, so it is normalised again.
        /// </summary>
        public static Line2 TransformBy(this Line2 line, Transform2 transformation) =>
            new Line2
            {
                Origin = line.Origin.TransformBy(transformation),
                Direction = Normalize(line.Direction.TransformBy(transformation))
            };

        public static Bounds TransformBy(this Bounds plane, Transform2 transformation) =>
            CurveFactory.CreateBounds(
                plane.Origin.TransformBy(transformation),
                plane.Normal.TransformBy(transformation));

        /// <summary>
        /// The transformed x axis is projected with respect to the transformed normal's line before
        /// the frame is built.
        /// </summary>
        public static Frame TransformBy(this Frame frame, Transform2 transformation)
        {
            Point2 origin = frame.Origin.TransformBy(transformation);
            Vector normal = frame.Normal.TransformBy(transformation);
            Line2 axis = CurveFactory.CreateLine(origin, normal);
            Vector xAxis = ProjectVectorOntoLine(frame.XAxis.TransformBy(transformation), axis);
            return CurveFactory.CreateFrame(origin, normal, xAxis);
        }

        public static Curve3 TransformBy(this Circle circle, Transform2 transformation)
        {
            // Under a uniform scale or identity a circle stays a circle. The radius is the length
            // of the transformed start offset, so a scale of 2 doubles it. Any other matrix needs
            // a NURBS form.
            if (GeometryExtensions3.IsUniformScale(transformation, 1e-6) || IsIdentityMatrix(transformation))
                return new Circle
                {
                    Radius = GeometryExtensions3.GetLength((GeometryExtensions3.ComputeStartpoint(circle) - circle.Frame.Origin).TransformBy(transformation)),
                    StartAngle = circle.StartAngle,
                    EndAngle = circle.EndAngle,
                    Frame = circle.Frame.TransformBy(transformation)
                };
            Logger.LogInfo(StringTable.Text800());

            return CurveExtensions.ToNurbs(circle).TransformBy(transformation);
        }

        public static Curve3 TransformBy(this Ray ray, Transform2 transformation)
        {
            // Same rule as for circles: the length is taken from the transformed start offset,
            // otherwise the ray is converted to NURBS.
            if (GeometryExtensions3.IsUniformScale(transformation, 1e-6) || IsIdentityMatrix(transformation))
                return new Ray
                {
                    Center = ray.Center.TransformBy(transformation),
                    Length = GeometryExtensions3.GetLength((GeometryExtensions3.ComputeStartpoint(ray) - ray.Center).TransformBy(transformation)),
                    Normal = ray.Normal.TransformBy(transformation)
                };
            Logger.LogInfo(StringTable.Text800());

            return CurveExtensions.ToNurbs(ray).TransformBy(transformation);
        }

        public static Curve3 TransformBy(this Arc arc, Transform2 transformation)
        {
            if (GeometryExtensions3.IsUniformScale(transformation, 1e-6) || IsIdentityMatrix(transformation))
                return new Arc
                {
                    Origin = arc.Origin.TransformBy(transformation),
                    XAxis = arc.XAxis.TransformBy(transformation),
                    YAxis = arc.YAxis.TransformBy(transformation),
                    StartAngle = GeometryExtensions3.GetLength((Normalize(arc.XAxis) * arc.StartAngle).TransformBy(transformation)),
                    EndAngle = GeometryExtensions3.GetLength((Normalize(arc.YAxis) * arc.EndAngle).TransformBy(transformation))
                };
            Logger.LogInfo(StringTable.Text800());

            return CurveExtensions.ToNurbs(arc).TransformBy(transformation);
        }

        public static Segment TransformBy(this Segment segment, Transform2 transformation) =>
             new Segment { Start = segment.Start.TransformBy(transformation), End = segment.End.TransformBy(transformation) };

        /// <summary>
        /// Weights and knots are unaffected by an affine map. The same list instances are reused,
        /// not copied.
        /// </summary>
        public static NurbsCurve TransformBy(this NurbsCurve curve, Transform2 transformation) =>
            new NurbsCurve
            {
                ControlPoints = curve.ControlPoints.Select(point =>
                    point.TransformBy(transformation)).ToList(),
                Weights = curve.Weights,
                Knots = curve.Knots
            };


        public static Path2 TransformBy(this Path2 path, Transform2 transformation) =>
            new Path2
            {
                Curves = path.Curves.Select(curve =>
                    curve.ApplyTransform(transformation)).ToList()
            };

        public static Polyline TransformBy(this Polyline polyline, Transform2 transformation) =>
            new Polyline
            {
                Points = polyline.Points.Select(point =>
                    point.TransformBy(transformation)).ToList()
            };

        public static OffsetCurve TransformBy(this OffsetCurve pipe, Transform2 transformation) =>
            new OffsetCurve
            {
                Curve = ApplyTransform(pipe.Curve, transformation),
                Normal = pipe.Normal.TransformBy(transformation),
                Distance = pipe.Distance
            };

        public static Composite TransformBy(this Composite composite, Transform2 transformation) =>
             new Composite
             {
                 Curves = composite.Curves.Select(curve =>
                    curve.ApplyTransform(transformation)).ToList()
             };

        public static Surface2 TransformBy(this Surface2 surface, Transform2 transformation) =>
            new Surface2(surface.ControlPoints.Select(point =>
                    point.TransformBy(transformation)), surface.UDegree, surface.VDegree,
                surface.UKnots, surface.VKnots, surface.Weights, surface.OuterEdges.Select(edge =>
                    ApplyTransform(edge, transformation)).ToList(),
                surface.InnerEdges.Select(edge =>
                    ApplyTransform(edge, transformation)).ToList());

        /// <summary>
        /// The offsets are kept as they are; only the profile is transformed.
        /// </summary>
        public static Extrusion TransformBy(this Extrusion pipeSegment, Transform2 transformation) =>
            new Extrusion
            {
                Profile = ApplyTransform(pipeSegment.Profile, transformation),
                StartOffset = pipeSegment.StartOffset,
                EndOffset = pipeSegment.EndOffset
            };

        public static Group TransformBy(this Group group, Transform2 transformation) =>
            new Group(ApplyTransform(group.Outline, transformation),
                group.Curves.Select(curve => curve.ApplyTransform(transformation)).ToList());

        public static Blend TransformBy(this Blend blend, Transform2 transformation) =>
            new Blend
            {
                Surfaces = blend.Surfaces.Select(surface =>
                    ApplyTransform(surface, transformation)).ToList()
            };

        /// <summary>
        /// Faces index vertices, so only the vertices move. The face list is a new list holding the
        /// same elements.
        /// </summary>
        public static Mesh2 TransformBy(this Mesh2 mesh, Transform2 transformation) =>
            new Mesh2
            {
                Vertices = mesh.Vertices.Select(vertex =>
                    vertex.TransformBy(transformation)).ToList(),
                Faces = mesh.Faces.ToList()
            };

        public static FeatureCollection TransformBy(this FeatureCollection collection, Transform2 transformation)
        {
            var value = collection.Value;
            // Under a non-uniform transform the value is reset to NaN and a warning is logged.
            // Otherwise it is kept.
            if (!GeometryExtensions3.IsUniformScale(transformation, 1e-6))
            {
                Logger.LogWarning(StringTable.Text801());
                value = double.NaN;
            }

            return new FeatureCollection(collection.Surfaces.Select(surface =>
                ApplyTransform(surface, transformation)), value);
        }

        public static Face3 TransformBy(this Face3 face, Transform2 transformation) =>
            new Face3
            {
                Shapes = face.Shapes.Select(shape =>
                    shape.ApplyTransform(transformation)).ToList()
            };

        /// <summary>
        /// Fallback for any shape type without its own overload. It returns what
        /// LogUnsupportedTransform returns.
        /// </summary>
        private static Shape TransformBy(this Shape shape, Transform2 transformation) =>
            LogUnsupportedTransform(shape, transformation);

        /// <summary>
        /// Transform a shape by the given Transform
        /// </summary>
        /// <param name="shape">Shape</param>
        /// <param name="transformation">Transform</param>
        /// <returns>Transformed shape</returns>
        public static Shape ApplyTransform(this Shape shape, Transform2 transformation) => TransformBy((dynamic)shape, transformation);

        /// <summary>
        /// Transform a curve by the given Transform
        /// </summary>
        /// <param name="curve">Curve</param>
        /// <param name="transformation">Transform</param>
        /// <returns>Transformed curve</returns>
        public static Curve3 ApplyTransform(this Curve3 curve, Transform2 transformation) => TransformBy((dynamic)curve, transformation);
    }
}

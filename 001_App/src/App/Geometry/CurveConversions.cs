/*
 * Converts geometry types into one shared rational curve form (points, a parallel parameter list
 * and one weight per point) and into polylines, and converts control points to and from flat
 * double arrays. The public ToParametricCurve and ToPolyLine take a Curve2 and cast it to dynamic,
 * so the runtime picks the most specific overload in this class and falls back to the private
 * Curve2 overloads, which log an error and return null. ToArrays flattens points and weights into
 * arrays in one of four layouts. ToPointsAndWeights and ToVectorsAndWeights read those layouts
 * back when given the same rational and two-component choices.
 */
using System.Collections.Generic;
using System.Linq;
using Analytics;
using App.Contracts3;
using Diagnostics;
using Geometry;

namespace App.Geometry
{
    public static partial class CurveConversions
    {
        #region Extensions

        /// <summary>
        /// Builds three intervals in X, Y, Z order, each running from the box minimum to its
        /// maximum on that axis.
        /// </summary>
        public static IntervalVector ToCurveSet(this BoundingBox box)
        {
            return new IntervalVector
            {
                Intervals = new Interval[]
                {
                    new Interval(box.Min.X, box.Max.X),
                    new Interval(box.Min.Y, box.Max.Y),
                    new Interval(box.Min.Z, box.Max.Z)
                }
            };
        }

        /// <summary>
        /// Copies the vertices and segments into new lists, so later changes to the result's lists
        /// do not change the source sequences.
        /// </summary>
        public static PointIndexSet ToPathData(
            this MeshData cloud3d)
        {
            return new PointIndexSet
            {
                Positions = cloud3d.Vertices.ToList(),
                Ranges = cloud3d.Segments.ToList(),
            };
        }

        /// <summary>
        /// Builds an arc with an odd number of points: even-index points are taken on the arc with
        /// weight 1, and odd-index points are pushed outward and given a smaller weight.
        /// </summary>
        public static ParametricCurve ToPolyCurve(this CircularArc arc)
        {
            var theta = arc.EndAngle - arc.StartAngle;

            // Uses two spans per started quarter turn. For theta = PI/2 this is 1 + 2 * 1 = 3
            // points; for theta = PI it is 1 + 2 * 2 = 5 points.
            var arcPoints = 1 + 2 * (int) System.Math.Ceiling(2.0 * theta / System.Math.PI);

            // Cosine of the angle covered by one step between neighbouring points. With 3 points
            // over PI/2 the step is PI/4, so the value is about 0.7071.
            var thetaFit = System.Math.Cos(theta / (arcPoints - 1));

            var center = GeometryExtensions3.CenterOfArc(arc, 1e-06);

            var times = new List<double>();
            // Writes each value twice, once for each even-index point. With 3 points this gives 0,
            // 0, 1, 1, and with 5 points it gives 0, 0, 0.5, 0.5, 1, 1.
            for (var i = 0; i < (arcPoints + 1) / 2; i++)
            {
                times.Add(i * 2.0 / (arcPoints - 1));
                times.Add(i * 2.0 / (arcPoints - 1));
            }

            var vertices = new List<Vector3D>();
            for (var i = 0; i < arcPoints; i++)
            {
                var theta1 = i * 1.0 / (arcPoints - 1);
                var pc = GeometryExtensions3.PointAt(arc, theta1);
                // Dividing the offset from the centre by the cosine moves an odd point outward.
                // Over PI/2 the middle point moves about 1.414 times as far from the centre as the
                // arc.
                if (i % 2 == 1) pc = center + (pc - center) / thetaFit;
                vertices.Add(pc);
            }

            var weights = new List<double>();
            for (var i = 0; i < arcPoints; i++)
            {
                // The weights follow the same even/odd pattern as the points, so the two lists
                // stay the same length and index i in one matches index i in the other.
                var f = i % 2 == 0 ? 1.0 : thetaFit;
                weights.Add(f);
            }

            return new ParametricCurve
            {
                Points = vertices,
                Parameters = times,
                Weights = weights
            };
        }

        /// <summary>
        /// Builds nine points around the centre, using the offsets from AnnuityValue and from
        /// PointAt(0.25). The four offset sums are the corner points and carry weight cos(PI/4),
        /// about 0.7071; the last point repeats the first, which closes the curve.
        /// </summary>
        public static ParametricCurve ToPolyCurve(
            this Circle ellipse)
        {
            var center = ellipse.Origin;
            var lengthMajor = GeometryExtensions3.AnnuityValue(ellipse) - center;
            var lengthMinor = GeometryExtensions3.PointAt(ellipse, 0.25) - center;
            var angle = System.Math.Cos(System.Math.PI / 4);
            var vertices = new List<Vector3D>()
            {
                center + lengthMajor, center + lengthMajor + lengthMinor, center + lengthMinor,
                center - lengthMajor + lengthMinor, center - lengthMajor, center - lengthMajor - lengthMinor,
                center - lengthMinor, center + lengthMajor - lengthMinor, center + lengthMajor
            };
            // Ten parameters for nine points, with every value written twice at the quarter marks.
            var times = new List<double> {0, 0, 0.25, 0.25, 0.5, 0.5, 0.75, 0.75, 1, 1};
            var weights = new List<double> {1, angle, 1, angle, 1, angle, 1, angle, 1};
            return new ParametricCurve
            {
                Points = vertices,
                Parameters = times,
                Weights = weights
            };
        }

        /// <summary>
        /// Builds the same nine-point, ten-parameter closed layout as the Circle overload, but
        /// takes the two offsets directly as the major and minor radii times their axes.
        /// </summary>
        public static ParametricCurve ToPolyCurve(
            this Ellipse2 deprecatedEllipse)
        {
            var center = deprecatedEllipse.Center;
            var lengthMajor = deprecatedEllipse.MajorRadius * deprecatedEllipse.MajorAxis;
            var lengthMinor = deprecatedEllipse.MinorRadius * deprecatedEllipse.MinorAxis;
            var angle = System.Math.Cos(System.Math.PI / 4);
            var vertices = new List<Vector3D>()
            {
                center + lengthMajor, center + lengthMajor + lengthMinor, center + lengthMinor,
                center - lengthMajor + lengthMinor, center - lengthMajor, center - lengthMajor - lengthMinor,
                center - lengthMinor, center + lengthMajor - lengthMinor, center + lengthMajor
            };
            var times = new List<double> {0, 0, 0.25, 0.25, 0.5, 0.5, 0.75, 0.75, 1, 1};
            var weights = new List<double> {1, angle, 1, angle, 1, angle, 1, angle, 1};
            return new ParametricCurve()
            {
                Points = vertices,
                Parameters = times,
                Weights = weights
            };
        }

        /// <summary>
        /// Passes the two endpoints and the two arrays {1, 1} and {0, 1} to
        /// GeometryFactory.CreateProfile.
        /// </summary>
        public static ParametricCurve ToPolyCurve(this LineSegment line)
        {
            return GeometryFactory.CreateProfile(new List<Vector3D> {line.First, line.Second},
                new double[] {1, 1}, new double[] {0, 1});
        }

        public static ParametricCurve ToPolyCurve(this ParametricCurve curve)
        {
            return curve;
        }

        /// <summary>
        /// Gives every corner weight 1 and sets each parameter to the distance walked along the
        /// polyline up to that corner, divided by the total length.
        /// </summary>
        public static ParametricCurve ToPolyCurve(
            this Polyline polyline)
        {
            var points = polyline.Corners;
            var times = polyline.Corners.Select(p => 1.0).ToList();
            var newTimes = new List<double> {0};
            var len = 0.0;
            // Keeps a running sum of segment lengths. For corners (0,0), (3,0), (3,4) the sums are
            // 0, 3 and 7.
            for (var i = 1; i < points.Count; i++)
            {
                len = len + GeometryExtensions3.Distance(points[i], points[i - 1]);
                newTimes.Add(len);
            }

            // Dividing by the total length puts the parameters in the range 0 to 1. In the example
            // above they become 0, 3/7 and 1.
            newTimes = newTimes.Select(t => t / len).ToList();
            return new ParametricCurve
            {
                Points = points,
                Weights = times,
                Parameters = newTimes
            };
        }

        /// <summary>
        /// The dynamic cast moves overload choice to run time, so each concrete subtype goes to its
        /// own ToPolyCurve overload.
        /// </summary>
        public static ParametricCurve ToParametricCurve(this Curve2 curve)
        {
            return ToPolyCurve((dynamic) curve);
        }

        /// <summary>
        /// Fallback for subtypes that have no overload: it logs the subtype name and returns null,
        /// so callers of ToParametricCurve must handle null.
        /// </summary>
        private static ParametricCurve ToPolyCurve(this Curve2 curve)
        {
            Logger.PutError("Invalid Curve Subtype for " + curve.GetType().Name +
                            " - returning an empty list of points");
            return null;
        }

        /// <summary>
        /// An empty composite curve gives an empty Polyline. Otherwise the corners are the value
        /// from GetValue on the first curve, followed by the end point of each flattened piece.
        /// </summary>
        public static Polyline ToPolyline(
            this CompositeCurve curve)
        {
            if (curve.Curves.Count == 0) return new Polyline();
            var points = new List<Vector3D> {GeometryExtensions3.GetValue(curve.Curves[0])};
            // Returns null as soon as any flattened piece is not a LineSegment, even if some
            // corners have already been collected.
            foreach (var c in GeometryExtensions3.FlattenInstruments(curve))
                if (c is LineSegment)
                    points.Add(((LineSegment) c).Second);
                else
                    return null;

            return new Polyline {Corners = points};
        }

        public static Polyline ToPolyline(this LineSegment line)
        {
            return new Polyline {Corners = new List<Vector3D> {line.First, line.Second}};
        }

        public static Polyline ToPolyline(this Polyline curve)
        {
            return curve;
        }

        public static Polyline ToPolyLine(this Curve2 curve)
        {
            return ToPolyline((dynamic) curve);
        }

        private static Polyline ToPolyline(this Curve2 curve)
        {
            Logger.PutError("Invalid Curve Subtype for " + curve.GetType().Name +
                            " - returning an empty list of points");
            return null;
        }

        #endregion


        #region Non class Extensions

        /// <summary>
        /// Each input array gives X, Y and Z from its first three entries. When withWeights is set,
        /// the fourth entry is read as a weight.
        /// </summary>
        public static List<Vector3> ToVec3List(
            this List<double[]> controlPoints,
            bool withWeights)
        {
            var points = new List<Vector3>();
            // Without weights, each array maps straight to one point.
            if (!withWeights)
            {
                for (var i = 0; i < controlPoints.Count; i++)
                {
                    var controlPoint = controlPoints[i];
                    points.Add(new Vector3 {X = controlPoint[0], Y = controlPoint[1], Z = controlPoint[2]});
                }
            }
            else
            {
                var tempPoints = new List<Vector3>();
                var weights = new List<double>();
                for (var i = 0; i < controlPoints.Count; i++)
                {
                    var controlPoint = controlPoints[i];
                    tempPoints.Add(new Vector3 {X = controlPoint[0], Y = controlPoint[1], Z = controlPoint[2]});
                    weights.Add(controlPoint[3]);
                }

                // Each output point depends on outputs that were already built, so the points must
                // be produced in index order. For i = 0 the point is tempPoints[0] / weights[0];
                // for i = 1 it is (tempPoints[1] - BinomialCoefficient(1,1) * weights[1] *
                // points[0]) / weights[0].
                for (var i = 0; i < tempPoints.Count; i++)
                {
                    var pointc = tempPoints[i];
                    for (var j = 1; j <= i; j++)
                    {
                        pointc -= GeometryExtensions3.BinomialCoefficient(i, j) * weights[j] * points[i - j];
                    }

                    points.Add(pointc / weights[0]);
                }
            }

            return points;
        }

        /// <summary>
        /// Same as the three-argument form with forceRational false.
        /// </summary>
        public static PairHolder<List<double[]>, bool>
            ToArrays(this System.Collections.Generic.IList<Vector3D> controlPoints,
                System.Collections.Generic.IList<double> weights
            )
        {
            return ToArrays(controlPoints, weights, false);
        }

        /// <summary>
        /// Treats the input as rational only when at least one weight differs from exactly 1. A
        /// null weight list gives a default pair.
        /// </summary>
        public static PairHolder<List<double[]>, bool> ToArrays(
            this System.Collections.Generic.IList<Vector3D> controlPoints,
            System.Collections.Generic.IList<double> weights, bool forceRational)
        {
            if (weights == null)
            {
                return new PairHolder<List<double[]>, bool>();
            }

            var rational = weights.Any(w => w != 1);
            return ToArrays(controlPoints, weights, rational, forceRational);
        }

        /// <summary>
        /// If either list is null or the two lists differ in length, returns a default pair (null
        /// list, false) and does not fail. Otherwise Second reports the rational flag that was
        /// used.
        /// </summary>
        public static PairHolder<List<double[]>, bool>
            ToArrays(this System.Collections.Generic.IList<Vector3D> controlPoints,
                System.Collections.Generic.IList<double> weights,
                bool rational,
                bool forceRational)
        {
            if (controlPoints == null || weights == null) return new PairHolder<List<double[]>, bool>();
            if (controlPoints.Count != weights.Count) return new PairHolder<List<double[]>, bool>();
            var points = new List<double[]>();
            // Rational layouts store each coordinate multiplied by its weight, followed by the
            // weight itself. For example, point (2,3,4) with weight 0.5 becomes {1, 1.5, 2, 0.5}.
            if (rational)
            {
                // When forceRational is set, Z is dropped, so the layout is {x*w, y*w, w}.
                if (forceRational)
                {
                    for (var i = 0; i < controlPoints.Count; i++)
                    {
                        var controlPoint = controlPoints[i];
                        var weight = weights[i];
                        points.Add(new[] {controlPoint.X * weight, controlPoint.Y * weight, weight});
                    }
                }
                else
                {
                    for (var i = 0; i < controlPoints.Count; i++)
                    {
                        var controlPoint = controlPoints[i];
                        var weight = weights[i];
                        points.Add(new[]
                            {controlPoint.X * weight, controlPoint.Y * weight, controlPoint.Z * weight, weight});
                    }
                }
            }
            else
            {
                // Without rationality, forceRational again drops Z, which leaves two entries per
                // point.
                if (forceRational)
                {
                    for (var i = 0; i < controlPoints.Count; i++)
                    {
                        var controlPoint = controlPoints[i];
                        points.Add(new[] {controlPoint.X, controlPoint.Y});
                    }
                }
                else
                {
                    for (var i = 0; i < controlPoints.Count; i++)
                    {
                        var controlPoint = controlPoints[i];
                        points.Add(new[] {controlPoint.X, controlPoint.Y, controlPoint.Z});
                    }
                }
            }

            return new PairHolder<List<double[]>, bool>
            {
                First = points, Second = rational
            };
        }

        /// <summary>
        /// Blends linearly between weights[power - 1] and weights[Count - power]. The value of
        /// power must be from 1 to Count, or indexing fails. Example: weights {1,2,3,4,5}, power 2
        /// and rate 0.5 give 2 + (4 - 2) * 0.5 = 3.
        /// </summary>
        public static double Interpolate(double rate, System.Collections.Generic.IList<double> weights, int power)
        {
            if (weights == null) return 0;
            // Clamps rate to the range 0 to 1, so the result stays between the two chosen weights.
            rate = rate < 0 ? 0 : rate > 1 ? 1 : rate;

            var l = weights[power - 1];
            var u = weights[weights.Count - power];
            return l + (u - l) * rate;
        }


        public static PairHolder<List<Vector3D>, List<double>>
            ToPointsAndWeights(this List<double[]> points, bool rational)
        {
            return ToPointsAndWeights(points, rational, false);
        }

        /// <summary>
        /// Reverses the ToArrays layouts: skipReconstruction plays the role of forceRational, and
        /// rational must match the flag that was used to write the arrays.
        /// </summary>
        public static PairHolder<List<Vector3D>, List<double>>
            ToPointsAndWeights(this List<double[]> points, bool rational, bool skipReconstruction)
        {
            var ps = new List<Vector3D>();
            var ws = new List<double>();
            if (rational)
            {
                // The weight is read at index 2 in the two-coordinate layout and at index 3
                // otherwise, and each coordinate is divided by it. {1, 1.5, 2, 0.5} comes back as
                // (2,3,4) with weight 0.5.
                if (skipReconstruction)
                    for (var i = 0; i < points.Count; i++)
                    {
                        var point = points[i];
                        var w = point[2];
                        ps.Add(new Vector3D {X = point[0] / w, Y = point[1] / w});
                        ws.Add(w);
                    }
                else
                    for (var i = 0; i < points.Count; i++)
                    {
                        var point = points[i];
                        var w = point[3];
                        ps.Add(new Vector3D {X = point[0] / w, Y = point[1] / w, Z = point[2] / w});
                        ws.Add(w);
                    }
            }
            else
            {
                // Non-rational arrays come back with weight 1 for every point. In the
                // two-coordinate layout Z stays at its default.
                if (skipReconstruction)
                    for (var i = 0; i < points.Count; i++)
                    {
                        var point = points[i];
                        ps.Add(new Vector3D {X = point[0], Y = point[1]});
                        ws.Add(1);
                    }
                else
                    for (var i = 0; i < points.Count; i++)
                    {
                        var point = points[i];
                        ps.Add(new Vector3D {X = point[0], Y = point[1], Z = point[2]});
                        ws.Add(1);
                    }
            }

            return new PairHolder<List<Vector3D>, List<double>>
            {
                First = ps, Second = ws
            };
        }

        public static PairHolder<List<Vector3>, List<double>>
            ToVectorsAndWeights(this List<double[]> points, bool rational)
        {
            return ToVectorsAndWeights(points, rational, false);
        }

        /// <summary>
        /// Same index layouts and division by the weight as ToPointsAndWeights, but it produces
        /// Vector3 values instead of Vector3D.
        /// </summary>
        public static PairHolder<List<Vector3>, List<double>>
            ToVectorsAndWeights(this List<double[]> points, bool rational, bool skipReconstruction)
        {
            var ps = new List<Vector3>();
            var ws = new List<double>();
            if (rational)
            {
                if (skipReconstruction)
                    for (var i = 0; i < points.Count; i++)
                    {
                        var point = points[i];
                        var w = point[2];
                        ps.Add(new Vector3 {X = point[0] / w, Y = point[1] / w});
                        ws.Add(w);
                    }
                else
                    for (var i = 0; i < points.Count; i++)
                    {
                        var point = points[i];
                        var w = point[3];
                        ps.Add(new Vector3 {X = point[0] / w, Y = point[1] / w, Z = point[2] / w});
                        ws.Add(w);
                    }
            }
            else
            {
                if (skipReconstruction)
                    for (var i = 0; i < points.Count; i++)
                    {
                        var point = points[i];
                        ps.Add(new Vector3 {X = point[0], Y = point[1]});
                        ws.Add(1);
                    }
                else
                    for (var i = 0; i < points.Count; i++)
                    {
                        var point = points[i];
                        ps.Add(new Vector3 {X = point[0], Y = point[1], Z = point[2]});
                        ws.Add(1);
                    }
            }

            return new PairHolder<List<Vector3>, List<double>>
            {
                First = ps, Second = ws
            };
        }

        #endregion
    }
}

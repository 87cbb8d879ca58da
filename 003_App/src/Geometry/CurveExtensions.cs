/*
 * Converts geometry model objects between representations: bounding boxes to interval nodes, mesh
 * sources to meshes, curves to NURBS form or polylines, and control points to and from coordinate
 * rows. ToCurveDynamic and ToSegmentsDynamic choose the ToNurbs or ToPolyline overload from the
 * curve's runtime type. A private Curve3 overload catches unsupported types, logs an error and
 * returns null. The conic conversions build control polygons with alternating unit and cosine
 * weights and doubled knots on [0,1]. The polyline conversion uses normalized chord-length knots.
 * ToWeightedRows and Dehomogenize use matching row layouts, and the is01 flag from the first tells
 * the second whether rows end in a weight.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Geometry
{ 
    public static class CurveExtensions
    {
        /// <summary>
        /// Each interval takes its first bound from DgM and its second from Dgm, one interval per
        /// coordinate Dmt, DmU and Dmu, in that order.
        /// </summary>
        public static Indexing.Node ToCurvePairSet(this Geometry.Model.BoundingBox c) => 
            new Indexing.Node() { 
                cyX = new Indexing.Interval[] {
                    new Indexing.Interval(c.DgM.Dmt, c.Dgm.Dmt),
                    new Indexing.Interval(c.DgM.DmU, c.Dgm.DmU),
                    new Indexing.Interval(c.DgM.Dmu, c.Dgm.Dmu),
                }
            };

        /// <summary>
        /// ToList copies both sequences, so the new Mesh2 does not share its lists with the source.
        /// </summary>
        public static Geometry.Model.Mesh2 ToCurveListBundle(this Geometry.Model.MeshSource c) => 
            new Geometry.Model.Mesh2()
            {
                Dgj = c.Dgk.ToList(),
                DgK = c.DgL.ToList()
            };

        /// <summary>
        /// Casting to dynamic defers overload resolution to runtime, so the concrete curve type
        /// selects a ToNurbs overload below; a type with no overload of its own falls to the
        /// private Curve3 one.
        /// </summary>
        public static Geometry.Model.NurbsCurve ToCurveDynamic(this Geometry.Model.Curve3 c) => ToNurbs((dynamic)c);

        private static Geometry.Model.NurbsCurve ToNurbs(this Geometry.Model.Curve3 c)
        {
            // Logs the runtime type name and returns null, so callers of ToCurveDynamic must
            // handle a null result.
            Diagnostics.Logger.LogError(Contouring.Text.StringTable.Text691() + c.GetType().Name + Contouring.Text.StringTable.GetString96());
            return null;
        }
        public static Geometry.Model.NurbsCurve ToNurbs(this Geometry.Model.Circle c)
        {
            double diff = c.EndAngle - c.StartAngle;
            Geometry.Model.Point2 axis = GeometryExtensions3.x45c19322f7b9337e(c, 1e-6);
            // Splits the sweep into pieces of at most a quarter turn, with two control points per
            // piece plus one; e.g. a full turn (diff = 2π) gives ceil(4) = 4 pieces and 9 points,
            // and a quarter turn gives 3 points.
            int steps = 1 + 2 * (int)Math.Ceiling(2.0 * diff / Math.PI);
            // diff / (steps − 1) is half of one piece's sweep; its cosine is both the odd-point
            // weight and the outward push factor, e.g. cos(π/4) ≈ 0.7071 for quarter pieces.
            double s = Math.Cos(diff / (steps - 1));
            List<Geometry.Model.Point2> controlPoints = new List<Geometry.Model.Point2>();
            for (int i = 0; i < steps; i++)
            {
                double ang = (double)i / (steps - 1);
                Geometry.Model.Point2 p0 = GeometryExtensions3.xa847b12aac095907(c, ang);
                // Odd points lie between piece ends and are moved away from axis by the factor
                // 1/s, while even points stay where the helper puts them.
                if (i % 2 == 1) p0 = axis + (p0 - axis) / s;
                controlPoints.Add(p0);
            }
            double StepSize = 2.0 / (steps - 1);
            List<double> knots = new List<double>();
            // Each piece boundary is added twice with StepSize 2/(steps − 1), so 9 points give
            // 0,0,0.25,0.25,0.5,0.5,0.75,0.75,1,1, one more knot than points.
            for (int i = 0; i < (steps + 1) / 2; i++)
            {
                knots.Add(i * StepSize);
                knots.Add(i * StepSize);
            }
            List<double> weights = new List<double>();
            for (int i = 0; i < steps; i++)
            {
                double w = i % 2 == 0 ? 1.0 : s;
                weights.Add(w);
            }
            return new Geometry.Model.NurbsCurve() { dfQ = controlPoints, dfR = knots, dfq = weights };
        }

        public static Geometry.Model.NurbsCurve ToNurbs(this Geometry.Model.Ray c)
        {
            Geometry.Model.Point2 origin = c.Center;
            // X and Y are offsets from the center to the points the two helpers return, and the
            // control polygon below is the parallelogram they span.
            Geometry.Model.Vector X = GeometryExtensions3.x66b5b244c8bd97eb(c) - origin;
            Geometry.Model.Vector Y = GeometryExtensions3.xa847b12aac095907(c, 0.25) - origin;
            double s = Math.Cos(Math.PI / 4);
            // Nine points go around that parallelogram, alternating edge midpoints and corners,
            // and end where they start so the curve closes.
            List<Geometry.Model.Point2> controlPoints = new List<Geometry.Model.Point2>
            {
                origin + X,
                origin + X + Y,
                origin + Y,
                origin - X + Y,
                origin - X,
                origin - X - Y,
                origin - Y,
                origin + X - Y,
                origin + X
            };
            // Corners get weight s = cos(π/4) and edge points 1, with knots doubled at each
            // quarter, the same layout the Circle overload gives for a full turn.
            return new Geometry.Model.NurbsCurve()
            {
                dfQ = controlPoints,
                dfR = new List<double>() { 0, 0, 0.25, 0.25, 0.5, 0.5, 0.75, 0.75, 1, 1 },
                dfq = new List<double>() { 1, s, 1, s, 1, s ,1, s, 1 }
            };
        }

        public static Geometry.Model.NurbsCurve ToNurbs(this Geometry.Model.Arc c)
        {
            var origin = c.Origin;
            // XAxis is scaled by StartAngle and YAxis by EndAngle, and the rest follows the Ray
            // overload.
            var X = c.StartAngle * c.XAxis;
            var Y = c.EndAngle * c.YAxis;
            double s = Math.Cos(Math.PI / 4);
            List<Geometry.Model.Point2> controlPoints = new List<Geometry.Model.Point2>
            {
                origin + X,
                origin + X + Y,
                origin + Y,
                origin - X + Y,
                origin - X,
                origin - X - Y,
                origin - Y,
                origin + X - Y,
                origin + X
            };
            return new Geometry.Model.NurbsCurve()
            {
                dfQ = controlPoints,
                dfR = new List<double>() { 0, 0, 0.25, 0.25, 0.5, 0.5, 0.75, 0.75, 1, 1 },
                dfq = new List<double>() { 1, s, 1, s, 1, s, 1, s, 1 }
            };
        }

        /// <summary>
        /// Passes the two endpoints with unit weights and the parameter pair 0 and 1 to the
        /// factory.
        /// </summary>
        public static Geometry.Model.NurbsCurve ToNurbs(this Geometry.Model.Segment c) =>
            CurveFactory.x84ed8df78fd8bf6b(new List<Geometry.Model.Point2>() { c.Start, c.End }, new double[] { 1, 1 }, new double[] { 0, 1 });
        /// <summary>
        /// Returns the same instance, not a copy.
        /// </summary>
        public static Geometry.Model.NurbsCurve ToNurbs(this Geometry.Model.NurbsCurve c) => c;
        public static Geometry.Model.NurbsCurve ToNurbs(this Geometry.Model.Polyline c)
        {
            // The polyline's own point list becomes dfQ, so the result shares that list with the
            // polyline.
            var points = c.dlp;
            var weights = c.dlp.Select(p => 1.0).ToList();
            double Sum = 0;
            var knots = new List<double>() { 0 };
            // Knots are cumulative chord lengths normalized to [0,1], one per point; e.g. points
            // (0,0),(3,0),(3,4) give 0, 3, 7 and then 0, 3/7, 1.
            for (int i = 1; i < points.Count; i++)
            {
                Sum += GeometryExtensions3.Distance(points[i], points[i - 1]);
                knots.Add(Sum);
            }
            knots = knots.Select(k => k / Sum).ToList();
            return new Geometry.Model.NurbsCurve() { dfQ = points, dfq = weights, dfR = knots };
        }

        /// <summary>
        /// Same runtime dispatch as ToCurveDynamic, but over the ToPolyline overloads, with the
        /// Curve3 fallback logging and returning null.
        /// </summary>
        public static Geometry.Model.Polyline ToSegmentsDynamic(this Geometry.Model.Curve3 c) => ToPolyline((dynamic)c);

        private static Geometry.Model.Polyline ToPolyline(this Geometry.Model.Curve3 c)
        {
            Diagnostics.Logger.LogError(Contouring.Text.StringTable.Text692() + c.GetType().Name + Contouring.Text.StringTable.GetString96());
            return null;
        }
        public static Geometry.Model.Polyline ToPolyline(this Geometry.Model.Path2 c)
        {
            // An empty path gives an empty polyline rather than null.
            if (c.dlo.Count == 0) return new Geometry.Model.Polyline();
            List<Geometry.Model.Point2> cp = new List<Geometry.Model.Point2>() { GeometryExtensions3.x9c62909d1aae956f(c.dlo[0]) };
            // Each Segment adds only its End, since its start is the point already added; any
            // curve that is not a Segment aborts the whole conversion with null.
            foreach (Geometry.Model.Curve3 c2 in GeometryExtensions3.x5b720fe5dc0b2ff1(c)) if (c2 is Geometry.Model.Segment) cp.Add((c2 as Geometry.Model.Segment).End);
                else return null;
            return new Geometry.Model.Polyline() { dlp = cp };
        }
        public static Geometry.Model.Polyline ToPolyline(this Geometry.Model.Segment c) =>
            new Geometry.Model.Polyline() { dlp = new List<Geometry.Model.Point2>() { c.Start, c.End } };

        /// <summary>
        /// Returns the same instance, not a copy.
        /// </summary>
        public static Geometry.Model.Polyline ToPolyline(this Geometry.Model.Polyline c) => c;

        public static List<Geometry.Model.Vector> ToTermVectors(this List<double[]> c, bool xyzIn01)
        {
            List<Geometry.Model.Vector> result = new List<Geometry.Model.Vector>();
            // Without the flag, the first three entries of each row become a vector directly.
            if (!xyzIn01)
            {
                for (int i = 0; i < c.Count; i++)
                {
                    double[] xyz = c[i];
                    result.Add(new Geometry.Model.Vector()
                    {
                        Dgt = xyz[0],
                        DgU = xyz[1],
                        Dgu = xyz[2],
                    });
                }
            }
            else
            {
                List<Geometry.Model.Vector> xyzw = new List<Geometry.Model.Vector>();
                List<double> W = new List<double>();
                for (int i = 0; i < c.Count; i++)
                {
                    double[] X = c[i];
                    xyzw.Add(new Geometry.Model.Vector()
                    {
                        Dgt = X[0],
                        DgU = X[1],
                        Dgu = X[2],
                    });
                    // The fourth entry of each row is kept as its weight term W[i].
                    W.Add(X[3]);
                }
                // Solves xyzw[i] = Σ over j from 0 to i of Binomial(i,j)·W[j]·result[i−j] for
                // result[i], so entries must be filled in order; e.g. result[1] = (xyzw[1] −
                // W[1]·result[0]) / W[0].
                for (int i = 0; i < xyzw.Count; i++)
                {
                    Geometry.Model.Vector a = xyzw[i];
                    for (int j = 1; j <= i; j++)
                        a -= (GeometryExtensions3.Binomial(i, j) * W[j] * result[i - j]);
                    result.Add(a / W[0]);
                }
            }
            return result;
        }


        /// <summary>
        /// Defaults xyzIn01 to false, which gives three-coordinate rows.
        /// </summary>
        public static App.Core.Pair<List<double[]>, bool> ToWeightedRows(this IList<Geometry.Model.Point2> c, IList<double> Ws) => ToWeightedRows(c, Ws, false);
        public static App.Core.Pair<List<double[]>, bool> ToWeightedRows(this IList<Geometry.Model.Point2> c, IList<double> Ws, bool xyzIn01)
        {
            if (Ws == null) return new App.Core.Pair<List<double[]>, bool>();
            // Rows are weighted only if some weight differs from exactly 1.0, so all-unit weights
            // give plain coordinate rows.
            bool is01 = Ws.Any(w => w != 1.0);
            return ToWeightedRows(c, Ws, is01, xyzIn01);
        }
        public static App.Core.Pair<List<double[]>, bool> ToWeightedRows(this IList<Geometry.Model.Point2> c, IList<double> Ws, bool is01, bool xyzIn01)
        {
            // Null inputs or unequal counts return a default-constructed pair instead of throwing.
            if (c == null || Ws == null) return new App.Core.Pair<List<double[]>, bool>();
            if (c.Count != Ws.Count) return new App.Core.Pair<List<double[]>, bool>();
            List<double[]> result = new List<double[]>();
            // Weighted rows multiply the coordinates by w and append w: {x·w, y·w, w} with
            // xyzIn01, {x·w, y·w, z·w, w} otherwise; e.g. (2,4,6) with w = 0.5 gives {1,2,3,0.5}.
            if (is01)
            {
                if (xyzIn01)
                {
                    for (int i = 0; i < c.Count; i++)
                    {
                        var x = c[i];
                        double w = Ws[i];
                        result.Add(new double[] { x.Dmt * w, x.DmU * w, w, });
                    }
                }
                else
                {
                    for (int i = 0; i < c.Count; i++)
                    {
                        var x = c[i];
                        double w = Ws[i];
                        result.Add(new double[] { x.Dmt * w, x.DmU * w, x.Dmu * w, w });
                    }
                }
            }
            else
            {
                // Unweighted rows hold the raw coordinates, two with xyzIn01 and three otherwise.
                if (xyzIn01)
                {
                    for (int i = 0; i < c.Count; i++)
                    {
                        var x = c[i];
                        result.Add(new double[] { x.Dmt, x.DmU });
                    }
                }
                else
                {
                    for (int i = 0; i < c.Count; i++)
                    {
                        var x = c[i];
                        result.Add(new double[] { x.Dmt, x.DmU, x.Dmu });
                    }
                }
            }
            // Second echoes is01 so the caller can pass it to Dehomogenize and read the rows back
            // with the matching layout.
            return new App.Core.Pair<List<double[]>, bool>() { First = result, Second = is01};
        }

        public static double LerpEndpoints(double parameter, IList<double> knots, int degree)
        {
            // A null knot list yields 0 rather than throwing.
            if (knots == null) return 0.0;
            // Clamps parameter into [0,1] first, so out-of-range values map to an end knot.
            parameter = parameter < 0 ? 0 : (parameter > 1 ? 1 : parameter);
            // Index degree − 1 and index Count − degree must exist, so degree must lie in
            // 1..Count; e.g. degree 2 with the ten doubled quarter knots gives a = knots[1] = 0
            // and b = knots[8] = 1, so 0.3 maps to 0.3.
            double a = knots[degree - 1];
            double b = knots[knots.Count - degree];
            return a + (b - a) * parameter;
        }
        public static App.Core.Pair<List<Geometry.Model.Point2>, List<double>> Dehomogenize(this List<double[]> c, bool is01) => c.Dehomogenize(is01, false);
        public static App.Core.Pair<List<Geometry.Model.Point2>, List<double>> Dehomogenize(this List<double[]> c, bool is01, bool xyzIn01)
        {
            List<Geometry.Model.Point2> cs = new List<Geometry.Model.Point2>();
            List<double> ws = new List<double>();
            // Weighted rows are divided by their last entry, which becomes the weight; e.g.
            // {1,2,3,0.5} becomes (2,4,6) with weight 0.5, matching ToWeightedRows.
            if (is01)
            {
                if (xyzIn01)
                {
                    for (int i = 0; i < c.Count; i++)
                    {
                        var x = c[i];
                        double w = x[2];
                        cs.Add(new Geometry.Model.Point2() { Dmt = x[0] / w, DmU = x[1] / w });
                        ws.Add(w);
                    }
                }
                else
                {
                    for (int i = 0; i < c.Count; i++)
                    {
                        var x = c[i];
                        double w = x[3];
                        cs.Add(new Geometry.Model.Point2() { Dmt = x[0] / w, DmU = x[1] / w, Dmu = x[2] / w  });
                        ws.Add(w);
                    }
                }
            }
            else
            {
                // Unweighted rows are copied as they are and given weight 1.0.
                if (xyzIn01)
                {
                    for (int i = 0; i < c.Count; i++)
                    {
                        var x = c[i];
                        cs.Add(new Geometry.Model.Point2() { Dmt = x[0], DmU = x[1] });
                        ws.Add(1.0);
                    }
                }
                else
                {
                    for (int i = 0; i < c.Count; i++)
                    {
                        var x = c[i];
                        cs.Add(new Geometry.Model.Point2() { Dmt = x[0], DmU = x[1], Dmu = x[2] });
                        ws.Add(1.0);
                    }
                }
            }
            return new App.Core.Pair<List<Geometry.Model.Point2>, List<double>>() { First = cs, Second = ws };
        }
        public static App.Core.Pair<List<Geometry.Model.Vector>, List<double>> DehomogenizeTerms(this List<double[]> c, bool is01) => c.DehomogenizeTerms(is01, false);
        /// <summary>
        /// Uses the same row layouts as Dehomogenize but yields Vectors; each term is divided only
        /// by its own weight, unlike ToTermVectors, which also subtracts earlier terms.
        /// </summary>
        public static App.Core.Pair<List<Geometry.Model.Vector>, List<double>> DehomogenizeTerms(this List<double[]> c, bool is01, bool xyzIn01)
        {
            List<Geometry.Model.Vector> cs = new List<Geometry.Model.Vector>();
            List<double> ws = new List<double>();
            if (is01)
            {
                if (xyzIn01)
                {
                    for (int i = 0; i < c.Count; i++)
                    {
                        var x = c[i];
                        double w = x[2];
                        cs.Add(new Geometry.Model.Vector() { Dgt = x[0] / w, DgU = x[1] / w });
                        ws.Add(w);
                    }
                }
                else
                {
                    for (int i = 0; i < c.Count; i++)
                    {
                        var x = c[i];
                        double w = x[3];
                        cs.Add(new Geometry.Model.Vector() { Dgt = x[0] / w, DgU = x[1] / w, Dgu = x[2] / w });
                        ws.Add(w);
                    }
                }
            }
            else
            {
                if (xyzIn01)
                {
                    for (int i = 0; i < c.Count; i++)
                    {
                        var x = c[i];
                        cs.Add(new Geometry.Model.Vector() { Dgt = x[0], DgU = x[1] });
                        ws.Add(1.0);
                    }
                }
                else
                {
                    for (int i = 0; i < c.Count; i++)
                    {
                        var x = c[i];
                        cs.Add(new Geometry.Model.Vector() { Dgt = x[0], DgU = x[1], Dgu = x[2] });
                        ws.Add(1.0);
                    }
                }
            }
            return new App.Core.Pair<List<Geometry.Model.Vector>, List<double>>() { First = cs, Second = ws };
        }
    }
}

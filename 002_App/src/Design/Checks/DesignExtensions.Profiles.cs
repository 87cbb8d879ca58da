/*
 * Builds profile paths from blocks of numeric values. Most builders walk from a start point
 * through a chain of single-axis offsets, then join the corner points with segments and
 * three-point arcs into a CompositePath in drawing order. Offsets with a Z component move the
 * later points to a second level, and SampleCurve turns a piece into a point run that moves in Z
 * with angle for the two loop builders. The public helpers filter named items, narrow a described
 * list to components, sum element areas above a plane fitted to a section, and pick GetSummaries
 * overloads by runtime type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.ValueBlocks;
using cca;
using Geometry.Binding;
using Geometry.Shapes;
using DynamicInputs;
using ModelBases;
using ShapeSpecs;

namespace Design.Checks
{
    public static partial class DesignExtensions
    {
        private static Detail BuildCurvedJointProfile(this EightValueBlock k)
        {
            // l is the leg of every rounded corner below: each arc's centre is the point between
            // two steps of length l. For example Value8 = 4 and Value7 = 2 give l = 5.
            double l = k.Value8 + k.Value7 / 2;
            // The Acos argument is (Value1 − Value3) over (Value2 − 2·Value7 − l); outside −1..1
            // it yields NaN, which then flows into n and the points aa and ab.
            double m = Math.Acos((k.Value1 - k.Value3) / (k.Value2 - k.Value7 - l - k.Value7));
            // n shortens the X run into aa so the sloped tangent segment can meet the top-right
            // arc.
            double n = (k.Value8 + k.Value7) * Math.Sin(m) / 2;

            Point2D o = new Point2D();

            // Each point is the previous one plus one axis offset, so p, q, r, s, t trace the left
            // side; q is the centre of the arc from p to r because both lie l away from it.
            Point2D p = o + new Vector3() { Y = -k.Value6 + l + k.Value7 / 2 };
            Point2D q = p + new Vector3() { X = l };
            Point2D r = q + new Vector3() { Y = -l };
            Point2D s = r + new Vector3() { X = k.Value1 - 2 * k.Value7 - 2 * k.Value8 };
            Point2D t = s + new Vector3() { Y = l };

            // v ends at X = l, because the −Value5 in its offset cancels the Value5 in u. Both
            // points sit Value7 down in Z, so the notch segment aq lies on the lower level.
            Point2D u = o + new Vector3() { X = k.Value5 - k.Value7 / 2, Y = -k.Value6 + k.Value7 / 2, Z = -k.Value7 };
            Point2D v = u + new Vector3() { X = -k.Value5 + l + k.Value7 / 2 };

            // The Z = −Value7 in w moves the right side to the lower level. The +Value7 in aa's
            // offset brings aa and ab back, so segment an spans the level change.
            Point2D w = p + new Vector3() { Y = k.Value2 - 2 * l - k.Value7, Z = -k.Value7 };
            Point2D x = w + new Vector3() { X = l };
            Point2D y = x + new Vector3() { Y = l };
            Point2D aa = y + new Vector3() { X = k.Value3 - k.Value8 - k.Value7 - n, Z = k.Value7 };
            Point2D ab = aa + new Vector3() { Y = -l };

            // Each ray pairs an arc centre, t or ab, with radius l. TangentPoint from the opposite
            // centre is rotated a quarter turn about that centre, in opposite senses, to give ae
            // and af, the ends of the tangent segment al.
            Ray ac = new Ray() { Origin = t, Direction = Vector3.UnitZ, Scale = l };
            Ray ad = new Ray() { Origin = ab, Direction = Vector3.UnitZ, Scale = l };
            Point2D ae = CurveBuilder.Rotate(DynamicBindingCache.TangentPoint(ac, ab, 1e-06), t, Vector3.UnitZ, -Math.PI / 2);
            Point2D af = CurveBuilder.Rotate(DynamicBindingCache.TangentPoint(ad, t, 1e-06), ab, Vector3.UnitZ, Math.PI / 2);

            Segment ah = new Segment() { First = o, Second = p };//bottom segment
            Circle ai = ArcBuilder.CreateArc(q, p, r, 1e-06);//bottom left outside arc
            Segment aj = new Segment() { First = r, Second = s };//left segment
            Circle ak = ArcBuilder.CreateArc(t, s, ae, 1e-06);//top left outside arc
            Segment al = new Segment() { First = ae, Second = af };//tangent segment
            Circle am = ArcBuilder.CreateArc(ab, af, aa, 1e-06);//top right outside arc
            Segment an = new Segment() { First = aa, Second = y };//right segment
            Circle ao = ArcBuilder.CreateArc(x, y, w, 1e-06);//bottom right outside arc
            // ap ends at p lowered by Value7, closing the lower-level run under the start point.
            Segment ap = new Segment() { First = w, Second = p + new Vector3() { Z = -k.Value7 } };//right segment bottom
            Segment aq = new Segment() { First = v, Second = u };//bottom notch segment

            // The translated copy of ai repeats the bottom-left arc Value7 down, and the notch
            // segment aq comes last.
            return new CompositePath()
            {
                Items = new List<Detail> { ah, ai, aj, ak, al, am, an, ao, ap, CurveBuilder.Translate(ai, new Vector3() { Z = -k.Value7 }), aq }
            };
        }
        private static Detail BuildStraightJointProfile(this SixValueRecord k)
        {
            // The path is a rounded rectangle centred on the origin. For example Value1 = 100,
            // Value2 = 60, Value5 = 2 and Value6 = 4 give l = 5, m.X = 29, the centre o.X = 25 and
            // p.Y = 49, so the centre line is inset by Value5 / 2.
            double l = k.Value6 + k.Value5 / 2;
            Point2D m = new Point2D() { X = k.Value2 / 2 - k.Value5 / 2, Y = k.Value1 / 2 - k.Value4 };
            Point2D n = m + new Vector3() { Y = k.Value4 - k.Value6 - k.Value5 };
            Point2D o = n + new Vector3() { X = -l };
            Point2D p = o + new Vector3() { Y = l };
            Point2D q = p + new Vector3() { X = -k.Value2 + 2 * k.Value6 + 2 * k.Value5 };
            Point2D r = q + new Vector3() { Y = -l };
            Point2D s = r + new Vector3() { X = -l };
            Point2D t = s + new Vector3() { Y = -k.Value1 + 2 * k.Value6 + 2 * k.Value5 };
            Point2D u = t + new Vector3() { X = l };
            Point2D v = u + new Vector3() { Y = -l };
            // From w on (x, y) the path is Value5 lower in Z; aa is n at that lower level, so al
            // closes the loop underneath its start.
            Point2D w = v + new Vector3() { X = k.Value2 - 2 * k.Value6 - 2 * k.Value5, Z = -k.Value5 };
            Point2D x = w + new Vector3() { Y = l };
            Point2D y = x + new Vector3() { X = l };
            Point2D aa = n + new Vector3() { Z = -k.Value5 };
            // ab hangs from s at the lower level, offset in Y by −Value3 + Value6 + Value5, and am
            // joins s lowered to it.
            Point2D ab = s + new Vector3() { Y = -k.Value3 + k.Value6 + k.Value5, Z = -k.Value5 };
            Segment ac = new Segment() { First = m, Second = n };
            Circle ad = ArcBuilder.CreateArc(o, n, p, 1e-06);
            Segment ae = new Segment() { First = p, Second = q };
            Circle af = ArcBuilder.CreateArc(r, q, s, 1e-06);
            Segment ah = new Segment() { First = s, Second = t };
            Circle ai = ArcBuilder.CreateArc(u, t, v, 1e-06);
            Segment aj = new Segment() { First = v, Second = w };
            Circle ak = ArcBuilder.CreateArc(x, w, y, 1e-06);
            Segment al = new Segment() { First = y, Second = aa };
            Segment am = new Segment() { First = s + new Vector3() { Z = -k.Value5 }, Second = ab };
            // After the nine upper pieces, the first arc, the top segment and the second arc are
            // repeated Value5 down, followed by am.
            return new CompositePath()
            {
                Items = new List<Detail> { ac, ad, ae, af, ah, ai, aj, ak, al, CurveBuilder.Translate(ad, new Vector3() { Z = -k.Value5 }), CurveBuilder.Translate(ae, new Vector3() { Z = -k.Value5 }), CurveBuilder.Translate(af, new Vector3() { Z = -k.Value5 }), am }
            };
        }
        private static Detail BuildLoopJointProfile(this EightValueRecord k)
        {
            // Each arc centre is the point between its two steps of length l (n, q, t, w, aa, ad).
            // Each straight run is its input less 2·Value7 + 2·Value8.
            double l = k.Value8 + k.Value7 / 2;
            Point2D m = new Point2D() { X = -k.Value1 + k.Value7 + k.Value8 };
            Point2D n = m + new Vector3() { Y = -l };
            Point2D o = n + new Vector3() { X = -l };
            Point2D p = o + new Vector3() { Y = -k.Value2 + 2 * k.Value7 + 2 * k.Value8 };
            Point2D q = p + new Vector3() { X = l };
            Point2D r = q + new Vector3() { Y = -l };
            Point2D s = r + new Vector3() { X = k.Value3 - 2 * k.Value8 - 2 * k.Value7 };
            Point2D t = s + new Vector3() { Y = l };
            Point2D u = t + new Vector3() { X = l };
            Point2D v = u + new Vector3() { Y = k.Value4 - 2 * k.Value7 - 2 * k.Value8 };
            Point2D w = v + new Vector3() { X = -l };
            Point2D x = w + new Vector3() { Y = l };
            // The Z = −Value7 here drops the rest of the path one level, so ao spans the change
            // and the two bottom-middle arcs lie below.
            Point2D y = x + new Vector3() { X = -k.Value5 + 2 * k.Value7 + 2 * k.Value8, Z = -k.Value7 };
            Point2D aa = y + new Vector3() { Y = -l };
            Point2D ab = aa + new Vector3() { X = -l };
            Point2D ac = ab + new Vector3() { Y = -k.Value4 + 2 * k.Value8 + 2 * k.Value7 };
            Point2D ad = ac + new Vector3() { X = l };
            Point2D ae = ad + new Vector3() { Y = -l };
            Segment af = new Segment() { First = new Point2D(), Second = m };//bottom segment
            Circle ah = ArcBuilder.CreateArc(n, m, o, 1e-06);//bottom left outside arc
            Segment ai = new Segment() { First = o, Second = p };//left segment
            Circle aj = ArcBuilder.CreateArc(q, p, r, 1e-06);//top left outside arc
            Segment ak = new Segment() { First = r, Second = s };//top segment
            Circle al = ArcBuilder.CreateArc(t, s, u, 1e-06);//top right outside arc
            Segment am = new Segment() { First = u, Second = v };//right segment
            Circle an = ArcBuilder.CreateArc(w, v, x, 1e-06);//bottom right outside arc
            Segment ao = new Segment() { First = x, Second = y };//right segment bottom
            Circle ap = ArcBuilder.CreateArc(aa, y, ab, 1e-06);//bottom middle outside arc
            Segment aq = new Segment() { First = ab, Second = ac };//bottom middle segment
            Circle ar = ArcBuilder.CreateArc(ad, ac, ae, 1e-06);//bottom middle outside arc
            // The closing segment runs from ae along X by Value6 − Value7 − Value8.
            Segment @as = new Segment() { First = ae, Second = ae + new Vector3() { X = k.Value6 - k.Value7 - k.Value8 } };//left segment bottom
            return new CompositePath()
            {
                Items = new List<Detail> { af, ah, ai, aj, ak, al, am, an, ao, ap, aq, ar, @as }
            };
        }
        private static Detail BuildTaperJointProfile(this SixValuePair k)
        {
            // l and m are symmetric about X = 0, at ±(Value2 / 2 + Value5 / 2 · sin(π/4)) and the
            // same Y, so the single arc returned is centred on the Y axis at Value3 − Value4.
            Point2D l = new Point2D()
            {
                X = -k.Value2 / 2 - k.Value5 / 2 * Math.Sin(Math.PI / 4),
                Y = k.Value5 / 2 * Math.Sin(Math.PI / 4)
            };
            Point2D m = l + new Vector3() { X = k.Value2 + k.Value5 * Math.Sin(Math.PI / 4) };
            Point2D n = new Point2D() { Y = k.Value3 - k.Value4 };
            return ArcBuilder.CreateArc(n, l, m, 1e-06);
        }
        private static Detail BuildCircularArcProfile(this FourValueBlock k)
        {
            // l is an angle in radians and m the radius. For example Value1 = 10, Value2 = 5 and
            // Value3 = 2 give l = 0.5, m = 4 and o ≈ (1.92, −3.51); p is o under Transform.Mirror.
            double l = k.Value2 / k.Value1;
            double m = k.Value1 / 2 - k.Value3 / 2;
            Point2D n = new Point2D() { };//center
            Point2D o = new Point2D() { X = m * Math.Sin(l), Y = -m * Math.Cos(l) };
            Point2D p = CurveBuilder.ApplyTransform(o, Transform.Mirror);
            // The circle of radius m about n is split at o and p. Indexing q[1] needs Split to
            // return at least two pieces.
            List<Detail> q = CurveBuilder.Split(new Ray() { Origin = n, Direction = Vector3.UnitZ, Scale = m }, new List<Point2D> { o, p }, 1e-06);//intersection
            Detail r = q[0];
            Detail s = q[1];
            // Sampled with 100 divisions and dropping Value3 from its start to its end. The last
            // item is the first piece moved down by Value3.
            PairGroup t = s.SampleCurve(100, -k.Value3);//discretization with 100 divisions
            // The pieces are kept in order: the first piece at its own level, the sampled piece,
            // and then the first piece again Value3 down.
            return new CompositePath()
            {
                Items = new List<Detail> { r, t, CurveBuilder.Translate(r, new Vector3() { Z = -k.Value3 }) }
            };
        }
        private static Detail BuildSpacedLoopProfile(this FiveValueBlock k)
        {
            Point2D l = new Point2D();
            // m is the radius, n the fractional part of Value3 and o = π·n. For Value3 = 2.5, n =
            // 0.5, o = π/2, and the loop below runs twice.
            double m = k.Value1 / 2 - k.Value4 / 2;
            double n = k.Value3 - Math.Floor(k.Value3);
            double o = Math.PI * n;
            Point2D p = new Point2D() { Y = m };
            List<Detail> q = new List<Detail>();
            Detail r = null;
            Detail s = null;
            Point2D t;
            // A fractional part adds a partial piece at each end. When n is zero, r and s stay
            // null and neither is added.
            if (n != 0)
            {
                Point2D v = CurveBuilder.Rotate(p, l, Vector3.UnitZ, o);
                Point2D w = CurveBuilder.Rotate(p, l, Vector3.UnitZ, -o);
                List<Detail> x = CurveBuilder.Split(new Ray() { Origin = l, Direction = Vector3.UnitZ, Scale = m }, new List<Point2D> { v, p, w }, 1e-06);
                // r drops Value2·n / 2, and every full turn drops Value2. The end piece starts at
                // −Value2·(Value3 − n/2) and drops a further Value2·n / 2, so the path is
                // continuous and ends at −Value2·Value3.
                r = CurveBuilder.Normalize(x[0]).SampleCurve(25, -k.Value2 * n / 2);
                s = CurveBuilder.Translate(CurveBuilder.Normalize(x[2]), new Vector3() { Z = -k.Value2 * (k.Value3 - n / 2) }).SampleCurve(25, -k.Value2 * n / 2);
                q.Add(r);
            }
            t = l + new Vector3() { Z = -k.Value2 * n / 2 };
            // Each pass splits a full circle at one point, samples it over a drop of Value2, and
            // moves its centre t down by the same amount before the next turn.
            for (int y = 0; y < k.Value3 - n; y++)
            {
                Detail aa = CurveBuilder.Normalize(CurveBuilder.Split(new Ray() { Origin = t, Direction = Vector3.UnitZ, Scale = m }, new List<Point2D> { t + new Vector3() { Y = m } }, 1e-06)[0]);
                PairGroup ab = aa.SampleCurve(100, -k.Value2);
                q.Add(ab);
                t = CurveBuilder.Translate(t, new Vector3() { Z = -k.Value2 });
            }
            if (n != 0)
            {
                q.Add(s);
            }
            return new CompositePath() { Items = q };
        }
        private static Detail BuildStepProfile(this SixValueTuple k)
        {
            // Unlike the other builders, this path runs in the Y–Z and X–Y directions: it rises
            // Value3 − Value5 − Value6 in Z, turns through four corners of leg l, and ends with a
            // Z run of Value4 − Value5 − Value6.
            double l = k.Value6 + k.Value5 / 2;
            Point2D m = new Point2D() { Z = k.Value3 - k.Value5 - k.Value6 };
            Point2D n = m + new Vector3() { Y = l };
            Point2D o = n + new Vector3() { Z = l };
            Point2D p = o + new Vector3() { Y = k.Value2 - 2 * k.Value5 - 2 * k.Value6 };
            Point2D q = p + new Vector3() { X = l };
            Point2D r = q + new Vector3() { Y = l };
            Point2D s = r + new Vector3() { X = k.Value1 - 2 * k.Value5 - 2 * k.Value6 };
            Point2D t = s + new Vector3() { Y = -l };
            Point2D u = t + new Vector3() { X = l };
            Point2D v = u + new Vector3() { Y = -k.Value2 + 2 * k.Value5 + 2 * k.Value6 };
            Point2D w = v + new Vector3() { Z = l };
            Point2D x = w + new Vector3() { Y = -l };
            Segment y = new Segment() { First = new Point2D(), Second = m };
            Circle aa = ArcBuilder.CreateArc(n, m, o, 1e-06);
            Segment ab = new Segment() { First = o, Second = p };
            Circle ac = ArcBuilder.CreateArc(q, p, r, 1e-06);
            Segment ad = new Segment() { First = r, Second = s };
            Circle ae = ArcBuilder.CreateArc(t, s, u, 1e-06);
            Segment af = new Segment() { First = u, Second = v };
            Circle ah = ArcBuilder.CreateArc(w, v, x, 1e-06);
            Segment ai = new Segment() { First = x, Second = x + new Vector3() { Z = k.Value4 - k.Value5 - k.Value6 } };
            return new CompositePath()
            {
                Items = new List<Detail> { y, aa, ab, ac, ad, ae, af, ah, ai }
            };
        }
        /// <summary>
        /// Returns the block's Tag as the profile, with no geometry built.
        /// </summary>
        private static Detail GetStoredProfile(this TaggedValueBlock k)
        {
            return k.Tag;
        }
        /// <summary>
        /// Returns the two points on the circle of radius m about k where lines from l touch it, at
        /// ±Acos(m / distance) from the k-to-l direction. For example k = (0,0), l = (2,0) and m =
        /// 1 give (0.5, ±0.866). If l lies inside the circle Acos gives NaN, and if the points
        /// coincide the ratio divides by zero.
        /// </summary>
        private static List<Point2D> FindCircleIntersections(this Point2D k, Point2D l, double m)
        {
            double n = DynamicBindingCache.Distance(k, l);//distance between centers
            double o = Math.Acos(m / n);//incident angle
            double p = Math.Atan2(l.Y - k.Y, l.X - k.X);//vector angle
            double q = p + o;
            double r = p - o;
            Point2D s = new Point2D() { X = k.X + m * Math.Cos(q), Y = k.Y + m * Math.Sin(q) };
            Point2D t = new Point2D() { X = k.X + m * Math.Cos(r), Y = k.Y + m * Math.Sin(r) };
            return new List<Point2D> { s, t };
        }
        /// <summary>
        /// Samples l + 1 points at angles evenly spread from 0 to 2π inclusive, so the first and
        /// last angle coincide. Each point is raised in Z by angle / 2π × m. For example, l = 4 gives
        /// angles 0, π/2, π, 3π/2, 2π, and a total Z shift of m over the run. l = 0 divides by
        /// zero.
        /// </summary>
        private static PairGroup SampleCurve(this Detail k, int l, double m)
        {
            IEnumerable<double> n = Enumerable.Range(0, l + 1).Select(i => Math.PI * 2 * ((double)i / l));
            List<Point2D> o = new List<Point2D>();
            foreach (double q in n)
            {
                // The lift is added to the point PointAt returns, so any Z the curve already has
                // is kept.
                o.Add(DynamicBindingCache.PointAt(k, q) + new Vector3() { Z = q / (Math.PI * 2) * m });
            }
            return new PairGroup() { Points = o };
        }
        /// <summary>
        /// Logs a not-supported message and returns null, so a caller receives no profile for this
        /// spec.
        /// </summary>
        private static Detail BuildEmptyProfile(BaseTrackSpec k)
        {
            Logger.Log(Messages.NotSupported());
            return null;
        }
        public static List<NamedItem> FilterByName(this List<NamedItem> k, string l)
        {
            // Matches names with string equality, so the match is exact and case-sensitive; a new
            // list is returned.
            return k.Where(item => item.Name == l).ToList();
        }
        public static List<Component> ConvertToComponents(this List<IDescribed> k)
        {
            // After FilterByType each item is cast with as, so the result holds Component
            // references in the filtered order.
            k = ListOps.FilterByType(k, typeof(Component));
            List<Component> l = new List<Component>();
            foreach (IDescribed n in k) l.Add(n as Component);
            return l;
        }
        public static double ComputeCutArea(this Section k, List<Element> l, double m = 1e-9)
        {
            // Each guard returns 0: a null section, a null or empty list, any element without a
            // Line, or elements that fail AreElementsValid.
            if (IsNull(k, Messages.Context(), Messages.NoInput()))
                return 0;
            if (ListOps.IsNullOrEmpty<Element>(l, Messages.Context(), Messages.NoInput()))
                return 0;
            if (l.Any(e => e.Line == null))
                return 0;
            if (!AreElementsValid(k, l, m))
            {
                Logger.Log(Messages.InvalidElements());
                return 0;
            }
            List<Point2D> n = l.Select(e => e.Point).ToList();
            Transform o = OffsetSolver.FitPlane(k.Boundary, 1e-6);
            // The fitted normal is turned to point up in Z, so subtracting normal × Offset lowers
            // the plane for a positive Offset.
            if (o.Normal.Z < 0) o.Normal *= -1;
            o.Origin -= o.Normal * ToInternalUnits(k.Offset);
            double p = 0;
            for (int v = 0; v < n.Count; v++)
            {
                // The result of Clone is given the new Line, so l[v] is not changed.
                Element w = ListOps.Clone<Element>(l[v]);
                Point2D x = n[v];
                Point2D y = CurveBuilder.ProjectToPlane(x, o);
                // Only points above their projection contribute: the element becomes a segment
                // from the plane up to the point and its area is added. Points on or below the
                // plane add nothing.
                if (x.Z > y.Z)
                {
                    w.Line = new Segment() { First = y, Second = x };
                    p += ComputeArea((ElementData)w);
                }
            }
            return p;
        }
        public static List<PairGroup> GetSummaries(this DynamicInput k)
        {
            // The cast to dynamic makes overload resolution run at run time against k's concrete
            // type.
            return GetSummaries((dynamic)k);
        }
    }

}

/*
 * Extension methods that turn quotes, rules, bindings and extents into numbers or planar curves,
 * logging and returning 0 or null instead of throwing where they check their input. ToNumber and
 * GetProfileCurve cast to dynamic, so the overload they call (GetArea, or one of the private
 * ToPath builders) is picked from the argument's runtime type. Each ToPath builder chains line
 * segments and arcs in the XY plane into a CompositeCurve that starts at the origin. The public
 * ToPath for a LinkedPosition fits such a profile into its Schedule. FindNearestCurve,
 * GetOffsetCurve and GetShiftedCurve work on binding curves instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Valuation
{
    public static partial class SectionExtensions
    {
        /// <summary>
        /// A null rule logs and yields 0. Otherwise the dynamic cast picks the GetArea overload
        /// that matches the runtime type, so a PriceQuote reaches GetArea(PriceQuote); a type with
        /// no matching overload makes the runtime binder throw.
        /// </summary>
        public static double ToNumber(this Loading.AbstractTypeRule k)
        {
            if (k is null)
            {
                Diagnostics.Logger.Log(Resources.StringTable.NullRuleMessage());
                return 0;
            }
            return GetArea((dynamic)k);
        }
        /// <summary>
        /// A null quote or a null Source each log their own message and give 0; only a quote with a
        /// Source reaches ComputeSectionArea.
        /// </summary>
        public static double GetArea(this Loading.PriceQuote k)
        {
            if (k is null)
            {
                Diagnostics.Logger.Log(Resources.StringTable.NullQuoteMessage());
                return 0;
            }
            if (k.Source is null)
            {
                Diagnostics.Logger.Log(Resources.StringTable.NullQuoteSourceMessage());
                return 0;
            }
            return Geometry.Sections.ShapeExtensions.ComputeSectionArea(k.Source);
        }
        /// <summary>
        /// Splits each polyline at the points GetVertices finds (l is the tolerance handed to
        /// GetVertices) and keeps the piece whose larger endpoint Z is lowest. Example: pieces with
        /// endpoint Z of (3,5) then (2,4) set best_margin to 5, then to 4. Because the test is
        /// &lt;=, a later piece with an equal margin replaces an earlier one. With no pieces the
        /// result is null.
        /// </summary>
        public static Geometry.Curve2 FindNearestCurve(this Model.IParentBinding k, double l = 0.000001)
        {
            if (k is null) return null;
            var first = GetPolylines(k);
            if (first is null) return null;
            var best_margin = double.MaxValue;
            Geometry.Curve2 best_curve = null;

            foreach (var a in first)
            foreach (var b in App.Geometry.GeometryExtensions2.SplitAtIntersections(a, App.Geometry.GeometryExtensions3.GetVertices(a, l, 0.000001), 0.000001))
            {
                // c and d are the two end points of the piece; both must be at or below the
                // current margin for it to win.
                var c = App.Geometry.GeometryExtensions3.GetValue(b);
                var d = App.Geometry.GeometryExtensions3.EndPoint(b);
                if (d.Z <= best_margin && c.Z <= best_margin)
                {
                    best_margin = Math.Max(d.Z, c.Z);
                    best_curve = b;
                }
            }
            return best_curve;
        }
        /// <summary>
        /// An invalid position gives null. Otherwise the Exposure's profile curve is passed, with a
        /// new Frame2, to TransformToInterval over the Schedule.
        /// </summary>
        public static Geometry.Curve2 ToPath(this Forces.LinkedPosition k) =>
            IsValid(k) ? App.Geometry.GeometryExtensions2.TransformToInterval<Geometry.Curve2>(k.Exposure.GetProfileCurve(), new Mechanics.Frame2(), k.Schedule) : null;
        /// <summary>
        /// ReportMissing returning true, or a non-buildable extent, gives null. Otherwise the
        /// dynamic cast sends k to the private ToPath overload for its runtime type; these are
        /// reachable because the call is made from inside this class.
        /// </summary>
        public static Geometry.Curve2 GetProfileCurve(this Forces.IExtent k)
        {
            if (ReportMissing(k, Resources.StringTable.Text010(), nameof(GetProfileCurve))) return null;
            if (!IsBuildable(k)) return null;
            return ToPath((dynamic)k);
        }
        /// <summary>
        /// A straight segment along X centred on the origin. Example: First = 10 gives (-5,0) to
        /// (5,0).
        /// </summary>
        private static Geometry.Curve2 ToPath(this App.Metrics.Coefficients3 k) => new Geometry.LineSegment() { First = new Geometry.Vector3D() { X = -k.First / 2d }, Second = new Geometry.Vector3D() { X = k.First / 2d } };
        /// <summary>
        /// Segment along X, a quarter arc, then a leg along Y. b2 lies at distance a from both b1
        /// and b3, which are the arc's end points. Example: First=100, Second=50, Third=10,
        /// Fourth=5 gives a=10, b1=(35,0), b3=(45,10), and the path ends at (45,95). That end is X
        /// = Second − Third/2 and Y = First − Third/2.
        /// </summary>
        private static Geometry.Curve2 ToPath(this App.Metrics.Coefficients4 k)
        {
            var a = k.Fourth + (k.Third / 2d);
            var b1 = new Geometry.Vector3D() { X = k.Second - a - (k.Third / 2d) };
            var b2 = b1 + new Geometry.Vector3() { Y = a };
            var b3 = b2 + new Geometry.Vector3() { X = a };
            var c1 = new Geometry.LineSegment() { First = new Geometry.Vector3D(), Second = b1 };
            var c2 = App.Geometry.GeometryFactory.CircleFromThreePoints(b2, b1, b3, 0.000001);
            var c3 = new Geometry.LineSegment() { First = b3, Second = b3 + new Geometry.Vector3() { Y = k.First - a - (k.Third / 2d) } };
            return new Geometry.CompositeCurve() { Curves = new List<Geometry.Curve2>() { c1, c2, c3 } };
        }
        /// <summary>
        /// Same shape as the Coefficients4 builder, with Third and Fourth in swapped roles.
        /// </summary>
        private static Geometry.Curve2 ToPath(this App.Metrics.Coefficients5 k)
        {
            var a = k.Third + (k.Fourth / 2d);
            var b1 = new Geometry.Vector3D() { X = k.Second - a - (k.Fourth / 2d) };
            var b2 = b1 + new Geometry.Vector3() { Y = a };
            var b3 = b2 + new Geometry.Vector3() { X = a };
            var c1 = new Geometry.LineSegment() { First = new Geometry.Vector3D(), Second = b1 };
            var c2 = App.Geometry.GeometryFactory.CircleFromThreePoints(b2, b1, b3, 0.000001);
            var c3 = new Geometry.LineSegment() { First = b3, Second = b3 + new Geometry.Vector3() { Y = k.First - a - (k.Fourth / 2d) } };
            return new Geometry.CompositeCurve() { Curves = new List<Geometry.Curve2>() { c1, c2, c3 } };
        }
        /// <summary>
        /// A leg along X, a half turn, then a leg back along -X. c1 and c3 lie at distance b on
        /// either side of c2. The circle is split at c1 and c3, and piece [1] is the arc joining
        /// the two legs. Example: First=50, Second=20, Third=40, Fourth=4 gives b=8, c1=(40,0),
        /// c3=(40,16), and the path ends at (10,16).
        /// </summary>
        private static Geometry.Curve2 ToPath(this App.Metrics.CoefficientsSet5 k)
        {
            var b = (k.Second / 2d) - (k.Fourth / 2d);
            var c1 = new Geometry.Vector3D() { X = k.First - (k.Second / 2d) };
            var c2 = c1 + new Geometry.Vector3() { Y = b };
            var c3 = c2 + new Geometry.Vector3() { Y = b };
            var d1 = new Geometry.LineSegment() { First = new Geometry.Vector3D(), Second = c1 };
            var d2 = new Geometry.Circle() { Origin = c2, Angle = b, Axis = Geometry.Vector3.UnitZ };
            var d3 = App.Geometry.GeometryExtensions2.SplitAtIntersections(d2, new List<Geometry.Vector3D> { c1, c3 }, 0.000001)[1];
            var d4 = new Geometry.LineSegment() { First = c3, Second = c3 + new Geometry.Vector3() { X = -k.Third + (k.Second / 2d) } };
            return new Geometry.CompositeCurve() { Curves = new List<Geometry.Curve2>() { d1, d3, d4 } };
        }
        /// <summary>
        /// a_ang is the slope of the final straight leg. Its far end d1 is fixed first. d2 is the
        /// second tangent point FindTangentPoints returns for the circle of centre c2 and distance
        /// b as seen from d1. The arc runs from c1 to d2, then the line runs from d2 to d1. A zero
        /// Fourth divides by zero inside Atan.
        /// </summary>
        private static Geometry.Curve2 ToPath(this App.Metrics.Coefficients6 k)
        {
            var a_ang = Math.Atan((k.Second - k.Sixth) / k.Fourth);
            var b = k.Sixth + (k.Fifth / 2d);
            var c1 = new Geometry.Vector3D() { X = k.Third - b - (k.Fifth / 2d) };
            var c2 = c1 + new Geometry.Vector3() { Y = b };
            var c3 = new Geometry.Circle() { Origin = c2, Axis = Geometry.Vector3.UnitZ, Angle = b };
            var d1 = new Geometry.Vector3D() { X = (k.Third - k.Fourth) + (k.Fifth / 2d * Math.Cos(a_ang)), Y = k.Second - k.Fifth / 2d * (1 + Math.Sin(a_ang)) };
            var d2 = FindTangentPoints(c2, d1, b)[1];
            var d3 = new Geometry.LineSegment() { First = new Geometry.Vector3D(), Second = c1 };
            var d4 = App.Geometry.GeometryExtensions2.SplitAtIntersections(c3, new List<Geometry.Vector3D> { c1, d2 }, 0.000001)[0];
            var d5 = new Geometry.LineSegment() { First = d2, Second = d1 };
            return new Geometry.CompositeCurve() { Curves = new List<Geometry.Curve2>() { d3, d4, d5 } };
        }
        /// <summary>
        /// Builds toward -X. Here a_ang uses Fifth rather than Sixth, and the first leg is
        /// shortened by b2 = (Sixth+Fifth)·sin(a_ang/2). It takes tangent point [0], and the arc
        /// piece goes through ReverseAsSegment before joining, unlike the Coefficients6 builder.
        /// </summary>
        private static Geometry.Curve2 ToPath(this App.Metrics.CoefficientsSet6 k)
        {
            var a_ang = Math.Atan((k.Second - k.Fifth) / k.Fourth);
            var b = k.Sixth + (k.Fifth / 2d);
            var b2 = (k.Sixth + k.Fifth) * Math.Sin(a_ang / 2d);
            var c1 = new Geometry.Vector3D() { X = -k.Third + b2 };
            var c2 = c1 + new Geometry.Vector3() { Y = b };
            var c3 = new Geometry.Circle() { Origin = c2, Axis = Geometry.Vector3.UnitZ, Angle = b };
            var d1 = new Geometry.Vector3D() { X = -k.Third - k.Fourth + (k.Fifth / 2d * Math.Cos(a_ang)), Y = k.Second - k.Fifth / 2d * (1 + Math.Sin(a_ang)) };
            var d2 = FindTangentPoints(c2, d1, b)[0];
            var d3 = new Geometry.LineSegment() { First = new Geometry.Vector3D(), Second = c1 };
            var d4 = App.Geometry.GeometryExtensions2.ReverseAsSegment(App.Geometry.GeometryExtensions2.SplitAtIntersections(c3, new List<Geometry.Vector3D> { c1, d2 }, 0.000001)[0]);
            var d5 = new Geometry.LineSegment() { First = d2, Second = d1 };
            return new Geometry.CompositeCurve() { Curves = new List<Geometry.Curve2>() { d3, d4, d5 } };
        }
        /// <summary>
        /// U shape: a leg down the negative Y side, an arc about c2, a leg along X, an arc about
        /// c5, then a leg up. Example: First=30, Second=40, Third=30, Fourth=4, Fifth=6 gives b=8,
        /// c1=(0,-20), c3=(8,-28), c4=(28,-28), c6=(36,-20), and the path ends at (36,0).
        /// </summary>
        private static Geometry.Curve2 ToPath(this App.Metrics.QuintetValues k)
        {
            var b = k.Fifth + (k.Fourth / 2d);
            var c1 = new Geometry.Vector3D() { Y = -k.First + b + (k.Fourth / 2d) };
            var c2 = c1 + new Geometry.Vector3() { X = b };
            var c3 = c2 + new Geometry.Vector3() { Y = -b };
            var c4 = c3 + new Geometry.Vector3() { X = k.Second - (2 * k.Fifth) - (2 * k.Fourth) };
            var c5 = c4 + new Geometry.Vector3() { Y = b };
            var c6 = c5 + new Geometry.Vector3() { X = b };
            var d1 = new Geometry.LineSegment() { First = new Geometry.Vector3D(), Second = c1 };
            var d2 = App.Geometry.GeometryFactory.CircleFromThreePoints(c2, c1, c3, 0.000001);
            var d3 = new Geometry.LineSegment() { First = c3, Second = c4 };
            var d4 = App.Geometry.GeometryFactory.CircleFromThreePoints(c5, c4, c6, 0.000001);
            var d5 = new Geometry.LineSegment() { First = c6, Second = c6 + new Geometry.Vector3() { Y = k.Third - b - k.Fourth / 2d } };
            return new Geometry.CompositeCurve() { Curves = new List<Geometry.Curve2>() { d1, d2, d3, d4, d5 } };
        }
        /// <summary>
        /// The first bend uses CircleFromThreePoints about c2. The second bend is a circle about
        /// c5, with Angle set to (Third−Fifth)/2, split at c4 and c6. Piece [1] of that circle is
        /// reversed, and only that piece, not the circle d4, is added to the path.
        /// </summary>
        private static Geometry.Curve2 ToPath(this App.Metrics.SextetValues k)
        {
            var b = k.Sixth + (k.Fifth / 2d);
            var c1 = new Geometry.Vector3D() { Y = k.First - k.Sixth - k.Fifth };
            var c2 = c1 + new Geometry.Vector3() { X = b };
            var c3 = c2 + new Geometry.Vector3() { Y = b };
            var c4 = c3 + new Geometry.Vector3() { X = k.Second - k.Sixth - k.Fifth - k.Third / 2d };
            var c5 = c4 + new Geometry.Vector3() { Y = -k.Third / 2d + k.Fifth / 2d };
            var c6 = c5 + new Geometry.Vector3() { Y = -k.Third / 2d + k.Fifth / 2d };
            var d1 = new Geometry.LineSegment() { First = new Geometry.Vector3D(), Second = c1 };
            var d2 = App.Geometry.GeometryFactory.CircleFromThreePoints(c2, c1, c3, 0.000001);
            var d3 = new Geometry.LineSegment() { First = c3, Second = c4 };
            var d4 = new Geometry.Circle() { Origin = c5, Angle = k.Third / 2d - k.Fifth / 2d, Axis = Geometry.Vector3.UnitZ };
            var d5 = App.Geometry.GeometryExtensions2.ReverseAsSegment(App.Geometry.GeometryExtensions2.SplitAtIntersections(d4, new List<Geometry.Vector3D> { c4, c6 }, 0.000001)[1]);
            var d6 = new Geometry.LineSegment() { First = c6, Second = c6 + new Geometry.Vector3() { X = -k.Fourth + k.Third / 2d } };
            return new Geometry.CompositeCurve() { Curves = new List<Geometry.Curve2>() { d1, d2, d3, d5, d6 } };
        }
        /// <summary>
        /// Like the QuintetValues builder, except that c5 lies below c4, so the second bend keeps
        /// heading down and the last leg runs along -Y. When Flag is set, the finished curve is
        /// turned by π/2 about Z through the origin.
        /// </summary>
        private static Geometry.Curve2 ToPath(this App.Metrics.FlaggedSextetValues k)
        {
            var b = k.Fifth + (k.Fourth / 2d);
            var c1 = new Geometry.Vector3D() { Y = -k.First + b + (k.Fourth / 2d) };
            var c2 = c1 + new Geometry.Vector3() { X = b };
            var c3 = c2 + new Geometry.Vector3() { Y = -b };
            var c4 = c3 + new Geometry.Vector3() { X = k.Second - (2 * k.Fifth) - (2 * k.Fourth) };
            var c5 = c4 + new Geometry.Vector3() { Y = -b };
            var c6 = c5 + new Geometry.Vector3() { X = b };
            var d1 = new Geometry.LineSegment() { First = new Geometry.Vector3D(), Second = c1 };
            var d2 = App.Geometry.GeometryFactory.CircleFromThreePoints(c2, c1, c3, 0.000001);
            var d3 = new Geometry.LineSegment() { First = c3, Second = c4 };
            var d4 = App.Geometry.GeometryFactory.CircleFromThreePoints(c5, c4, c6, 0.000001);
            var d5 = new Geometry.LineSegment() { First = c6, Second = c6 + new Geometry.Vector3() { Y = -k.Third + b + k.Fourth / 2d } };
            var ret = new Geometry.CompositeCurve() { Curves = new List<Geometry.Curve2>() { d1, d2, d3, d4, d5 } };
            return k.Flag ? App.Geometry.GeometryExtensions2.RotateAroundAxis(ret, new Geometry.Vector3D(), Geometry.Vector3.UnitZ, Math.PI / 2d) : ret;
        }
        /// <summary>
        /// Math.Acos and Math.Asin return NaN when their ratio falls outside [-1,1], and that NaN
        /// spreads through every point. Example: if Third − Sixth equals First, then u_ang = 0, the
        /// first leg stays straight down, and b2 = (Seventh+Sixth)·π/4.
        /// </summary>
        private static Geometry.Curve2 ToPath(this App.Metrics.SeptetRange k)
        {
            var b = k.Seventh + (k.Sixth / 2d);
            var u_ang = Math.Acos((k.Third - k.Sixth) / k.First);
            var v_ang = Math.Asin((k.Fourth - k.Sixth) / k.Second);
            var b2 = (k.Seventh + k.Sixth) * ((Math.PI / 2d) - u_ang) / 2d;
            var b3 = (k.Seventh + k.Sixth) * v_ang / 2d;
            // The first leg has length First − b2 and is turned by u_ang about the origin. c2
            // turns a step of length b by the same angle, so c2.Second is the first arc's centre.
            var c1 = App.Geometry.GeometryExtensions2.RotateAroundAxis(
                new Geometry.LineSegment() { First = new Geometry.Vector3D(), Second = new Geometry.Vector3D() { Y = -k.First + b2 } },
                new Geometry.Vector3D(), Geometry.Vector3.UnitZ, u_ang);
            var c2 = App.Geometry.GeometryExtensions2.RotateAroundAxis(
                new Geometry.LineSegment() { First = c1.Second, Second = c1.Second + new Geometry.Vector3() { X = b } },
                c1.Second, Geometry.Vector3.UnitZ, u_ang);
            var c3 = c2.Second + new Geometry.Vector3() { Y = -b };
            // The middle leg is shortened by b2 and b3, which reserve room for the two bends.
            var c4 = c3 + new Geometry.Vector3() { X = k.Fifth - b2 - b3 };
            var c5 = c4 + new Geometry.Vector3() { Y = b };
            // c4 is turned about the centre c5 by v_ang, so c7 is where the second arc ends and
            // the last leg, also turned by v_ang, begins.
            var c6 = App.Geometry.GeometryExtensions2.RotateAroundAxis(
                new Geometry.LineSegment() { First = c5, Second = c4 },
                c5, Geometry.Vector3.UnitZ, v_ang);
            var c7 = c6.Second;
            var d1 = App.Geometry.GeometryFactory.CircleFromThreePoints(c2.Second, c1.Second, c3, 0.000001);
            var d2 = new Geometry.LineSegment() { First = c3, Second = c4 };
            var d3 = App.Geometry.GeometryFactory.CircleFromThreePoints(c5, c4, c7, 0.000001);
            var d4 = App.Geometry.GeometryExtensions2.RotateAroundAxis(
                new Geometry.LineSegment() { First = c7, Second = c7 + new Geometry.Vector3() { X = k.Second - b3 } },
                c7, Geometry.Vector3.UnitZ, v_ang);
            return new Geometry.CompositeCurve() { Curves = new List<Geometry.Curve2>() { c1, d1, d2, d3, d4 } };
        }

        /// <summary>
        /// Two arcs joined by a common tangent. c2 and c5 are the arc centres, c1 and c4 are the
        /// fixed arc ends, and c3 ends the last leg.
        /// </summary>
        private static Geometry.Curve2 ToPath(this App.Metrics.SeptetValues k)
        {
            var b = k.Seventh + k.Sixth / 2d;
            var a_ang = Math.Atan(k.Fourth / k.Fifth);
            var b2 = (b + k.Sixth / 2d) * Math.Sin(a_ang) / 2d;
            var c1 = new Geometry.Vector3D() { X = k.First - b2 };
            var c2 = c1 + new Geometry.Vector3() { Y = b };
            var c3 = new Geometry.Vector3D() { X = (k.First + k.Fifth) - k.Sixth / 2d, Y = (k.Fourth + k.Third) - k.Sixth / 2d };
            var c4 = App.Geometry.GeometryExtensions2.TranslateBy(c3, new Geometry.Vector3() { Y = -k.Third + b2 });
            var c5 = App.Geometry.GeometryExtensions2.TranslateBy(c4, new Geometry.Vector3() { X = -b });
            // d1 joins the centres and is not normalised, so the d1·Second offset in d3 scales
            // with the distance between centres. d2 is perpendicular to d1 in the plane.
            var d1 = c5 - c2;
            var d2 = App.Geometry.GeometryExtensions3.Cross(d1, Geometry.Vector3.UnitZ);
            var d3 = App.Geometry.GeometryExtensions2.TranslateBy(App.Geometry.GeometryExtensions2.TranslateBy(c5, d1 * k.Second), d2 * b);
            // d4 is a tangent point on the first circle seen from d3. d5 is then the tangent point
            // on the second circle seen from d4, and these two points bound the straight middle
            // leg.
            var d4 = FindTangentPoints(c2, d3, b)[1];
            var d5 = FindTangentPoints(c5, d4, b)[0];
            var d6 = new Geometry.LineSegment() { First = new Geometry.Vector3D(), Second = c1 };
            var d7 = App.Geometry.GeometryFactory.CircleFromThreePoints(c2, c1, d4, 0.000001);
            var d8 = new Geometry.LineSegment() { First = d4, Second = d5 };
            var d9 = App.Geometry.GeometryFactory.CircleFromThreePoints(c5, d5, c4, 0.000001);
            var d10 = new Geometry.LineSegment() { First = c4, Second = c3 };
            return new Geometry.CompositeCurve() { Curves = new List<Geometry.Curve2>() { d6, d7, d8, d9, d10 } };
        }

            /// <summary>
            /// Fails with a log and null on a null binding, on any exception from ToSchedule, on a
            /// null direction, on a non-PriceQuote extent or on a quote without Source. Otherwise
            /// the Pivot is moved along dir by the minimum Y of the bounding box of Source.Links.
            /// Example: a Min.Y of -0.2 moves it 0.2 against dir.
            /// </summary>
            public static Geometry.Curve2 GetOffsetCurve(this Model.IPivotBinding k)
        {
            if (k is null)
            {
                Diagnostics.Logger.Log(Resources.StringTable.NullBindingMessage());
                return null;
            }
            var kc = k.Pivot;
            Geometry.Vector3 dir = null;
            try { dir = ToSchedule(k); }
            catch
            {
                Diagnostics.Logger.Log(Resources.StringTable.DirectionFailedMessage());
                return null;
            }
            if (dir == (Geometry.Vector3)null)
            {
                Diagnostics.Logger.Log(Resources.StringTable.NullDirectionMessage());
                return null;
            }
            if (k.Extent is Loading.PriceQuote)
            {
                var i = (k.Extent as Loading.PriceQuote);
                var j = i.Source;
                if (j is null)
                {
                    Diagnostics.Logger.Log(Resources.StringTable.NullQuoteSourceMessage());
                    return null;
                }
                var m_depth = Geometry.Sections.ShapeExtensions.GetBoundingBoxOfShapes(j.Links);
                return App.Geometry.GeometryExtensions2.TranslatePrimitive(kc, dir * m_depth.Min.Y);
            }
            else
            {
                Diagnostics.Logger.Log(Resources.StringTable.UnsupportedExtentMessage());
                return null;
            }
        }

        /// <summary>
        /// Unlike GetOffsetCurve, ToSchedule is called without a try, so its exceptions reach the
        /// caller. A null binding or Pivot returns null without logging.
        /// </summary>
        public static Geometry.Curve2 GetShiftedCurve(this Model.IPivotBinding k)
        {
            var kc = k?.Pivot;
            if (kc is null) return null;
            Geometry.Vector3 dir = null;
            dir = ToSchedule(k);
            if (dir == (Geometry.Vector3)null)
            {
                Diagnostics.Logger.Log(Resources.StringTable.DirectionFailedMessage());
                return null;
            }
            // normal_dir is the unit direction between the curve's two end points. Crossing it
            // with dir gives the sideways axis used for the X shift.
            var normal_dir = App.Geometry.GeometryExtensions2.Normalize(
                App.Geometry.GeometryExtensions3.EndPoint(kc) -
                App.Geometry.GeometryExtensions3.GetValue(kc)
                );
            var vertical_offset_first_pt =
                App.Geometry.GeometryExtensions3.Cross(normal_dir, dir);
            if (k.Extent is Loading.PriceQuote)
            {
                var i = (k.Extent as Loading.PriceQuote);
                // Null if the quote, its Source, its Links or their bounding box is null;
                // otherwise j is the box centre.
                var j = i?.Source?.Links is var links && links != null && Geometry.Sections.ShapeExtensions.GetBoundingBoxOfShapes(links) is var bounds && bounds != null ? App.Geometry.GeometryExtensions3.CenterOfBox(bounds) : null;
                if (j == (Geometry.Vector3D)null) return null;
                // The box centre's X moves the curve along the negated sideways axis and its Y
                // along dir. Example: a centre of (0.1,0.3) shifts by −0.1·(normal_dir×dir) +
                // 0.3·dir.
                var m_depth = j - Geometry.Vector3D.Zero;
                return App.Geometry.GeometryExtensions2.TranslatePrimitive(
                    kc,
                    (-vertical_offset_first_pt * m_depth.X)
                    + (dir * m_depth.Y)
                    );
            }
            else
            {
                Diagnostics.Logger.Log(Resources.StringTable.UnsupportedShiftExtentMessage());
                return null;
            }
        }
    }
}

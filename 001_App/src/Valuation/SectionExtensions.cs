/*
 * Turns several kinds of numeric records into outlines, each returned as a CompositeCurve of
 * straight LineSegments joined by circular arcs. Each ToPath overload first derives an offset
 * distance, usually one field plus half another. It then walks a chain of points by adding
 * axis-aligned Vector3 steps, rotating points about the Z axis or calling FindTangentPoints, and
 * finally lists the pieces in traversal order. Most arcs come from
 * GeometryFactory.CircleFromThreePoints with a 1e-6 tolerance, and in most of those calls the
 * first point is the one placed at the offset distance from the other two. The overloads share no
 * state: each reads only its record and builds a new curve.
 */
using App.Geometry;
using App.Metrics;
using System.Collections.Generic;
using System.Linq;
using System;
using Geometry;

namespace Valuation
{
    public static partial class SectionExtensions
    {
        /// <summary>
        /// Builds origin → horizontal run → arc → sloped run → arc → horizontal run, climbing m =
        /// Fourth − Sixth in Y while covering Fifth in X between the corners at x = First and x =
        /// First + Fifth.
        /// </summary>
        private static Curve2 ToPath(this SeptetSample k)
        {
            double m = k.Fourth - k.Sixth;
            // With m = 0 and a positive Fifth, the quotient is +Infinity and Atan gives π/2, so
            // num3 below becomes 0; with Fifth also 0 the result is NaN.
            double num = Math.Atan(k.Fifth / m);
            // num2 equals π/2 − num3/2, so dividing by Tan(num2) on the next line is multiplying
            // by Tan(num3/2).
            double num2 = num / 2.0 + Math.PI / 4.0;
            // num3 is the slope of the middle run measured from the X axis, i.e. Atan(m / Fifth);
            // it is also the turn used by both rotations.
            double num3 = Math.PI / 2.0 - num;
            double num4 = k.Seventh + k.Sixth / 2.0;
            // num5 = num4·tan(num3/2), the tangent length of a turn of num3 with offset num4.
            double num5 = num4 / Math.Tan(num2);
            // The next four lines reduce to num9 = num5·num4/num6 = num4·sin(num3/2). Example:
            // Fourth 10, Sixth 2, Fifth 8, Seventh 3 give m 8, num3 π/4, num4 4, num5 1.657, num6
            // 4.330 and num9 1.531.
            double num6 = Math.Sqrt(num4 * num4 + num5 * num5);
            double num7 = num6 - num4;
            double num8 = num5 / num6 * num7;
            double num9 = num5 - num8;
            // The first arc starts num9 before the corner at x = First; the second ends num9 past
            // x = First + Fifth.
            Vector3D ln = new Vector3D
            {
                X = k.First - num9
            };
            // tp sits num4 above ln, and tP is ln turned by num3 about tp, so both arc ends are
            // num4 from tp.
            Vector3D tp = ln + new Vector3
            {
                Y = num4
            };
            Vector3D tP = GeometryExtensions2.RotateAroundAxis(ln, tp, Vector3.UnitZ, num3);
            Vector3D ln2 = new Vector3D
            {
                X = k.First + k.Fifth + num9,
                Y = m
            };
            // ln3 is num4 below ln2, and tP2 is ln2 turned by num3 about ln3, mirroring the first
            // corner.
            Vector3D ln3 = new Vector3D
            {
                X = ln2.X,
                Y = ln2.Y - num4
            };
            Vector3D tP2 = GeometryExtensions2.RotateAroundAxis(ln2, ln3, Vector3.UnitZ, num3);
            // The last run ends Third beyond the second corner, level with ln2.
            Vector3D ln4 = new Vector3D
            {
                X = k.First + k.Fifth + k.Third,
                Y = ln2.Y
            };
            LineSegment segment1 = new LineSegment
            {
                First = new Vector3D(),
                Second = ln
            };
            CircularArc arc = GeometryFactory.CircleFromThreePoints(tp, ln, tP, 1E-06);
            LineSegment segment2 = new LineSegment
            {
                First = tP,
                Second = tP2
            };
            CircularArc arc1 = GeometryFactory.CircleFromThreePoints(ln3, tP2, ln2, 1E-06);
            LineSegment segment3 = new LineSegment
            {
                First = ln2,
                Second = ln4
            };
            return new CompositeCurve
            {
                Curves = new List<Curve2>{segment1, arc, segment2, arc1, segment3}
            };
        }
        /// <summary>
        /// Builds origin → run in −X → three rounded corners → final vertical leg, for example an
        /// open U-like outline whose corners all use the offset num.
        /// </summary>
        private static Curve2 ToPath(this SextetBounds k)
        {
            // Each straight run is the corresponding dimension less num + Fifth/2 for each rounded
            // corner it meets. For example, with First 50 and Fifth 2, Sixth 3, num is 4, ln.X is
            // −45, and the left vertical run lies at x = −49, i.e. −First + Fifth/2.
            double num = k.Sixth + k.Fifth / 2.0;
            Vector3D ln = new Vector3D
            {
                X = 0.0 - k.First + num + k.Fifth / 2.0
            };
            Vector3D ln2 = ln + new Vector3
            {
                Y = 0.0 - num
            };
            Vector3D ln3 = ln2 + new Vector3
            {
                X = 0.0 - num
            };
            Vector3D ln4 = ln3 + new Vector3
            {
                // Second − 2·Sixth − 2·Fifth is Second less two corner allowances of num +
                // Fifth/2.
                Y = 0.0 - k.Second + 2.0 * k.Sixth + 2.0 * k.Fifth
            };
            Vector3D ln5 = ln4 + new Vector3
            {
                X = num
            };
            Vector3D ln6 = ln5 + new Vector3
            {
                Y = 0.0 - num
            };
            Vector3D ln7 = ln6 + new Vector3
            {
                // Third loses the same two allowances, one per corner at each end of the bottom
                // run.
                X = k.Third - 2.0 * k.Sixth - 2.0 * k.Fifth
            };
            Vector3D ln8 = ln7 + new Vector3
            {
                Y = num
            };
            Vector3D ln9 = ln8 + new Vector3
            {
                X = num
            };
            LineSegment segment1 = new LineSegment
            {
                First = new Vector3D(),
                Second = ln
            };
            // ln2 is num from both ln (in Y) and ln3 (in X); ln5 and ln8 play the same role for
            // the next two arcs.
            CircularArc arc = GeometryFactory.CircleFromThreePoints(ln2, ln, ln3, 1E-06);
            LineSegment segment2 = new LineSegment
            {
                First = ln3,
                Second = ln4
            };
            CircularArc arc1 = GeometryFactory.CircleFromThreePoints(ln5, ln4, ln6, 1E-06);
            LineSegment segment3 = new LineSegment
            {
                First = ln6,
                Second = ln7
            };
            CircularArc arc2 = GeometryFactory.CircleFromThreePoints(ln8, ln7, ln9, 1E-06);
            LineSegment segment4 = new LineSegment
            {
                First = ln9,
                Second = ln9 + new Vector3
                {
                    // The last leg runs +Y for Fourth less one corner allowance, so a Fourth
                    // smaller than num + Fifth/2 turns it around.
                    Y = k.Fourth - num - k.Fifth / 2.0
                }
            };
            CompositeCurve outline = new CompositeCurve();
            outline.Curves = new List<Curve2> { segment1, arc, segment2, arc1, segment3, arc2, segment4 };
            return outline;
        }
        /// <summary>
        /// Same walk as the SextetBounds overload, except that the third corner turns toward −Y and
        /// the final leg runs −Y.
        /// </summary>
        private static Curve2 ToPath(this SextetRange k)
        {
            double num = k.Sixth + k.Fifth / 2.0;
            Vector3D ln = new Vector3D
            {
                X = 0.0 - k.First + num + k.Fifth / 2.0
            };
            Vector3D ln2 = ln + new Vector3
            {
                Y = 0.0 - num
            };
            Vector3D ln3 = ln2 + new Vector3
            {
                X = 0.0 - num
            };
            Vector3D ln4 = ln3 + new Vector3
            {
                Y = 0.0 - k.Second + 2.0 * k.Sixth + 2.0 * k.Fifth
            };
            Vector3D ln5 = ln4 + new Vector3
            {
                X = num
            };
            Vector3D ln6 = ln5 + new Vector3
            {
                Y = 0.0 - num
            };
            Vector3D ln7 = ln6 + new Vector3
            {
                X = k.Third - 2.0 * k.Sixth - 2.0 * k.Fifth
            };
            Vector3D ln8 = ln7 + new Vector3
            {
                // Stepping −num here instead of +num makes the third arc bend the other way; ln8
                // stays num from ln7 and ln9.
                Y = 0.0 - num
            };
            Vector3D ln9 = ln8 + new Vector3
            {
                X = num
            };
            LineSegment segment1 = new LineSegment
            {
                First = new Vector3D(),
                Second = ln
            };
            CircularArc arc = GeometryFactory.CircleFromThreePoints(ln2, ln, ln3, 1E-06);
            LineSegment segment2 = new LineSegment
            {
                First = ln3,
                Second = ln4
            };
            CircularArc arc1 = GeometryFactory.CircleFromThreePoints(ln5, ln4, ln6, 1E-06);
            LineSegment segment3 = new LineSegment
            {
                First = ln6,
                Second = ln7
            };
            CircularArc arc2 = GeometryFactory.CircleFromThreePoints(ln8, ln7, ln9, 1E-06);
            LineSegment segment4 = new LineSegment
            {
                First = ln9,
                Second = ln9 + new Vector3
                {
                    // Fourth again loses one corner allowance, with the sign flipped to match the
                    // −Y leg.
                    Y = 0.0 - k.Fourth + num + k.Fifth / 2.0
                }
            };
            CompositeCurve outline = new CompositeCurve();
            outline.Curves = new List<Curve2> { segment1, arc, segment2, arc1, segment3, arc2, segment4 };
            return outline;
        }
        /// <summary>
        /// Builds a path that leaves the XY plane: it runs along the z = 0 level, crosses to z =
        /// −Value4, and uses half-circles of radius num between three stacked points.
        /// </summary>
        private static Curve2 ToPath(this QuintetRecord k)
        {
            // Example: Value1 100, Value2 20, Value3 30 and Value4 4 give num 8, ln (20, 8, 0),
            // ln2 (40, 8), ln3 (40, 16) and ln4 (40, 24).
            double num = k.Value2 / 2.0 - k.Value4 / 2.0;
            Vector3D ln = new Vector3D
            {
                X = k.Value1 / 2.0 - k.Value3,
                Y = num
            };
            Vector3D ln2 = ln + new Vector3
            {
                // This step lands ln2 at x = Value1/2 − Value2/2, regardless of Value3.
                X = k.Value3 - k.Value2 / 2.0
            };
            Vector3D ln3 = ln2 + new Vector3
            {
                Y = num
            };
            // ln2, ln3 and ln4 lie on one vertical line num apart, so ln3 is the centre-like point
            // between the other two.
            Vector3D ln4 = ln3 + new Vector3
            {
                Y = num
            };
            Vector3D ln5 = ln4 + new Vector3
            {
                // ln5.X is −ln4.X, so the crossing segment mirrors the path in X while dropping
                // Value4 in Z; in the example it goes from (40, 24, 0) to (−40, 24, −4).
                X = 0.0 - k.Value1 + k.Value2,
                Z = 0.0 - k.Value4
            };
            Vector3D ln6 = ln5 + new Vector3
            {
                Y = 0.0 - num
            };
            Vector3D ln7 = ln6 + new Vector3
            {
                Y = 0.0 - num
            };
            // ln8.X equals ln.X, so the path ends over its starting X, at z = −Value4 and y =
            // 3·num.
            Vector3D ln8 = ln4 + new Vector3
            {
                X = 0.0 - k.Value3 + k.Value2 / 2.0,
                Z = 0.0 - k.Value4
            };
            LineSegment segment1 = new LineSegment
            {
                First = ln,
                Second = ln2
            };
            Circle rt = new Circle
            {
                Origin = ln3,
                Axis = Vector3.UnitZ,
                Angle = num
            };
            // The circle is cut at ln2 and ln4, and the piece at index 1 is kept as the
            // half-circle joining them.
            Curve2 lH = GeometryExtensions2.SplitAtIntersections(rt, new List<Vector3D> { ln2, ln4 }, 1E-06)[1];
            LineSegment segment2 = new LineSegment
            {
                First = ln4,
                Second = ln5
            };
            Circle rt2 = new Circle
            {
                Origin = ln6,
                Angle = num
            };
            // rt2 is cut at ln5 and ln7, and the piece at index 0 is kept for the second
            // half-circle.
            Curve2 lH2 = GeometryExtensions2.SplitAtIntersections(rt2, new List<Vector3D> { ln5, ln7 }, 1E-06)[0];
            // This run returns to ln2's X and Y at z = −Value4, where the translated copy of lH
            // begins.
            LineSegment segment3 = new LineSegment
            {
                First = ln7,
                Second = ln2 + new Vector3
                {
                    Z = 0.0 - k.Value4
                }
            };
            LineSegment segment4 = new LineSegment
            {
                First = ln4 + new Vector3
                {
                    Z = 0.0 - k.Value4
                },
                Second = ln8
            };
            CompositeCurve outline = new CompositeCurve();
            // The translated lH reuses the first half-circle at the lower level, so both levels
            // bend identically.
            outline.Curves = new List<Curve2> { segment1, lH, segment2, lH2, segment3, GeometryExtensions2.TranslatePrimitive(lH, new Vector3
            {
                Z = 0.0 - k.Value4
            }), segment4 };
            return outline;
        }
        /// <summary>
        /// Builds a path with a run tilted by num2 = Asin(Value4 / Value2): origin → run → arc →
        /// tilted run → arc → level run → arc → final leg in −Y.
        /// </summary>
        private static Curve2 ToPath(this OctetRecord k)
        {
            double num = k.Value8 + k.Value7 / 2.0;
            // A ratio outside [−1, 1] makes Asin return NaN, and the NaN spreads into every point
            // below.
            double num2 = Math.Asin(k.Value4 / k.Value2);
            // Example: Value8 4 and Value7 2 with Value4 3 and Value2 6 give num 5, num2 π/6 and
            // num3 = num4 ≈ 1.571.
            double num3 = (k.Value8 + k.Value7) * num2 / 2.0;
            double num4 = (k.Value8 + k.Value7) * num2 / 2.0;
            Vector3D ln = new Vector3D
            {
                X = k.Value1 - num3
            };
            Vector3D ln2 = ln + new Vector3
            {
                Y = num
            };
            // segment1 is not part of the result; it only turns ln by num2 about ln2 to get ln3,
            // keeping ln3 num from ln2.
            LineSegment segment1 = GeometryExtensions2.RotateAroundAxis(new LineSegment
            {
                First = ln2,
                Second = ln
            }, ln2, Vector3.UnitZ, num2);
            Vector3D ln3 = segment1.Second;
            // The tilted run has length Value2 − num3 − num4 and is rotated about its own start,
            // so it begins exactly at ln3.
            LineSegment segment2 = GeometryExtensions2.RotateAroundAxis(new LineSegment
            {
                First = ln3,
                Second = ln3 + new Vector3
                {
                    X = k.Value2 - num3 - num4
                }
            }, ln3, Vector3.UnitZ, num2);
            Vector3D ln4 = segment2.Second;
            // This is also used only for its end point: ln5 lies num from ln4, perpendicular to
            // the tilted run, and becomes the second arc's centre-like point.
            LineSegment segment3 = GeometryExtensions2.RotateAroundAxis(new LineSegment
            {
                First = ln4,
                Second = ln4 + new Vector3
                {
                    X = num
                }
            }, segment2.Second, Vector3.UnitZ, 0.0 - Math.PI / 2.0 + num2);
            Vector3D ln5 = segment3.Second;
            Vector3D ln6 = ln5 + new Vector3
            {
                Y = num
            };
            Vector3D ln7 = ln6 + new Vector3
            {
                // The level run covers Value3 less num4, num and Value7/2.
                X = k.Value3 - num4 - num - k.Value7 / 2.0
            };
            Vector3D ln8 = ln7 + new Vector3
            {
                Y = 0.0 - num
            };
            Vector3D ln9 = ln8 + new Vector3
            {
                X = num
            };
            LineSegment segment4 = new LineSegment
            {
                First = new Vector3D(),
                Second = ln
            };
            CircularArc arc1 = GeometryFactory.CircleFromThreePoints(ln2, ln, ln3, 1E-06);
            CircularArc arc2 = GeometryFactory.CircleFromThreePoints(ln5, ln4, ln6, 1E-06);
            LineSegment segment5 = new LineSegment
            {
                First = ln6,
                Second = ln7
            };
            CircularArc arc3 = GeometryFactory.CircleFromThreePoints(ln8, ln7, ln9, 1E-06);
            LineSegment segment6 = new LineSegment
            {
                First = ln9,
                Second = ln9 + new Vector3
                {
                    // The final leg goes −Y for Value5 less num + Value7/2.
                    Y = 0.0 - k.Value5 + num + k.Value7 / 2.0
                }
            };
            return new CompositeCurve
            {
                Curves = new List<Curve2> { segment4, arc1, segment2, arc2, segment5, arc3, segment6 }
            };
        }
        /// <summary>
        /// Mirrors the OctetRecord walk up to ln7, but the last corner bends toward +Y and the
        /// final leg runs +Y.
        /// </summary>
        private static Curve2 ToPath(this OctetSeries k)
        {
            double num = k.Value8 + k.Value7 / 2.0;
            double num2 = Math.Asin(k.Value4 / k.Value2);
            double num3 = (k.Value8 + k.Value7) * num2 / 2.0;
            double num4 = (k.Value8 + k.Value7) * num2 / 2.0;
            Vector3D ln = new Vector3D
            {
                X = k.Value1 - num3
            };
            Vector3D ln2 = ln + new Vector3
            {
                Y = num
            };
            LineSegment segment1 = GeometryExtensions2.RotateAroundAxis(new LineSegment
            {
                First = ln2,
                Second = ln
            }, ln2, Vector3.UnitZ, num2);
            Vector3D ln3 = segment1.Second;
            LineSegment segment2 = GeometryExtensions2.RotateAroundAxis(new LineSegment
            {
                First = ln3,
                Second = ln3 + new Vector3
                {
                    // num3 − num3 gives the same length as num3 − num4 in the OctetRecord
                    // overload, because both values come from the same formula.
                    X = k.Value2 - num3 - num3
                }
            }, ln3, Vector3.UnitZ, num2);
            Vector3D ln4 = segment2.Second;
            LineSegment segment3 = GeometryExtensions2.RotateAroundAxis(new LineSegment
            {
                First = ln4,
                Second = ln4 + new Vector3
                {
                    X = num
                }
            }, segment2.Second, Vector3.UnitZ, 0.0 - Math.PI / 2.0 + num2);
            Vector3D ln5 = segment3.Second;
            Vector3D ln6 = ln5 + new Vector3
            {
                Y = num
            };
            Vector3D ln7 = ln6 + new Vector3
            {
                X = k.Value3 - num4 - num - k.Value7 / 2.0
            };
            // Stepping +num instead of −num makes the third arc turn the opposite way.
            Vector3D ln8 = ln7 + new Vector3
            {
                Y = num
            };
            Vector3D ln9 = ln8 + new Vector3
            {
                X = num
            };
            LineSegment segment4 = new LineSegment
            {
                First = new Vector3D(),
                Second = ln
            };
            CircularArc arc1 = GeometryFactory.CircleFromThreePoints(ln2, ln, ln3, 1E-06);
            CircularArc arc2 = GeometryFactory.CircleFromThreePoints(ln5, ln4, ln6, 1E-06);
            LineSegment segment5 = new LineSegment
            {
                First = ln6,
                Second = ln7
            };
            CircularArc arc3 = GeometryFactory.CircleFromThreePoints(ln8, ln7, ln9, 1E-06);
            LineSegment segment6 = new LineSegment
            {
                First = ln9,
                Second = ln9 + new Vector3
                {
                    // Value5 less num + Value7/2 here has the opposite sign to the OctetRecord
                    // overload, matching the +Y leg.
                    Y = k.Value5 - num - k.Value7 / 2.0
                }
            };
            return new CompositeCurve
            {
                Curves = new List<Curve2> { segment4, arc1, segment2, arc2, segment5, arc3, segment6 }
            };
        }
        /// <summary>
        /// Builds the same first two rounded corners as the SextetBounds overload, then a third arc
        /// that leads into a final run tilted by num2 = Asin(Value5 / Value1).
        /// </summary>
        private static Curve2 ToPath(this OctetBlock k)
        {
            double num = k.Value8 + k.Value7 / 2.0;
            // Asin returns NaN when Value5 / Value1 falls outside [−1, 1], and that NaN reaches
            // every point derived from num2.
            double num2 = Math.Asin(k.Value5 / k.Value1);
            double num3 = (k.Value8 + k.Value7) * num2 / 2.0;
            Vector3D ln = new Vector3D
            {
                X = 0.0 - k.Value4 + num + k.Value7 / 2.0
            };
            Vector3D ln2 = ln + new Vector3
            {
                Y = 0.0 - num
            };
            Vector3D ln3 = ln2 + new Vector3
            {
                X = 0.0 - num
            };
            Vector3D ln4 = ln3 + new Vector3
            {
                Y = 0.0 - k.Value3 + 2.0 * k.Value8 + 2.0 * k.Value7
            };
            Vector3D ln5 = ln4 + new Vector3
            {
                X = num
            };
            Vector3D ln6 = ln5 + new Vector3
            {
                Y = 0.0 - num
            };
            Vector3D ln7 = ln6 + new Vector3
            {
                // The bottom run is shortened by num3 in addition to the corner allowance, leaving
                // room for the tilted end.
                X = k.Value2 - num - k.Value7 / 2.0 - num3
            };
            Vector3D ln8 = ln7 + new Vector3
            {
                Y = num
            };
            // The Value7 terms in Y cancel down to −Value3 + Value5 − Value7/2.
            Vector3D pp = new Vector3D
            {
                X = k.Value2 + k.Value6 - k.Value7 / 2.0,
                Y = 0.0 - k.Value3 + k.Value7 + k.Value5 - k.Value7 - k.Value7 / 2.0
            };
            // ln9 is the second point FindTangentPoints returns for ln8, pp and num; the third arc
            // then joins ln7 to ln9.
            Vector3D ln9 = FindTangentPoints(ln8, pp, num)[1];
            LineSegment segment1 = new LineSegment
            {
                First = new Vector3D(),
                Second = ln
            };
            CircularArc arc1 = GeometryFactory.CircleFromThreePoints(ln2, ln, ln3, 1E-06);
            LineSegment segment2 = new LineSegment
            {
                First = ln3,
                Second = ln4
            };
            CircularArc arc2 = GeometryFactory.CircleFromThreePoints(ln5, ln4, ln6, 1E-06);
            LineSegment segment3 = new LineSegment
            {
                First = ln6,
                Second = ln7
            };
            CircularArc arc3 = GeometryFactory.CircleFromThreePoints(ln8, ln7, ln9, 1E-06);
            // The last run, of length Value1 − num3, is turned by num2 about its own start, so it
            // stays attached to ln9.
            LineSegment segment4 = GeometryExtensions2.RotateAroundAxis(new LineSegment
            {
                First = ln9,
                Second = ln9 + new Vector3
                {
                    X = k.Value1 - num3
                }
            }, ln9, Vector3.UnitZ, num2);
            return new CompositeCurve
            {
                Curves = new List<Curve2> { segment1, arc1, segment2, arc2, segment3, arc3, segment4 }
            };
        }
        /// <summary>
        /// Builds a path that starts at ln6, runs to the tangent point ln7, turns two rounded
        /// corners and finishes at the origin.
        /// </summary>
        private static Curve2 ToPath(this SeptetWindow k)
        {
            double num = k.Seventh + k.Sixth / 2.0;
            // Acos gives NaN when Fifth / First is outside [−1, 1]. Example: First 10 and Fifth 5
            // give a = π/3, and Seventh 3 with Sixth 2 give num 4 and num2 = 5·sin(π/6) = 2.5.
            double a = Math.Acos(k.Fifth / k.First);
            double num2 = (k.Seventh + k.Sixth) * Math.Sin(a / 2.0);
            Vector3D ln = new Vector3D
            {
                Y = k.Third - num - k.Sixth / 2.0
            };
            Vector3D ln2 = GeometryExtensions2.TranslateBy(ln, new Vector3
            {
                X = 0.0 - num
            });
            Vector3D ln3 = GeometryExtensions2.TranslateBy(ln2, new Vector3
            {
                Y = num
            });
            Vector3D ln4 = GeometryExtensions2.TranslateBy(ln3, new Vector3
            {
                X = 0.0 - k.Second + num + k.Sixth / 2.0 + num2
            });
            Vector3D ln5 = GeometryExtensions2.TranslateBy(ln4, new Vector3
            {
                Y = 0.0 - num
            });
            // ln6 is offset by Sixth/2 along the direction set by a, from the point (−Second −
            // Fifth + Sixth/2, Third − Fourth).
            Vector3D ln6 = new Vector3D
            {
                X = 0.0 - k.Second - k.Fifth + k.Sixth / 2.0 * (1.0 + Math.Cos(a)),
                Y = k.Third - k.Fourth + k.Sixth / 2.0 * Math.Sin(a)
            };
            // ln7 is the second point FindTangentPoints returns for ln5, ln6 and num; it both ends
            // the first segment and starts the first arc.
            Vector3D ln7 = FindTangentPoints(ln5, ln6, num)[1];
            LineSegment segment1 = new LineSegment
            {
                First = ln6,
                Second = ln7
            };
            CircularArc arc = GeometryFactory.CircleFromThreePoints(ln5, ln7, ln4, 1E-06);
            LineSegment segment2 = new LineSegment
            {
                First = ln4,
                Second = ln3
            };
            CircularArc arc1 = GeometryFactory.CircleFromThreePoints(ln2, ln3, ln, 1E-06);
            LineSegment segment3 = new LineSegment
            {
                First = ln,
                Second = new Vector3D()
            };
            CompositeCurve outline = new CompositeCurve();
            outline.Curves = new List<Curve2> { segment1, arc, segment2, arc1, segment3 };
            return outline;
        }
        /// <summary>
        /// Matches the SeptetWindow overload except for the sign of ln.Y, the ln2→ln3 step (−num
        /// instead of +num) and −Third in ln6.Y; ln5 still steps −num.
        /// </summary>
        private static Curve2 ToPath(this SeptetOffsets k)
        {
            double num = k.Seventh + k.Sixth / 2.0;
            double a = Math.Acos(k.Fifth / k.First);
            double num2 = (k.Seventh + k.Sixth) * Math.Sin(a / 2.0);
            Vector3D ln = new Vector3D
            {
                Y = 0.0 - k.Third + num + k.Sixth / 2.0
            };
            Vector3D ln2 = GeometryExtensions2.TranslateBy(ln, new Vector3
            {
                X = 0.0 - num
            });
            Vector3D ln3 = GeometryExtensions2.TranslateBy(ln2, new Vector3
            {
                Y = 0.0 - num
            });
            Vector3D ln4 = GeometryExtensions2.TranslateBy(ln3, new Vector3
            {
                X = 0.0 - k.Second + num + k.Sixth / 2.0 + num2
            });
            Vector3D ln5 = GeometryExtensions2.TranslateBy(ln4, new Vector3
            {
                Y = 0.0 - num
            });
            Vector3D ln6 = new Vector3D
            {
                X = 0.0 - k.Second - k.Fifth + k.Sixth / 2.0 * (1.0 + Math.Cos(a)),
                Y = 0.0 - k.Third - k.Fourth + k.Sixth / 2.0 * Math.Sin(a)
            };
            Vector3D ln7 = FindTangentPoints(ln5, ln6, num)[1];
            LineSegment segment1 = new LineSegment
            {
                First = ln6,
                Second = ln7
            };
            CircularArc arc = GeometryFactory.CircleFromThreePoints(ln5, ln7, ln4, 1E-06);
            LineSegment segment2 = new LineSegment
            {
                First = ln4,
                Second = ln3
            };
            CircularArc arc1 = GeometryFactory.CircleFromThreePoints(ln2, ln3, ln, 1E-06);
            LineSegment segment3 = new LineSegment
            {
                First = ln,
                Second = new Vector3D()
            };
            CompositeCurve outline = new CompositeCurve();
            outline.Curves = new List<Curve2> { segment1, arc, segment2, arc1, segment3 };
            return outline;
        }
        /// <summary>
        /// Builds origin → run → arc → straight link → arc → level run toward ln2, with both arcs
        /// drawn from circles whose centres are tp and tp2.
        /// </summary>
        private static Curve2 ToPath(this SeptetBounds k)
        {
            double num = k.Seventh + k.Sixth / 2.0;
            // If Fourth − Sixth − 2·Seventh is zero and Fifth is positive, the quotient is
            // +Infinity and num2 becomes π/2.
            double num2 = Math.Atan(k.Fifth / (k.Fourth - k.Sixth - 2.0 * k.Seventh));
            // The product reduces to (Seventh + Sixth)·cos(num2), because 2·sin x·cos x = sin 2x
            // with x = π/4 − num2/2. Example: Fifth 6, Fourth 12, Sixth 2 and Seventh 2 give num2
            // π/4, num 3 and num3 ≈ 2.828.
            double num3 = 2.0 * (num + k.Sixth / 2.0) * Math.Sin((Math.PI / 2.0 - num2) / 2.0) * Math.Cos(Math.PI / 4.0 - num2 / 2.0);
            Vector3D ln = new Vector3D
            {
                X = k.First - num - k.Sixth / 2.0
            };
            Vector3D tp = ln + new Vector3
            {
                Y = num
            };
            // The Circle's Angle is set to num, the same distance that places tp above ln.
            Circle rt = new Circle
            {
                Origin = tp,
                Axis = Vector3.UnitZ,
                Angle = num
            };
            // ln2 and ln3 share y = Fourth − Sixth, so the closing run is level and goes from x =
            // First − Fifth − num3 to First − Third − Fifth.
            Vector3D ln2 = new Vector3D
            {
                X = k.First - k.Third - k.Fifth,
                Y = k.Fourth - k.Sixth
            };
            Vector3D ln3 = new Vector3D
            {
                X = k.First - k.Fifth - num3,
                Y = k.Fourth - k.Sixth
            };
            Vector3D tp2 = GeometryExtensions2.TranslateBy(ln3, new Vector3
            {
                Y = 0.0 - num
            });
            Circle rt2 = new Circle
            {
                Origin = tp2,
                Axis = Vector3.UnitZ,
                Angle = num
            };
            // The link's ends are the points returned first by ClosestPointPair, turned −90° about
            // tp for rt here and +90° about tp2 for rt2 on the next line.
            Vector3D tP = GeometryExtensions2.RotateAroundAxis(GeometryExtensions.ClosestPointPair(rt, rt2, 1E-06).First, tp, Vector3.UnitZ, 0.0 - Math.PI / 2.0);
            Vector3D tP2 = GeometryExtensions2.RotateAroundAxis(GeometryExtensions.ClosestPointPair(rt2, rt, 1E-06).First, tp2, Vector3.UnitZ, Math.PI / 2.0);
            LineSegment segment1 = new LineSegment
            {
                First = new Vector3D(),
                Second = ln
            };
            CircularArc arc = GeometryFactory.CircleFromThreePoints(tp, ln, tP, 1E-06);
            LineSegment segment2 = new LineSegment
            {
                First = tP,
                Second = tP2
            };
            CircularArc arc1 = GeometryFactory.CircleFromThreePoints(tp2, tP2, ln3, 1E-06);
            LineSegment segment3 = new LineSegment
            {
                First = ln3,
                Second = ln2
            };
            return new CompositeCurve
            {
                Curves = new List<Curve2> { segment1, arc, segment2, arc1, segment3 }
            };
        }
    }
}

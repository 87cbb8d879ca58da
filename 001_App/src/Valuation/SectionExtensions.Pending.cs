// Members of SectionExtensions moved unchanged from SectionExtensions.4/.5.cs; they wait on
// members no file holds (README Part 001), and this file stays out of the build with them.
using System;
using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using App.Metrics;
using Diagnostics;
using Forces;
using Geometry;
using Conversion;
using Loading;
using Model;
using Models;
using Records4;
using Resources;
using static System.Math;

namespace Valuation
{
    public static partial class SectionExtensions
    {

        public static List<Polyline> xa2367d2ffda54993(this IBindingSet k)
        {
            if (k == null)
            {
                Logger.LogError(
                    "Pier shaft is null!. Cannot convert null to vertical rebars, hence defaulting to new List<PierWallMeasured>()."
                    );
                return new List<Polyline>();
            }
            // Each segment of Root becomes one polyline through SolveFirstRoot, in segment order.
            return GeometryExtensions3.ToSegmentList(k.Root).Select<Curve2, Polyline>(SolveFirstRoot).ToList();
        }

        public static List<Polyline> xa2367d2ffda54993(this IParentBinding k)
        {
            if (k == null)
            {
                Logger.LogError(
                    "Pier Shaft cannot be null! Cannot convert its null to rebar, hence defaulting to new List<PierWallRebar>()."
                    );
                return new List<Polyline>();
            }
            // Same as the IBindingSet overload, but it reads Parent and maps each segment through
            // SolveSecondRoot.
            return GeometryExtensions3.ToSegmentList(k.Parent).Select<Curve2, Polyline>(SolveSecondRoot).ToList();
        }

        /// <summary>
        /// Returns true only if every entry's Credit location is within Balance of the Owner's plan
        /// curve, every projected point lies inside the Owner's outline, and no rotated Credit
        /// shape crosses that outline. The tolerance m is applied in all of the geometric tests.
        /// </summary>
        public static bool IsFreeOfCollisions(this Account k, List<LedgerEntry> l, double m = 1e-6)
        {
            if (k.ReportMissing(StringTable.Text010(), StringTable.Text3909()))
                return false;
            if (Cloner.ReportIfNullOrEmpty(l, StringTable.Text010(), StringTable.Text3909()))
                return false;

            // Entries with a null Credit fail here without any log message.
            if (l.Any(bg => bg.Credit == null)) return false;

            // A zero Balance is rejected, because no point could then satisfy the distance test
            // below.
            if (k.Balance.ConvertKQToDouble() == 0)
            {
                Logger.Error(StringTable.Text3910());
                return false;
            }

            // plancp and plantaspoints are built in the same order as l, so index t (and c below)
            // refer to the same entry in all three lists.
            var plancp = l.Select(bg => bg.Credit.GetLocation()).ToList();
            var dInPlanNf = GeometryExtensions.ToPlanCurve(k.Owner, 1e-6);
            var plantaspoints = plancp.Select(n => n.ProjectOnto(dInPlanNf)).ToList();
            var offset = k.Balance.ConvertKQToDouble();
            for (var t = 0; t < plancp.Count; t++)
            {
                // The tolerance is added to the distance, so each point must stay strictly more
                // than m inside the offset. Example: offset 0.5, m 1e-6, distance 0.4999995 gives
                // 0.5000005 > 0.5, so the entry fails.
                if (GeometryExtensions3.Distance(plancp[t], plantaspoints[t]) + m > offset)
                {
                    Logger.Error(StringTable.Text3911());
                    return false;
                }
            }

            var yn = k.Owner.Outline;
            if (!GeometryExtensions3.InvokeIsWithinRegion(yn, plantaspoints, true, m))
            {
                Logger.Error(StringTable.Text3914());
                return false;
            }

            for (var c = 0; c < plantaspoints.Count; c++)
            {
                // The cast through object throws at runtime if a Credit is not a PriceQuote.
                var or = (PriceQuote)(object)l[c].Credit;
                // A Credit without Source only produces a warning and is skipped, so its shape is
                // never tested against the outline.
                if (or.Source == null)
                {
                    Logger.Warning(StringTable.Text3912());
                    continue;
                }

                var tt = or.Source.Curves.ToList();
                // Each curve is moved to the projected point, then turned about the vertical axis
                // through that point by Amount plus π/2 (2π/4). Translating first puts the pivot
                // at the shape's placed position.
                foreach (var tr in tt.Select(v => GeometryExtensions2.TranslatePrimitive(v, GeometryFactory.VectorFromPoint(plantaspoints[c])))
                    .Select(v => GeometryExtensions2.DispatchRotation(v, plantaspoints[c],
                        Vector3.UnitZ,
                        or.Amount + 2d * PI / 4)))
                {
                    // Any single intersection with the outline fails the whole set.
                    if (GeometryExtensions3.IntersectPaths(tr, yn, 1e-6).Count <= 0) continue;

                    Logger.Error(StringTable.Text3913());
                    return false;
                }
            }

            return true;
        }
            /// <summary>
        /// Outline made of a sloped leg, two rounded corners and a return to the origin. Points are
        /// laid out from the top end back toward the origin.
        /// </summary>
        private static Curve2 ToPath(this SeptetWindow k)
        {
            // num is the centreline radius: Seventh plus half of Sixth.
            double num = k.Seventh + k.Sixth / 2.0;
            // Acos needs Fifth / First to lie between -1 and 1. Outside that range, a is NaN and
            // every point that depends on it is NaN too.
            double a = Math.Acos(k.Fifth / k.First);
            // num2 is the extra length the sloped side takes up at the corner. It scales with
            // sin(a/2) and is 0 when a is 0.
            double num2 = (k.Seventh + k.Sixth) * Math.Sin(a / 2.0);
            Vector3D ln = new Vector3D
            {
                Y = k.Third - num - k.Sixth / 2.0
            };
            Vector3D ln2 = GeometryExtensions2.Offset(ln, new Vector3
            {
                X = 0.0 - num
            });
            Vector3D ln3 = GeometryExtensions2.Offset(ln2, new Vector3
            {
                Y = num
            });
            Vector3D ln4 = GeometryExtensions2.Offset(ln3, new Vector3
            {
                X = 0.0 - k.Second + num + k.Sixth / 2.0 + num2
            });
            Vector3D ln5 = GeometryExtensions2.Offset(ln4, new Vector3
            {
                Y = 0.0 - num
            });
            // ln6 is the start of the sloped leg. It is moved by half the thickness along the
            // direction set by a, so the leg follows the centreline.
            Vector3D ln6 = new Vector3D
            {
                X = 0.0 - k.Second - k.Fifth + k.Sixth / 2.0 * (1.0 + Math.Cos(a)),
                Y = k.Third - k.Fourth + k.Sixth / 2.0 * Math.Sin(a)
            };
            // FindTangentPoints returns more than one candidate. Index 1 is the one this outline
            // uses, so changing the point order here changes which side the arc bends to.
            Vector3D ln7 = FindTangentPoints(ln5, ln6, num)[1];
            LineSegment pY = new LineSegment
            {
                First = ln6,
                Second = ln7
            };
            CircularArc pW = GeometryFactory.CircleFromThreePoints(ln5, ln7, ln4, 1E-06);
            LineSegment pY2 = new LineSegment
            {
                First = ln4,
                Second = ln3
            };
            CircularArc pw = GeometryFactory.CircleFromThreePoints(ln2, ln3, ln, 1E-06);
            LineSegment pY3 = new LineSegment
            {
                First = ln,
                Second = new Vector3D()
            };
            CompositeCurve rU = new CompositeCurve();
            rU.Curves = new List<Curve2> { pY, pW, pY2, pw, pY3 };
            return rU;
        }
        /// <summary>
        /// Same outline as the SeptetWindow one, mirrored in Y. Every Y term has the opposite sign,
        /// and the corner offset steps down instead of up.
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
            Vector3D ln2 = GeometryExtensions2.Offset(ln, new Vector3
            {
                X = 0.0 - num
            });
            Vector3D ln3 = GeometryExtensions2.Offset(ln2, new Vector3
            {
                Y = 0.0 - num
            });
            Vector3D ln4 = GeometryExtensions2.Offset(ln3, new Vector3
            {
                X = 0.0 - k.Second + num + k.Sixth / 2.0 + num2
            });
            Vector3D ln5 = GeometryExtensions2.Offset(ln4, new Vector3
            {
                Y = 0.0 - num
            });
            Vector3D ln6 = new Vector3D
            {
                X = 0.0 - k.Second - k.Fifth + k.Sixth / 2.0 * (1.0 + Math.Cos(a)),
                Y = 0.0 - k.Third - k.Fourth + k.Sixth / 2.0 * Math.Sin(a)
            };
            Vector3D ln7 = FindTangentPoints(ln5, ln6, num)[1];
            LineSegment pY = new LineSegment
            {
                First = ln6,
                Second = ln7
            };
            CircularArc pW = GeometryFactory.CircleFromThreePoints(ln5, ln7, ln4, 1E-06);
            LineSegment pY2 = new LineSegment
            {
                First = ln4,
                Second = ln3
            };
            CircularArc pw = GeometryFactory.CircleFromThreePoints(ln2, ln3, ln, 1E-06);
            LineSegment pY3 = new LineSegment
            {
                First = ln,
                Second = new Vector3D()
            };
            CompositeCurve rU = new CompositeCurve();
            rU.Curves = new List<Curve2> { pY, pW, pY2, pw, pY3 };
            return rU;
        }
        /// <summary>
        /// Two equal-radius corners joined by a common tangent line. The tangent points come from
        /// the circles rather than from a closed formula.
        /// </summary>
        private static Curve2 ToPath(this SeptetBounds k)
        {
            double num = k.Seventh + k.Sixth / 2.0;
            // The slope rise here leaves out both corner radii: Fourth − Sixth − 2·Seventh.
            double num2 = Math.Atan(k.Fifth / (k.Fourth - k.Sixth - 2.0 * k.Seventh));
            // num3 is how far the upper corner's tangent point sits back from X = First − Fifth.
            // It depends on the slope angle num2.
            double num3 = 2.0 * (num + k.Sixth / 2.0) * Math.Sin((Math.PI / 2.0 - num2) / 2.0) * Math.Cos(Math.PI / 4.0 - num2 / 2.0);
            Vector3D ln = new Vector3D
            {
                X = k.First - num - k.Sixth / 2.0
            };
            Vector3D tp = ln + new Vector3
            {
                Y = num
            };
            // Both circles are built with the same value num, on centres tp and tp2.
            Circle rt = new Circle
            {
                Origin = tp,
                Axis = Vector3.UnitZ,
                Angle = num
            };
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
            Vector3D tp2 = GeometryExtensions2.Offset(ln3, new Vector3
            {
                Y = 0.0 - num
            });
            Circle rt2 = new Circle
            {
                Origin = tp2,
                Axis = Vector3.UnitZ,
                Angle = num
            };
            // The closest points between the two circles lie on the line through their centres.
            // Turning them by −π/2 and +π/2 about their own centres moves them to where the shared
            // tangent touches each circle.
            Vector3D tP = GeometryExtensions2.RotateAroundAxis(GeometryExtensions.ClosestPointPair(rt, rt2, 1E-06).First, tp, Vector3.UnitZ, 0.0 - Math.PI / 2.0);
            Vector3D tP2 = GeometryExtensions2.RotateAroundAxis(GeometryExtensions.ClosestPointPair(rt2, rt, 1E-06).First, tp2, Vector3.UnitZ, Math.PI / 2.0);
            LineSegment pY = new LineSegment
            {
                First = new Vector3D(),
                Second = ln
            };
            CircularArc pW = GeometryFactory.CircleFromThreePoints(tp, ln, tP, 1E-06);
            LineSegment pY2 = new LineSegment
            {
                First = tP,
                Second = tP2
            };
            // This arc ends at ln3, where the flat top leg to ln2 begins.
            CircularArc pw = GeometryFactory.CircleFromThreePoints(tp2, tP2, ln3, 1E-06);
            LineSegment pY3 = new LineSegment
            {
                First = ln3,
                Second = ln2
            };
            return new CompositeCurve
            {
                Curves = new List<Curve2> { pY, pW, pY2, pw, pY3 }
            };
        }
}
}

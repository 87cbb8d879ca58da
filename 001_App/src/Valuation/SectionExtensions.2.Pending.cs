using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using App.Geometry;
using App.Metrics;
using Conversion;
using Diagnostics;
using Forces;
using Geometry;
using Model;
using Models;
using Resources;
namespace Valuation
{
    public static partial class SectionExtensions
    {
        private static Curve2 BuildTopProfile(this Octet octet)
        {
            double radius = octet.Value8 + octet.Value7 / 2d;
            // The slope comes from an arccosine. If the ratio falls outside [-1, 1] the result is
            // NaN, and every point derived from rise becomes NaN as well.
            double slope = Math.Acos((octet.Value1 - octet.Value3) / (octet.Value2 - octet.Value7 - radius - octet.Value7));
            double rise = (octet.Value8 + octet.Value7) * Math.Sin(slope) / 2d;

            Vector3D origin = new Vector3D();
            Vector3D p1 = origin + new Vector3 { Y = -octet.Value6 + radius + octet.Value7 / 2d };
            Vector3D p2 = p1 + new Vector3 { X = radius };
            Vector3D p3 = p2 + new Vector3 { Y = -radius };
            Vector3D p4 = p3 + new Vector3 { X = octet.Value1 - 2d * octet.Value7 - 2d * octet.Value8 };
            Vector3D p5 = p4 + new Vector3 { Y = radius };
            Vector3D p6 = origin + new Vector3 { X = octet.Value5 - octet.Value7 / 2d, Y = -octet.Value6 + octet.Value7 / 2d, Z = -octet.Value7 };
            Vector3D p7 = p6 + new Vector3 { X = -octet.Value5 + radius + octet.Value7 / 2d };
            Vector3D p8 = p1 + new Vector3 { Y = octet.Value2 - 2d * radius - octet.Value7, Z = -octet.Value7 };
            Vector3D p9 = p8 + new Vector3 { X = radius };
            Vector3D p10 = p9 + new Vector3 { Y = radius };
            Vector3D p11 = p10 + new Vector3 { X = octet.Value3 - octet.Value8 - octet.Value7 - rise, Z = octet.Value7 };
            Vector3D p12 = p11 + new Vector3 { Y = -radius };

            Circle lowerCircle = new Circle { Origin = p5, Axis = Vector3.UnitZ, Angle = radius };
            Circle upperCircle = new Circle { Origin = p12, Axis = Vector3.UnitZ, Angle = radius };
            // Each tangent is the point on one circle nearest the other circle's centre, turned a
            // quarter turn about its own centre. This gives the point where line2 meets arc1 and
            // arc2. The two rotation signs are opposite so the tangents lie on the same side of
            // the centre line.
            Vector3D lowerTangent = GeometryExtensions2.RotateAroundAxis(GeometryExtensions3.ClosestPoint(lowerCircle, p12, 1e-06), p5, Vector3.UnitZ, -Math.PI / 2d);
            Vector3D upperTangent = GeometryExtensions2.RotateAroundAxis(GeometryExtensions3.ClosestPoint(upperCircle, p5, 1e-06), p12, Vector3.UnitZ, Math.PI / 2d);

            LineSegment line0 = new LineSegment { First = origin, Second = p1 };
            CircularArc arc0 = GeometryFactory.CircleFromThreePoints(p2, p1, p3, 1e-06);
            LineSegment line1 = new LineSegment { First = p3, Second = p4 };
            CircularArc arc1 = GeometryFactory.CircleFromThreePoints(p5, p4, lowerTangent, 1e-06);
            LineSegment line2 = new LineSegment { First = lowerTangent, Second = upperTangent };
            CircularArc arc2 = GeometryFactory.CircleFromThreePoints(p12, upperTangent, p11, 1e-06);
            LineSegment line3 = new LineSegment { First = p11, Second = p10 };
            CircularArc arc3 = GeometryFactory.CircleFromThreePoints(p9, p10, p8, 1e-06);
            // The back face is offset by -Value7 in Z, which matches the material thickness.
            // Closing at p1 moved to that depth keeps the outline continuous with the shifted copy
            // of arc0 that follows.
            LineSegment line4 = new LineSegment { First = p8, Second = p1 + new Vector3 { Z = -octet.Value7 } };
            LineSegment line5 = new LineSegment { First = p7, Second = p6 };

            // The order of the curves is the order in which the outline is traced; moving an entry
            // breaks the end-to-end chaining.
            return new CompositeCurve
            {
                Curves = new List<Curve2>
                {
                    line0, arc0, line1, arc1, line2, arc2, line3, arc3, line4,
                    GeometryExtensions2.Move(arc0, new Vector3 { Z = -octet.Value7 }),
                    line5
                }
            };
        }

        /// <summary>
        /// Builds a closed box outline. The second half of the outline is shifted by -Value5 in Z
        /// to show the thickness.
        /// </summary>
        private static Curve2 BuildBottomProfile(this SextetTwo sextet)
        {
            double radius = sextet.Value6 + sextet.Value5 / 2d;

            Vector3D p0 = new Vector3D { X = sextet.Value2 / 2d - sextet.Value5 / 2d, Y = sextet.Value1 / 2d - sextet.Value4 };
            Vector3D p1 = p0 + new Vector3 { Y = sextet.Value4 - sextet.Value6 - sextet.Value5 };
            Vector3D p2 = p1 + new Vector3 { X = -radius };
            Vector3D p3 = p2 + new Vector3 { Y = radius };
            Vector3D p4 = p3 + new Vector3 { X = -sextet.Value2 + 2d * sextet.Value6 + 2d * sextet.Value5 };
            Vector3D p5 = p4 + new Vector3 { Y = -radius };
            Vector3D p6 = p5 + new Vector3 { X = -radius };
            Vector3D p7 = p6 + new Vector3 { Y = -sextet.Value1 + 2d * sextet.Value6 + 2d * sextet.Value5 };
            Vector3D p8 = p7 + new Vector3 { X = radius };
            Vector3D p9 = p8 + new Vector3 { Y = -radius };
            Vector3D p10 = p9 + new Vector3 { X = sextet.Value2 - 2d * sextet.Value6 - 2d * sextet.Value5, Z = -sextet.Value5 };
            Vector3D p11 = p10 + new Vector3 { Y = radius };
            Vector3D p12 = p11 + new Vector3 { X = radius };
            Vector3D p13 = p1 + new Vector3 { Z = -sextet.Value5 };
            Vector3D p14 = p6 + new Vector3 { Y = -sextet.Value3 + sextet.Value6 + sextet.Value5, Z = -sextet.Value5 };

            LineSegment line0 = new LineSegment { First = p0, Second = p1 };
            CircularArc arc0 = GeometryFactory.CircleFromThreePoints(p2, p1, p3, 1e-06);
            LineSegment line1 = new LineSegment { First = p3, Second = p4 };
            CircularArc arc1 = GeometryFactory.CircleFromThreePoints(p5, p4, p6, 1e-06);
            LineSegment line2 = new LineSegment { First = p6, Second = p7 };
            CircularArc arc2 = GeometryFactory.CircleFromThreePoints(p8, p7, p9, 1e-06);
            LineSegment line3 = new LineSegment { First = p9, Second = p10 };
            CircularArc arc3 = GeometryFactory.CircleFromThreePoints(p11, p10, p12, 1e-06);
            LineSegment line4 = new LineSegment { First = p12, Second = p13 };
            LineSegment line5 = new LineSegment { First = p6 + new Vector3 { Z = -sextet.Value5 }, Second = p14 };

            return new CompositeCurve
            {
                Curves = new List<Curve2>
                {
                    line0, arc0, line1, arc1, line2, arc2, line3, arc3, line4,
                    GeometryExtensions2.Move(arc0, new Vector3 { Z = -sextet.Value5 }),
                    GeometryExtensions2.Move(line1, new Vector3 { Z = -sextet.Value5 }),
                    GeometryExtensions2.Move(arc1, new Vector3 { Z = -sextet.Value5 }),
                    line5
                }
            };
        }

        /// <summary>
        /// Builds a corrugated outline as a stack of full helical turns, with a partial arc split
        /// between the start and the end when Value3 has a fractional part. Value2 is the drop per
        /// full turn.
        /// </summary>
        private static Curve2 BuildCorrugatedProfile(this Quintet quintet)
        {
            Vector3D center = new Vector3D();
            double radius = quintet.Value1 / 2d - quintet.Value4 / 2d;
            // Only the fractional part of Value3 is kept. For Value3 = 2.5 this gives 0.5, so
            // halfAngle is PI/2 and the partial arc spans PI in total, shared evenly between the
            // leading and trailing pieces.
            double fraction = quintet.Value3 - Math.Floor(quintet.Value3);
            double halfAngle = Math.PI * fraction;
            Vector3D top = new Vector3D { Y = radius };
            List<Curve2> curves = new List<Curve2>();
            Curve2 leading = null;
            Curve2 trailing = null;
            Vector3D cursor;

            // With a whole-number Value3 no partial pieces are built, and leading and trailing
            // stay null. The second check below must match this one so that a null is never added
            // to the list.
            if (fraction != 0d)
            {
                Vector3D left = GeometryExtensions2.RotateAroundAxis(top, center, Vector3.UnitZ, halfAngle);
                Vector3D right = GeometryExtensions2.RotateAroundAxis(top, center, Vector3.UnitZ, -halfAngle);
                List<Curve2> pieces = GeometryExtensions2.SplitAtIntersections(
                    new Circle { Origin = center, Axis = Vector3.UnitZ, Angle = radius },
                    new List<Vector3D> { left, top, right },
                    1e-06);
                // The leading piece drops half of the partial rise, Value2 * fraction / 2. For
                // Value2 = 10 and fraction 0.5 that is a drop of 2.5, so the first full turn
                // starts at Z -2.5.
                leading = Discretize(GeometryExtensions2.ReverseAsSegment(pieces[0]), 25, -quintet.Value2 * fraction / 2d);
                // The trailing piece is shifted down by Value2 * (Value3 - fraction / 2) before it
                // is sampled. For Value2 = 10 and Value3 = 2.5 that is 22.5, which is where the
                // last full turn ends (2.5 + 2 * 10).
                trailing = Discretize(
                    GeometryExtensions2.TranslatePrimitive(
                        GeometryExtensions2.ReverseAsSegment(pieces[2]),
                        new Vector3 { Z = -quintet.Value2 * (quintet.Value3 - fraction / 2d) }),
                    25,
                    -quintet.Value2 * fraction / 2d);
                curves.Add(leading);
            }

            // The cursor starts where the leading piece ends, so the stack of full turns stays
            // continuous in Z whether or not a leading piece exists.
            cursor = center + new Vector3 { Z = -quintet.Value2 * fraction / 2d };
            // The loop runs once for each whole turn, floor(Value3). The comparison is with a
            // double, so an integral Value3 gives exactly that many turns.
            for (int turn = 0; turn < quintet.Value3 - fraction; turn++)
            {
                Curve2 loop = GeometryExtensions2.ReverseAsSegment(
                    GeometryExtensions2.SplitAtIntersections(
                        new Circle { Origin = cursor, Axis = Vector3.UnitZ, Angle = radius },
                        new List<Vector3D> { cursor + new Vector3 { Y = radius } },
                        1e-06)[0]);
                Polyline helix = Discretize(loop, 100, -quintet.Value2);
                curves.Add(helix);
                // The cursor is moved down by one full pitch so that each new turn begins at the
                // end of the previous one.
                cursor = GeometryExtensions2.Move(cursor, new Vector3 { Z = -quintet.Value2 });
            }

            if (fraction != 0d)
            {
                curves.Add(trailing);
            }

            return new CompositeCurve { Curves = curves };
        }

        /// <summary>
        /// Sums the item values of entries whose last point lies above the account's fitted plane
        /// once the plane is offset by the balance. Any failed precondition returns 0 rather than
        /// throwing.
        /// </summary>
        public static double ComputeEffectiveArea(this Account account, List<LedgerEntry> entries, double tolerance = 1e-09)
        {
            if (ReportMissing(account, StringTable.Text010(), StringTable.LedgerEntriesText())) return 0d;
            if (Cloner.ReportIfNullOrEmpty(entries, StringTable.Text010(), StringTable.LedgerEntriesText())) return 0d;
            // Even one entry for which IsItemNotEmpty holds makes the whole sum 0.
            if (entries.Any(DelegateCache.Instance.IsItemNotEmpty)) return 0d;
            if (!IsFreeOfCollisions(account, entries, tolerance))
            {
                Logger.Log(StringTable.CollisionWarningText());
                return 0d;
            }

            List<Vector3D> points = entries.Select(DelegateCache.Instance.SelectLastByValue).ToList();
            Pose plane = GeometryExtensions.FitPlane(account.Owner, 1e-06);
            // The normal is flipped to point up, so the offset below always moves the plane
            // downward and "above" always means higher Z.
            if (plane.Normal.Z < 0d) plane.Normal *= -1d;
            plane.Location -= plane.Normal * ConvertKQToDouble(account.Balance);

            double total = 0d;
            for (int i = 0; i < points.Count; i++)
            {
                // Each entry is deep-cloned before Debit is overwritten, so the caller's list is
                // never changed.
                LedgerEntry entry = Cloner.DeepClone(entries[i]);
                Vector3D point = points[i];
                Vector3D projected = GeometryExtensions2.ProjectPointOntoPlane(point, plane);
                // Points on or below the plane add nothing; only a strict Z excess counts.
                if (point.Z > projected.Z)
                {
                    entry.Debit = new LineSegment { First = projected, Second = point };
                    total += ComputeItemValue((IPivotBinding)entry);
                }
            }
            return total;
        }
}
}

/*
 * Performs Boolean-style operations on groups of 2D segments and on closed outlines. UnionCurves
 * and IntersectCurves share one flow: drop inputs that fail the dmt()/Area2D check, group the
 * first list by proximity, and move parallel segments from the second list into each group's
 * matches. The matches then go to SubtractCurves or IntersectCollinear. UnionSurfaces and
 * UnionSolids run a matching pipeline on closed outlines: keep inputs with a collinear axis, give
 * them a common orientation, and cut each at mutual crossings. They then filter pieces by midpoint
 * containment, resolve coincident pieces, merge the rest and drop near-zero areas. The
 * bounding-box IntersectAllCurves narrows extents to their common overlap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contouring.Text;
using Diagnostics2;
using Geometry.Model;

namespace Geometry
{
    public static partial class GeometryExtensions2
    {
        /// <summary>
        /// Wraps both segments in one-item lists and delegates to UnionCurves, so the result may
        /// hold zero, one or several segments.
        /// </summary>
        public static List<Segment> UnionCurvePair(this Segment first, Segment second, double tolerance = 1E-06) => UnionCurves(new List<Segment>() { first }, new List<Segment>() { second }, tolerance);

        /// <summary>
        /// Each proximity group is either passed to SubtractCurves with its parallel matches or
        /// copied unchanged. Segments from others that match no group never reach the result.
        /// </summary>
        public static List<Segment> UnionCurves(this List<Segment> curves, List<Segment> others, double tolerance = 1E-06)
        {
            // Area2D receives the squared tolerance, so the default 1E-06 becomes 1E-12.
            double squaredTolerance = tolerance * tolerance;
            // With the null-conditional, a null dmt() makes the comparison false, so that segment
            // is dropped along with those whose Area2D is not positive.
            curves = curves.Where(curve => curve.dmt()?.Area2D(squaredTolerance) > 0).ToList();
            List<Segment> remaining = others.Where(curve => curve.dmt()?.Area2D(squaredTolerance) > 0).ToList();
            List<Segment> result = new List<Segment>();
            // group[0] stands for the whole group in the parallel test, so every group must be
            // non-empty.
            foreach (List<Segment> group in GroupByProximity(curves, tolerance))
            {
                List<Segment> matches = new List<Segment>();
                // Each segment removed here is claimed by this group and cannot match a later
                // group.
                for (int index = remaining.Count - 1; index >= 0; index--)
                    if (remaining[index].AreParallel(group[0], 1E-06))
                    {
                        matches.Add(remaining[index]);
                        remaining.RemoveAt(index);
                    }
                if (matches.Count != 0)
                    result.AddRange(SubtractCurves(group, matches, tolerance));
                else
                    result.AddRange(group);
            }
            return result;
        }

        public static List<Polyline> UnionSurfaces(this Polyline polyline, List<Polyline> others, double tolerance = 1E-06)
        {
            // The first outline is checked with the caller's tolerance, the others with a fixed
            // 1E-06. On failure an error is logged and the first polyline comes back unchanged.
            if (!polyline.IsClosed2(tolerance) || others.Any(item => !item.IsClosed2(1E-06)))
            {
                Logger.LogError(StringTable.Text647());
                return new List<Polyline>() { polyline };
            }
            List<Polyline> coplanar = new List<Polyline> { polyline };
            Line2 axis = ToAxis(polyline, 1E-06);
            // If the first outline has no axis the result is empty, while others without an axis
            // are only skipped.
            if (axis == null) return new List<Polyline>();
            foreach (Polyline other in others)
            {
                Line2 otherAxis = ToAxis(other, 1E-06);
                // The first polyline stays at index 0, and later steps depend on that position
                // through boxes[0] and the k loop starting at 1.
                if (otherAxis != null && axis.AreCollinearGroups(otherAxis, 1E-06, 1E-06)) coplanar.Add(other);
            }
            // When no other outline shares the axis, there is nothing to combine.
            if (coplanar.Count == 1) return new List<Polyline>() { polyline };
            Vector normal = polyline.PolygonNormal(1E-06);
            // Any outline that fails the counterclockwise test about the first outline's normal is
            // reversed, so all share one winding before splitting.
            for (int index = 0; index < coplanar.Count; index++)
                if (!coplanar[index].IsCounterClockwise(normal, 1E-06))
                    coplanar[index] = coplanar[index].ReversePolyline();
            double areaTolerance = tolerance * tolerance;
            List<Polyline> pieces = new List<Polyline>();
            // splitPoints[i] collects the cut points for coplanar[i], index for index.
            List<Point2>[] splitPoints = new List<Point2>[coplanar.Count];
            for (int index = 0; index < splitPoints.Count(); index++)
                splitPoints[index] = new List<Point2>();
            List<BoundingBox> boxes = coplanar.Select(item => item.fmT(1E-06)).ToList();
            // Each pair i<j is intersected once, and only when both boxes overlap the first box
            // and each other. The crossings go to both outlines so they are cut at the same
            // points.
            for (int i = 0; i < coplanar.Count - 1; i++)
                if (boxes[0].Overlaps(boxes[i], 1E-06))
                    for (int j = i + 1; j < coplanar.Count; j++)
                        if (boxes[0].Overlaps(boxes[j], 1E-06) && boxes[i].Overlaps(boxes[j], 1E-06))
                        {
                            List<Point2> crossings = coplanar[i].IntersectPolylines(coplanar[j], 1E-06, 1E-06);
                            splitPoints[i].AddRange(crossings);
                            splitPoints[j].AddRange(crossings);
                        }
            for (int i = 0; i < coplanar.Count; i++)
            {
                List<Polyline> parts = new List<Polyline>();
                // Outlines with no crossings pass on whole as a single part.
                if (splitPoints[i].Count >= 1)
                    parts = coplanar[i].SplitPolyline(splitPoints[i], 1E-06);
                else
                    parts.Add(coplanar[i]);
                foreach (Polyline part in parts)
                {
                    bool keep = false;
                    // The point at parameter 0.5 is each part's only probe for the containment
                    // tests.
                    List<Point2> probe = new List<Point2>() { part.midPoint(0.5) };
                    // A part is kept only if its probe lies in the first outline's box and inside
                    // the first outline with the flag true. Any other outline whose box and
                    // Contains with flag false hold rejects it.
                    if (boxes[0].Contains(probe, true, 1E-06) && polyline.Contains(probe, true, tolerance)) keep = true;
                    for (int k = 1; k < coplanar.Count; k++)
                        if (boxes[k].Contains(probe, true, tolerance) && coplanar[k].Contains(probe, false, tolerance))
                        {
                            keep = false;
                            break;
                        }
                    if (keep) pieces.Add(part);
                }
            }
            // Pairwise pass over coincident pieces. When pieces i and j coincide, later pieces
            // coinciding with j are removed first. If neither midpoint is near the first outline,
            // matching parameter-0.5 points drop only the lower-index piece and differing points
            // drop both. If a midpoint is near the first outline, the outcomes swap.
            for (int i = 0; i < pieces.Count; i++)
            {
                for (int j = 0; j < pieces.Count; j++)
                    if (i != j && AreCoincident(pieces[i], pieces[j], tolerance))
                    {
                        for (int k = i > j ? i + 1 : j + 1; k < pieces.Count(); k++)
                            if (AreCoincident(pieces[k], pieces[j], tolerance)) pieces.RemoveAt(k);
                        if (!pieces[i].midPoint(0.5).IsNear(polyline, tolerance) && !pieces[j].midPoint(0.5).IsNear(polyline, tolerance))
                            if (pieces[i].PointAtParameter(0.5, 1E-06).IsNearlyEqualMeasure(pieces[j].PointAtParameter(0.5, 1E-06), 1E-06))
                            {
                                pieces.RemoveAt(Math.Min(j, i));
                                // If i was the higher index, it shifts down so it still names the
                                // same piece. Otherwise pieces[i] was the one removed, and
                                // resetting j rescans against the piece that moved into slot i.
                                if (i > j) i--;
                                else j = 0;
                            }
                            else
                            {
                                // Removing the higher index first keeps the lower index valid for
                                // the second RemoveAt.
                                pieces.RemoveAt(Math.Max(j, i));
                                pieces.RemoveAt(Math.Min(j, i));
                                // The outer loop's increment returns i to the lower removed index.
                                // For example, i=3 and j=5 sets i to 2, and scanning resumes at 3.
                                i = Math.Min(j, i) - 1;
                                break;
                            }
                        else if (pieces[i].PointAtParameter(0.5, 1E-06).IsNearlyEqualMeasure(pieces[j].PointAtParameter(0.5, 1E-06), 1E-06))
                        {
                            // Same double removal and restart as the branch above.
                            pieces.RemoveAt(Math.Max(j, i));
                            pieces.RemoveAt(Math.Min(j, i));
                            i = Math.Min(j, i) - 1;
                            break;
                        }
                        else
                        {
                            pieces.RemoveAt(Math.Min(j, i));
                            if (i > j) i--;
                            else j = 0;
                        }
                    }
            }
            // Surviving pieces are merged into outlines and simplified. Any outline with area at
            // or below tolerance squared is then discarded, and position advances only when
            // nothing was removed.
            List<Polyline> merged = MergeOverlaps(pieces, tolerance).Select(item => item.Simplify(tolerance)).ToList();
            int position = 0;
            while (position < merged.Count)
                if (((Curve2)merged[position]).Area(1E-06) <= areaTolerance) merged.RemoveAt(position);
                else position++;
            return merged;
        }

        public static List<Path2> UnionSolids(this Curve3 curve, IEnumerable<Curve3> others, double tolerance = 1E-06)
        {
            List<Curve3> otherList = others.ToList();
            // The first curve is rejected if it is a NurbsCurve or Arc. Each other curve must be
            // one of the listed types or pass dmW. On failure an error is logged and null is
            // returned rather than an empty list.
            if (curve is NurbsCurve || curve is Arc || otherList.Any(item => !(item is Surface3 || item is QM || item.dmW(1E-06)
                || item is Curve2 || item is SK || item is ST || item is Sn || item is Tb || item is Tc || item is Path2)))
            {
                Logger.LogError(StringTable.Text648());
                return null;
            }
            // When a curve is not closed, the input comes back as a single Path2, built with
            // Decompose unless it already is one.
            if (!curve.IsClosedCurve(tolerance) || otherList.Any(item => !item.IsClosedCurve(1E-06)))
            {
                Logger.LogError(StringTable.Text647());
                if (curve is Path2) return new List<Path2>() { curve as Path2 };
                return new List<Path2>() { new Path2() { dlo = curve.Decompose().ToList() } };
            }
            List<Curve3> coplanar = new List<Curve3> { curve };
            Line2 axis = ToAxisDynamic(curve, 1E-06);
            // As above, no axis on the first curve yields an empty list.
            if (axis == null) return new List<Path2>();
            foreach (Curve3 other in otherList)
            {
                Line2 otherAxis = ToAxisDynamic(other, 1E-06);
                if (otherAxis != null && axis.AreCollinearGroups(otherAxis, 1E-06, 1E-06)) coplanar.Add(other);
            }
            if (coplanar.Count == 1)
            {
                // A lone curve is returned in the same Path2 form as in the closure check.
                if (curve is Path2) return new List<Path2>() { curve as Path2 };
                return new List<Path2>() { new Path2() { dlo = curve.Decompose().ToList() } };
            }
            Vector normal = curve.PrimitiveNormal(1E-06);
            // ContainsPoint against the first curve's normal decides which curves get reversed,
            // giving the common orientation used before splitting.
            for (int index = 0; index < coplanar.Count; index++)
                if (!coplanar[index].ContainsPoint(normal, 1E-06))
                    coplanar[index] = coplanar[index].ReverseCurve();
            double areaTolerance = tolerance * tolerance;
            List<Curve3> pieces = new List<Curve3>();
            List<Point2>[] splitPoints = new List<Point2>[coplanar.Count];
            for (int index = 0; index < splitPoints.Count(); index++)
                splitPoints[index] = new List<Point2>();
            List<BoundingBox> boxes = coplanar.Select(item => item.dgx(1E-06)).ToList();
            // This is the same pairwise crossing search as for polylines, but crossings come from
            // IntersectSegments.
            for (int i = 0; i < coplanar.Count - 1; i++)
                if (boxes[0].Overlaps(boxes[i], 1E-06))
                    for (int j = i + 1; j < coplanar.Count; j++)
                        if (boxes[0].Overlaps(boxes[j], 1E-06) && boxes[i].Overlaps(boxes[j], 1E-06))
                        {
                            List<Point2> crossings = coplanar[i].IntersectSegments(coplanar[j], 1E-06);
                            splitPoints[i].AddRange(crossings);
                            splitPoints[j].AddRange(crossings);
                        }
            for (int i = 0; i < coplanar.Count; i++)
            {
                List<Curve3> parts = new List<Curve3>();
                if (splitPoints[i].Count >= 1)
                    parts = coplanar[i].SplitCurve(splitPoints[i], 1E-06);
                else
                    parts.Add(coplanar[i]);
                foreach (Curve3 part in parts)
                {
                    bool keep = false;
                    List<Point2> probe = new List<Point2>() { part.CurveMidPoint(0.5) };
                    // The containment rules match the polyline case, with DispatchContains doing
                    // the tests.
                    if (boxes[0].Contains(probe, true, 1E-06) && curve.DispatchContains(probe, true, tolerance)) keep = true;
                    for (int k = 1; k < coplanar.Count; k++)
                        if (boxes[k].Contains(probe, true, tolerance) && coplanar[k].DispatchContains(probe, false, tolerance))
                        {
                            keep = false;
                            break;
                        }
                    if (keep) pieces.Add(part);
                }
            }
            // The coincident-piece resolution mirrors the polyline version, with nearness tested
            // against the first curve.
            for (int i = 0; i < pieces.Count; i++)
            {
                for (int j = 0; j < pieces.Count; j++)
                    if (i != j && AreCoincident(pieces[i], pieces[j], tolerance))
                    {
                        for (int k = i > j ? i + 1 : j + 1; k < pieces.Count(); k++)
                            if (AreCoincident(pieces[k], pieces[j], tolerance)) pieces.RemoveAt(k);
                        if (!pieces[i].CurveMidPoint(0.5).IsNearCurve(curve, tolerance) && !pieces[j].CurveMidPoint(0.5).IsNearCurve(curve, tolerance))
                            if (pieces[i].PointAtParameterDynamic(0.5, 1E-06).IsNearlyEqualMeasure(pieces[j].PointAtParameterDynamic(0.5, 1E-06), 1E-06))
                            {
                                pieces.RemoveAt(Math.Min(j, i));
                                if (i > j) i--;
                                else j = 0;
                            }
                            else
                            {
                                pieces.RemoveAt(Math.Max(j, i));
                                pieces.RemoveAt(Math.Min(j, i));
                                i = Math.Min(j, i) - 1;
                                break;
                            }
                        else if (pieces[i].PointAtParameterDynamic(0.5, 1E-06).IsNearlyEqualMeasure(pieces[j].PointAtParameterDynamic(0.5, 1E-06), 1E-06))
                        {
                            pieces.RemoveAt(Math.Max(j, i));
                            pieces.RemoveAt(Math.Min(j, i));
                            i = Math.Min(j, i) - 1;
                            break;
                        }
                        else
                        {
                            pieces.RemoveAt(Math.Min(j, i));
                            if (i > j) i--;
                            else j = 0;
                        }
                    }
            }
            // MergeChains produces Path2 results. Unlike the polyline path, the area filter here
            // measures with the caller's tolerance.
            List<Path2> merged = MergeChains(pieces, tolerance).Select(item => item.Simplify(tolerance)).ToList();
            int position = 0;
            while (position < merged.Count)
                if (((Surface3)merged[position]).Area(tolerance) <= areaTolerance) merged.RemoveAt(position);
                else position++;
            return merged;
        }

        /// <summary>
        /// Projects the group and the cutters onto one common line and subtracts the cutter
        /// intervals from the group's intervals. The direction comes from an oriented box over all
        /// endpoints. The origin is the box projection of whichever extreme point lies further back
        /// along that direction. For example, with merged (0,10) and cut (3,5), the result is (0,3)
        /// and (5,10).
        /// </summary>
        private static List<Segment> SubtractCurves(this List<Segment> curves, List<Segment> cutters, double tolerance)
        {
            Segment box = ComputeOrientedBox(curves.Select(curve => curve.StartPoint()).
                Union(curves.Select(curve => curve.EndPoint())).
                Union(cutters.Select(cutter => cutter.StartPoint())).
                Union(cutters.Select(cutter => cutter.EndPoint())), tolerance);
            Vector direction = box.SegmentDirection(tolerance);
            (Point2, Point2) curveExtremes = FindExtremePoints(curves, direction, tolerance);
            (Point2, Point2) cutterExtremes = FindExtremePoints(cutters, direction, tolerance);
            // A negative dot product means the group's first extreme lies behind the cutters'
            // along the direction, so the group's extreme is chosen as the start.
            Point2 start = (curveExtremes.Item1 - cutterExtremes.Item1).Dot(direction) < 0 ? curveExtremes.Item1 : cutterExtremes.Item1;
            Point2 origin = box.ProjectPoint(start, true);
            // Spans are (start, end) parameters measured along the direction from the origin.
            List<(double, double)> curveSpans = ProjectIntervals(curves, origin, tolerance);
            List<(double, double)> cutterSpans = ProjectIntervals(cutters, origin, tolerance);
            List<(double, double)> merged = MergeIntervals(curveSpans, tolerance);
            List<(double, double)> cuts = MergeIntervals(cutterSpans, tolerance);
            List<(double, double)> kept = new List<(double, double)>();
            int position = 0;
            // The sweep moves position forward only, walking both interval lists once in order.
            foreach ((double, double) cut in cuts)
            {
                double cutStart = cut.Item1;
                // Intervals that end before this cut starts, within tolerance, are copied whole
                // when longer than tolerance.
                for (; position < merged.Count; position++)
                {
                    if (cutStart - merged[position].Item2 < -tolerance)
                        break;
                    if (merged[position].Item2 - merged[position].Item1 > tolerance) kept.Add(merged[position]);
                }
                while (position < merged.Count)
                {
                    // The part of an interval before the cut's start is kept. In the example,
                    // (0,10) yields (0, min(10,3)) = (0,3).
                    if (merged[position].Item1 - cut.Item1 < -tolerance)
                        kept.Add((merged[position].Item1, Math.Min(merged[position].Item2, cut.Item1)));
                    // If the cut ends inside the interval, the interval is trimmed to begin at the
                    // cut's end and stays for the next cut, so (0,10) becomes (5,10). Otherwise
                    // the interval is fully consumed.
                    if (cut.Item2 - merged[position].Item2 < tolerance)
                    {
                        merged[position] = (Math.Max(merged[position].Item1, cut.Item2), merged[position].Item2);
                        break;
                    }
                    position++;
                }
            }
            // Intervals after the last cut are kept when longer than tolerance.
            for (; position < merged.Count
                ; position++) if (merged[position].Item2 - merged[position].Item1 > tolerance) kept.Add(merged[position]);
            // Each parameter t maps back to the point origin + direction * t.
            return kept.Select(span => new Segment(origin + direction * span.Item1, origin + direction * span.Item2)).ToList();
        }

        /// <summary>
        /// Starts from unbounded extents and narrows them per box. Lower bounds come from DgM
        /// through Max, and upper bounds from Dgm through Min. X ranges [0,5] and [3,8] give [3,5],
        /// while [0,2] and [3,4] give null because 3 &gt; 2 + tolerance. An empty list returns a
        /// box spanning the full double range.
        /// </summary>
        public static BoundingBox IntersectAllCurves(this List<BoundingBox> boxes, double tolerance = 1E-06)
        {
            double minX = double.MinValue, minY = double.MinValue, minZ = double.MinValue,
                maxX = double.MaxValue, maxY = double.MaxValue, maxZ = double.MaxValue;
            foreach (BoundingBox box in boxes)
            {
                minX = Math.Max(box.DgM.Dmt, minX);
                minY = Math.Max(box.DgM.DmU, minY);
                minZ = Math.Max(box.DgM.Dmu, minZ);
                maxX = Math.Min(box.Dgm.Dmt, maxX);
                maxY = Math.Min(box.Dgm.DmU, maxY);
                maxZ = Math.Min(box.Dgm.Dmu, maxZ);
                // Returning on the first empty axis skips the boxes that remain.
                if (minX > maxX + tolerance || minY > maxY + tolerance || minZ > maxZ + tolerance)
                    return null;
            }
            return new BoundingBox { DgM = new Point2() { Dmt = minX, DmU = minY, Dmu = minZ }, Dgm = new Point2() { Dmt = maxX, DmU = maxY, Dmu = maxZ } };
        }

        public static Segment IntersectCurvePair(this Segment first, Segment second, double tolerance = 1E-06)
        {
            // Only the first resulting segment is returned, or null when there is none.
            List<Segment> result = new List<Segment>() { first }.IntersectCurves(new List<Segment>() { second }, tolerance);
            if (result.Count != 0)
                return result[0];
            return null;
        }

        /// <summary>
        /// Wraps the curve in a one-item list and intersects it with every segment in others.
        /// </summary>
        public static List<Segment> IntersectCurveWithAll(this Segment curve, List<Segment> others, double tolerance = 1E-06) => new List<Segment>() { curve }.IntersectCurves(others, tolerance);

        /// <summary>
        /// Uses the same filtering, grouping and parallel matching as UnionCurves. A group with no
        /// parallel match contributes nothing here instead of being copied.
        /// </summary>
        public static List<Segment> IntersectCurves(this List<Segment> curves, List<Segment> others, double tolerance = 1E-06)
        {
            double squaredTolerance = tolerance * tolerance;
            curves = curves.Where(curve => curve.dmt()?.Area2D(squaredTolerance) > 0).ToList();
            List<Segment> remaining = others.Where(curve => curve.dmt()?.Area2D(squaredTolerance) > 0).ToList();
            List<Segment> result = new List<Segment>();
            foreach (List<Segment> group in GroupByProximity(curves, tolerance))
            {
                List<Segment> matches = new List<Segment>();
                for (int index = remaining.Count - 1; index >= 0; index--) // backwards
                    if (remaining[index].AreParallel(group[0], 1E-06))
                    {
                        matches.Add(remaining[index]);
                        remaining.RemoveAt(index);
                    }
                if (matches.Count != 0)
                    result.AddRange(IntersectCollinear(group, matches, tolerance));
            }
            return result;
        }

        public static Segment IntersectAllCurves(this List<Segment> curves, double tolerance = 1E-06)
        {
            // Delegates to the single-list IntersectCollinear only when IsConvex holds, and
            // returns null otherwise.
            if (curves.IsConvex(tolerance))
                return IntersectCollinear(curves, tolerance);
            return null;
        }
    }
}

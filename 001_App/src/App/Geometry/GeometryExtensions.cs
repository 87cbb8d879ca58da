/*
 * Computes differences and intersections of geometry: collinear line segments, closed coplanar
 * polylines, planar Curve2 loops and axis-aligned boxes. The segment operations first drop
 * segments that fail a filter built from tolerance squared. They then group the rest into
 * collinear groups and give each group the other-side segments that lie on the same carrier. The
 * result comes from 1D interval work along a fitted axis (SubtractSegments) or from Overlap. The
 * polyline and Curve2 differences share one pipeline: keep coplanar cutters, orient loops alike,
 * split at mutual crossings, keep parts inside the outline but inside no cutter, sift coincident
 * parts, merge chains and drop slivers.
 */
#region СИСТЕМНЫЕ ССЫЛКИ

using System;
using System.Collections.Generic;
using System.Linq;

using Diagnostics;
using Geometry;
using Resources;

#endregion

namespace App.Geometry
{
    #region TOP

    public static partial class GeometryExtensions
    {
        #region -------------------- ФИНАЛЫ --------------------

        /// <summary>
        /// Wraps both segments in one-element lists; the result may hold zero, one or several
        /// pieces of first.
        /// </summary>
        public static List<LineSegment> Difference(this LineSegment first, LineSegment second, double tolerance = 1E-06)
        {
            return Difference(new List<LineSegment>() {first}, new List<LineSegment>() {second}, tolerance);
        }


        public static List<LineSegment> Difference(this List<LineSegment> segments, List<LineSegment> subtracted, double tolerance = 1E-06)
        {
            #region ПОДГОТОВКА

            // The radius is tolerance squared, so tolerance 1e-3 gives 1e-6; segments and cutters
            // are screened by two differently named predicates of this filter.
            RadiusFilter filter = new RadiusFilter()
            {
                Radius = tolerance * tolerance,
            };

            // Reassigning the parameter to a filtered copy leaves the caller's list untouched.
            segments = segments.Where (filter.IsOutsideRadius).ToList();
            // A fresh list, so removing matched cutters below never alters the caller's list.
            List<LineSegment> cutters = subtracted.Where (filter.IsBeyondRadius).ToList();
            List<LineSegment> result = new List<LineSegment>();

            #endregion

            #region СОЗДАНИЕ АРРЕЯ ГРУППИРОВАННОГО В ЗАВИСИМОСТИ ОТ НАПРАВЛЕНИЯ КРИВОЙ

            // Each group holds segments judged collinear within tolerance; group[0] stands for the
            // whole group when cutters are matched.
            foreach (List<LineSegment> group in GroupCollinearSegments (segments, tolerance))
            {
                #region ПОИСК СОЕДИНЕНИЙ

                List<LineSegment> matches = new List<LineSegment>();

                // Walks backwards so RemoveAt never shifts an index still to be visited; a removed
                // cutter belongs to the first group whose carrier matches and is never offered to
                // a later group.
                for (int index = cutters.Count - 1; index >= 0; index--)
                {
                    if (GeometryExtensions3.IsSameArc (cutters[index], group[0]))
                    {
                        matches.Add (cutters[index]);
                        cutters.RemoveAt (index);
                    }
                }

                #endregion

                #region СОЕДИНЕНИЕ

                // Groups with no matching cutter pass through whole; cutters that match no group
                // have no effect.
                if (matches.Count != 0)
                    result.AddRange (SubtractSegments (group, matches, tolerance));
                else
                    result.AddRange (group);

                #endregion
            }

            #endregion

            #region ВЫВОД

            return result;

            #endregion
        }


        /// <summary>
        /// Returns the outline unchanged, in a new list, when it is not closed within tolerance,
        /// when any cutter meets the cached predicate, or when no cutter is coplanar. Returns an
        /// empty list when no plane can be fitted to the outline; otherwise returns the merged
        /// pieces that remain.
        /// </summary>
        public static List<Polyline> Difference(this Polyline outline, List<Polyline> cutters, double tolerance = 1E-06)
        {
            #region ПОДГОТОВКА

            // Scale carries the tolerance into every later geometric test and into the scaling of
            // the merged chains.
            ScaleCurveFilter filter = new ScaleCurveFilter()
            {
                Scale = tolerance,
            };

            // The warning path hands back the outline as it is, not an empty list.
            if (!outline.IsClosed2 (filter.Scale) || cutters.Any (DelegateCache.DelegateInstance.IsNotDegenerate))
            {
                Logger.Warn (StringTable.GetCachedText699());
                return new() {outline};
            }

            // Index 0 is always the outline; boxes[0], the outline tests and the cutter loop
            // starting at k = 1 all rely on this.
            List<Polyline> polylines = new List<Polyline>() {outline};

            Pose pose = outline.FitPlane();

            // Unlike the warning path, a missing plane yields an empty result.
            if (pose == null)
                return new List<Polyline>();

            foreach (Polyline other in cutters)
            {
                Pose otherPose = other.FitPlane();

                // Cutters with no fitted plane, or on another plane, are dropped without a
                // warning.
                if (otherPose != null && pose.IsCoplanar (otherPose))
                    polylines.Add (other);
            }

            // Only the outline is left, so there is nothing to subtract.
            if (polylines.Count == 1)
                return new List<Polyline>() {outline};

            Vector3 normal = ((Contour) outline).PolygonNormal();

            // Every loop, outline included, is reversed unless it runs counterclockwise about the
            // outline's normal, so all loops share one winding before the inside tests.
            for (int index = 0; index < polylines.Count; index++)
                if (!((Contour) polylines[index]).IsCounterClockwise (normal))
                    polylines[index] = polylines[index].Reverse();

            // Results whose area is at most this are discarded at the end; tolerance 1e-3 drops
            // anything up to 1e-6.
            double minArea = filter.Scale * filter.Scale;

            #endregion

            #region СОЗДАНИЕ АРРЕЯ СОЕДИНЕНИЙ

            List<Polyline> pieces = new List<Polyline>();

            // crossings[n] gathers every crossing point found on polylines[n], in the same index
            // order as polylines.
            List<Vector3D>[] crossings = new List<Vector3D>[polylines.Count];

            for (int slot = 0; slot < crossings.Count(); slot++)
            {
                crossings[slot] = new List<Vector3D>();
            }

            List<BoundingBox> boxes = polylines.Select (DelegateCache.DelegateInstance.ComputeBounds).ToList();

            // A pair (i, j) is intersected only when the outline's box meets both boxes and the
            // two boxes meet each other. Each point found is added to both lists, so both curves
            // get split at it.
            for (int i = 0; i < polylines.Count - 1; i++)
            {
                if (boxes[0].Intersects (boxes[i]))
                {
                    for (int j = i + 1; j < polylines.Count; j++)
                    {
                        if (boxes[0].Intersects (boxes[j]) && boxes[i].Intersects (boxes[j]))
                        {
                            List<Vector3D> points = polylines[i].IntersectPolylines (polylines[j]);
                            crossings[i].AddRange (points);
                            crossings[j].AddRange (points);
                        }
                    }
                }
            }

            for (int curveIndex = 0; curveIndex < polylines.Count; curveIndex++)
            {
                List<Polyline> parts = new List<Polyline>();

                // A curve with no crossings is kept as one part.
                if (crossings[curveIndex].Count >= 1)
                    parts = polylines[curveIndex].SplitAtIntersections (crossings[curveIndex]);
                else
                    parts.Add (polylines[curveIndex]);

                foreach (Polyline part in parts)
                {
                    bool keep = false;

                    // A single sample at parameter 0.5 decides the whole part, relying on the
                    // split having cut it at each crossing.
                    List<Vector3D> probe = new List<Vector3D>() {part.PointAtParameter (0.5)};

                    // A part starts as kept only if its midpoint is in the outline's box and in
                    // the outline region with the flag true. Outline parts have their midpoint on
                    // the outline itself, so their survival depends on how this call treats such
                    // points.
                    if (boxes[0].ContainsAllVertices (probe) && outline.IsWithinRegion (probe, true, filter.Scale))
                        keep = true;

                    // Any cutter whose box and region (flag false) contain the midpoint discards
                    // the part; a cutter's own parts are also tested against that cutter.
                    for (int k = 1; k < polylines.Count; k++)
                    {
                        if (boxes[k].ContainsAllVertices (probe, true, filter.Scale) &&
                            polylines[k].IsWithinRegion (probe, false, filter.Scale))
                        {
                            keep = false;
                            break;
                        }
                    }

                    if (keep)
                        pieces.Add (part);
                }
            }

            #endregion

            #region ПРОСЕВ СОЕДИНЕНИЙ

            // Every ordered pair of distinct pieces that IsCoincident reports within Scale is
            // resolved by one of four outcomes chosen below. Indices are adjusted after each
            // removal so the scan continues over the shrunken list.
            for (int first = 0; first < pieces.Count; first++)
            {
                for (int second = 0; second < pieces.Count; second++)
                {
                    if (first != second && IsCoincident (pieces[first], pieces[second], filter.Scale))
                    {
                        // First removes pieces beyond the later index of the pair that also
                        // coincide with second, so the decision below deals mainly with the pair
                        // itself.
                        for (int next = first > second ? first + 1 : second + 1; next < pieces.Count (); next++)
                            if (IsCoincident (pieces[next], pieces[second], filter.Scale))
                                pieces.RemoveAt (next);

                        // Case where neither midpoint lies on the outline.
                        if (!pieces[first].PointAtParameter (0.5).LiesOn (outline, filter.Scale) &&
                            !pieces[second].PointAtParameter (0.5).LiesOn (outline, filter.Scale))
                        {
                            // Equal half-way values: only the lower-indexed piece goes, keeping
                            // one copy. Otherwise both pieces are removed.
                            if (pieces[first].ValueAtFraction (0.5, 1E-06).IsAlmostEqual (pieces[second].ValueAtFraction (0.5), 1E-06))
                            {
                                pieces.RemoveAt (Math.Min (second, first));
                                // If first was the higher index it shifts down by one, so
                                // decrementing keeps it on the same piece. Otherwise the piece at
                                // first is gone and second is rewound.
                                if (first > second)
                                    first -= 1;
                                else
                                    second = 0;
                            }
                            else
                            {
                                // The higher index is removed before the lower one so the lower
                                // index still points at the intended piece.
                                pieces.RemoveAt (Math.Max (second, first));
                                pieces.RemoveAt (Math.Min (second, first));
                                // Both pieces of the pair are gone; first steps back by one, or,
                                // at index 0, second is rewound.
                                if (first > 0)
                                    first -= 1;
                                else
                                    second = 0;
                            }
                        }
                        else
                        {
                            // At least one midpoint lies on the outline, and the outcomes are the
                            // reverse of the other case. Equal half-way values remove both pieces;
                            // unequal values remove only the lower-indexed one.
                            if (pieces[first].ValueAtFraction (0.5, 1E-06).IsAlmostEqual (pieces[second].ValueAtFraction (0.5), 1E-06))
                            {
                                pieces.RemoveAt (Math.Max (second, first));
                                pieces.RemoveAt (Math.Min (second, first));
                                if (first > 0)
                                    first -= 1;
                                else
                                    second = 0;
                            }
                            else
                            {
                                pieces.RemoveAt (Math.Min (second, first));
                                if (first > second)
                                    first -= 1;
                                else
                                    second = 0;
                            }
                        }
                    }
                }
            }

            #endregion

            // Joins the surviving pieces into chains within Scale, then passes each chain through
            // filter.ScaleSegment.
            List<Polyline> merged = MergeChains (pieces, filter.Scale).Select (filter.ScaleSegment).ToList();

            // position advances only when nothing was removed, so no element is skipped after a
            // RemoveAt.
            for (int position = 0; position < merged.Count;)
            {
                // Each chain is measured as a Contour; with tolerance 1e-3, a chain of area 5e-7
                // is removed and one of area 2e-6 stays.
                if (((Contour) merged[position]).Area() <= minArea)
                    merged.RemoveAt (position);
                else
                    position++;
            }

            return merged;
        }


        /// <summary>
        /// Same pipeline as the polyline overload, for Curve2 loops. Returns null when the outline
        /// is a ParametricCurve or Ellipse2, or when any cutter meets the cached line-or-arc
        /// predicate. Returns the outline as a composite when it is not closed or no cutter is
        /// coplanar, and an empty list when no plane is fitted.
        /// </summary>
        public static List<CompositeCurve> Difference(this Curve2 curve, IEnumerable<Curve2> cutters, double tolerance = 1E-06)
        {
            #region ПОДГОТОВКА

            CurveScaler scaler = new CurveScaler()
            {
                Scale = tolerance,
            };

            List<Curve2> others = cutters.ToList();

            // This rejection returns null, not an empty list, so callers must check for it.
            if ((curve is ParametricCurve || curve is Ellipse2) || others.Any (DelegateCache.DelegateInstance.IsLineOrArc))
            {
                Logger.Warn (StringTable.GetCachedText700());
                return null;
            }

            if (!curve.IsClosedLoop (scaler.Scale) || others.Any (DelegateCache.DelegateInstance.IsNotDegenerateSegment))
            {
                Logger.Warn (StringTable.GetCachedText699());

                // Early exits always return CompositeCurve values: an outline that already is one
                // comes back itself. Any other outline is wrapped in a new composite built from
                // ExpandInstrument.
                if (curve is CompositeCurve)
                {
                    List<CompositeCurve> composites = new List<CompositeCurve>();
                    composites.Add (curve as CompositeCurve);
                    return composites;
                }

                return new() {new CompositeCurve() {Curves = curve.ExpandInstrument().ToList()}};
            }

            List<Curve2> curves = new List<Curve2>() {curve};

            // A missing plane yields an empty list, as in the polyline overload.
            Pose pose = curve.FitPlaneDynamic();

            if (pose == null)
                return new List<CompositeCurve>();

            foreach (Curve2 other in others)
            {
                Pose otherPose = other.FitPlaneDynamic();

                // Cutters with no fitted plane, or on another plane, are skipped without a
                // warning.
                if (otherPose != null && pose.IsCoplanar (otherPose))
                    curves.Add (other);
            }

            if (curves.Count == 1)
            {
                if (curve is CompositeCurve)
                {
                    List<CompositeCurve> composites = new List<CompositeCurve>();
                    composites.Add (curve as CompositeCurve);
                    return composites;
                }

                return new() {new CompositeCurve() {Curves = curve.ExpandInstrument().ToList()}};
            }

            // Orientation here is judged against the outline's centroid through IsAngleInside, not
            // against a plane normal. Loops failing the test are replaced by ReverseAsSegment.
            Vector3 center = curve.DispatchCentroid();

            for (int index = 0; index < curves.Count; index++)
                if (!curves[index].IsAngleInside (center))
                    curves[index] = curves[index].ReverseAsSegment();

            // Same sliver threshold as the polyline overload: tolerance squared.
            double minArea = scaler.Scale * scaler.Scale;

            #endregion

            #region СОЗДАНИЕ АРРЕЯ СОЕДИНЕНИЙ

            List<Curve2> pieces = new List<Curve2>();

            // Same layout as the polyline overload: one crossing list per curve, with index 0
            // being the outline.
            List<Vector3D>[] crossings = new List<Vector3D>[curves.Count];

            for (int slot = 0; slot < crossings.Count(); slot++)
            {
                crossings[slot] = new List<Vector3D>();
            }

            List<BoundingBox> boxes = curves.Select (DelegateCache.DelegateInstance.SegmentBounds).ToList();

            // The same box pruning as the polyline overload; each crossing point is added to both
            // curves so both are split at it.
            for (int i = 0; i < curves.Count - 1; i++)
            {
                if (boxes[0].Intersects (boxes[i]))
                {
                    for (int j = i + 1; j < curves.Count; j++)
                    {
                        if (boxes[0].Intersects (boxes[j]) && boxes[i].Intersects (boxes[j]))
                        {
                            List<Vector3D> points = curves[i].IntersectPaths (curves[j]);
                            crossings[i].AddRange (points);
                            crossings[j].AddRange (points);
                        }
                    }
                }
            }

            for (int curveIndex = 0; curveIndex < curves.Count; curveIndex++)
            {
                List<Curve2> parts = new List<Curve2>();

                if (crossings[curveIndex].Count >= 1)
                    parts = curves[curveIndex].SplitItem (crossings[curveIndex]);
                else
                    parts.Add (curves[curveIndex]);

                foreach (Curve2 part in parts)
                {
                    bool keep = false;

                    // The sample at parameter 0.5 stands for the whole part, as in the polyline
                    // overload.
                    List<Vector3D> probe = new List<Vector3D>() {part.PointAtParameterDynamic (0.5)};

                    // The outline test uses the flag true and each cutter test below uses false,
                    // matching the polyline overload.
                    if (boxes[0].ContainsAllVertices (probe) && curve.InvokeIsWithinRegion (probe, true, scaler.Scale))
                        keep = true;

                    for (int k = 1; k < curves.Count; k++)
                    {
                        if (boxes[k].ContainsAllVertices (probe, true, scaler.Scale) &&
                            curves[k].InvokeIsWithinRegion (probe, false, scaler.Scale))
                        {
                            keep = false;
                            break;
                        }
                    }

                    if (keep)
                        pieces.Add (part);
                }
            }

            #endregion

            #region ПРОСЕВ СОЕДИНЕНИЙ

            for (int first = 0; first < pieces.Count; first++)
            {
                for (int second = 0; second < pieces.Count; second++)
                {
                    // The coincident-piece sifting repeats the polyline overload, using the
                    // dynamic point and value calls.
                    if (first != second && IsCoincident (pieces[first], pieces[second], scaler.Scale))
                    {
                        for (int next = first > second ? first + 1 : second + 1; next < pieces.Count (); next++)
                            if (IsCoincident (pieces[next], pieces[second], scaler.Scale))
                                pieces.RemoveAt (next);

                        // Neither midpoint lies on the outline: equal half-way values keep one
                        // piece, unequal values remove both.
                        if (!pieces[first].PointAtParameterDynamic (0.5).LiesOnDynamic (curve, scaler.Scale) &&
                            !pieces[second].PointAtParameterDynamic (0.5).LiesOnDynamic (curve, scaler.Scale))
                        {
                            if (pieces[first].ValueAtFractionDynamic (0.5, 1E-06).IsAlmostEqual (
                                pieces[second].ValueAtFractionDynamic (0.5), 1E-06))
                            {
                                pieces.RemoveAt (Math.Min (second, first));
                                if (first > second)
                                    first -= 1;
                                else
                                    second = 0;
                            }
                            else
                            {
                                pieces.RemoveAt (Math.Max (second, first));
                                pieces.RemoveAt (Math.Min (second, first));
                                if (first > 0)
                                    first -= 1;
                                else
                                    second = 0;
                            }
                        }
                        else
                        {
                            // At least one midpoint lies on the outline: equal half-way values
                            // remove both pieces, unequal values remove the lower-indexed one.
                            if (pieces[first].ValueAtFractionDynamic (0.5, 1E-06).IsAlmostEqual (
                                pieces[second].ValueAtFractionDynamic (0.5), 1E-06))
                            {
                                pieces.RemoveAt (Math.Max (second, first));
                                pieces.RemoveAt (Math.Min (second, first));
                                if (first > 0)
                                    first -= 1;
                                else
                                    second = 0;
                            }
                            else
                            {
                                pieces.RemoveAt (Math.Min (second, first));
                                if (first > second)
                                    first -= 1;
                                else
                                    second = 0;
                            }
                        }
                    }
                }
            }

            #endregion

            // Joins the pieces into chains within Scale and converts each through
            // scaler.ScaleCurveValue into a CompositeCurve.
            List<CompositeCurve> merged = MergeCloseChains (pieces, scaler.Scale).Select (scaler.ScaleCurveValue).ToList();

            for (int position = 0; position < merged.Count;)
            {
                // Area is taken through a Polygon cast with Scale; results at or below tolerance
                // squared are dropped.
                if (((Polygon) merged[position]).Area (scaler.Scale) <= minArea)
                    merged.RemoveAt (position);
                else
                    position++;
            }

            return merged;
        }


        /// <summary>
        /// Subtracts collinear cutters from a collinear group by working on 1D intervals along one
        /// fitted axis. The group's and cutters' intervals are merged, a forward sweep cuts the
        /// cutter spans out, and the leftover intervals are turned back into segments on that axis.
        /// </summary>
        private static List<LineSegment> SubtractSegments(this List<LineSegment> segments, List<LineSegment> cutters, double tolerance)
        {
            #region ПОДГОТОВКА И ПОИСК ОБЩЕГО БОКСА

            ScaledLinePoints line = new ScaledLinePoints();

            // The axis is fitted through the start and end points of both sets; Union also drops
            // exactly repeated points.
            LineSegment axis = segments.Select (DelegateCache.DelegateInstance.StartPoint).Union (segments.Select (DelegateCache.DelegateInstance.EndPoint))
                .Union (cutters.Select (DelegateCache.DelegateInstance.EdgeFirstPoint)).Union (cutters.Select (DelegateCache.DelegateInstance.EdgeLastPoint))
                .FitLine (tolerance);

            // Step is the unit direction along which every interval is measured.
            line.Step = axis.UnitEdgeVector (tolerance);

            #endregion

            #region СОЗДАНИЕ И ИСКАЖЕНИЕ КРИВЫХ ДЛЯ УСТРАНЕНИЯ ВЛИЯНИЯ ПОЛЯРНОГО НАПРАВЛЕНИЯ

            (Vector3D min, _) = segments.GetSpanEndpoints (line.Step, tolerance);

            (Vector3D min2, _) = cutters.GetSpanEndpoints (line.Step, tolerance);

            // Of the two lowest endpoints along Step, the one further back is chosen, so both sets
            // start at or after the origin. It is then projected onto the axis.
            line.Origin = (min - min2).Dot (line.Step) < 0 ? min : min2;
            line.Origin = axis.ClosestPoint (line.Origin, true);

            #endregion

            #region ИСКЛЮЧЕНИЕ ПЕРЕСЕКАЮЩИХСЯ СЕГМЕНТОВ

            // Each segment becomes a (left, right) pair of positions measured from the origin.
            List<(double left, double right)>
                f1 = segments.ProjectIntervals (line.Origin, tolerance);

            List<(double left, double right)>
                f2 = cutters.ProjectIntervals (line.Origin, tolerance);

            // Overlapping segment intervals are merged into one list. The single forward index
            // below assumes that both merged lists ascend.
            List<(double left, double right)>
                concatList = f1.MergeIntervals (tolerance);

            List<(double left, double right)>
                f2left = f2.MergeIntervals (tolerance);

            List<(double left, double right)> res = new List<(double left, double right)>();

            // i1 is shared across all cutter intervals and never moves back, so each segment
            // interval is visited by one forward sweep.
            int i1 = 0;

            // Worked case with tolerance 1e-6: segment interval (0, 10) and cutter (3, 5). The
            // first inner loop breaks at once. The second loop emits (0, 3) and trims the interval
            // to (5, 10). The tail then emits (5, 10).
            foreach (var p in f2left)
            {
                double left = p.left;

                // Copies segment intervals that end before this cutter starts; intervals of length
                // at most tolerance are dropped.
                for (; i1 < concatList.Count; i1++)
                {
                    // The break happens when the interval's right end passes the cutter's left end
                    // by more than tolerance.
                    if (left - concatList[i1].right < -tolerance)
                    {
                        break;
                    }

                    if (concatList[i1].right - concatList[i1].left > tolerance)
                        res.Add (concatList[i1]);
                }

                // Handles segment intervals that overlap this cutter.
                for (; i1 < concatList.Count; i1++)
                {
                    // Emits the part of the interval that lies left of the cutter, if that part
                    // begins more than tolerance before the cutter.
                    if (concatList[i1].left - p.left < -tolerance)
                        res.Add ((concatList[i1].left, Math.Min (concatList[i1].right, p.left)));

                    // An interval reaching to or past the cutter's right end keeps its part beyond
                    // the cutter and stays at i1 for the next cutter or the tail loop. An interval
                    // ending inside the cutter is used up apart from any left part already
                    // emitted.
                    if (p.right - concatList[i1].right < tolerance)
                    {
                        concatList[i1] = (Math.Max (concatList[i1].left, p.right), concatList[i1].right);
                        break;
                    }
                }
            }

            // Segment intervals after the last cutter are copied if they are longer than
            // tolerance, including a trimmed remainder left by the final cutter.
            for (; i1 < concatList.Count; i1++)
            {
                if (concatList[i1].right - concatList[i1].left > tolerance)
                    res.Add (concatList[i1]);
            }

            #endregion

            #region ВЫВОД

            // Maps each remaining interval back to a segment on the fitted axis.
            List<LineSegment> outRes = res.Select (line.CreateLinePoint).ToList();

            return outRes;

            #endregion
        }


        /// <summary>
        /// Narrows the running bounds to the common part of all boxes. Returns null as soon as a
        /// gap on any axis exceeds tolerance. A smaller gap still yields a box, whose Min may then
        /// exceed Max on that axis by up to tolerance.
        /// </summary>
        public static BoundingBox Intersection(this List<BoundingBox> boxes, double tolerance = 1E-06)
        {
            // An empty list returns these initial bounds unchanged: a box from double.MinValue to
            // double.MaxValue.
            double minX = double.MinValue;
            double minY = double.MinValue;
            double minZ = double.MinValue;

            double maxX = double.MaxValue;
            double maxY = double.MaxValue;
            double maxZ = double.MaxValue;

            foreach (BoundingBox box in boxes)
            {
                // With x-ranges (0, 2) and (1, 3), the running range becomes (1, 2).
                minX = Math.Max (box.Min.X, minX);
                minY = Math.Max (box.Min.Y, minY);
                minZ = Math.Max (box.Min.Z, minZ);

                maxX = Math.Min (box.Max.X, maxX);
                maxY = Math.Min (box.Max.Y, maxY);
                maxZ = Math.Min (box.Max.Z, maxZ);

                if (minX > maxX + tolerance || minY > maxY + tolerance || minZ > maxZ + tolerance)
                    return null;
            }

            return new BoundingBox()
            {
                Min = new Vector3D()
                {
                    X = minX,
                    Y = minY,
                    Z = minZ,
                },

                Max = new Vector3D()
                {
                    X = maxX,
                    Y = maxY,
                    Z = maxZ,
                }
            };
        }

        /// <summary>
        /// Returns null when the segments share nothing; if several common pieces come back, only
        /// the first is returned.
        /// </summary>
        public static LineSegment Intersection(this LineSegment first, LineSegment second, double tolerance = 1E-06)
        {
            List<LineSegment> common = Intersection (new List<LineSegment>() {first}, new List<LineSegment>() {second}, tolerance);
            return common.Count == 0
                ? null
                : common[0];
        }

        public static List<LineSegment> Intersection(this LineSegment segment, List<LineSegment> others, double tolerance = 1E-06)
        {
            return Intersection (new List<LineSegment>() {segment}, others, tolerance);
        }

        /// <summary>
        /// Follows the same grouping and matching as the list Difference overload. The difference
        /// is that groups with no matching segment contribute nothing instead of passing through.
        /// </summary>
        public static List<LineSegment> Intersection(this List<LineSegment> segments, List<LineSegment> others, double tolerance = 1E-06)
        {
            #region ПОДГОТОВКА

            RadiusChecker checker = new RadiusChecker()
            {
                Radius = tolerance * tolerance,
            };

            segments = segments.Where (checker.IsBeyondBound).ToList();
            List<LineSegment> candidates = others.Where (checker.IsOverRadius).ToList();
            List<LineSegment> result = new List<LineSegment>();

            #endregion

            #region СОЗДАНИЕ АРРЕЯ ГРУППИРОВАННОГО В ЗАВИСИМОСТИ ОТ НАПРАВЛЕНИЯ КРИВОЙ

            foreach (List<LineSegment> group in GroupCollinearSegments (segments, tolerance))
            {
                #region ПОИСК СОЕДИНЕНИЙ

                List<LineSegment> matches = new List<LineSegment>();

                // Walks backwards so RemoveAt keeps unvisited indices valid; each candidate is
                // consumed by the first group it matches.
                for (int index = candidates.Count - 1; index >= 0; index--)
                {
                    if (GeometryExtensions3.IsSameArc (candidates[index], group[0]))
                    {
                        matches.Add (candidates[index]);
                        candidates.RemoveAt (index);
                    }
                }

                #endregion

                #region СОЕДИНЕНИЕ

                // Only groups that found matches reach Overlap, which supplies the common parts.
                if (matches.Count != 0)
                    result.AddRange (Overlap (group, matches, tolerance));

                #endregion
            }

            #endregion

            #region ВЫВОД

            return result;

            #endregion
        }

        /// <summary>
        /// Treats the whole list as one chain: the result is the Overlap of all segments when
        /// IsSmooth accepts them, and null otherwise.
        /// </summary>
        public static LineSegment Intersection(this List<LineSegment> segments, double tolerance = 1E-06)
        {
            return GeometryExtensions3.IsSmooth (segments, tolerance) ? Overlap (segments, tolerance) : null;
        }
        #endregion
    }

    #endregion
}

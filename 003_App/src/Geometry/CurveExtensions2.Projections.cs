/*
 * Joins two segments or circular arcs at a computed corner, moves a shape from one frame to
 * another, and projects points, vectors and curves along a line's direction. FilletCurves finds
 * the corner in one of three ways: from direct intersections, from the crossing of two segments'
 * infinite lines, or from intersections of helper paths when a circle is involved. It then has
 * SplitCurveBetween trim each input between its kept end and that corner. Reversals are chosen per
 * case so the pieces run from the kept end of the first curve, through the corner, to the kept end
 * of the second, and nested Path2 entries are flattened. The projections of lines, segments, arcs,
 * rays and NURBS control points move their points with ProjectPointOntoLine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contouring.Text;
using Defaults;
using Diagnostics2;
using Geometry.Model;

namespace Geometry
{
    public static partial class CurveExtensions2
    {
        #region get offset curves


        /// <summary>
        /// Trims a segment or circle so it runs between startPoint and endPoint, expressed as
        /// offsets measured from the curve's own first and last points. Each offset is the straight
        /// distance from the given point to the matching end. For circles that distance is a chord,
        /// turned into arc length with 2·asin(d/(2r))·r. For example, r = 1 and d = 1 give
        /// 2·asin(0.5) = π/3 ≈ 1.047. Math.Asin returns NaN when |d| exceeds 2r. FilletCurves only
        /// passes Segment or Circle inputs, so the as-casts below match one of them.
        /// </summary>
        private static List<Curve3> SplitCurveBetween(this Curve3 curve, Point2 startPoint, Point2 endPoint,
            bool extendAlongTangent, double tolerance)
        {
            var startOffset = GeometryExtensions3.Distance(startPoint, GeometryExtensions3.GetFirstPoint(curve));
            var endOffset = GeometryExtensions3.Distance(endPoint, GeometryExtensions3.GetLastPoint(curve));
            // An offset is made negative only when IsOutsideCurve reports the point outside the
            // curve within tolerance, so the sign tells TrimCurve which side of the end the point
            // lies on.
            if (GeometryExtensions3.IsOutsideCurve(startPoint, curve, tolerance)) startOffset = -startOffset;
            if (GeometryExtensions3.IsOutsideCurve(endPoint, curve, tolerance)) endOffset = -endOffset;
            var result = new List<Curve3>();
            // Without tangent extension, circle offsets are always converted from chord to arc
            // length. With extension, a circle converts only negative offsets (points outside) and
            // passes nonnegative ones as straight distances. Segments never convert, since chord
            // and length coincide on a straight line. The bool passed to TrimCurve mirrors
            // extendAlongTangent.
            if (!extendAlongTangent)
                if (curve is Circle)
                    result.Add(
                        TrimCurve(
                            (curve as Circle), 
                            2 * Math.Asin(startOffset / (2 * (curve as Circle).Radius)) * (curve as Circle).Radius,
                            2 * Math.Asin(endOffset / (2 * (curve as Circle).Radius)) * (curve as Circle).Radius,
                            false,
                            tolerance));
                else
                    result.Add(TrimCurve(curve as Segment, startOffset, endOffset, false, tolerance));
            else
            if (curve is Circle)
                if (startOffset >= 0 && endOffset >= 0) 
                    result.Add(TrimCurve((curve as Circle), startOffset, endOffset, true,tolerance));
                else if (startOffset >= 0 && endOffset < 0)
                    result.Add(TrimCurve(
                        (curve as Circle), startOffset,
                        2 * Math.Asin(endOffset / (2 * (curve as Circle).Radius)) * (curve as Circle).Radius,
                        true, tolerance));
                else if (startOffset < 0 && endOffset >= 0)
                    result.Add(TrimCurve((curve as Circle),
                        2 * Math.Asin(startOffset / (2 * (curve as Circle).Radius)) * (curve as Circle).Radius,
                        endOffset, true, tolerance));
                else
                    result.Add(TrimCurve((curve as Circle),
                        2 * Math.Asin(startOffset / (2 * (curve as Circle).Radius)) * (curve as Circle).Radius,
                        2 * Math.Asin(endOffset / (2 * (curve as Circle).Radius)) * (curve as Circle).Radius, true,
                        tolerance));
            else
                result.Add(TrimCurve(curve as Segment, startOffset, endOffset, true, tolerance));
            // Any Path2 returned by TrimCurve is replaced in place by its own curves, so callers
            // receive individual curves rather than a nested path.
            for (var i = 0; i < result.Count; i++)
                if (result[i] is Path2)
                {
                    var path = (Path2) result[i];
                    result.RemoveAt(i);
                    result.InsertRange(i, path.Curves);
                }

            return result;
        }

        /// <summary>
        /// Builds one Path2 from first and second that keeps the start of each curve when its keep
        /// flag is true, otherwise its end, and meets at a shared corner. tolerance drives merging,
        /// intersection and trimming. On unsupported types, or when no usable corner is found, a
        /// message is logged and null is returned.
        /// </summary>
        private static Path2 FilletCurves(this Curve3 first, Curve3 second,
            bool extendAlongTangent, bool keepFirstStart, bool keepSecondStart, double tolerance=1E-06,double tolerance2=1E-06)
        {
            // Only Segment and Circle are accepted. Any other type on either side logs an error
            // and returns null before any geometry is computed.
            if (!(first is Segment) && !(first is Circle) ||
                !(second is Segment) && !(second is Circle))
            {
                Logger.LogError(StringTable.Text776());
                return null;
            }

            // If the two curves already chain end to end within tolerance, MergeChains yields a
            // single result. That result is returned as the whole answer without any trimming.
            var merged = new List<Curve3>
            {
                first, second
            }.MergeChains(tolerance).ToList();

            if (merged.Count == 1) return merged[0];
            var curves = new List<Curve3>();
            bool useFirstStart = keepFirstStart;
            bool useSecondStart = keepSecondStart;
            // The number of direct intersections selects the strategy. More than two only logs an
            // error; curves then stays empty, so an empty Path2 is returned rather than null. One
            // or two use the intersection itself as the corner. Zero falls through to the
            // segment-line or helper-path branches.
            var intersections = GeometryExtensions3.IntersectSegments(first, second, tolerance);
            if (intersections.Count > 2)
                Logger.LogError(StringTable.Text777());
            else if (intersections.Count == 2 || intersections.Count == 1)
            {
                var corner = intersections[0];
                // With two intersections, the corner is the one nearer to first's start when that
                // start is kept, otherwise the one nearer to first's end. Squared distance orders
                // points the same way as distance without taking a square root.
                if (intersections.Count == 2)
                {
                    var minDistance = double.MaxValue;

                    if (useFirstStart)
                        foreach (var point in intersections)
                        {
                            var distance = GeometryExtensions3.SquaredDistance(point,
                                GeometryExtensions3.GetFirstPoint(first));//start
                            if (distance >= minDistance) continue;
                            corner = point;
                            minDistance = distance;
                        }
                    else
                        foreach (var point in intersections)
                        {
                            var distance = GeometryExtensions3.SquaredDistance(point,
                                GeometryExtensions3.GetLastPoint(first));//end
                            if (distance >= minDistance) continue;
                            corner = point;
                            minDistance = distance;
                        }
                }
                else corner = intersections[0];

                // Each branch trims both curves between their kept end and the corner. Example
                // with both starts kept: first yields start→corner, and second yields
                // start→corner, which is reversed to corner→start. `&` on two bools evaluates both
                // sides but gives the same result as `&&`.
                if (useFirstStart & useSecondStart)
                {
                    curves.AddRange(SplitCurveBetween(first, 
                        GeometryExtensions3.GetFirstPoint(first),
                        corner, extendAlongTangent, tolerance));
                    curves.AddRange(SplitCurveBetween(second, 
                        GeometryExtensions3.GetFirstPoint(second),
                        corner, extendAlongTangent, tolerance));
                    curves[1] = ReverseCurve(curves[1]);
                }
                else if (useFirstStart && !useSecondStart)
                {
                    curves.AddRange(SplitCurveBetween(first,
                        GeometryExtensions3.GetFirstPoint(first) ,
                        corner, extendAlongTangent, tolerance));
                    curves.AddRange(SplitCurveBetween(second, 
                        corner,
                        GeometryExtensions3.GetLastPoint(second)
                        , extendAlongTangent, tolerance));
                }
                else if (!useFirstStart & useSecondStart)
                {
                    curves.AddRange(SplitCurveBetween(first, corner,
                        GeometryExtensions3.GetLastPoint(first),  
                        extendAlongTangent, tolerance));
                    curves.AddRange(SplitCurveBetween(second, 
                        GeometryExtensions3.GetFirstPoint(second) ,
                        corner, extendAlongTangent, tolerance));
                    // Both entries flip here, so first becomes its end→corner and second becomes
                    // corner→its start.
                    curves[0] = ReverseCurve(curves[0]);
                    curves[1] = ReverseCurve(curves[1]);
                }
                else
                {
                    curves.AddRange(SplitCurveBetween(first, 
                        corner,
                        GeometryExtensions3.GetLastPoint(first),
                        extendAlongTangent, tolerance));
                    curves.AddRange(SplitCurveBetween(second, 
                        corner,
                        GeometryExtensions3.GetLastPoint(second), 
                        extendAlongTangent, tolerance));
                    // Only the first entry flips, giving first's end→corner followed by the
                    // untouched corner→second's end.
                    curves[0] = ReverseCurve(curves[0]);
                }
            }
            else if (first is Segment && second is Segment)
            {
                // Two segments that do not touch are joined where their infinite lines cross,
                // computed with tolerance and a fixed 1E-06.
                var corner = GeometryExtensions3.IntersectInfiniteLines(first as Segment,
                    second as Segment,true, tolerance, 1E-06);
                if (useFirstStart & useSecondStart)
                {
                    // Rejects the join when, for either curve, the kept end is the one nearer the
                    // other segment and the corner is not outside that curve. In that case a
                    // warning is logged and null returned. A kept start is tested with
                    // start-distance < end-distance and a kept end with start-distance >
                    // end-distance; that choice of comparison is the only difference among the
                    // four guards.
                    if ((GeometryExtensions3.Distance(
                             GeometryExtensions3.GetFirstPoint(first), second as Segment,true) <
                         GeometryExtensions3.Distance(
                             GeometryExtensions3.GetLastPoint(first), second as Segment, true)
                         && !GeometryExtensions3.IsOutsideCurve(
                             corner, first))||
                        (GeometryExtensions3.Distance(
                             GeometryExtensions3.GetFirstPoint(second), first as Segment,true) <
                         GeometryExtensions3.Distance(
                             GeometryExtensions3.GetLastPoint(second), first as Segment, true)
                         && !GeometryExtensions3.IsOutsideCurve(
                             corner, second)))
                    {
                        Logger.LogWarning(StringTable.Text778());
                        return null;
                    }

                    curves.AddRange(SplitCurveBetween(first, 
                        GeometryExtensions3.GetFirstPoint(first), corner, extendAlongTangent, tolerance));
                    curves.AddRange(SplitCurveBetween(second, 
                        GeometryExtensions3.GetFirstPoint(second), corner, extendAlongTangent, tolerance));
                    curves[1] = ReverseCurve(curves[1]);
                }
                else if (useFirstStart && !useSecondStart)
                {
                    // Same rule as above: first keeps its start, so it uses <; second keeps its
                    // end, so it uses >.
                    if ((GeometryExtensions3.Distance(
                             GeometryExtensions3.GetFirstPoint(first), second as Segment,true) <
                         GeometryExtensions3.Distance(
                             GeometryExtensions3.GetLastPoint(first), second as Segment, true)
                         && !GeometryExtensions3.IsOutsideCurve(
                             corner, first))||
                        (GeometryExtensions3.Distance(
                             GeometryExtensions3.GetFirstPoint(second), first as Segment,true) >
                         GeometryExtensions3.Distance(
                             GeometryExtensions3.GetLastPoint(second), first as Segment, true)
                         && !GeometryExtensions3.IsOutsideCurve(
                             corner, second)))
                    {
                        Logger.LogWarning(StringTable.Text778());
                        return null;
                    }

                    curves.AddRange(SplitCurveBetween(first, 
                        GeometryExtensions3.GetFirstPoint(first), corner, extendAlongTangent, tolerance));
                    curves.AddRange(SplitCurveBetween(second, corner, 
                        GeometryExtensions3.GetLastPoint(second), extendAlongTangent, tolerance));
                }
                else if (!useFirstStart & useSecondStart)
                {
                    // Same rule with the roles swapped: first keeps its end (>), and second keeps
                    // its start (<).
                    if ((GeometryExtensions3.Distance(
                             GeometryExtensions3.GetFirstPoint(first), second as Segment,true) >
                         GeometryExtensions3.Distance(
                             GeometryExtensions3.GetLastPoint(first), second as Segment, true)
                         && !GeometryExtensions3.IsOutsideCurve(
                             corner, first))||
                        (GeometryExtensions3.Distance(
                             GeometryExtensions3.GetFirstPoint(second), first as Segment,true) <
                         GeometryExtensions3.Distance(
                             GeometryExtensions3.GetLastPoint(second), first as Segment, true)
                         && !GeometryExtensions3.IsOutsideCurve(
                             corner, second)))
                    {
                        Logger.LogWarning(StringTable.Text778());
                        return null;
                    }

                    curves.AddRange(SplitCurveBetween(first, corner, 
                        GeometryExtensions3.GetLastPoint(first), extendAlongTangent, tolerance));
                    curves.AddRange(SplitCurveBetween(second, 
                        GeometryExtensions3.GetFirstPoint(second), corner, extendAlongTangent, tolerance));
                    curves[0] = ReverseCurve(curves[0]);
                    curves[1] = ReverseCurve(curves[1]);
                }
                else
                {
                    // Both curves keep their ends, so both tests use >.
                    if ((GeometryExtensions3.Distance(
                             GeometryExtensions3.GetFirstPoint(first), second as Segment,true) >
                         GeometryExtensions3.Distance(
                             GeometryExtensions3.GetLastPoint(first), second as Segment, true)
                         && !GeometryExtensions3.IsOutsideCurve(
                             corner, first))||
                        (GeometryExtensions3.Distance(
                             GeometryExtensions3.GetFirstPoint(second), first as Segment,true) >
                         GeometryExtensions3.Distance(
                             GeometryExtensions3.GetLastPoint(second), first as Segment, true)
                         && !GeometryExtensions3.IsOutsideCurve(
                             corner, second)))
                    {
                        Logger.LogWarning(StringTable.Text778());
                        return null;
                    }

                    curves.AddRange(SplitCurveBetween(first, corner, 
                        GeometryExtensions3.GetLastPoint(first), extendAlongTangent, tolerance));
                    curves.AddRange(SplitCurveBetween(second, corner, 
                        GeometryExtensions3.GetLastPoint(second), extendAlongTangent, tolerance));
                    curves[0] = ReverseCurve(curves[0]);
                }
            }
            else
            {
                // Reached when at least one input is a circle and the curves do not intersect
                // directly. The corner comes from intersecting helper paths instead.
                Point2 corner;
                if (!extendAlongTangent)
                {
                    // Each input is replaced by a one-element helper path. A circle becomes a Ray
                    // built from its center, normal and radius (with a fixed 1E-06 for the center
                    // and normal). A segment becomes a copy with Flipped set. IntersectSplines
                    // then intersects the two helper paths.
                    var firstPath = new Path2();
                    var secondPath = new Path2();
                    if (first is Circle)
                        firstPath.Curves.Add(new Ray
                        {
                            Center = GeometryExtensions3.ArcCenter( first as Circle,1E-06),
                            Normal = GeometryExtensions3.ArcNormal(first as Circle,1E-06),
                            Length = (first as Circle).Radius
                        });
                    else
                        firstPath.Curves.Add(new Segment
                        {
                            Start = (first as Segment).Start, End = (first as Segment).End, Flipped = true
                        });
                    if (second is Circle)
                        secondPath.Curves.Add(new Ray
                        {
                            Center = GeometryExtensions3.ArcCenter(second as Circle,1E-06),
                            Normal = GeometryExtensions3.ArcNormal(second as Circle,1E-06),
                            Length = (second as Circle).Radius
                        });
                    else
                        secondPath.Curves.Add(new Segment
                        {
                            Start = (second as Segment).Start, End = (second as Segment).End, Flipped = true
                        });
                    var candidates = GeometryExtensions3.IntersectSplines(firstPath, secondPath, tolerance);
                    // If the helper paths do not meet, an error is logged and null is returned;
                    // the branches below need at least one candidate.
                    if (candidates.Count == 0)
                    {
                        Logger.LogError(StringTable.Text779());
                        return null;
                    }

                    if (useFirstStart & useSecondStart)
                    {
                        // When first's start is kept, the candidate nearest first's last point
                        // (the end being cut away) becomes the corner. When first's end is kept,
                        // the candidate nearest its first point is used instead.
                        corner = GeometryExtensions3.ClosestPoint(candidates, 
                            GeometryExtensions3.GetLastPoint(first));
                        curves.AddRange(SplitCurveBetween(first, 
                            GeometryExtensions3.GetFirstPoint(first), corner, extendAlongTangent, tolerance));
                        curves.AddRange(SplitCurveBetween(second, 
                            GeometryExtensions3.GetFirstPoint(second),
                            corner, extendAlongTangent, tolerance));
                        curves[1] = ReverseCurve(curves[1]);
                    }
                    else if (useFirstStart && !useSecondStart)
                    {
                        corner = GeometryExtensions3.ClosestPoint(candidates, 
                            GeometryExtensions3.GetLastPoint(first));
                        curves.AddRange(SplitCurveBetween(first, 
                            GeometryExtensions3.GetFirstPoint(first), corner, extendAlongTangent, tolerance));
                        curves.AddRange(SplitCurveBetween(second, corner, 
                            GeometryExtensions3.GetLastPoint(second), extendAlongTangent, tolerance));
                    }
                    else if (!useFirstStart & useSecondStart)
                    {
                        corner = GeometryExtensions3.ClosestPoint(candidates, 
                            GeometryExtensions3.GetFirstPoint(first));
                        curves.AddRange(SplitCurveBetween(first, corner, 
                            GeometryExtensions3.GetLastPoint(first), extendAlongTangent, tolerance));
                        curves.AddRange(SplitCurveBetween(second, 
                            GeometryExtensions3.GetFirstPoint(second),
                            corner, extendAlongTangent, tolerance));
                        curves[0] = ReverseCurve(curves[0]);
                        curves[1] = ReverseCurve(curves[1]);
                    }
                    else
                    {
                        corner = GeometryExtensions3.ClosestPoint(candidates, 
                            GeometryExtensions3.GetFirstPoint(first));
                        curves.AddRange(SplitCurveBetween(first, corner, 
                            GeometryExtensions3.GetLastPoint(first), extendAlongTangent, tolerance));
                        curves.AddRange(SplitCurveBetween(second, 
                            corner,
                            GeometryExtensions3.GetLastPoint(second), 
                            extendAlongTangent, tolerance));
                        curves[0] = ReverseCurve(curves[0]);
                    }
                }
                else
                {
                    // With tangent extension, each curve gets a straight extension at the end
                    // being cut. A curve whose start is kept is extended from its last point along
                    // DynamicTangent. A curve whose end is kept is extended from its first point
                    // along the reversed StartTangent. The tangent is divided by tolerance, so
                    // with 1E-06 a unit tangent becomes a vector of length one million.
                    if (useFirstStart & useSecondStart)
                    {
                        var firstPath = new Path2();
                        firstPath.Curves.Add(first);
                        var firstExtension = CurveFactory.CreateSegment(GeometryExtensions3.GetLastPoint(first),
                            GeometryExtensions3.DynamicTangent(first) / tolerance);
                        firstExtension.Flipped = false;
                        firstPath.Curves.Add(firstExtension);
                        var secondPath = new Path2
                        {
                            Curves =
                            {
                                second
                            }
                        };
                        var secondExtension = CurveFactory.CreateSegment(GeometryExtensions3.GetLastPoint(second),
                            GeometryExtensions3.DynamicTangent(second) / tolerance);
                        secondExtension.Flipped = false;
                        secondPath.Curves.Add(secondExtension);
                        // Only this both-starts case uses IntersectSplines. The other three
                        // extended cases call IntersectSegments on the same kind of helper paths.
                        var candidates = GeometryExtensions3.IntersectSplines(firstPath, secondPath, tolerance);
                        // The candidate nearest first's last point, where its extension begins, is
                        // taken as the corner. With no candidate a warning is logged and null
                        // returned.
                        if (candidates.Count > 0)
                            corner = GeometryExtensions3.ClosestPoint(candidates,
                                GeometryExtensions3.GetLastPoint(first));
                        else
                        {
                            Logger.LogWarning(StringTable.Text780());
                            return null;
                        }

                        // Pieces are wrapped in Path2 so that ReversePath can act on all of
                        // second's pieces at once, unlike the single-index ReverseCurve used in
                        // the other branches.
                        var firstPart = new Path2
                        {
                            Curves = SplitCurveBetween(first, 
                                    GeometryExtensions3.GetFirstPoint(first), corner, extendAlongTangent, tolerance)
                                .ToList()
                        };
                        var secondPart = new Path2
                        {
                            Curves = SplitCurveBetween(second,
                                    GeometryExtensions3.GetFirstPoint(second), corner, extendAlongTangent, tolerance)
                                .ToList()
                        };
                        secondPart = ReversePath(secondPart);
                        curves.AddRange(firstPart.Curves);
                        curves.AddRange(secondPart.Curves);
                    }
                    else if (useFirstStart && !useSecondStart)
                    {
                        var firstPath = new Path2();
                        firstPath.Curves.Add(first);
                        var firstExtension = CurveFactory.CreateSegment(GeometryExtensions3.GetLastPoint(first),
                            GeometryExtensions3.DynamicTangent(first) / tolerance);
                        firstExtension.Flipped = false;
                        firstPath.Curves.Add(firstExtension);
                        var secondPath = new Path2
                        {
                            Curves =
                            {
                                second
                            }
                        };
                        // Second keeps its end, so its extension grows backward from its first
                        // point. It is inserted at index 0 so that it precedes the curve in the
                        // helper path.
                        var secondExtension = CurveFactory.CreateSegment(GeometryExtensions3.GetFirstPoint(second),
                            Reverse(
                                GeometryExtensions3.StartTangent(second)) / tolerance);
                        secondExtension.Flipped = false;
                        secondPath.Curves.Insert(0, secondExtension);
                        var candidates = GeometryExtensions3.IntersectSegments(firstPath, secondPath, tolerance);
                        if (candidates.Count > 0)
                            corner = GeometryExtensions3.ClosestPoint(candidates,
                                GeometryExtensions3.GetLastPoint(first));
                        else
                        {
                            Logger.LogWarning(StringTable.Text780());
                            return null;
                        }

                        // No reversal is needed here: first already runs start→corner and second
                        // runs corner→end.
                        curves.AddRange(SplitCurveBetween(first, GeometryExtensions3.GetFirstPoint(first), corner, extendAlongTangent, tolerance));
                        curves.AddRange(SplitCurveBetween(second, corner,
                            GeometryExtensions3.GetLastPoint(second) , extendAlongTangent, tolerance));
                    }
                    else if (!useFirstStart & useSecondStart)
                    {
                        //start curve
                        var firstPath = new Path2();
                        // First keeps its end, so the backward extension from its first point is
                        // added before the curve itself.
                        var firstExtension = CurveFactory.CreateSegment(GeometryExtensions3.GetFirstPoint(first),
                            Reverse(
                                GeometryExtensions3.StartTangent(first)) / tolerance);
                        firstExtension.Flipped = false;
                        firstPath.Curves.Add(firstExtension);
                        firstPath.Curves.Add(first);
                        //end curve
                        var secondPath = new Path2
                        {
                            Curves =
                            {
                                second
                            }
                        };
                        var secondExtension = CurveFactory.CreateSegment(GeometryExtensions3.GetLastPoint(second),
                            GeometryExtensions3.DynamicTangent(second) / tolerance);
                        secondExtension.Flipped = false;
                        secondPath.Curves.Add(secondExtension);

                        var candidates = GeometryExtensions3.IntersectSegments(firstPath, secondPath, tolerance);
                        if (candidates.Count > 0)
                            corner = GeometryExtensions3.ClosestPoint(candidates,
                                GeometryExtensions3.GetFirstPoint(first));
                        else
                        {
                            Logger.LogWarning(StringTable.Text780());
                            return null;
                        }

                        var firstPart = new Path2
                        {
                            Curves = SplitCurveBetween(first,
                                    corner, GeometryExtensions3.GetLastPoint(first), extendAlongTangent, tolerance)
                                .ToList()
                        };
                        var secondPart = new Path2
                        {
                            Curves = SplitCurveBetween(second,
                                    GeometryExtensions3.GetFirstPoint(second), corner, extendAlongTangent, tolerance)
                                .ToList()
                        };
                        // Both parts flip, so first becomes end→corner and second becomes
                        // corner→start.
                        firstPart = ReversePath(firstPart);
                        secondPart = ReversePath(secondPart);
                        curves.AddRange(firstPart.Curves);
                        curves.AddRange(secondPart.Curves);
                    }
                    else
                    {
                        var firstPath = new Path2();
                        var firstExtension = CurveFactory.CreateSegment(GeometryExtensions3.GetFirstPoint(first),
                            Reverse(
                                GeometryExtensions3.StartTangent(first)) / tolerance);
                        firstExtension.Flipped = false;
                        firstPath.Curves.Add(firstExtension);
                        firstPath.Curves.Add(first);
                        var secondPath = new Path2
                        {
                            Curves =
                            {
                                second
                            }
                        };
                        // Both curves keep their ends, so each is extended backward from its first
                        // point, and both extensions come before their curves.
                        var secondExtension = CurveFactory.CreateSegment(GeometryExtensions3.GetFirstPoint(second),
                            Reverse(
                                GeometryExtensions3.StartTangent(second)) / tolerance);
                        secondExtension.Flipped = false;
                        secondPath.Curves.Insert(0, secondExtension);
                        var candidates = GeometryExtensions3.IntersectSegments(firstPath, secondPath, tolerance);
                        if (candidates.Count > 0)
                            corner = GeometryExtensions3.ClosestPoint(candidates,
                                GeometryExtensions3.GetFirstPoint(first));
                        else
                        {
                            Logger.LogWarning(StringTable.Text780());
                            return null;
                        }

                        var firstPart = new Path2
                        {
                            Curves = SplitCurveBetween(first,
                                    corner, GeometryExtensions3.GetLastPoint(first), extendAlongTangent, tolerance)
                                .ToList()
                        };
                        var secondPart = new Path2
                        {
                            Curves = SplitCurveBetween(second,
                                    corner, GeometryExtensions3.GetLastPoint(second), extendAlongTangent, tolerance)
                                .ToList()
                        };
                        // Only first flips; second already runs corner→end.
                        firstPart = ReversePath(firstPart);
                        curves.AddRange(firstPart.Curves);
                        curves.AddRange(secondPart.Curves);
                    }
                }
            }

            // Flattening runs from the back so that expanding an entry at index i only shifts
            // entries already visited. For example, with [A, P(B, C)] the loop meets P at 1,
            // replaces it with B and C, then checks A.
            for (var i = curves.Count - 1; i >= 0; i--)
                if (curves[i] is Path2)
                {
                    var path = (Path2) curves[i];
                    curves.RemoveAt(i);
                    curves.InsertRange(i, path.Curves);
                }

            return new Path2
            {
                Curves = curves
            };
        }

        #endregion

        #region translation

        /// <summary>
        /// Builds the transform that carries the source frame onto the target frame and applies it
        /// to shape. The cast to T assumes ApplyTransform returns the same shape type; any other
        /// runtime type throws InvalidCastException.
        /// </summary>
        public static T ApplyPlacement<T>(this T shape,
            Frame source, Frame target) where T : Shape
        {
            var transform = CurveFactory.CreateFrameTransform(source, target);
            return (T) ApplyTransform(shape, transform);
        }

        #endregion

        #region projection

        //point
        public static Point2 ProjectPointOntoLine(this Point2 point,
            Line2 line)
        {
            // Removes the component of point−Origin that lies along the normalized Direction. The
            // result therefore lies on the plane through Origin perpendicular to Direction.
            // Example: Origin (0,0,0), Direction (0,0,2) and point (1,2,3) give unit (0,0,1) and
            // dot 3, so the result is (1,2,0).
            var direction = Normalize(line.Direction);
            return point - (
                GeometryExtensions3.Dot(
                    direction, point - line.Origin) * direction);
        }

        //point
        public static Point2 ProjectPointOntoCurve(this Point2 point, Segment segment)
        {
            // Unlike ProjectPointOntoLine, this returns the segment's closest point to the input,
            // as computed by ClosestPoint with its flag set.
            return GeometryExtensions3.ClosestPoint(segment, point, true);
        }

        //vector
        public static Vector ProjectVectorOntoLine(this Vector vector,
            Line2 line)
        {
            // Direction is normalized first, so the component removed is the true normal part
            // whatever its length.
            return vector - GeometryExtensions3.Dot(vector, Normalize(line.Direction)) * Normalize(line.Direction);
        }

        //vector
        public static Vector ProjectVectorOntoDirection(this
            Vector vector, Vector direction)
        {
            // Normalizing first makes the dot product the signed length of vector along direction.
            // Example: vector (2,3,0) and direction (5,0,0) give length 2 and result (2,0,0). A
            // vector pointing against direction gives a negative length, so the result points the
            // other way.
            direction = Normalize(direction);
            var length = GeometryExtensions3.Dot(vector, direction);
            return direction * length;
        }

        //line
        public static Line2 IntersectLines(this
            Line2 line, Line2 target)
        {
            // The dot product uses the raw directions, so the 1E-06 threshold scales with both of
            // their lengths. Perpendicular directions, such as (1,0,0) and (0,1,0), give 0 and
            // return null.
            var dot = GeometryExtensions3.Dot(line.Direction, target.Direction);
            if (Math.Abs(dot) <= 1E-06) return null;
            // Target's direction is flipped when it opposes line's, so the result always keeps a
            // positive dot product with line.Direction. Its origin is line's origin moved by
            // ProjectPointOntoLine onto target.
            var direction = dot > 0 ? target.Direction : Reverse(target.Direction);
            return new Line2
            {
                Origin = ProjectPointOntoLine(line.Origin, target),
                Direction = direction,
            };
        }


        /// <summary>
        /// When ParallelSign of the arc's Z axis against the direction is nonzero, the arc is
        /// returned as a copy. The copy has its origin moved by ProjectPointOntoLine and keeps the
        /// same axes, radius and angles.
        /// </summary>
        public static Curve3 ProjectArcOntoLine(this
            Circle arc, Line2 line)
        {
            if (GeometryExtensions3.ParallelSign(arc.Frame.ZAxis, line.Direction,1E-06) != 0)
                return new Circle
                {
                    Frame = new Frame(
                        ProjectPointOntoLine(
                            arc.Frame.Origin, line), arc.Frame.XAxis, arc.Frame.YAxis,
                        arc.Frame.ZAxis),
                    Radius = arc.Radius,
                    StartAngle = arc.StartAngle,
                    EndAngle = arc.EndAngle
                };
            // Any other orientation converts the circle with CurveExtensions.ToArc and hands it to
            // the general swept-curve projection.
            return ProjectSweptCurveOntoLine(CurveExtensions.ToArc(arc), line);
        }

        public static Curve3 ProjectOffsetCurveOntoLine(this
            Ray circle, Line2 line)
        {
            //circle
            if (GeometryExtensions3.ParallelSign(circle.Normal, line.Direction,1E-06) != 0)
            {
                // The ray is copied with its center moved; Normal and Length are kept.
                return new Ray
                {
                    Center = ProjectPointOntoLine(
                        circle.Center, line),
                    Normal = circle.Normal,
                    Length = circle.Length,
                };
            }

            // Both axes are perpendicular to line.Direction, so the new arc lies in a plane normal
            // to it. Neither cross product is normalized, so their lengths depend on the input
            // lengths and the angle between the vectors.
            var xAxis = GeometryExtensions3.Cross(
                line.Direction, circle.Normal);
            var yAxis = GeometryExtensions3.Cross(
                xAxis, line.Direction);
            // The ray's Length is scaled by |cos| of the angle between Normal and the unit
            // direction. For example, Length 2 at 60° gives 2·0.5 = 1. Perpendicular vectors give
            // 0.
            var scaledLength = circle.Length * Math.Abs(GeometryExtensions3.Dot(circle.Normal, Normalize(line.Direction)));
            // StartAngle receives the unscaled Length and EndAngle the scaled one computed above.
            return new Arc
            {
                Origin = ProjectPointOntoLine(
                    circle.Center, line),
                XAxis = xAxis,
                YAxis = yAxis,
                StartAngle = circle.Length,
                EndAngle = scaledLength
            };
        }

        /// <summary>
        /// Builds a projection along line.Direction from the line and passes it with the arc to
        /// LogUnsupportedTransform. The result is then cast to Curve3, which throws
        /// InvalidCastException for any other non-null type.
        /// </summary>
        public static Curve3 ProjectSweptCurveOntoLine(this
            Arc arc, Line2 line)
        {
            var projection =
                CurveFactory.CreateProjection(line, line.Direction);
            return (Curve3)LogUnsupportedTransform(arc, projection);
        }

        /// <summary>
        /// Projects each endpoint independently. Only Start and End are set, so other properties of
        /// the source segment, such as Flipped, take their defaults on the new segment.
        /// </summary>
        public static Segment ProjectLineOntoLine(this
            Segment segment, Line2 line)
        {
            return new Segment
            {
                Start = ProjectPointOntoLine(segment.Start, line),
                End = ProjectPointOntoLine(segment.End, line)
            };
        }

        /// <summary>
        /// Each control point is projected one by one into a new list in the same order, so the
        /// count still matches Knots and Degree, which are assigned from the source curve.
        /// </summary>
        public static NurbsCurve ProjectCurveGroupOntoLine(this
            NurbsCurve curve, Line2 line)
        {
            return new NurbsCurve
            {
                ControlPoints = curve.ControlPoints.Select(point => point.ProjectPointOntoLine(line))
                    .ToList(),
                Knots = curve.Knots,
                Degree = curve.Degree
            };
        }
        #endregion
    }
}

/*
 * Maps geometry objects through a Pose and offsets curves sideways by a distance. The
 * TransformPoint entry points and OffsetPoint cast their argument to dynamic, so the overload that
 * matches its runtime type is picked at run time. Group-like types rebuild themselves by sending
 * each child back through the same entry points, and a Component with no specific overload reaches
 * a fallback that logs its type name and returns null. The CompositeCurve offset splits a path
 * into pieces and offsets each one through OffsetPoint. It then drops pieces on the wrong side or
 * too near the original, joins neighbours with BlendCurves and merges the chains, reporting
 * failures through Logger.
 */
using Diagnostics;
using Geometry;
using Resources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace App.Geometry
{
    public static partial class GeometryExtensions2
    {
        /// <summary>
        /// Rebuilds the group with the parent and every child mapped through TransformPoint, so
        /// nested members are dispatched again by their own runtime type.
        /// </summary>
        public static ConstraintGroup TransformPointByType(this ConstraintGroup group, Pose pose)
        {
            return new ConstraintGroup(group.Parent.TransformPoint(pose), group.Children.Select(child => child.TransformPoint(pose)).ToList());
        }

        public static NodeList TransformPointByType(this NodeList nodeList, Pose pose)
        {
            return new NodeList { Nodes = nodeList.Nodes.Select(node => node.TransformPoint(pose)).ToList() };
        }

        public static PointIndexSet TransformPointByType(this PointIndexSet pointSet, Pose pose)
        {
            // Each position goes through Reflect with the pose, while Ranges is copied into a new
            // list with the same entries, so the result does not share that list object with the
            // input.
            return new PointIndexSet { Positions = pointSet.Positions.Select(position => position.Reflect(pose)).ToList(), Ranges = pointSet.Ranges.ToList() };
        }

        public static ShapeGroup TransformPointByType(this ShapeGroup shapeGroup, Pose pose)
        {
            return new ShapeGroup { Members = shapeGroup.Members.Select(member => member.TransformPoint(pose)).ToList() };
        }

        public static Component TransformPoint(this Component component, Pose pose)
        {
            // The dynamic cast defers the overload choice to run time: a runtime type with its own
            // TransformPointByType reaches it, and other Component types reach the private
            // fallback below.
            return TransformPointByType((dynamic)component, pose);
        }

        public static Curve2 TransformPoint(this Curve2 curve, Pose pose)
        {
            return TransformPointByType((dynamic)curve, pose);
        }

        public static Element2 TransformPoint(this Element2 element, Pose pose)
        {
            return TransformPointByType((dynamic)element, pose);
        }

        private static Component TransformPointByType(this Component component, Pose pose)
        {
            // The message is completed with the runtime type name so the log shows which type had
            // no overload.
            Logger.ShowError(StringTable.GetCachedText814() + component.GetType().Name);
            return null;
        }

        public static Vector3 Normalize(this Vector3 vector)
        {
            var x = vector.X;
            var y = vector.Y;
            var z = vector.Z; var length = System.Math.Sqrt(x * x + y * y + z * z);
            // A zero-length vector comes back unchanged instead of being divided. Example: (3, 0,
            // 4) has length 5 and becomes (0.6, 0, 0.8).
            return length == 0 ? vector : new Vector3 { X = x / length, Y = y / length, Z = z / length };
        }

        public static Quaternion Normalize(this Quaternion quaternion)
        {
            var x = quaternion.X;
            var y = quaternion.Y;
            var z = quaternion.Z;
            var w = quaternion.W;
            double length = System.Math.Sqrt(x * x + y * y + z * z + w * w);

            // All four components are divided by the four-dimensional length; for example (0, 0,
            // 0, 2) has length 2 and becomes (0, 0, 0, 1).
            return new Quaternion { X = x / length, Y = y / length, Z = z / length, W = w / length };
        }

        public static LineSegment OffsetSideways(this LineSegment segment, double distance, Vector3 normal, bool extend = false, double tolerance = 1e-06, double angleTolerance = 1e-06)
        {
            // Moves the segment by distance along the unit direction of Cross(normal, First −
            // Second), so the sign of distance and the order of the endpoints decide which side it
            // moves to.
            return TranslateBy(segment, Normalize(GeometryExtensions3.Cross(normal, segment.First - segment.Second)) * distance);
        }

        public static CircularArc OffsetSideways(this CircularArc arc, double distance, Vector3 normal, bool extend = false, double tolerance = 1e-06, double angleTolerance = 1e-06)
        {
            // A zero distance returns the input instance itself, not a clone.
            if (distance == 0) return arc;

            var radius = arc.Radius;
            // Without a normal, the GetArcCenter value serves as the normal, so the dot product
            // below compares that value with itself.
            if (normal == null) normal = GeometryExtensions3.GetArcCenter(arc, 1e-06);

            // The sign of the dot product picks growing or shrinking: radius 5 and distance 2 give
            // 7 when it is positive and 3 otherwise; distance 6 on the shrinking side gives −1,
            // which is rejected below.
            if (GeometryExtensions3.Dot(normal, GeometryExtensions3.GetArcCenter(arc, 1e-06)) > 0) radius += distance;
            else radius -= distance;

            // Working on a deep clone leaves the input arc untouched.
            var result = Cloner.DeepClone(arc);

            if (radius > 0)
            {
                result.Radius = radius;
                return result;
            }
            else
            {
                Logger.ShowError(StringTable.GetCachedText815());
                return null;
            }
        }

        public static Circle OffsetSideways(this Circle circle, double distance, Vector3 normal = null, bool extend = false, double tolerance = 1e-06, double angleTolerance = 1e-06)
        {
            if (distance == 0) return circle;

            var angle = circle.Angle;
            if (normal == null) normal = circle.Axis;

            // Angle takes the radius role here. With angle 3, distance −5 and the default normal,
            // a nonzero Axis dotted with itself is positive, angle becomes −2, and the method logs
            // an error and returns null.
            if (GeometryExtensions3.Dot(normal, circle.Axis) > 0) angle += distance;
            else angle -= distance;

            var result = Cloner.DeepClone(circle);

            if (angle > 0)
            {
                result.Angle = angle;
                return result;
            }
            else
            {
                Logger.ShowError(StringTable.GetCachedText816());
                return null;
            }
        }

        public static Polyline OffsetSideways(this Polyline polyline, double distance, Vector3 normal = null, bool extend = false, double tolerance = 1e-06, double angleTolerance = 1e-06)
        {
            // A null or shorter-than-tolerance polyline yields null before the distance is looked
            // at; a zero distance then returns the input instance.
            if (polyline == null || GeometryExtensions3.PathLength(polyline) < tolerance) return null;
            if (distance == 0) return polyline;

            var flags = new VisibilityFlags();
            // BuildOffsetPaths is asked for the one distance and may return several paths; only
            // the first is kept.
            List<Polyline> results = GeometryExtensions.BuildOffsetPaths(polyline, new List<double>
            {
                distance
            }, normal, flags, true, tolerance, angleTolerance);
            // When no path comes back, an empty Polyline with no corners is returned after a
            // warning, not null.
            if (results.Count == 0)
            {
                Logger.ShowWarning(StringTable.GetCachedText817());
                return new Polyline { Corners = new List<Vector3D>() };
            }
            else return results[0];
        }

        public static CompositeCurve OffsetSideways(this CompositeCurve curve, double distance, Vector3 normal = null, bool extend = false, double tolerance = 1e-06, double angleTolerance = 1e-06)
        {
            if (curve == null || GeometryExtensions3.TotalLength(curve) < tolerance) return null;

            if (curve.Curves.All(e => e is LineSegment))
            {
                // A curve made only of straight segments is converted to a Polyline, offset by the
                // Polyline overload, then split back into curves by ToPeriods.
                var offsetPolyline = OffsetSideways((Polyline)curve, distance, normal, extend, tolerance, angleTolerance);
                if (offsetPolyline == null) return null;

                return new CompositeCurve { Curves = GeometryExtensions3.ToPeriods(offsetPolyline).Cast<Curve2>().ToList() };
            }

            List<Curve2> curves = GeometryExtensions3.FlattenInstruments(curve);

            // Circles are closed on their own and cannot be joined at corners. They are offset one
            // by one and appended after the rest, which is offset recursively. The circle offsets
            // are evaluated lazily during AddRange, and a failed circle is left out.
            if (curves.Any(e => e is Circle))
            {
                var offsetCircles = curves.Where(e => e is Circle).Cast<Circle>().Select(e => e.OffsetSideways(distance, normal, extend, tolerance, angleTolerance)).Where(e => e != null);
                var remainder = new CompositeCurve
                {
                    Curves = curves.Where(e => !(e is Circle)).ToList()
                };

                // The recursive offset is skipped for an empty remainder, leaving an empty curve
                // that receives only the circle offsets; a null from the recursion makes the whole
                // result null even when the circles succeeded.
                if (remainder.Curves.Count != 0) remainder = OffsetSideways(remainder, distance, normal, extend, tolerance, angleTolerance);
                if (remainder == null) return null;

                remainder.Curves.AddRange(offsetCircles);
                return remainder;
            }

            // Validity and self-intersection are checked before the zero-distance shortcut, so a
            // curve failing either returns null even for distance 0.
            if (!GeometryExtensions3.IsValid(curve, tolerance))
            {
                Logger.ShowError(StringTable.GetCachedText724());
                return null;
            }

            if (GeometryExtensions3.IsSelfIntersecting(curve, tolerance))
            {
                Logger.ShowError(StringTable.GetCachedText818());
                return null;
            }

            if (distance == 0) return curve;
            var isClosed = GeometryExtensions3.IsClosed2(curve, tolerance);
            // An open curve needs an explicit normal; for a closed one, the ComputeCentroid value
            // serves as the normal.
            if (normal == null)
            {
                if (!isClosed)
                {
                    Logger.ShowError(StringTable.GetCachedText819());
                    return null;
                }

                normal = GeometryExtensions3.ComputeCentroid((Polygon)curve, 1e-06);
            }

            // Large offsets are done in two halves, each running the whole method again with its
            // own length test, so splitting repeats as needed. Example: length 100 and distance 10
            // exceed 5, giving two offsets of 5; a negative distance never passes this test.
            if (distance > 0.05 * GeometryExtensions3.TotalLength(curve))
            {
                var half = OffsetSideways(curve, distance / 2, normal, extend, tolerance, angleTolerance);
                var full = half != null ? OffsetSideways(half, distance / 2, normal, extend, tolerance, angleTolerance) : null;
                return full;
            }

            var result = new CompositeCurve();
            var unitNormal = Normalize(normal);

            var offsetCurves = new List<Curve2>();

            foreach (var segment in curves)
            {
                // OffsetPoint sends each piece to its own overload; pieces that return null are
                // dropped without a message.
                var offsetSegment = segment.OffsetPoint(distance, normal, extend, tolerance, angleTolerance);
                if (offsetSegment != null)
                {
                    offsetCurves.Add(offsetSegment);
                }
            }

            // Each offset piece is tested at its start, end and midpoint: the shift from the
            // nearest original point, crossed with the original tangent there, gives a side
            // direction compared with the unit normal. With a positive distance a piece goes when
            // all three are parallel to it; otherwise, when none is.
            var removedCount = 0;
            for (var i = 0; i < offsetCurves.Count; i++)
            {
                var start = GeometryExtensions3.GetValue(offsetCurves[i]);
                var end = GeometryExtensions3.EndPoint(offsetCurves[i]);
                var middle = GeometryExtensions3.PointAt(offsetCurves[i], 0.5);
                var closestStart = GeometryExtensions3.ClosestPoint(curve, start);
                var closestEnd = GeometryExtensions3.ClosestPoint(curve, end);
                var closestMiddle = GeometryExtensions3.ClosestPoint(curve, middle);

                var tangentStart = GeometryExtensions3.FindEdgeCrossing(curve, closestStart, tolerance);
                var tangentEnd = GeometryExtensions3.FindEdgeCrossing(curve, closestEnd, tolerance);
                var tangentMiddle = GeometryExtensions3.FindEdgeCrossing(curve, closestMiddle, tolerance);

                var shiftStart = start - closestStart;
                var shiftEnd = end - closestEnd;
                var shiftMiddle = middle - closestMiddle;

                var sideStart = Normalize(GeometryExtensions3.Cross(tangentStart, shiftStart));
                var sideEnd = Normalize(GeometryExtensions3.Cross(tangentEnd, shiftEnd));
                var sideMiddle = Normalize(GeometryExtensions3.Cross(tangentMiddle, shiftMiddle));

                if (distance > 0)
                {
                    if (GeometryExtensions3.IsParallel(sideStart, unitNormal, tolerance) && GeometryExtensions3.IsParallel(sideEnd, unitNormal, tolerance) && GeometryExtensions3.IsParallel(sideMiddle, unitNormal, tolerance))
                    {
                        // Stepping i back after RemoveAt makes the loop test the piece that slid
                        // into this index.
                        offsetCurves.RemoveAt(i);
                        i--;
                        removedCount++;
                        continue;
                    }
                }
                else if (!GeometryExtensions3.IsParallel(sideStart, unitNormal, tolerance) && !GeometryExtensions3.IsParallel(sideEnd, unitNormal, tolerance) && !GeometryExtensions3.IsParallel(sideMiddle, unitNormal, tolerance))
                {
                    offsetCurves.RemoveAt(i);
                    i--;
                    removedCount++;
                }
            }

            // All is true on an empty list, so this path also runs when every piece was dropped:
            // the original is resampled as a polyline and offset as a whole, skipping the joining
            // below.
            if (offsetCurves.All(e => e is LineSegment))
            {
                var sampled = new Polyline { Corners = GeometryExtensions3.SamplePoints((Polygon)curve, 1e-06, 1e-06) };
                result.Curves.AddRange(GeometryExtensions3.ToPeriods(OffsetSideways(sampled, distance, normal, extend, tolerance, angleTolerance)));
                return result;
            }

            // Neighbouring pieces are joined in order, and the last joins the first only for a
            // closed curve; BlendCurves returns the joined stretch as curves that replace the
            // pair.
            var miterFailed = false;
            for (var j = 0; j < offsetCurves.Count; j++)
            {
                int next;
                if (j == offsetCurves.Count - 1)
                {
                    if (isClosed) next = 0;
                    else break;
                }
                else next = j + 1;

                var joined = BlendCurves(offsetCurves[j], offsetCurves[next], extend, true, false, tolerance, 1e-06);

                // If the pair cannot be joined, the following piece is dropped and the current one
                // is joined to the piece after it. When that index passes the end of the list, it
                // wraps to the start for a closed curve and stops the joining for an open one.
                if (joined == null)
                {
                    offsetCurves.RemoveAt(next);
                    // Removing index 0 shifts the current piece down one place, so j follows it.
                    if (next == 0) j--;
                    if (next == offsetCurves.Count && !isClosed) { miterFailed = true; break; }
                    if (next == offsetCurves.Count) next = 0;
                    joined = BlendCurves(offsetCurves[j], offsetCurves[next], extend, true, false, tolerance, 1e-06);
                }

                if (joined != null)
                {
                    if (next != 0)
                    {
                        offsetCurves.RemoveRange(j, 2);
                        offsetCurves.InsertRange(j, joined.Curves);
                    }
                    else
                    {
                        offsetCurves.RemoveAt(j);
                        offsetCurves.RemoveAt(0);
                        offsetCurves.InsertRange(j - 1, joined.Curves);
                    }

                    // After the loop increment, j lands on the last curve of the inserted stretch,
                    // which is then joined with its neighbour. Example: j = 2 and a three-curve
                    // join fill indexes 2 to 4; j becomes 3, then 4.
                    j = j + joined.Curves.Count - 2;
                }
                else miterFailed = true;
            }

            for (var k = 0; k < offsetCurves.Count; k++)
            {
                // A piece is too close when its midpoint, plus tolerance, is nearer the original
                // than |distance| by Length, and its start or end is as well. Such a piece is
                // bridged: its neighbours before and after, wrapping around, are blended and the
                // three are replaced by the result.
                if (GeometryExtensions3.Length(GeometryExtensions3.PointAt(offsetCurves[k], 0.5), curve) + tolerance < Math.Abs(distance) &&
                    (GeometryExtensions3.Length(GeometryExtensions3.GetValue(offsetCurves[k]), curve) + tolerance < Math.Abs(distance) ||
                     GeometryExtensions3.Length(GeometryExtensions3.EndPoint(offsetCurves[k]), curve) + tolerance < Math.Abs(distance)))
                {
                    var bridged = BlendCurves(offsetCurves[(k - 1 + offsetCurves.Count) % offsetCurves.Count], offsetCurves[(k + 1) % offsetCurves.Count], extend, true, false, tolerance, 1e-06);
                    if (bridged != null)
                    {
                        if (k == 0)
                        {
                            // The piece before index 0 is at the end of the list, so the first two
                            // pieces and the last one are removed.
                            offsetCurves.RemoveRange(0, 2);
                            offsetCurves.RemoveAt(offsetCurves.Count - 1);
                            offsetCurves.InsertRange(0, bridged.Curves);
                            k = bridged.Curves.Count - 1;
                        }
                        else if (k == offsetCurves.Count - 1)
                        {
                            offsetCurves.RemoveRange(k - 1, 2);
                            offsetCurves.RemoveAt(0);
                            offsetCurves.InsertRange(offsetCurves.Count, bridged.Curves);
                            k = offsetCurves.Count - 1;
                        }
                        else
                        {
                            offsetCurves.RemoveRange(k - 1, 3);
                            offsetCurves.InsertRange(k - 1, bridged.Curves);
                            // After the loop increment, checking resumes at the last bridged
                            // curve.
                            k = k - 3 + bridged.Curves.Count;
                        }
                    }

                    if (offsetCurves.Count < 1)
                    {
                        Logger.HideProgress();
                        Logger.ShowError(StringTable.GetCachedText820());
                        return null;
                    }

                    // The piece is counted as removed even when the bridge failed and it stays in
                    // the list.
                    removedCount++;
                }
            }

            Logger.HideProgress();

            if (miterFailed) Logger.ShowWarning(StringTable.GetCachedText821());

            if (offsetCurves.Count == 0)
            {
                Logger.ShowError(StringTable.GetCachedText820());
                return null;
            }

            var merged = GeometryExtensions.MergeCloseChains(offsetCurves, tolerance);
            // When the pieces merge into one chain that chain becomes the result; otherwise the
            // unmerged pieces are returned with a warning.
            if (merged.Count == 1) result = merged[0];
            else
            {
                result.Curves = offsetCurves;
                Logger.ShowWarning(StringTable.GetCachedText822());
            }

            if (removedCount > 0) Logger.ShowWarning(StringTable.GetCachedText823() + removedCount + StringTable.GetCachedText824());

            // Crossings with itself or with the original only raise a warning, and an open result
            // from a closed input only logs an error; in both cases the result is still returned.
            if (GeometryExtensions3.IsSelfIntersecting(result, tolerance) || GeometryExtensions3.IntersectPaths(result, curve, tolerance).Count != 0)
                Logger.ShowWarning(StringTable.GetCachedText825());

            if (isClosed && !GeometryExtensions3.IsClosed2(result, tolerance))
                Logger.ShowError(StringTable.GetCachedText826());

            return result;
        }

        public static Curve2 OffsetPoint(this Curve2 curve, double distance, Vector3 normal = null, bool extend = false, double tolerance = 1e-06, double angleTolerance = 1e-06)
        {
            // Choosing the overload by runtime type lets the composite offset treat mixed segment,
            // arc and circle pieces through one call.
            return OffsetSideways((dynamic)curve, distance, normal, extend, tolerance, angleTolerance);
        }
    }
}

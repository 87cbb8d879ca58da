/*
 * Extension methods that convert, split, join and normalize geometry: Curve3 and Surface values
 * are handed to a TransformBy overload chosen at runtime through dynamic dispatch, and identity
 * PickCurve overloads are reached the same way. Most of the file is standalone routines that cut
 * polylines, paths, NURBS curves, circular arcs and segments at given parameters or points, or
 * reorder mesh faces. The routines share no state. They do share one tolerance convention: minGap
 * is a distance, and most routines square it once to compare against squared distances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contouring.Text;
using Diagnostics2;
using Geometry.Model;

namespace Geometry
{
    /// <summary>
    /// 各種クラスに拡張エクステンションメソッドを作成する
    /// </summary>
    public static partial class CurveExtensions2
    {
        /// <summary>
        /// Casting to dynamic makes TransformBy's overload be chosen from the runtime type of that;
        /// if no overload accepts it the runtime binder throws, and a result that is not a Curve3
        /// fails the implicit conversion on return.
        /// </summary>
        public static Curve3 ConvertToCurve(this Curve3 that, Point2 basePoint, Vector vector) => TransformBy((dynamic)that, basePoint, vector);

        /// <summary>
        /// Same runtime overload selection as ConvertToCurve, with the result converted to Surface.
        /// </summary>
        public static Surface ConvertToSurface(this Surface that, Point2 basePoint, Vector vector) => TransformBy((dynamic)that, basePoint, vector);

        /// <summary>
        /// Logs an error naming the runtime type of the shape and returns null, so callers receive
        /// null rather than an exception.
        /// </summary>
        private static Shape ReportUnsupported(this Shape that, Point2 basePoint, Vector vector)
        {
            Logger.LogError(StringTable.Text792() + that.GetType().Name);
            return null;
        }

        /// <summary>
        /// Returns the second argument unchanged; the receiver plays no part in the result.
        /// </summary>
        public static Point2 PickPoint(this Point2 that, Point2 that2) => that2;

        /// <summary>
        /// Each PickCurve overload returns that2 unchanged; the receiver's type only decides which
        /// overload runs, which matters when PickCurveDynamic dispatches on it.
        /// </summary>
        public static Curve3 PickCurve(this Segment that, Curve3 that2) => that2;

        public static Curve3 PickCurve(this Circle that, Curve3 that2) => that2;

        public static Curve3 PickCurve(this Ray that, Curve3 that2) => that2;

        public static Curve3 PickCurve(this Arc that, Curve3 that2) => that2;

        public static Curve3 PickCurve(this NurbsCurve that, Curve3 that2) => that2;

        public static Curve3 PickCurve(this Polyline that, Curve3 that2) => that2;

        public static Curve3 PickCurve(this Path2 that, Curve3 that2) => that2;

        #region Misc.

        /// <summary>
        /// The overload is chosen from the runtime type of that among the listed PickCurve
        /// overloads; a type matching none of them makes the runtime binder throw.
        /// </summary>
        public static Curve3 PickCurveDynamic(this Curve3 that, Curve3 that2) => PickCurve((dynamic)that, that2);

        /// <summary>
        /// A null receiver or list returns the receiver untouched. Otherwise every element must be
        /// a Group (the cast throws if not) and its Outer becomes an inner curve; the result keeps
        /// the receiver's outer but replaces its existing inners with these.
        /// </summary>
        public static Group AddSegments(this Group that, List<RecordContracts.Shape> newPts)
        {
            if (that == null || newPts == null) return that;
            List<Curve3> ptList = newPts.Cast<Group>().Select<Group, Curve3>(p => p.Outer).ToList();
            return new Group(that.Outer, ptList);
        }

        public static Group AppendSimplified(this Group that, IEnumerable<RecordContracts.Coordinate> nurbsObj)
        {
            // A null receiver, or a null or empty sequence, returns the receiver; otherwise every
            // element is cast to Curve3.
            if (that == null || nurbsObj == null || !nurbsObj.Any()) return that;
            // Only the first chain produced by MergeChains at tolerance 1e-6 is used as the new
            // outer curve; the receiver's inners are carried over unchanged.
            var crvDowel = GeometryExtensions2.MergeChains(nurbsObj.Cast<Curve3>().ToList(), 1e-6).First();
            return new Group(crvDowel, that.Inners);
        }

        public static Polyline SimplifyPolygon(this Polyline that, double minGap = 1e-6, double threshold = 1e-6)
        {
            // Closedness is recorded before the vertices are extracted so that the closing vertex
            // can be re-appended after merging.
            var isClosed = GeometryExtensions3.IsClosed2(that, minGap);

            var vertices = GeometryExtensions3.GetVertices((Curve2)that, minGap, threshold);

            // Neighbouring vertices closer than minGap collapse to one; after a merge i steps back
            // so the merged point is compared with the following vertex. Example: A, A', B with A'
            // near A gives A, B at i = 1, then i returns to 1 and A is compared with B. The bound
            // stops at pairs ending before the last vertex.
            for (var i = 1; i < vertices.Count - 1; i++)
            {
                var pLine = GeometryExtensions2.RemoveDuplicatePoints(new List<Point2> { vertices[i - 1], vertices[i] }, minGap);
                if (pLine.Count == 1)
                {
                    vertices.RemoveRange(i - 1, 2);
                    vertices.Insert(i - 1, pLine[0]);
                    i--;
                }
            }

            // If merging leaves fewer than two vertices, the original polyline is returned instead
            // of a degenerate one.
            if (vertices.Count < 2)
                return that;

            if (isClosed)
                vertices.Add(vertices[0]);

            // The result is a new Polyline on which only Vertices is set.
            var resultPline = new Polyline();
            resultPline.Vertices = vertices;
            return resultPline;
        }

        /// <summary>
        /// Greedily chains segments into one path starting from the first segment. Each pass scans
        /// the remaining segments for one touching the chain within minGap, checking in order:
        /// chain end to its start, chain end to its end, chain start to its end, chain start to its
        /// start. Reversal keeps direction continuous. Example: a chain ending at (1,0) and a
        /// segment from (2,0) to (1,0) is appended reversed, running (1,0) to (2,0). A pass that
        /// finds nothing throws, so disconnected input fails.
        /// </summary>
        public static Path2 JoinSegments(this Path2 that, double minGap = 1e-6)
        {
            if (that.Segments.Count < 2) return that;

            // The segments are copied into a working list, so the receiver's Segments is never
            // modified; fewer than two segments return the receiver itself.
            var vertices = that.Segments.ToList();
            var result = new Path2 { Segments = new List<Curve3> { vertices[0] } };
            vertices.RemoveAt(0);
            // Squaring the tolerance lets distances be compared without square roots; minGap 1e-3
            // gives a threshold of 1e-6.
            var sqThreshold = minGap * minGap;

            while (vertices.Count > 0)
            {
                var currStart = GeometryExtensions3.GetStartPoint(result);
                var currEnd = GeometryExtensions3.ComputeEndpoint(result);
                var finded = false;
                for (var i = 0; i < vertices.Count; i++)
                {
                    var nextStart = GeometryExtensions3.GetFirstPoint(vertices[i]);
                    var nextEnd = GeometryExtensions3.GetLastPoint(vertices[i]);

                    if (GeometryExtensions3.SquaredDistance(currEnd, nextStart) < sqThreshold)
                    {
                        result.Segments.Add(vertices[i]);
                        vertices.RemoveAt(i);
                        finded = true;
                        break;
                    }

                    if (GeometryExtensions3.SquaredDistance(currEnd, nextEnd) < sqThreshold)
                    {
                        result.Segments.Add(ReverseCurve(vertices[i]));
                        vertices.RemoveAt(i);
                        finded = true;
                        break;
                    }

                    if (GeometryExtensions3.SquaredDistance(currStart, nextEnd) < sqThreshold)
                    {
                        result.Segments.Insert(0, vertices[i]);
                        vertices.RemoveAt(i);
                        finded = true;
                        break;
                    }

                    if (GeometryExtensions3.SquaredDistance(currStart, nextStart) < sqThreshold)
                    {
                        result.Segments.Insert(0, ReverseCurve(vertices[i]));
                        vertices.RemoveAt(i);
                        finded = true;
                        break;
                    }
                }
                if (!finded) throw new Exception(StringTable.Text793());
            }
            return result;
        }

        public static void NormalizeFaces(this Mesh2 that)
        {
            // A face whose Vertex4 is -1 is treated as a triangle; otherwise all four indices take
            // part.
            for (var i = 0; i < that.Faces.Count; i++)
            {
                var mListInfo = that.Faces[i];
                var itemList = new List<int> { mListInfo.Vertex1, mListInfo.Vertex2, mListInfo.Vertex3 };
                if (mListInfo.Vertex4 != -1) itemList.Add(mListInfo.Vertex4);
                var min = itemList.Min();
                var minIndex = itemList.IndexOf(min);
                // ListItemMove receives the position of the smallest index, and the first three or
                // four entries of its result are written back into the face.
                itemList = ElementFactory.ListItemMove<int>(itemList, minIndex);
                mListInfo.Vertex1 = itemList[0];
                mListInfo.Vertex2 = itemList[1];
                mListInfo.Vertex3 = itemList[2];
                if (mListInfo.Vertex4 != -1) mListInfo.Vertex4 = itemList[3];
            }
            // Faces are then sorted by Vertex1, Vertex3, Vertex2 and Vertex4, in that order, and
            // replace the previous list.
            that.Faces = that.Faces.OrderBy(p => p.Vertex1).ThenBy(p => p.Vertex3).ThenBy(p => p.Vertex2).ThenBy(p => p.Vertex4).ToList();
        }

        /// <summary>
        /// A null curve logs an error and returns null, and an empty parameter list returns the
        /// curve alone. The caller's list is never altered, because every path that later removes
        /// from it first reassigns it to a new sorted list.
        /// </summary>
        public static List<NurbsCurve> SplitAtParameters(this NurbsCurve that, List<double> splitDouble, bool isReverse = true, double minGap = 1e-6)
        {
            var thisNurbs = that;
            if (thisNurbs == null)
            {
                Logger.LogError(StringTable.Text794());
                return null;
            }
            if (splitDouble.Count == 0) return new List<NurbsCurve> { thisNurbs };
            if (splitDouble.Count > 1) splitDouble = splitDouble.OrderBy(p => p).ToList();
            var mDegree = GeometryExtensions3.GetSpanCount(thisNurbs);
            // When isReverse is true every value is measured back from mDegree, so t = 0.3 with
            // mDegree = 3 becomes 2.7; the values are sorted again so they stay ascending.
            if (isReverse) splitDouble = splitDouble.Select(dParam => mDegree - dParam).OrderBy(p => p).ToList();

            #region Resort nurbs

            // A closed curve is first passed through TrimCurve at the first parameter, which is
            // then consumed; with only one parameter, the trimmed curve alone is returned after a
            // warning.
            if (GeometryExtensions3.IsClosed(thisNurbs, 1e-6))
            {
                thisNurbs = TrimCurve(thisNurbs, splitDouble[0], false, minGap);
                if (splitDouble.Count == 1)
                {
                    Logger.LogWarning(StringTable.Text795());
                    return new List<NurbsCurve> { thisNurbs };
                }
                splitDouble.RemoveAt(0);
            }

            #endregion Resort nurbs

            // Control points and weights are combined into rows for knot insertion; Second is kept
            // so that Dehomogenize can split them back apart.
            var weightedRows = CurveExtensions.ToWeightedRows(thisNurbs.ControlPoints, thisNurbs.Weights);
            var flag = weightedRows.Second;
            var mPts2D = weightedRows.First;
            var kList = thisNurbs.Knots;

            var prepared = RemoveLoops(mPts2D, kList, mDegree);
            mPts2D = prepared.First;
            kList = prepared.Second;

            // Each parameter is inserted until its multiplicity reaches mDegree. Example: with
            // mDegree 3 and t already present once, times is 2.
            foreach (var t in splitDouble)
            {
                var times = mDegree - GeometryExtensions3.GetKnotMultiplicity(kList, t);
                var inserted = InsertKnot(mDegree, kList, mPts2D, t, times);
                mPts2D = inserted.Second;
                kList = inserted.First;
            }

            var resultNurbs = new List<NurbsCurve>();
            var knotsStart = 0;
            var ptsStart = 0;
            var offsets = GeometryExtensions3.GetKnotDomain(kList, mDegree);

            foreach (var t in splitDouble)
            {
                // double.Epsilon is the smallest positive double, so this effectively skips any
                // parameter at or beyond either end of the knot domain.
                if (t - double.Epsilon <= offsets[0] || t + double.Epsilon >= offsets[1]) continue;
                // The knots from knotsStart up to splitIndex, and the control points from ptsStart
                // up to sPtsIndex, form one piece. Example: mDegree 3 and splitIndex 7 give knots
                // [knotsStart, 7) and points ending before index 5. The next piece starts at knot
                // 4 and point 4, so adjacent pieces share one control point.
                var splitIndex = GeometryExtensions3.FindKnotSpan(kList, mDegree, t) + 1;
                var rKnots = new List<double>();
                for (var i = knotsStart; i < splitIndex; i++) rKnots.Add(kList[i]);
                var sPtsIndex = splitIndex - mDegree + 1;

                var pts = CurveExtensions.Dehomogenize(mPts2D.GetRange(ptsStart, sPtsIndex - ptsStart), flag);

                resultNurbs.Add(new NurbsCurve { Knots = rKnots, ControlPoints = pts.First, Weights = pts.Second });
                knotsStart = splitIndex - mDegree;
                ptsStart = sPtsIndex - 1;
            }
            // Whatever follows the last split becomes the final piece, giving one more curve than
            // the number of parameters actually used.
            var mKnotsSpl = new List<double>();
            for (var i = knotsStart; i < kList.Count; i++) mKnotsSpl.Add(kList[i]);

            var ptsSpline = CurveExtensions.Dehomogenize(mPts2D.GetRange(ptsStart, mPts2D.Count - ptsStart), flag);

            resultNurbs.Add(new NurbsCurve { Knots = mKnotsSpl, ControlPoints = ptsSpline.First, Weights = ptsSpline.Second });
            return resultNurbs;
        }

        public static List<Circle> SplitArc(this Circle that, List<Point2> ptLists, double minGap = 1e-6)
        {
            // Without points the arc is returned alone in a new list.
            if (!ptLists.Any())
                return new List<Circle> { that };

            var arcs = new List<Circle>();
            var ipts = new List<Point2>();
            var sqThreshold = minGap * minGap;

            var rot = GeometryExtensions2.ToAxis(that, 1e-6);

            // 1st, check the distance between circle and points.
            foreach (var pt in ptLists)
            {
                // The projected point, not the input point, is what is kept. Input points are
                // accepted only when they lie close enough to the circle both along and across the
                // radial line.
                var projRadial = ProjectPointOntoLine(pt, rot);

                // distance from pt to its radial point of circle
                var dSq = GeometryExtensions3.SquaredDistance(projRadial, pt);

                // too far away, so skip this one.
                if (dSq > sqThreshold) continue;

                var r = Math.Abs(GeometryExtensions3.Distance(projRadial, rot.Origin) - that.Radius);

                // too far away, we think it is not a intersection points
                if (r > minGap) continue;

                if (dSq + r * r > sqThreshold) continue;

                ipts.Add(projRadial);
            }

            if (ipts.Count > 0)
            {
                // A diameter below minGap returns null. The check also keeps the Asin argument
                // below at most 1.
                if (that.Radius * 2.0 < minGap)
                {
                    Logger.LogError(StringTable.Text796());
                    return null;
                }
                // dGap is the angle subtended by a chord of length minGap. Example: radius 1 and
                // minGap 1e-6 give about 1e-6 radians.
                var dGap = 2 * Math.Asin(minGap / 2.0 / that.Radius);

                // A span beyond a full turn only logs a warning; splitting continues.
                if (Math.Abs(GeometryExtensions3.ArcSpan(that)) > Math.PI * 2.0 + dGap) // Check whether it is a complete circle
                    Logger.LogWarning(StringTable.Text797());

                var nStart = that.StartAngle;
                var nEnd = that.EndAngle;

                // The angles are ordered into minOffset and maxOffset so that every split angle
                // can be tested against one ascending range.
                var clockwise = nStart < nEnd;
                double minOffset;
                double maxOffset;
                if (clockwise)
                {
                    minOffset = nStart;
                    maxOffset = nEnd;
                }
                else
                {
                    minOffset = nEnd;
                    maxOffset = nStart;
                }

                var paramLists = new List<double>();

                // Each angle is shifted by whole turns into the range. An angle within dGap of an
                // end, before or during shifting, is set to MaxValue or MinValue so that the range
                // test rejects it. Example: range 0 to pi gives -pi/2 a value of 3pi/2, which is
                // dropped; -1e-9 with dGap 1e-6 is also dropped.
                foreach (var pt in ipts)
                {
                    var param = GeometryExtensions3.SignedArcAngle(that.Frame.XAxis, pt - that.Frame.Origin, that.Frame.ZAxis);
                    if (param < minOffset) // Complete circle need to add 2 Pi (360角) , new parameter must be in "minOffset ~ maxOffset"
                    {
                        do
                        {
                            if (minOffset - param < dGap)
                            {
                                param = double.MaxValue;
                                break;
                            }
                            param += Math.PI * 2.0;
                        } while (param < minOffset);

                        if (param < maxOffset && maxOffset - param > dGap)
                            paramLists.Add(param);
                    }
                    else if (param > maxOffset)
                    {
                        do
                        {
                            if (param - maxOffset < dGap)
                            {
                                param = double.MinValue;
                                break;
                            }
                            param -= Math.PI * 2.0;
                        } while (param > maxOffset);
                        if (param > minOffset && param - minOffset > dGap)
                            paramLists.Add(param);
                    }
                    else
                    {
                        if (param - minOffset > dGap && maxOffset - param > dGap)
                            paramLists.Add(param);
                    }
                }

                if (paramLists.Count == 0)
                    return new List<Circle> { that };

                // Angles closer than dGap are grouped by ClusterValues, then the range ends are
                // added. For a reversed arc the list is reversed so that each piece runs in the
                // original arc's direction. Example: 0 to pi split at pi/2 gives arcs 0 to pi/2
                // and pi/2 to pi.
                paramLists = ClusterValues(paramLists, dGap);
                paramLists.Insert(0, minOffset);
                paramLists.Add(maxOffset);

                if (!clockwise)
                    paramLists.Reverse();

                for (int i = 1; i < paramLists.Count; i++)
                {
                    // Every piece reuses the source arc's Frame and Radius.
                    arcs.Add(new Circle
                    {
                        Frame = that.Frame,
                        Radius = that.Radius,
                        StartAngle = paramLists[i - 1],
                        EndAngle = paramLists[i]
                    });
                }
            }
            else
            {
                arcs.Add(that);
            }
            return arcs;
        }

        public static List<Curve3> SplitCircle(this Ray that, List<Point2> ptLists, double minGap = 1e-6)
        {
            var arcs = new List<Curve3>();
            var ipts = new List<Point2>();
            // Only points within minGap of the receiver are kept, then duplicates are removed and
            // the rest passed through SimplifyByThreshold.
            foreach (var pt in ptLists)
                if (GeometryExtensions3.IsNear(pt, that, minGap))
                    ipts.Add(pt);
            ipts = GeometryExtensions2.RemoveDuplicatePoints(ipts, minGap);
            ipts = GeometryExtensions2.SimplifyByThreshold(ipts, that, 1e-6, 1e-6);
            var arcOrigin = that.Center;
            var pStart = GeometryExtensions3.GetStartPoint(that) - that.Center;
            var normal = that.Normal;
            // The frame's x axis points from Center to the start point and its y axis toward the
            // point at fraction 0.25. The radius is taken from Length as it stands.
            var plane = new Defaults.Frame(that.Center, Normalize(pStart), Normalize(GeometryExtensions3.PointAtFraction(that, 0.25) - arcOrigin), normal);

            var nArc = new Circle
            {
                Frame = plane,
                Radius = that.Length
            };

            if (ipts.Count == 0)
            {
                arcs.Add(that);
                return arcs;
            }

            if (ipts.Count == 1)
            {
                var nTemp = nArc;
                var ptTemp = ipts[0] - that.Center;
                // Adding 2pi before the modulo maps a negative angle into [0, 2pi); for example
                // -pi/2 becomes 3pi/2.
                var parameterStart = (2 * Math.PI + GeometryExtensions3.SignedArcAngle(pStart, ptTemp, normal)) % (2 * Math.PI);
                var parameterEnd = 2 * Math.PI;
                // With one point the result is a single full-turn arc, rotated so that it begins
                // at that point.
                nTemp = Rotate(nTemp, arcOrigin, normal, parameterStart);
                nTemp.StartAngle = 0.0;
                nTemp.EndAngle = parameterEnd;
                arcs.Add(nTemp);
            }
            else
            {
                // Each point pairs with the next, and the last with the first, giving one arc per
                // point. Each arc is rotated to start at its point and sweeps the non-negative
                // angle to the next.
                for (int i = 0; i < ipts.Count; i++)
                {
                    var nTemp = nArc;
                    var ptTempStart = ipts[i] - that.Center;
                    var ptTempEnd = ipts[(i + 1) % ipts.Count] - that.Center;

                    var parameterStart = (2 * Math.PI + GeometryExtensions3.SignedArcAngle(pStart, ptTempStart, normal)) % (2 * Math.PI);
                    var parameterEnd = (2 * Math.PI + GeometryExtensions3.SignedArcAngle(ptTempStart, ptTempEnd, normal)) % (2 * Math.PI);

                    nTemp = Rotate(nTemp, arcOrigin, normal, parameterStart);
                    nTemp.StartAngle = 0.0;
                    nTemp.EndAngle = parameterEnd;
                    arcs.Add(nTemp);
                }
            }
            return arcs;
        }

        public static List<Segment> SplitLine(this Segment that, List<Point2> ptLists, double minGap = 1e-6)
        {
            var lines = new List<Segment>();
            // The endpoints always seed the list, so only points farther than minGap from both
            // ends and within minGap of the segment can add a split.
            var ipts = new List<Point2>() { that.Start, that.End };
            var sqThreshold = minGap * minGap;
            foreach (var pt in ptLists)
                if (GeometryExtensions3.SquaredDistance(pt, that.Start) > sqThreshold &&
                    GeometryExtensions3.SquaredDistance(pt, that.End) > sqThreshold &&
                    GeometryExtensions3.SquaredDistance(pt, that, false) <= sqThreshold)
                    ipts.Add(pt);
            // With no interior point the segment is returned alone. Otherwise the points are
            // deduplicated, ordered by SortPointsByGradient, and consecutive points become
            // segments. Example: (0,0), (3,0), (5,0), (10,0) in that order give three segments.
            if (ipts.Count > 2)
            {
                ipts = GeometryExtensions2.RemoveDuplicatePoints(ipts, minGap);
                ipts = GeometryExtensions2.SortPointsByGradient(ipts, that, minGap, 1e-6);
                for (int i = 0; i < ipts.Count - 1; i++) lines.Add(new Segment { Start = ipts[i], End = ipts[i + 1] });
            }
            else
            {
                lines.Add(that);
            }
            return lines;
        }
        #endregion Misc.
    }
}

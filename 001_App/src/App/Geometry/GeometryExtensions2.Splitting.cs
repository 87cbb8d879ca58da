/*
 * Splits and reorders curves and point data. Dynamic dispatch sends a curve or element to the
 * overload that matches its runtime type. The splitting methods cut a parametric spline at
 * parameter values, and cut an arc, circle or line segment at the given points that lie on it
 * within tolerance v. OrderChain puts loose curves end to end, SimplifyPolygon merges
 * near-duplicate polyline vertices, and SortBySides puts index ranges into one canonical order.
 * None of these methods keeps state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using Diagnostics;
using Geometry;
using Mechanics;
using Records4;
using Resources;

namespace App.Geometry
{
    public static partial class GeometryExtensions2
    {
        /// <summary>
        /// The cast to dynamic makes the compiler pick the ConvertByType overload at run time from
        /// the concrete type of curve, not from its declared Curve2 type; the Component overload
        /// below catches types that have no closer match.
        /// </summary>
        public static Curve2 DynamicInvokeConvert(this Curve2 curve, Vector3D point, Vector3 vector)
        {
            return ConvertByType((dynamic)curve, point, vector);
        }

        /// <summary>
        /// Same runtime dispatch as the Curve2 version, keyed on the concrete type of element.
        /// </summary>
        public static Element2 DynamicInvokeConvert(this Element2 element, Vector3D point, Vector3 vector)
        {
            return ConvertByType((dynamic)element, point, vector);
        }

        /// <summary>
        /// Fallback for unmatched types: it logs the runtime type name and returns null, so callers
        /// of DynamicInvokeConvert must handle a null result.
        /// </summary>
        private static Component ConvertByType(this Component component, Vector3D point, Vector3 vector)
        {
            Logger.Log(StringTable.GetCachedText843() + component.GetType().Name);
            return null;
        }

        /// <summary>
        /// Each ApplyOffsetByType overload returns target unchanged; src is used only to choose the
        /// overload.
        /// </summary>
        public static Vector3D ApplyOffsetByType(this Vector3D src, Vector3D target)
        {
            return target;
        }
        public static Curve2 ApplyOffsetByType(this LineSegment src, Curve2 target)
        {
            return target;
        }
        public static Curve2 ApplyOffsetByType(this CircularArc src, Curve2 target)
        {
            return target;
        }
        public static Curve2 ApplyOffsetByType(this Circle src, Curve2 target)
        {
            return target;
        }
        public static Curve2 ApplyOffsetByType(this Ellipse2 src, Curve2 target)
        {
            return target;
        }
        public static Curve2 ApplyOffsetByType(this ParametricCurve src, Curve2 target)
        {
            return target;
        }
        public static Curve2 ApplyOffsetByType(this Polyline src, Curve2 target)
        {
            return target;
        }
        public static Curve2 ApplyOffsetByType(this CompositeCurve src, Curve2 target)
        {
            return target;
        }

        public static Curve2 ApplyOffset(this Curve2 src, Curve2 target)
        {
            // Dispatches on the runtime type of src; every overload shown returns target, so for
            // those types the result is target itself.
            return ApplyOffsetByType((dynamic)src, target);
        }

        public static ConstraintGroup WithVertices(this ConstraintGroup group, List<IPersistable> items)
        {
            // A null group or list returns group as it is, with no copy made.
            if (group == null || items == null)
            {
                return group;
            }
            // Cast throws InvalidCastException if any item is not a ConstraintGroup; each item
            // contributes its Parent, and the list fills the constructor slot that WithFirstVertex
            // fills from Children.
            List<Curve2> @internal = ( from x in items.Cast<ConstraintGroup>()
                                  select x.Parent).ToList<Curve2>();
            return new ConstraintGroup(group.Parent, @internal);
        }

        public static ConstraintGroup WithFirstVertex(this ConstraintGroup geometry, IEnumerable<Contact> entityNumbers)
        {
            // Null or empty contacts give back the input group unchanged.
            if (geometry == null || entityNumbers == null || !entityNumbers.Any()) return geometry;
            // The contacts are merged into chains with tolerance 1e-06, and only the first chain
            // becomes the new parent; First() throws if the merge yields no chain.
            Curve2 cutter = GeometryExtensions.MergeCloseChains(entityNumbers.Cast<Curve2>().ToList(), 1e-06).First();
            return new ConstraintGroup( cutter, geometry.Children);
        }

        public static Polyline SimplifyPolygon(this Polyline polyline, double v = 1E-06, double secondTolerance = 1E-06)
        {
            // Closure is read from the original polyline before its vertices are merged, so it can
            // be restored after merging.
            bool flag = GeometryExtensions3.IsClosed2(polyline, v);
            List<Vector3D> @internal = GeometryExtensions3.GetVertices((Contour)polyline, v, secondTolerance);
            // Compares each vertex with its predecessor. When CollapseClusters returns one point,
            // the pair is replaced by that point and i steps back, so the merged point is compared
            // with the next vertex. Example: A, A', B with A' within v of A gives M, B. Pairs run
            // only up to i = Count-2, so the last vertex is left as it is.
            for (int i = 1; i < @internal.Count - 1; i++)
            {
                List<Vector3D> merged = GeometryExtensions.CollapseClusters(new List<Vector3D>() { @internal[i - 1], @internal[i] }, v);
                if (merged.Count == 1)
                {
                    @internal.RemoveRange(i - 1, 2);
                    @internal.Insert(i - 1, merged[0]);
                    i--;
                }
            }
            // Fewer than two vertices cannot form a polyline, so the input is returned unchanged.
            if (@internal.Count < 2)
            {
                return polyline;
            }
            if (flag)
            {
                // Appends the first vertex again so the new closed polyline ends where it starts.
                @internal.Add(@internal[0]);
            }
            return new Polyline()
            {
                Corners  = @internal
            };
        }

        /// <summary>
        /// Greedy chaining: the chain starts with the first curve, and each pass attaches the first
        /// remaining curve that has an end within v of either chain end. The input's Curves list is
        /// copied and is not changed. Example: A(0→1), B(2→1), C(2→3) gives A, reversed B, C.
        /// </summary>
        public static CompositeCurve OrderChain(this CompositeCurve @this, double v = 1e-06)
        {
            if (@this.Curves.Count < 2)
            {
                return @this;
            }
            List<Curve2> @internal = @this.Curves.ToList<Curve2>();
            CompositeCurve chain = new CompositeCurve()
            {
                Curves  = new List<Curve2>() { @internal[0] }
            };
            @internal.RemoveAt(0);
            // Distances are compared squared, so the tolerance is squared once here.
            double num = v * v;
            while (@internal.Count > 0)
            {
                // The chain's ends are read again on every pass because appends and inserts move
                // them.
                Vector3D head1 = GeometryExtensions3.FirstAvailableValue(chain);
                Vector3D tail1 = GeometryExtensions3.EndPoint(chain);
                bool flag = false;
                for (int i = 0; i < @internal.Count; i++)
                {
                    Vector3D head2 = GeometryExtensions3.GetValue(@internal[i]);
                    Vector3D tail2 = GeometryExtensions3.EndPoint(@internal[i]);
                    // Test order: tail to head (append), tail to tail (append reversed), head to
                    // tail (prepend), head to head (prepend reversed); the first match wins.
                    if (GeometryExtensions3.DistanceSquared(tail1, head2) < num)
                    {
                        chain.Curves.Add(@internal[i]);
                        @internal.RemoveAt(i);
                        flag = true;
                        break;
                    }
                    if (GeometryExtensions3.DistanceSquared(tail1, tail2) < num)
                    {
                        chain.Curves.Add(ReverseAsSegment(@internal[i]));
                        @internal.RemoveAt(i);
                        flag = true;
                        break;
                    }
                    if (GeometryExtensions3.DistanceSquared(head1, tail2) < num)
                    {
                        chain.Curves.Insert(0, @internal[i]);
                        @internal.RemoveAt(i);
                        flag = true;
                        break;
                    }
                    if (GeometryExtensions3.DistanceSquared(head1, head2) >= num)
                    {
                        continue;
                    }
                    chain.Curves.Insert(0, ReverseAsSegment(@internal[i]));
                    @internal.RemoveAt(i);
                    flag = true;
                    break;
                }
                // A pass with no match means the remaining curves touch neither end, so all curves
                // must form one connected chain.
                if (!flag)
                {
                    throw new Exception("提供的边线数据存在不连续");
                }
            }
            return chain;
        }

        public static void SortBySides(this PointIndexSet @this)
        {
            for (int i = 0; i < @this.Ranges.Count; i++)
            {
                // Gathers the three ids of a range, plus TargetOffset when present, so they can be
                // rotated together.
                IndexRange folder = @this.Ranges[i];
                List<int> ids = new List<int>()
                {
                    folder.SourceIndex,
                    folder.TargetIndex,
                    folder.SourceOffset
                };
                // -1 marks a missing fourth id; adding it would make -1 the minimum.
                if (folder.TargetOffset != -1)
                {
                    ids.Add(folder.TargetOffset);
                };
                int min = ids.Min();
                // The position of the smallest id is passed to RotateList, and the rotated values
                // are written back in the same field order they were read.
                int index = ids.IndexOf(min);
                ids = ObjectExtensions.RotateList(ids, index);
                folder.SourceIndex = ids[0];
                folder.TargetIndex = ids[1];
                folder.SourceOffset = ids[2];
                if (folder.TargetOffset != -1) folder.TargetOffset = ids[3];
            }//adjust triangle folder vertex ids;
            // The ranges are then sorted by SourceIndex, SourceOffset, TargetIndex and
            // TargetOffset, which is not the order the ids were gathered in.
            @this.Ranges = @this.Ranges.OrderBy(x => x.SourceIndex).ThenBy(x => x.SourceOffset).ThenBy(x => x.TargetIndex).ThenBy(x => x.TargetOffset).ToList();
        }

        /// <summary>
        /// 将此段边参考规则分割为多段边参考规则
        /// </summary>
        public static List<ParametricCurve> SplitArc(this ParametricCurve @this, List<double> divideValues, bool normalized = true, double v = 1e-06)
        {
            // A null curve is logged and gives null, not an empty list.
            if(@this==null)
            {
                Logger.Log("该物体不存在");
                return null;
            }
            // No split values returns a list holding the same curve instance.
            if(divideValues.Count==0)
            {
                return new List<ParametricCurve>() {@this };
            }
            if(divideValues.Count>1)
            {
                // The values are sorted so the cuts, and the pieces built below, go in increasing
                // parameter order.
                divideValues = divideValues.OrderBy(x => x).ToList();
            }
            // This count is used as the spline degree throughout the method.
            int degree = GeometryExtensions3.GetSpanCount(@this);
            if (normalized)
            {
                // Maps each value from [0,1] onto the knot domain: domain [2,6] with x=0.25 gives
                // 2+0.25*4=3.
                divideValues = divideValues.Select(x =>
                {
                    double[] domain = GeometryExtensions3.EndValues(@this.Parameters, degree);
                    return domain[0] + x * (domain[1] - domain[0]);
                }).ToList();
            }
            // A closed curve is first shifted to start at the first split value, so that value
            // needs no cut; with only one value the shifted curve is the whole result.
            if (GeometryExtensions3.IsClosed(@this, 1e-06))
            {
                @this = ShiftClosedPath(@this, divideValues[0], false, v);
                if (divideValues.Count == 1)
                {
                    Logger.Warn("该参数是1对应点，没有进行分割");
                    return new List<ParametricCurve>() { @this };
                }
                else
                {
                    divideValues.RemoveAt(0);
                }
            }

            PairHolder<List<double[]>, bool> arrays = CurveConversions.ToArrays(@this.Points, @this.Weights);
            bool weighted = arrays.Second;
            List<double[]> points = arrays.First;
            List<double> knots = @this.Parameters;
            PairHolder<List<double[]>, List<double>> extended = ExtendSplineLists(points, knots, degree);
            points = extended.First;
            knots = extended.Second;

            // Inserts each value until its multiplicity equals the degree, which makes the curve
            // break there. Example: degree 3 with one equal knot already present asks ResampleCore
            // for 2 insertions.
            foreach (double item in divideValues)
            {
                int num = degree - GeometryExtensions3.CountValuesEqualTo(knots, item);
                PairHolder<List<double>, List<double[]>> resampled = ResampleCore(degree, knots, points, item, num);
                points = resampled.Second;
                knots = resampled.First;
            }
            List<ParametricCurve> pieces = new List<ParametricCurve>();
            int num2 = 0;
            int num3 = 0;
            // Values at or beyond the ends of the refined domain are skipped; double.Epsilon is
            // tiny, so this test is in effect an exact comparison.
            double[] S = GeometryExtensions3.EndValues(knots, degree);
            for (int i = 0; i < divideValues.Count; i++)
            {
                double value = divideValues[i];
                if (value - double.Epsilon <= S[0] || value + double.Epsilon >= S[1])
                {
                    continue;
                }
                // ss is one past the interval found for value; knots [num2, ss) become this
                // piece's knot list, and control points [num3, num4) with num4 = ss-degree+1
                // become its points.
                int ss = GeometryExtensions3.FindInterval(knots, degree, value) + 1;
                List<double> dzv = new List<double>();
                for (int j = num2; j < ss; j++)
                {
                    dzv.Add(knots[j]);
                }
                int num4 = ss - degree + 1;
                PairHolder<List<Vector3D>, List<double>> pointsAndWeights = CurveConversions.ToPointsAndWeights(points.GetRange(num3, num4 - num3), weighted);
                pieces.Add(new ParametricCurve()
                {
                    Parameters  = dzv,
                    Points  = pointsAndWeights.First,
                    Weights  = pointsAndWeights.Second
                });
                // The next piece starts degree knots back and reuses this piece's last control
                // point, so adjacent pieces share the split point.
                num2 = ss - degree;
                num3 = num4 - 1;
            }
            // Whatever is left after the last cut, knots from num2 and points from num3 to the
            // end, forms the final piece.
            List<double> list2 = new List<double>();
            for (int k = num2; k < knots.Count; k++)
            {
                list2.Add(knots[k]);
            }
            PairHolder<List<Vector3D>, List<double>> pointsAndWeights1 = CurveConversions.ToPointsAndWeights(points.GetRange(num3, points.Count - num3), weighted);
            pieces.Add(new ParametricCurve()
            {
                Parameters  = list2,
                Points  = pointsAndWeights1.First,
                Weights  = pointsAndWeights1.Second
            });
            return pieces;
        }

        public static List<CircularArc> SplitAtIntersections(this CircularArc arc, List<Vector3D> points, double v = 1e-06)
        {
            // No points returns a list holding the same arc.
            if (!points.Any())
            {
                return new List<CircularArc>() { arc };
            }
            List<CircularArc> result = new List<CircularArc>();
            List<Vector3D> @internal = new List<Vector3D>();
            double num = v * v;
            //只考虑与圆弧平面的交点
            Pose arcPlane = GeometryExtensions.FitPlaneDynamic(arc, 1e-06);
            foreach (Vector3D item in points)
            {
                Vector3D item1 = ProjectPointOntoPlane(item, arcPlane);
                double num1 = GeometryExtensions3.DistanceSquared(item1, item);
                // Rejects points farther than v off the plane, farther than v off the radius, or
                // whose combined squared deviation passes v squared; the projected point is kept,
                // not the original.
                if (num1 > num)
                {
                    continue;
                }
                double num2 = System.Math.Abs(GeometryExtensions3.Distance(item1, arcPlane.Location) - arc.Radius);
                if (num2 > v)
                {
                    continue;
                }
                if (num1 + num2 * num2 > num)
                {
                    continue;
                }
                @internal.Add(item1);
            }
            if (@internal.Count > 0)
            {
                // Also keeps the Asin argument below at most 1: 2r ≥ v means v/(2r) ≤ 1.
                if (arc.Radius * 2 < v)
                {
                    //Only unsolvable when radius is smaller than tolerance.
                    Logger.Log("参考圆半径小于给定容差，无法求解交点。");
                    return null;
                }
                // Angular tolerance: a chord of length v at radius r spans 2·asin(v/(2r)); r=1 and
                // v=1e-6 give about 1e-6 rad.
                double num3 = 2 * Math.Asin(v / 2 / arc.Radius);
                // An arc sweeping more than a full turn only triggers a warning; splitting goes
                // on.
                if (Math.Abs(GeometryExtensions3.ArcSweep(arc)) >   2 * Math.PI + num3)
                {
                    Logger.Warn("圆弧起止角度之差大于360度，结果反转，请知悉。");
                }
                // num4 and num5 hold the lower and upper angle whichever way the arc runs, so the
                // range tests below need only one form.
                bool flag = arc.StartAngle < arc.EndAngle;
                double num4, num5;
                if (flag)
                {
                    num4 = arc.StartAngle;
                    num5 = arc.EndAngle;
                }
                else
                {
                    num4 = arc.EndAngle;
                    num5 = arc.StartAngle;
                }
                List<double> angles = new List<double>();
                foreach (Vector3D item in @internal)
                {
                    // The point's angle is measured from Frame.AxisX around AxisZ, taken from
                    // Frame.Rotation.
                    double num6 = GeometryExtensions3.SignedVectorAngle(arc.Frame.AxisX, item - arc.Frame.Rotation, arc.Frame.AxisZ);
                    // Below the range, 2π is added until the angle reaches num4; landing within
                    // num3 of the start sets MaxValue so the check after rejects it. Example:
                    // range 1 to 5, -2 becomes about 4.28 and is kept, while -0.5 becomes about
                    // 5.78 and is dropped.
                    if (num6 < num4)
                    {
                        while (true)
                        {
                            if (num4 - num6 < num3)
                            {
                                num6 = double.MaxValue;
                                break;
                            }
                            num6 += 2 * Math.PI;
                            if (num6 < num4)
                            {
                                continue;
                            }
                            else
                            {
                                break;
                            }
                        }
                        if (num6 < num5 && num5 - num6 > num3)
                        {
                            angles.Add(num6);
                        }
                    }
                    else if (num6 > num5)
                    {
                        // Mirror case above the range: 2π is subtracted, and MinValue marks a
                        // point too close to the end.
                        while (true)
                        {
                            if (num6 - num5 < num3)
                            {
                                num6 = double.MinValue;
                                break;
                            }
                            num6 -= 2 * Math.PI;
                            if (num6 > num5)
                            {
                                continue;
                            }
                            else
                            {
                                break;
                            }
                        }
                        if (num6 > num4 && num6 - num4 > num3)
                        {
                            angles.Add(num6);
                        }
                    }
                    else if (num6 - num4 > num3 && num5 - num6 > num3)
                    {
                        angles.Add(num6);
                    }
                }
                if (angles.Count == 0) return new List<CircularArc>() { arc }; 
                // Angles closer together than num3 are grouped, then the lower and upper bounds
                // are added so that consecutive entries bound each piece.
                angles = GroupNearbyValues(angles, num3);
                angles.Insert(0, num4);
                angles.Add(num5);
                if (!flag)
                {
                    // For an arc running from the larger angle to the smaller one, the list is
                    // reversed so the pieces keep the original direction.
                    angles.Reverse();
                }
                for (int i = 1; i < angles.Count; i++)
                {
                    // Each piece shares the original Frame and Radius and differs only in its
                    // angles.
                    result.Add(new CircularArc()
                    {
                        Frame  = arc.Frame ,
                        Radius  = arc.Radius ,
                        StartAngle  = angles[i - 1],
                        EndAngle  = angles[i]
                    });
                }
            }
            else
            {
                result.Add(arc);
            }
            return result;
        }

        public static List<Curve2> SplitAtIntersections(this Circle circle, List<Vector3D> points, double v = 1e-06)
        {
            List<Curve2> collection = new List<Curve2>();
            List<Vector3D> @internal = new List<Vector3D>();
            foreach (Vector3D item in points)
            {
                // Only points within v of the circle are used; they are then merged within v and
                // ordered around the circle.
                if (!GeometryExtensions3.LiesOn(item, circle, v))
                {
                    continue;
                }
                @internal.Add(item);
            }
            @internal = GeometryExtensions.CollapseClusters(@internal, v);
            @internal = GeometryExtensions.OrderAlongDirection(@internal, circle, 1e-06, 1e-06);
            Vector3D item1 = circle.Origin ;
            Vector3 startVector = GeometryExtensions3.AnnuityValue(circle) - circle.Origin ;
            Vector3 item2 = circle.Axis ;
            // Builds a frame whose X axis points at the circle's start point and whose Y axis
            // points a quarter turn along it, so angles below are measured from that start.
            Frame2 iTemp = new Frame2(circle.Origin ,  Normalize(startVector),  Normalize(GeometryExtensions3.PointAt(circle, 0.25) - item1), item2);
            CircularArc arc0 = new CircularArc();
            CircularArc arc1 = new CircularArc();
            arc0.Frame  = iTemp;
            arc0.Radius  = circle.Angle ;
            // No points on the circle gives the circle itself as the only item.
            if (@internal.Count == 0)
            {
                collection.Add((Curve2)circle);
                return collection;
            }
            if (@internal.Count == 1)
            {
                arc1 = arc0; 
                Vector3 item3 = @internal[0] - circle.Origin ;
                // Adding 2π before the modulo maps the signed angle into [0, 2π): -π/2 becomes
                // 3π/2.
                double num = (2 * Math.PI + GeometryExtensions3.SignedVectorAngle(startVector, item3, item2)) % (2 * Math.PI);
                double num1 = 2 * Math.PI;
                // One cut point gives one full-turn arc, rotated to begin at that point.
                arc1 = RotateAroundAxis(arc1, item1, item2, num);
                arc1.StartAngle  = 0;
                arc1.EndAngle  = num1;
                collection.Add((Curve2)arc1);
            }
            else
            {
                // Each point starts an arc that runs to the next point, and the last wraps to the
                // first; points at 0 and π/2 give sweeps of π/2 and 3π/2.
                for (int i = 0; i < @internal.Count; i++)
                {
                    arc1 = arc0;
                    Vector3 item4 = @internal[i] - circle.Origin ;
                    Vector3 item5 = @internal[(i + 1) % @internal.Count] - circle.Origin ;
                    double num2 = (2 * Math.PI + GeometryExtensions3.SignedVectorAngle(startVector, item4, item2)) % (2 * Math.PI);
                    double num1 = (2 * Math.PI + GeometryExtensions3.SignedVectorAngle(item4, item5, item2)) % (2 * Math.PI);
                    arc1 = RotateAroundAxis(arc1, item1, item2, num2);
                    arc1.StartAngle  = 0;
                    arc1.EndAngle  = num1;
                    collection.Add((Curve2)arc1);
                }
            }
            return collection;
        }

        public static List<LineSegment> SplitAtIntersections(this LineSegment segment, List<Vector3D> points, double v = 1e-06)
        {
            List<LineSegment> result = new List<LineSegment>();
            // The endpoints seed the list, so any interior point that passes the filter yields at
            // least two pieces.
            List<Vector3D> @internal = new List<Vector3D>() { segment.First , segment.Second  };
            double num = v * v;
            foreach (Vector3D item in points)
            {
                // Skips points within v of either endpoint or farther than v from the segment,
                // using squared distances.
                if (GeometryExtensions3.DistanceSquared(item, segment.First ) <= num || GeometryExtensions3.DistanceSquared(item, segment.Second ) <= num || GeometryExtensions3.DistanceSquaredToEdge(item, segment, false) > num)
                {
                    continue;
                }
                @internal.Add(item);
            }
            // More than two points means at least one interior cut; after merging and sorting
            // along the segment, each pair of neighbours becomes a piece. Cuts at 0.3 and 0.7 of
            // the length give three segments.
            if (@internal.Count > 2)
            {
                @internal = GeometryExtensions.CollapseClusters(@internal, v);
                @internal = GeometryExtensions.SortByDirection(@internal, segment, v, 1e-06);
                for (int i = 0; i < @internal.Count - 1; i++)
                {
                    result.Add(new LineSegment()
                    {
                        First  = @internal[i],
                        Second  = @internal[i + 1]
                    });
                }
            }
            else
            {
                // With no interior cut, the original segment is returned as it is.
                result.Add(segment);
            }
            return result;
        }
    }
}

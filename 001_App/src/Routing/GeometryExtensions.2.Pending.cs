// Members of GeometryExtensions.2.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Configuration2;
using Diagnostics;
using Diagram.Model;
using Geometry;
using Slicing;
using Model.Switches;
using UnitConversions;

namespace Routing
{
    public static partial class GeometryExtensions
    {

        public static List<Route> SplitAtVertex(this Route route, Geometry.Vector3D vertex)
        {
            var head = route.Head;
            var axis = ComputePrincipalAxis(route.Head);

            var corners = head.Corners;
            // If the vertex is not on the head, index is -1 and the neighbour lookups below pick
            // the wrong corners or throw.
            var index = corners.FindIndex(corner => App.Geometry.GeometryExtensions3.Distance(corner, vertex) <= 1e-06);
            var previous = index == 0 ? corners.Last() : corners[index - 1];
            var next = index == corners.Count - 1 ? corners.First() : corners[index + 1];
            var toPrevious = vertex - previous;
            var toNext = vertex - next;
            double previousAngle = toPrevious.AcuteVectorAngle(axis);
            double nextAngle = toNext.AcuteVectorAngle(axis);
            // The cut runs toward whichever neighbour's edge makes the larger acute angle with the
            // principal axis. It is then lengthened by 1000 at both ends so it crosses the whole
            // outline.
            var target = previousAngle > nextAngle ? previous : next;
            var cut = new Geometry.LineSegment { First = vertex, Second = target };
            cut = cut.Extend(1000, 1000, false, 1e-06);
            var result = new List<Route>();
            // A self-intersecting head is not clipped, and the route is returned unchanged as the
            // only piece.
            var pieces = head.IsSelfIntersecting(1e-06) ? null : head.ClipWithBoundaries(new List<Geometry.LineSegment> { cut }, 1e-06);
            if (pieces == null)
            {
                result.Add(route);
            }
            else
            {
                foreach (var piece in pieces)
                {
                    // Pieces with two or fewer corners have no area and are dropped, along with
                    // any stops inside them.
                    if (piece.Corners.Count <= 2)
                        continue;
                    result.Add(new Route
                    {
                        Sequence = route.Sequence,
                        Head = piece.CloseLoop(1e-06),
                        Stops = route.Stops.Where(stop => stop.IsInside(piece, 1e-06)).ToList()
                    });
                }
            }
            return result;
        }
        // 判断两直线是否平行，或夹角小于给定角度
        public static bool IsNearlyEqual(this ISharedSettings settings, Network2 network, double maxAngle)
        {
            if ((settings is Diagram.Model.Curve2 curve) == false)
                return false;
            if ((network is Connection connection) == false)
                return false;
            // 求两条线段直线的方向向量
            Geometry.Vector3 curveDirection = GetPathDirection(curve.Curvature);
            Geometry.Vector3 connectionDirection = GetPathDirection(connection.End);
            if (curveDirection.IsParallel(connectionDirection))
                return true;
            else
            {
                double angle = curveDirection.AcuteVectorAngle(connectionDirection);//两向量角度
                return angle < maxAngle;
            }
        }

        #endregion

        #region Step sizes
        public static List<double> ComputeStepSizes(this Diagram.Model.Curve2 curve, Viewport2 viewport)
        {
            Geometry.Polyline path = curve.Curvature;
            if (path == null)
                return null;
            Block2 block = curve.Block;
            App.Contracts3.PairHolder<double, double> bounds = OrderSideBounds(block.Items.First(), GetPathDirection(path));
            double firstBound = bounds.First;
            double secondBound = bounds.Second;
            double unitLength = viewport.Source.Settings.UnitLength;
            // The step is the largest of a fifth of the first side bound and the tension in view
            // units. For example, bounds of 10 and a tension/unitLength of 1.5 give 2. A fifth of
            // the second bound is added only when either range setting is enabled.
            var candidates = new List<double> { firstBound / 5, (curve.Tension / unitLength) };
            if (FindRangeSettings(block, SharedKindP.Kind0)?.Context.IsEnabled == true || FindRangeSettings(block, SharedKindP.Kind1)?.Context.IsEnabled == true)
            {
                candidates.Add(secondBound / 5);
            }
            double maxStep = candidates.Max<double>();
            double minFraction = 1 / viewport.Source.Settings.MaxSteps;
            // The fraction is capped by 1/MaxSteps. For example, a path length of 20 with maxStep
            // 2 gives 0.1; with MaxSteps 5 the fraction becomes min(0.2, 0.1) = 0.1.
            double fraction = Math.Min(minFraction, 1 / (path.PathLength() / maxStep));
            return SymmetricSequence(0.5, 0, 1, fraction);
        }
    
        public static List<Route> SliceAlongCut(this Route route, Anchor anchor)
        {
            var primary = anchor.Primary;
            var secondary = anchor.Secondary;
            var result = new List<Route>();
            if (secondary == null)
            {
                result.AddRange(route.SplitAtVertex(primary));
            }
            else
            {
                result.Add(route.JoinRingsAt(primary, secondary));
            }
            return result;
        }
        #endregion


        #region LineSegment list
        #endregion
        #region IntPoint list
        #endregion
        #region Cycle
}
}

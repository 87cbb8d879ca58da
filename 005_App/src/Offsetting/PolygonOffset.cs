/*
 * Moves each polygon vertex along its corner's bisector, with the step reversed at concave
 * corners. The list overload does the work, and the Barrier and IPersistable overloads convert to
 * and from a vertex list around it. With isMultiU, points are projected onto the line
 * LineFitter.FitLine returns.
 */
using System.Collections.Generic;
using System.Linq;
using App.Model;
using App.Model.Editing;
using App.Strings;
using AssemblyHooks;
using Geometry;
using GeometryUtil;

namespace Offsetting
{
    public static class PolygonOffset
    {

        /// <summary>
        /// 正数表示向多边形内部收缩，负数向外膨胀。
        /// </summary>
        public static List<Point2> Offset(this List<Point2> vertices, double offset, bool joint, bool isMultiU)
        {
            // Zero offset returns the input list itself, not a copy, unless isMultiU is set, in
            // which case the input points are projected into a new list.
            if (offset == 0)
            {
                if (!isMultiU) { return vertices; }
                var b = LineFitter.FitLine(vertices, 1e-06);
                return vertices.Select(p => p.ProjectOnto(b)).ToList();
            }

            var o = vertices.Centroid();

            //计算平均方向, 后面用于判断顶点凸凹性
            var AveDir = new Vector3();
            // Summing cross products around the centroid gives the winding direction; the
            // wrap-around edge is included in the sum.
            for (int i = 0; i < vertices.Count; i++) { AveDir += (vertices[i] - o).Cross(vertices[(i + 1) % vertices.Count] - o); }
            AveDir = AveDir.Normalize();

            //如果 offset 为正数则表示向内部收缩, 否则向外部膨胀
            offset *= -1;
            var outcome = new List<Point2>(vertices);
            //在每个顶点处， 将两条相连边的法向量相加得到向量 vect
            //并通过设置相应的长度得到新顶点
            //设置长度时要区分凸点和凹点， 后者要求长度相反。
            for (int i = 0; i < vertices.Count; i++)
            {
                // Indices wrap: with three vertices, i = 0 uses prev 2 and next 1.
                var prev = i == 0 ? vertices.Count - 1 : i - 1;
                var next = i == vertices.Count - 1 ? 0 : i + 1;

                var len1 = (vertices[prev] - vertices[i]).Normalize();
                var len2 = (vertices[next] - vertices[i]).Normalize();

                var normal = (len1.Cross(len2)).Normalize();

                var amount = offset;
                if (joint)
                {
                    // With joint, dividing by the sine of half the corner angle keeps both
                    // adjacent edges at the offset distance; a right angle (π/2) gives theta π/4
                    // and a step about 1.414 times offset.
                    var theta = len1.AngleTo(len2) / 2;
                    amount /= System.Math.Sin(theta);
                }
                if (AveDir.Dot(normal) < 0) { amount *= -1; }//如果是凹点， 法向量与平均方向的点积是负的

                // The sum of the two unit edge directions bisects the corner; for collinear edges
                // it is zero, and the vertex moves along the edge normal len2 x AveDir instead.
                var vect = len1 + len2;
                vect = (vect.Length < 1e-09 ? len2.Cross(AveDir) : vect.Normalize()) * amount;

                // outcome starts as a copy of the input, so every corner is computed from its
                // original neighbours, never from vertices already moved.
                outcome[i] += vect;
            }

            if (isMultiU)
            {
                var c = LineFitter.FitLine(outcome, 1e-06);
                outcome = outcome.Select(p => p.ProjectOnto(c)).ToList();
            }
            return outcome;
        }

        public static Barrier Offset(this Barrier poly, double offset, bool joint, bool isMultiU)
        {
            var vertices = new List<Point2>();
            // Copies all points but the last; the first offset point is appended again afterwards,
            // so the output and input have equal point counts.
            for (int i = 0; i < poly.Points.Count - 1; i++) { vertices.Add(poly.Points[i]); }

            var outcome = vertices.Offset(offset, joint, isMultiU);

            outcome.Add(outcome[0]);
            return new Barrier() { Points = outcome };
        }


        public static IPersistable Offset(this IPersistable self, double offset, bool joint, bool isMultiU)
        {
            var curves = BoundaryReader.GetCurves(self, true).ToList();
            // Any curve that is not a LineSegment stops the offset: a warning is logged and the
            // object comes back unchanged.
            if (curves.Any(p => !(p is LineSegment)))
            {
                Logger.Log(StringTable.NonStraightEdgesWarning());
                return self;
            }

            // Only the first loop built from the segments is offset and written back.
            var pts = LineFitter.BuildLoops(curves.Cast<LineSegment>().ToList(), 1e-06).First();
            var offpts = pts.Offset(offset, joint, isMultiU);

            return BoundaryWriter.ReplaceBoundary(self, GeometryExtensions.ToSegments(offpts).Cast<IPersistableEdge>().ToList());
        }
    }
}

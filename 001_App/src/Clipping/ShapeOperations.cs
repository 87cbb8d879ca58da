/*
 * Planar boolean operations, containment tests and offsetting for rings in 3D space. Each public
 * method finds or checks a common plane, gets a matrix from PlaneSlicer.JudgeClipLoop, and moves
 * every ring through that matrix with TrimClosingPoint. It then scales the rings to integer paths
 * with scale 1/tol, runs the boolean or offset engine, and maps the output back with ToRingList
 * using the same matrix and scale. Plane problems are reported through a message box, followed by
 * a null, empty or false result. IsRingInsideRing combines AllPointsInside with SplitRingByRings,
 * and AreRingsInside applies it to each ring.
 */
using System.Collections.Generic;
using System.Linq;
using Geometry;
using Model.Switches;
using App.Geometry;
using Diagnostics;
using Resources;
using Slicing;

namespace Clipping
{
    public static class ShapeOperations
    {
        /// <summary>
        /// Returns the parts of subject left after removing every clip ring. Gives null for a null
        /// or degenerate subject, a null clip list, off-plane input, or when no matrix is found.
        /// </summary>
        public static List<Polyline> SplitRingByRings(this Polyline subject, List<Polyline> clips, Pose plane = null, double tol = 1e-6)
        {
            if (subject == null || clips == null || subject.Corners.Count < 3)
                return null;
            var validClips = clips.Where(e => e != null && e.Corners.Count >= 3).ToList();
            // With no usable clips, the subject itself is returned, untransformed and not copied.
            if (validClips.Count == 0)
                return new List<Polyline> { subject };

            // 如果plane为null则先尝试计算公共平面
            if (plane == null)
            {
                // The plane is taken from the subject and the subject is then checked against it.
                // When a plane is passed in, only the clips are tested against it.
                plane = GeometryExtensions.GetAnyPlaneOfPolyLoop(subject, 1e-6);
                if (subject.Corners.Any(e => !GeometryExtensions3.IsCoincident(e, plane, tol)))
                {
                    Logger.ShowMsgBoxError(StringTable.ClipPlaneMessage());
                    return null;
                }
            }
            if (validClips.Any(e => e.Corners.Any(se => !GeometryExtensions3.IsCoincident(se, plane, tol))))
            {
                Logger.ShowMsgBoxError(StringTable.ClipPlaneMessage());
                return null;
            }

            // The matrix is built from the subject alone, and that same matrix moves the clips and
            // maps the results back.
            var cm = PlaneSlicer.JudgeClipLoop(subject, plane, tol);
            if (cm == null)
                return null;

            // 将主体投影到Clipper坐标系
            var rvSubject = subject.TrimClosingPoint(cm, 1e-6);
            // With the default tol of 1e-6 the scale is 1e6, so one integer unit equals tol in
            // plane coordinates.
            double scale = 1.0 / tol;

            // 多个洞口
            var paths = new PathList();
            foreach (var hole in validClips)
            {
                var rvHole = hole.TrimClosingPoint(cm, 1e-6);
                paths.Add(rvHole.ToPolyline(scale));
            }

            // 使用clipper库进行扣除
            var clipper = new BooleanOperator();
            clipper.AddSubject(rvSubject.ToPolyline(scale));
            // All holes go in as one clip set, so they are removed together in a single pass.
            clipper.AddClip(paths);
            var solution = new PathList();
            // Under NonZero filling, a point counts as covered when its winding number is not
            // zero.
            clipper.Execute(SwitchMode.Difference, SwitchPhase.NonZero, solution);

            // 逆向转换格式
            var results = solution.ToRingList(cm, scale);
            return results;
        }
        /// <summary>
        /// Returns the overlap of polyline and clip as a list of rings, which may be empty. Gives
        /// null on degenerate input, off-plane points, or when no matrix is found.
        /// </summary>
        public static List<Polyline> IntersectRings(this Polyline polyline, Polyline clip, Pose plane = null, double tol = 1e-6)
        {
            if (polyline == null || clip == null || polyline.Corners.Count < 3 || clip.Corners.Count < 3)
                return null;
            // 如果plane为null则先尝试计算公共平面
            if (plane == null)
            {
                plane = GeometryExtensions.GetAnyPlaneOfPolyLoop(polyline, 1e-6);
                if (polyline.Corners.Any(e => !GeometryExtensions3.IsCoincident(e, plane, tol)))
                {
                    Logger.ShowMsgBoxError(StringTable.IntersectPlaneMessage());
                    return null;
                }
            }
            if (clip.Corners.Any(se => !GeometryExtensions3.IsCoincident(se, plane, tol)))
            {
                Logger.ShowMsgBoxError(StringTable.IntersectPlaneMessage());
                return null;
            }

            // Both rings are moved with the matrix derived from polyline, which is why clip was
            // checked against the same plane above.
            var cm = PlaneSlicer.JudgeClipLoop(polyline, plane, tol);
            if (cm == null)
                return null;

            // 投影两个集合
            var rvPath = polyline.TrimClosingPoint(cm, 1e-6);
            var rvClip = clip.TrimClosingPoint(cm, 1e-6);
            double scale = 1.0 / tol;

            // 使用clipper库进行裁剪
            var clipper = new BooleanOperator();
            clipper.AddSubject(rvPath.ToPolyline(scale));
            clipper.AddClip(rvClip.ToPolyline(scale));
            var solution = new PathList();
            clipper.Execute(SwitchMode.Intersection, SwitchPhase.NonZero, solution);

            // 逆向转换格式
            var results = solution.ToRingList(cm, scale);
            return results;
        }
        /// <summary>
        /// Merges all usable polygons through a union. Unlike the other operations, it returns an
        /// empty list, never null, on every failure path.
        /// </summary>
        public static List<Polyline> UnionRings(this List<Polyline> polygons, Pose plane = null, double tol = 1e-6)
        {
            if (polygons == null || polygons.Count == 0)
                return new List<Polyline>();

            var validPolygons = polygons.Where(p => p != null && p.Corners.Count >= 3).ToList();
            if (validPolygons.Count == 0)
                return new List<Polyline>();

            // A single usable polygon is returned as is, without passing through the matrix or
            // CloseLoop.
            if (validPolygons.Count == 1)
                return new List<Polyline> { validPolygons[0] };

            // 确定平面
            if (plane == null)
            {
                // The plane comes from the first usable polygon. A supplied plane is not tested
                // against the polygons in this method.
                plane = GeometryExtensions.GetAnyPlaneOfPolyLoop(validPolygons[0], 1e-6);
                if (validPolygons.Any(p => p.Corners.Any(pt => !GeometryExtensions3.IsCoincident(pt, plane, tol))))
                {
                    Logger.ShowMsgBoxError(StringTable.UnionPlaneMessage());
                    return new List<Polyline>();
                }
            }

            var cm = PlaneSlicer.JudgeClipLoop(validPolygons[0], plane, tol);
            if (cm == null)
                return new List<Polyline>();

            // 转换为Clipper坐标系
            var rvPolys = validPolygons.Select(p => p.TrimClosingPoint(cm, 1e-6)).ToList();
            double scale = 1.0 / tol;
            var clipperPolys = new PathList();
            foreach (var poly in rvPolys)
                clipperPolys.Add(poly.ToPolyline(scale));

            // 使用Clipper的合并功能
            var clipper = new BooleanOperator();
            // Every polygon is added as a subject with no clip, so the union merges overlapping
            // subjects.
            clipper.AddSubject(clipperPolys);
            var solution = new PathList();
            clipper.Execute(SwitchMode.Union, SwitchPhase.NonZero, solution);

            var results = solution.ToRingList(cm, scale);
            return results;
        }
        /// <summary>
        /// Returns true only if every point lies in the plane and inside subject. Points on the
        /// boundary count only when allowOn is true, and an empty point list gives false.
        /// </summary>
        public static bool AllPointsInside(this Polyline subject, List<Vector3D> points, Pose plane = null, bool allowOn = true, double tol = 1e-6)
        {
            if (subject == null || points == null || subject.Corners.Count < 3 || points.Count == 0)
                return false;
            if (plane == null)
            {
                plane = GeometryExtensions.GetAnyPlaneOfPolyLoop(subject, 1e-6);
                if (subject.Corners.Any(e => !GeometryExtensions3.IsCoincident(e, plane, tol)))
                {
                    Logger.ShowMsgBoxError(StringTable.ContainmentPlaneMessage());
                    return false;
                }
            }
            // Off-plane points give false without a message, unlike an off-plane subject.
            if (points.Any(e => !GeometryExtensions3.IsCoincident(e, plane, tol)))
                return false;

            var cm = PlaneSlicer.JudgeClipLoop(subject, plane, tol);
            if (cm == null)
                return false;

            var rvSubject = subject.TrimClosingPoint(cm, 1e-6);
            double scale = 1.0 / tol;
            var bndPath = rvSubject.ToPolyline(scale);

            foreach (var pt in points)
            {
                // Each point is moved and scaled exactly like the boundary, so both are compared
                // on the same integer grid. The first failing point ends the loop.
                IntPoint q = GeometryExtensions2.TransformBy(pt, cm).ToScaledPoint(scale);
                SwitchFlags result = PointLocator.PointInPolygon(q, bndPath);
                if (result == SwitchFlags.Outside)
                    return false;
                if (!allowOn && result == SwitchFlags.OnBoundary)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Tests that ring lies wholly within subject, with boundary contact allowed.
        /// </summary>
        public static bool IsRingInsideRing(this Polyline subject, Polyline ring, Pose plane = null, double tol = 1e-6)
        {
            if (subject == null || ring == null || subject.Corners.Count < 3 || ring.Corners.Count < 3)
                return false;
            if (plane == null)
            {
                plane = GeometryExtensions.GetAnyPlaneOfPolyLoop(subject, 1e-6);
                if (subject.Corners.Any(e => !GeometryExtensions3.IsCoincident(e, plane, tol)))
                {
                    Logger.ShowMsgBoxError(StringTable.ContainmentPlaneMessage());
                    return false;
                }
            }
            if (ring.Corners.Any(e => !GeometryExtensions3.IsCoincident(e, plane, tol)))
            {
                Logger.ShowMsgBoxError(StringTable.ContainmentPlaneMessage());
                return false;
            }
            // Corner test first: every corner of ring must be inside or on subject. This test
            // alone can pass for a ring whose edges leave a concave subject between corners.
            if (!subject.AllPointsInside(ring.Corners, plane, true, tol))
                return false;
            // Removing subject from ring must leave nothing. A null result from a failure compares
            // unequal to 0, so the method then returns false.
            return ring.SplitRingByRings(new List<Polyline> { subject }, plane, tol)?.Count == 0;
        }
        /// <summary>
        /// The plane is resolved once and passed to every per-ring test. An empty rings list yields
        /// true, because All is vacuously true.
        /// </summary>
        public static bool AreRingsInside(this Polyline subject, List<Polyline> rings, Pose plane = null, double tol = 1e-6)
        {
            if (plane == null)
            {
                plane = GeometryExtensions.GetAnyPlaneOfPolyLoop(subject, 1e-6);
                if (subject.Corners.Any(e => !GeometryExtensions3.IsCoincident(e, plane, tol)))
                {
                    Logger.ShowMsgBoxError(StringTable.ContainmentPlaneMessage());
                    return false;
                }
            }
            return rings.All(e => subject.IsRingInsideRing(e, plane, tol));
        }
        /// <summary>
        /// Offsets a closed ring by distance in plane units and returns the resulting rings. A zero
        /// distance returns the subject itself, while an open ring, off-plane corners or no matrix
        /// give null.
        /// </summary>
        public static List<Polyline> BufferRing(this Polyline subject, double distance = 0, Pose plane = null, double tol = 1e-6)
        {
            if (subject == null)
                return null;

            if (distance == 0)
                return new List<Polyline>() { subject };

            // Closure is checked on the original ring, before TrimClosingPoint removes the
            // repeated last corner.
            if (!GeometryExtensions3.IsClosed2(subject, tol))
            {
                Logger.ShowMsgBoxError(StringTable.BufferClosedMessage());
                return null;
            }

            if (plane == null)
            {
                plane = GeometryExtensions.GetAnyPlaneOfPolyLoop(subject, 1e-6);
                if (subject.Corners.Any(e => !GeometryExtensions3.IsCoincident(e, plane, tol)))
                {
                    Logger.ShowMsgBoxError(StringTable.BufferPlaneMessage());
                    return null;
                }
            }
            var cm = PlaneSlicer.JudgeClipLoop(subject, plane, tol);
            if (cm == null)
                return null;

            var rvSubject = subject.TrimClosingPoint(cm, 1e-6);
            double scale = 1.0 / tol;

            var paths = rvSubject.ToPolyline(scale);
            // The cleaning distance of 1.0 integer unit equals tol in plane units, for example
            // 1e-6 with the default tol.
            paths = PointLocator.CleanPolygon(paths, 1.0, true);

            var result = new PathList();
            var offsetter = new Offsetter(2.0, 0.0, false, false);
            offsetter.AddPath(paths, SwitchState.Miter, SwitchLevel.ClosedPolygon);
            // The distance is scaled like the coordinates; for example, 0.5 with tol 1e-6 becomes
            // an offset of 500000 units.
            offsetter.Execute(distance * scale, result);
            // The offset output is cleaned with the same 1.0 distance before being mapped back.
            result = PointLocator.CleanPolygons(result, 1.0, true);

            return result.ToRingList(cm, scale);
        }
    }
}

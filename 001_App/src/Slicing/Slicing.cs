using System;
using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Clipper2Lib;
using Geometry;
using Model.Switches;

namespace Slicing
{
    /// <summary>
    /// A point on the integer grid the polygon operations work on.
    /// </summary>
    public struct IntPoint
    {
        public long X;
        public long Y;

        public IntPoint(long x, long y)
        {
            X = x;
            Y = y;
        }

        internal Point64 ToPoint64() => new Point64(X, Y);

        // Grid points compare by value (the routing code compares loop corners with == and !=).
        public static bool operator ==(IntPoint a, IntPoint b) => a.X == b.X && a.Y == b.Y;
        public static bool operator !=(IntPoint a, IntPoint b) => !(a == b);
        public override bool Equals(object obj) => obj is IntPoint other && this == other;
        public override int GetHashCode() => X.GetHashCode() * 31 + Y.GetHashCode();
    }

    /// <summary>
    /// A closed ring of grid points, without a repeated closing point.
    /// </summary>
    public class Cycle : List<IntPoint>
    {
        public Cycle()
        {
        }

        public Cycle(IEnumerable<IntPoint> points) : base(points)
        {
        }

        internal Path64 ToPath64() => new Path64(this.Select(p => p.ToPoint64()));

        internal static Cycle FromPath64(Path64 path) => new Cycle(path.Select(p => new IntPoint(p.X, p.Y)));
    }

    /// <summary>
    /// A set of rings.
    /// </summary>
    public class PathList : List<Cycle>
    {
        internal Paths64 ToPaths64() => new Paths64(this.Select(c => c.ToPath64()));

        internal void SetFrom(Paths64 paths)
        {
            Clear();
            AddRange(paths.Select(Cycle.FromPath64));
        }
    }

    /// <summary>
    /// Boolean operations on rings (intersection, union, difference, exclusive or) under a fill
    /// rule; the work is done by the Clipper2 library.
    /// </summary>
    public class BooleanOperator
    {
        private readonly Paths64 subjects = new Paths64();
        private readonly Paths64 clips = new Paths64();

        public void AddSubject(Cycle path) => subjects.Add(path.ToPath64());

        public void AddSubject(PathList paths) => subjects.AddRange(paths.ToPaths64());

        public void AddClip(Cycle path) => clips.Add(path.ToPath64());

        public void AddClip(PathList paths) => clips.AddRange(paths.ToPaths64());

        /// <summary>Runs the operation; the solution's rings replace whatever it held.</summary>
        public bool Execute(SwitchMode mode, SwitchPhase fill, PathList solution)
        {
            var clipper = new Clipper64();
            clipper.AddSubject(subjects);
            clipper.AddClip(clips);
            var result = new Paths64();
            bool done = clipper.Execute((ClipType)(int)mode, (FillRule)(int)fill, result);
            solution.SetFrom(result);
            return done;
        }
    }

    /// <summary>
    /// Grows or shrinks rings by a distance (negative shrinks), with mitred, square or round
    /// corners; the work is done by the Clipper2 library.
    /// </summary>
    public class Offsetter
    {
        private readonly ClipperOffset offset;

        public Offsetter(double miterLimit = 2.0, double arcTolerance = 0.0, bool preserveCollinear = false, bool reverseSolution = false)
        {
            offset = new ClipperOffset(miterLimit, arcTolerance, preserveCollinear, reverseSolution);
        }

        public void AddPath(Cycle path, SwitchState join, SwitchLevel end) => offset.AddPath(path.ToPath64(), (JoinType)(int)join, (EndType)(int)end);

        public void AddPaths(PathList paths, SwitchState join, SwitchLevel end) => offset.AddPaths(paths.ToPaths64(), (JoinType)(int)join, (EndType)(int)end);

        public void Execute(double delta, PathList solution)
        {
            var result = new Paths64();
            offset.Execute(delta, result);
            solution.SetFrom(result);
        }
    }

    /// <summary>
    /// Point location and ring cleaning on the integer grid.
    /// </summary>
    public static class PointLocator
    {
        /// <summary>Whether the point lies inside the ring, outside it, or on its edge.</summary>
        public static SwitchFlags PointInPolygon(IntPoint point, Cycle ring) => (SwitchFlags)(int)Clipper.PointInPolygon(point.ToPoint64(), ring.ToPath64());

        /// <summary>
        /// The ring without duplicate points and without vertices closer than distance to the line
        /// through their neighbours.
        /// </summary>
        public static Cycle CleanPolygon(Cycle ring, double distance = 1.415, bool closed = true)
        {
            var path = Clipper.StripDuplicates(ring.ToPath64(), closed);
            return Cycle.FromPath64(Clipper.SimplifyPath(path, distance, closed));
        }

        public static PathList CleanPolygons(PathList rings, double distance = 1.415, bool closed = true)
        {
            var result = new PathList();
            result.AddRange(rings.Select(ring => CleanPolygon(ring, distance, closed)).Where(ring => ring.Count >= 3));
            return result;
        }
    }

    /// <summary>
    /// The frame a planar ring is clipped in.
    /// </summary>
    public static class PlaneSlicer
    {
        /// <summary>
        /// The transform into a frame on the plane (origin at the plane's location, X along the
        /// ring's first edge laid into the plane, Z along the plane's normal), so the ring's points
        /// get Z of about 0; null when the plane is missing or the ring gives no direction in it.
        /// </summary>
        public static Matrix4x4 JudgeClipLoop(Polyline ring, Pose plane, double tolerance = 1e-6)
        {
            if (ring == null || plane == null || plane.Normal == null || ring.Corners.Count < 2) return null;
            Vector3 normal = GeometryExtensions2.Normalize(plane.Normal);
            for (int i = 1; i < ring.Corners.Count; i++)
            {
                Vector3 edge = ring.Corners[i] - ring.Corners[0];
                Vector3 inPlane = edge - normal * GeometryExtensions3.Dot(edge, normal);
                if (GeometryExtensions3.Magnitude(inPlane) <= tolerance) continue;
                Vector3 xAxis = GeometryExtensions2.Normalize(inPlane);
                Vector3 yAxis = GeometryExtensions3.Cross(normal, xAxis);
                var frame = new Mechanics.Frame2(plane.Location, xAxis, yAxis, normal);
                return GeometryFactory.ChangeFrameMatrix(frame, new Mechanics.Frame2());
            }
            return null;
        }
    }
}

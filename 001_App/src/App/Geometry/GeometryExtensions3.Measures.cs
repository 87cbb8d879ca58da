/*
 * Extension methods that measure and query curves, meshes and sample records. The public entry
 * points FindEdgeCrossing, ToVertexList and GetMeasure cast their argument to dynamic, so C# picks
 * the overload matching the runtime type at run time. A base-type overload (Curve2 or Element3)
 * catches types with no specific overload: it logs the type name and returns null or NaN. The
 * static fields at the end hold shared caches and lock objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Diagnostics;
using Geometry;
using Resources;

namespace App.Geometry
{
    public static partial class GeometryExtensions3
    {
        #region Intersection
        public static Vector3D PointAt(this Curve2 me, double fraction, double tolerance = 1e-6)
        {
            if (ReportIfNull(me, StringTable.Text010(), "PointAt")) return null;
            // The point at the fraction of the curve, from the PointAtParameter overload of the
            // runtime type; a type without one logs and returns null.
            return PointAtParameterDynamic(me, fraction);
        }

        private static Vector3 ValueAtFraction(this Curve2 me, double fraction, double tolerance = 1e-6)
        {
            Logger.LogInfo(StringTable.CachedString997() + me.GetType().Name + StringTable.Text166());
            return null;
        }

        /// <summary>
        /// Each Intersection overload projects the point onto its curve kind to get a fraction T. A
        /// result of -1 means no projection was found, and the method returns null without
        /// evaluating the curve.
        /// </summary>
        public static Vector3 Intersection(this CircularArc me, Vector3D point, double tolerance = 1e-6)
        {
            double T = ProjectOntoArc(me, point, tolerance);
            return T == -1 ? null : ValueAtFraction(me, T, tolerance);
        }
        public static Vector3 Intersection(this Circle me, Vector3D point, double tolerance = 1e-6)
        {
            double T = ProjectOntoCircle(me, point, tolerance);
            return T == -1 ? null : ValueAtFraction(me, T, tolerance);
        }
        public static Vector3 Intersection(this LineSegment me, Vector3D point, double tolerance = 1e-6)
        {
            double T = ProjectOntoSegment(me, point, tolerance);
            return T == -1 ? null : ValueAtFraction(me, T, tolerance);
        }
        public static Vector3 Intersection(this CompositeCurve me, Vector3D point, double tolerance = 1e-6)
        {
            double T = ProjectOntoPolyline(me, point, tolerance);
            return T == -1 ? null : ValueAtFraction(me, T, tolerance);
        }
        public static Vector3 Intersection(this Polyline me, Vector3D point, double tolerance = 1e-6)
        {
            double T = ProjectOntoPolygon(me, point, tolerance);
            return T == -1 ? null : ValueAtFraction(me, T, tolerance);
        }
        /// <summary>
        /// The dynamic cast binds to the Intersection overload for me's runtime type, so an arc
        /// uses ProjectOntoArc. A type without its own overload falls to the Curve2 version below.
        /// </summary>
        public static Vector3 FindEdgeCrossing(this Curve2 me, Vector3D point, double tolerance = 1e-6)
        {
            return Intersection((dynamic)me, point, tolerance);
        }
        public static Vector3 Intersection(this Curve2 me, Vector3D point, double tolerance = 1e-6)
        {
            Logger.LogInfo(StringTable.CachedString998() + me.GetType().Name + StringTable.Text166());
            return null;
        }
        #endregion

        /// <summary>
        /// Counts how many placements of a Width by Height window fit along Ys and Zs. For example,
        /// 10 Ys with Width 3 gives 8.
        /// </summary>
        public static List<int> GetGridCounts(this SampleSet Me)
        {
            return new List<int>() { Me.Ys.Count - Me.Width + 1, Me.Zs.Count - Me.Height + 1 };
        }
        /// <summary>
        /// A quad yields four vertex indices and any other range yields three. This follows the
        /// TargetOffset == -1 convention for triangles used in the mesh volume below.
        /// </summary>
        public static int[] GetRange(this IndexRange Me)
        {
            if (IsQuad(Me))
            {
                return new int[] { Me.SourceIndex, Me.TargetIndex, Me.SourceOffset, Me.TargetOffset };
            }
            else
            {
                return new int[] { Me.SourceIndex, Me.TargetIndex, Me.SourceOffset };
            }
        }
        /// <summary>
        /// A closed polyline repeats its first corner as its last, so the final corner is dropped.
        /// With five corners, the first four are returned. An open polyline logs and returns an
        /// empty list rather than a partial one.
        /// </summary>
        public static List<Vector3D> GetLines(this Polyline Me, double tolerance = 1e-6)
        {
            if (Me == null)
            {
                Logger.LogInfo(StringTable.CachedString999());
                return new List<Vector3D>();
            }
            if (!IsClosed2(Me, tolerance))
            {
                Logger.LogInfo(StringTable.CachedString1000());
                return new List<Vector3D>();
            }
            return Me.Corners.GetRange(0, Me.Corners.Count - 1);
        }
        public static List<Vector3D> GetLines(this PointSequence Me, double tolerance = 1e-6)
        {
            if (Me == null)
            {
                Logger.LogInfo(StringTable.CachedString999());
                return new List<Vector3D>();
            }
            else
            {
                return Me.Vertices.ToList();
            }
        }
        public static List<Vector3D> ToVertexList(this Contour Me, double tolerance = 1e-6)
        {
            if (Me == null)
            {
                Logger.LogInfo(StringTable.CachedString999());
                return new List<Vector3D>();
            }
            else
            {
                // Dispatches on the runtime type to the Polyline or PointSequence overload of
                // GetLines.
                return GetLines((dynamic)Me, tolerance);
            }
        }

        #region Volume
        public static double GetVolume(this SampledCurve Me)
        {
            return Me.Period;
        }
        /// <summary>
        /// Cone formula (π/3)·r²·h, with Scale as the radius and Rotation as the height.
        /// </summary>
        public static double GetVolume(this Placement Me)
        {
            return (Math.PI / 3) * Math.Pow(Me.Scale, 2) * Me.Rotation;
        }
        public static double GetVolume(this FrameRecord Me)
        {
            return Me.Scale * Me.Weight * Me.Offset;
        }
        /// <summary>
        /// Cylinder formula π·r²·h, with Speed as the radius and Limit as the height.
        /// </summary>
        public static double GetVolume(this MotionSample Me)
        {
            return Math.PI * Math.Pow(Me.Speed, 2) * Me.Limit;
        }
        /// <summary>
        /// Sphere formula. A Radius of 1 gives about 4.18879.
        /// </summary>
        public static double GetVolume(this PointSample Me)
        {
            return (4.0 / 3) * Math.PI * Math.Pow(Me.Radius, 3);
        }
        /// <summary>
        /// Torus formula 2π²·r²·R, with Gain as the tube radius and Tolerance as the ring radius.
        /// </summary>
        public static double GetVolume(this OffsetSample Me)
        {
            return 2 * Math.Pow(Math.PI, 2) * Math.Pow(Me.Gain, 2) * Me.Tolerance;
        }
        // Volume is the sum of the volumes of the tetrahedrons made of each face and the origin.
        public static double GetVolume(this PointIndexSet Me)
        {
            // An invalid mesh is only logged, and the sum is still computed.
            if (!IsValidMesh(Me)) Logger.LogError(StringTable.CachedString1001());
            double volume = 0;
            foreach (var tri in Me.Ranges)
            {
                if (tri.TargetOffset == -1)
                {
                    var p1 = Me.Positions[tri.SourceIndex];
                    var p2 = Me.Positions[tri.TargetIndex];
                    var p3 = Me.Positions[tri.SourceOffset];
                    // The signed volume of the tetrahedron with the origin is the 3×3 determinant
                    // divided by 6. For (1,0,0), (0,1,0), (0,0,1) the determinant is 1, giving
                    // 1/6.
                    var curVol = (p1.X * (p2.Y * p3.Z - p3.Y * p2.Z) - p1.Y * (p2.X * p3.Z - p3.X * p2.Z) + p1.Z * (p2.X * p3.Y - p3.X * p2.Y)) / 6;
                    volume += curVol;
                }
                else
                {
                    // A quad is split along the diagonal p1-p3 into triangles (p1,p2,p3) and
                    // (p1,p3,p4). Each triangle adds its own signed tetrahedron.
                    var p1 = Me.Positions[tri.SourceIndex];
                    var p2 = Me.Positions[tri.TargetIndex];
                    var p3 = Me.Positions[tri.SourceOffset];
                    var p4 = Me.Positions[tri.TargetOffset];
                    var curVol1 = (p1.X * (p2.Y * p3.Z - p3.Y * p2.Z) - p1.Y * (p2.X * p3.Z - p3.X * p2.Z) + p1.Z * (p2.X * p3.Y - p3.X * p2.Y)) / 6;
                    var curVol2 = (p1.X * (p3.Y * p4.Z - p4.Y * p3.Z) - p1.Y * (p3.X * p4.Z - p4.X * p3.Z) + p1.Z * (p3.X * p4.Y - p4.X * p3.Y)) / 6;
                    volume += curVol1 + curVol2;
                }
            }
            // With consistent face winding, the signed sum is plus or minus the enclosed volume.
            // Abs removes the sign that comes from the winding direction.
            return Math.Abs(volume);
        }
        /// <summary>
        /// Dispatches on the runtime type to a GetVolume overload. A type without one reaches the
        /// private fallback, which returns NaN.
        /// </summary>
        public static double GetMeasure(this Element3 Me)
        {
            return GetVolume((dynamic)Me);
        }
        private static double GetVolume(this Element3 Me)
        {
            Logger.LogInfo(StringTable.CachedString1002() + Me.GetType().Name + StringTable.Text166());
            return double.NaN;
        }
        #endregion

        private static List<int[]> binomialRows = new List<int[]>();
        private static object faceLock = new object();
        private static List<List<double>> CachedNodes = null;
        private static List<List<double>> CachedWeights = null;
        private static object CacheLock = new object();
        /// <summary>
        /// A single SHA256 instance is created when the type initializes and is shared by every
        /// static caller.
        /// </summary>
        private static HashAlgorithm Hasher = SHA256.Create();
        private static List<double> coefficientCache = new List<double>();
        private static object cacheLock = new object();
    }
}

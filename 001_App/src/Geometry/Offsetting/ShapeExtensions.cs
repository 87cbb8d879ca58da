using System;
using System.Collections.Generic;
using System.Linq;

namespace Geometry.Offsetting
{
    public static class ShapeExtensions
    {

        /// <summary>
        /// Given a closed polygon Polyline, offset it by the specified distance.
        /// </summary>
        /// <param name="polygon">A closed polygon Polyline</param>
        /// <param name="distance">Distance to offset</param>
        /// <returns>The offset points as a track, or null if the polyline is not a closed polygon.</returns>
        public static App.Tracks.TrackData ToOutline(this Geometry.Polyline polygon, double distance, bool isInwardFlat, bool preserveSharpness)
        {
            // A closed polyline repeats its first corner, so at least 4 corners are needed for a
            // triangle.
            if (polygon == null || polygon.Corners == null || polygon.Corners.Count < 4 || !App.Geometry.GeometryExtensions3.IsClosed2(polygon, 1e-06))
                return null;

            // create list //
            var list = new List<Geometry.Vector3D>();
            // The last corner is skipped because it duplicates the first. The offsetter expects
            // each point only once.
            for (int i = 0; i < polygon.Corners.Count - 1; i++)
                list.Add(polygon.Corners[i]);

            // compute //
            return list.ToOutline(distance, isInwardFlat, preserveSharpness);

        }

        /// <summary>
        /// Given an ordered list of points creating a closed polygon, offset it by the specified distance. Do not repeat the last point.
        /// </summary>
        /// <param name="points">Ordered list of points</param>
        /// <returns>The offset points as a track</returns>
        public static App.Tracks.TrackData ToOutline(this List<Geometry.Vector3D> points, double distance, bool isInwardFlat, bool preserveSharpness)
        {
            // The list is replaced by the offset result, not changed in place; when dist is 0 and
            // preserveSharpness is false, the same list instance comes back.
            points = RingOffsetter.Offset(points, distance, isInwardFlat, preserveSharpness);
            return new App.Tracks.TrackData()
            {
                Entries2 = points.Select(b => new App.Tracks.SeriesRecord()
                {
                    Samples = new List<double>() { b.X, b.Y, b.Z },
                }).ToList(),
            };
        }


    }

    public static class RingOffsetter
    {
        /// <summary>
        /// Given an ordered list of points creating a closed polygon, offset it by the specified distance.
        /// </summary>
        /// <param name="list">Ordered list of points</param>
        /// <param name="dist"> Distance to offset. If dist = 0 the points are returned as they are, or flattened if preserveSharpness is set.</param>
        /// <param name="isInwardFlat">Whether the offset at each corner is scaled by the corner angle. Only has effect if dist != 0.</param>
        /// <param name="preserveSharpness">Whether the resulting points are flattened onto the polygon's plane.</param>
        /// <returns>List of offset points</returns>
        public static System.Collections.Generic.List<Geometry.Vector3D> Offset(this System.Collections.Generic.List<Geometry.Vector3D> list
            , double dist, bool isInwardFlat, bool preserveSharpness)
        {
            // separate code path for dist = 0
            if (dist == 0.0)
            {
                // With no offset and no flattening, the caller's list itself is returned, not a
                // copy.
                if (!preserveSharpness)
                    return list;

                // create a transformation that will flatten the polygon regardless of its plane
                var t9 = App.Geometry.GeometryExtensions.FitPlane(list, 1e-06);

                // flatten the polygon
                var ptsFlat = list.Select(b => App.Geometry.GeometryExtensions2.ProjectPointOntoPlane(b, t9)).ToList();
                return ptsFlat;
            }


            // invert the distance to decide which side to offset to
            dist *= -1.0;

            // the centroid of the points
            var pt0 = App.Geometry.GeometryExtensions3.PointCentroid(list);


            // establish the normal of the polygon
            var t7 = new Geometry.Vector3();
            // Summing the cross products about the centroid gives the area-weighted normal, so its
            // direction follows the winding. The closing edge from the last point to the first is
            // summed as well.
            for (var i = 0; i < list.Count; i++)
                t7 += App.Geometry.GeometryExtensions3.Cross(list[i] - pt0, list[(i + 1) % list.Count] - pt0);

            t7 = App.Geometry.GeometryExtensions2.Normalize(t7);

            // create a list to hold all points of the offset polyline
            var output = new List<Geometry.Vector3D>(list);

            // Each corner uses only the original points, so earlier offsets in output never affect
            // later corners.
            for (var i = 0; i < list.Count; i++)
            {

                // establish indices to grab a previous point and a next point
                var iPrev = (i == 0) ? list.Count - 1 : i - 1;
                var iNext = (i == list.Count - 1) ? 0 : i + 1;

                // compute offset direction //
                var dirPrev = App.Geometry.GeometryExtensions2.Normalize(list[iPrev] - list[i]);
                var dirNext = App.Geometry.GeometryExtensions2.Normalize(list[iNext] - list[i]);

                // The cross product's sign shows whether this corner turns the same way as the
                // polygon normal. A convex corner matches it and a reflex corner opposes it, so
                // the bisector flips side at reflex corners.
                var dirTotal = App.Geometry.GeometryExtensions2.Normalize(App.Geometry.GeometryExtensions3.Cross(dirPrev, dirNext));

                // compute offset 
                var offsetDist = dist;
                if (isInwardFlat)
                {
                    // Calculate the bisector and scale it based on angle between prev, next and itself
                    var angleRad = App.Geometry.GeometryExtensions3.VectorAngle(dirPrev, dirNext) / 2.0;
                    // Scales the offset so the edges, not the corner, move by dist: the corner
                    // moves dist / sin(half angle). A 90 degree corner has a half angle of 45
                    // degrees, so dist 1 moves the corner about 1.414. Near-straight corners give
                    // huge values, and a 180 degree corner divides by sin(90 degrees) = 1 only if
                    // VectorAngle returns pi.
                    offsetDist /= Math.Sin(angleRad);
                }

                // decide which way to offset
                if (App.Geometry.GeometryExtensions3.Dot(t7, dirTotal) < 0)
                    offsetDist *= -1.0;



                // Both directions are unit vectors pointing away from the corner, so their sum
                // lies along the bisector. On a straight run they cancel and Normalize gets a zero
                // vector.
                var dirFinal = dirPrev + dirNext;
                dirFinal = App.Geometry.GeometryExtensions2.Normalize(dirFinal) * offsetDist;
                output[i] += dirFinal;

            }


            // Flattening runs after the offset because per-corner moves can take the points off a
            // common plane.
            if (preserveSharpness)
            {
                // create a transformation that will flatten the polygon regardless of its plane
                var t9 = App.Geometry.GeometryExtensions.FitPlane(output, 1e-06);

                // flatten the polygon
                var ptsFlat = output.Select(b => App.Geometry.GeometryExtensions2.ProjectPointOntoPlane(b, t9)).ToList();
                return ptsFlat;
            }

            return output;
        }

        /// <summary>
        /// Given a closed polygon path with repeated start point offset it by the specified distance.
        /// </summary>
        /// <param name="dist">Distance to offset</param>
        /// <returns>Polyline representing the offset polygon.</returns>
        public static Geometry.Polyline Offset(this Geometry.Polyline polyline, double dist, bool isInwardFlat, bool preserveSharpness)
        {

            var points = new List<Geometry.Vector3D>();

            // Like the TrackData path, this assumes the last corner repeats the first.
            for (var i = 0; i < polyline.Corners.Count - 1; i++)
                points.Add(polyline.Corners[i]);

            var output = points.Offset(dist, isInwardFlat, preserveSharpness);
            // Closes the ring again, matching the repeated-start form of the input.
            output.Add(output[0]);

            return new Geometry.Polyline { Corners = output };
        }

        /// <summary>
        /// Given a closed planar curve, offset it by the specified distance.
        /// </summary>
        /// <param name="curve">Curve to offset</param>
        /// <param name="distance">Distance to offset</param>
        /// <returns>A new curve, or the given curve if it holds segments that are not straight</returns>
        public static Records4.IPersistable Offset(this Records4.IPersistable curve, double distance, bool isInwardFlat, bool preserveSharpness)
        {

            var result = Geometry.Sections.ShapeExtensions.CollectOwnSegments(curve, true).ToList();



            // Only all-straight outlines can be offset. Any other segment kind leaves the curve
            // unchanged and logs a warning.
            if (result.Any(b => !(b is Geometry.LineSegment)))
            {
                Diagnostics.Logger.Warning(Resources.StringTable.OffsetUnsupportedText());
                return curve;
            }


            // only take the 1st planar curve
            var pc_0 = App.Geometry.GeometryExtensions.MergeChains(result.Cast<Geometry.LineSegment>().ToList(), 1e-06)
                .First();

            // offset the polygon
            var ptsOffset = pc_0.Offset(distance, isInwardFlat, preserveSharpness);

            // convert the offset polyline
            var polyOut = App.Geometry.GeometryExtensions3.ToPeriods(ptsOffset);

            return Geometry.Sections.SeriesExtensions.WithLeafNodes(curve, polyOut.Cast<Records4.Contact>().ToList());
        }

    }
}

using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Configuration2;
using Diagram.Model;
using Geometry;
using ShapeGroup = Diagram.Model.ShapeGroup;

namespace Routing
{
    /// <summary>
    /// Pieces of GenerateSegments(Cell) (GeometryExtensions.10) held by no file, written from their
    /// calls (issue 5 job 3, round 22; guesses marked in the README).
    /// </summary>
    public static partial class GeometryExtensions
    {
        /// <summary>
        /// A sheet meets the points when one of them lies in its outline, on it or inside, and in
        /// none of its holes (guess: the sheet region the anchor may not stand in).
        /// </summary>
        public static bool MeetAAngles(this ShapeGroup group, List<Vector3D> points)
        {
            if (group.Parent == null) return false;
            return points.Any(point => GeometryExtensions3.ContainsAny(group.Parent, new List<Vector3D> { point }, true)
                && !group.Children.Any(hole => GeometryExtensions3.ContainsAny(hole, new List<Vector3D> { point }, false)));
        }

        /// <summary>
        /// A direction meets a segment when the segment runs along it, parallel or opposite within
        /// the angle tolerance; a segment shorter than the tolerance has no direction and is not met
        /// (guess: the cell's Padding, its handle's normal, drops the offset-ring sides along it).
        /// </summary>
        public static bool Intersection(this Vector3 direction, LineSegment segment, double tolerance, double angleTolerance)
        {
            if (GeometryExtensions3.Distance(segment.First, segment.Second) < tolerance) return false;
            return GeometryExtensions3.CompareDirection(direction, GeometryExtensions3.UnitEdgeVector(segment, tolerance), angleTolerance) != 0;
        }

        /// <summary>
        /// ApplyLateralLimit: the tag moved by the offset (its head, outline, sides and box, as
        /// ShiftRoute moves them), then its leader set again from the end it tags through its bend
        /// (SetRouteEndpoints) (guess from the name: the points moved, the line set).
        /// </summary>
        public static void XYZsSetLine(this Frame2 style, Vector3 offset, FlagOptions options)
        {
            var node = new ElementNode { Style = style };
            PathExtensions.ShiftRoute(node, options.Render.AllowableAngleDeviation, offset, null, true);
            PathExtensions.SetRouteEndpoints(node, null, style.End, null);
        }
    }
}

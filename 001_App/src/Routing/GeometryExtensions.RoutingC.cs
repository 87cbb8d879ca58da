using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Diagram.Model;
using Geometry;
using ShapeGroup = Diagram.Model.ShapeGroup;

namespace Routing
{
    /// <summary>
    /// Closures and lambda-cache entries of the route builders (GeometryExtensions.8-.12) held by no
    /// file, written from their calls (issue 5 job 3; guesses marked in the README).
    /// </summary>
    public static partial class GeometryExtensions
    {
        private sealed partial class DelegateCache
        {
            /// <summary>AllSegmentsValid: a reading of the render options is valid (guess, from the member's name).</summary>
            internal bool IsPxFourth(Reading reading) => reading.IsValid;
        }

        /// <summary>BuildRoutesAlongSegment: a block setting of the placement's kind (ToCategory, as Lookup maps it).</summary>
        private sealed class KindEquality
        {
            public SharedKindL Kind;

            public bool HasKind(RangeSettings setting) => setting.Direction == ToCategory(Kind);
        }

        /// <summary>
        /// HasMatchingFace(ElementNode), as HasMatchingFace(ISharedSettings) matches a network: a note
        /// is the node's outline, or holds it, or holds its start (Region1) or end (Region2) segment.
        /// </summary>
        private sealed class IntersectionMatcher
        {
            public ElementNode Model;
            public LineSegment Region1;
            public LineSegment Region2;

            public bool IsSameAsStart(Polyline note) => Model.Style.Root != null && IsSameShapeDefault(note, Model.Style.Root);

            public bool IsOnBoundary(Polyline note) => Model.Style.Root != null && IsInsideRingDefault(note, Model.Style.Root.Corners, true, 1e-06);

            public bool IsInFirstRegion(Polyline note) => IsInsideRingDefault(note, Region1.Points, true, 1e-06);

            public bool IsInSecondRegion(Polyline note) => IsInsideRingDefault(note, Region2.Points, true, 1e-06);
        }

        /// <summary>
        /// FindClosestIntersection: the line from the node's head along a table direction meets the
        /// region (the ray); points that meet it are kept and measured from the reference (the hit).
        /// </summary>
        private sealed class ClosestIntersectionFinder
        {
            public ElementNode Model;
            public LineSegment Region;
            public Vector3D Reference;

            public Vector3D ProjectToRegion(Vector3 direction) => Model.Style.Start == null ? null
                : GeometryExtensions3.IntersectionPoint(new LineSegment { First = Model.Style.Start, Second = Model.Style.Start + direction, IsClosed = true }, Region, false, 1e-06, 1e-06);

            public bool IsValidDistance(Vector3D point) => point != null;

            public double MeasureDistanceToReference(Vector3D point) => GeometryExtensions3.Distance(point, Reference);
        }
    }
}

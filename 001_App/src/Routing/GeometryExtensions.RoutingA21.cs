using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Diagram.Model;
using Geometry;
using ShapeGroup = Diagram.Model.ShapeGroup;

namespace Routing
{
    /// <summary>
    /// Closures and lambda-cache entries of the route candidates (GeometryExtensions.5/.6) held by no
    /// file, written from their calls (issue 5 job 3; guesses marked in the README).
    /// </summary>
    public static partial class GeometryExtensions
    {
        private sealed partial class DelegateCache
        {
            /// <summary>CountPenalty: a point outside the drawing's covered area costs 2 (guess).</summary>
            internal bool IsNotEmpty(Vector3D point) => !IsFullyCovered(point);

            /// <summary>GenerateStraightCandidates: the bounds of a marker group.</summary>
            internal BoundingBox BuildIo(ConstraintGroup group) => GeometryExtensions3.BoundsOfMesh(group);
        }

        /// <summary>
        /// CountPenalty: a corner of a candidate outside the segment's box (visible table) or
        /// outside its marker regions (hidden table), the zones GenerateStraightCandidates places in.
        /// </summary>
        private sealed class ToleranceChecks
        {
            public PathSegment Source;

            public bool IsBeyondTolerance(Vector3D point) => !point.Intersects(Source.Brush.Source, 1e-06);

            public bool IsOutsideZone(Vector3D point) => !point.LiesWithinAnyRegion(Source.Markers, 1e-06);
        }

        /// <summary>GenerateStraightCandidates: the grid point being tried.</summary>
        private sealed class EdgeHolder
        {
            public Vector3D Edge;
        }

        /// <summary>GenerateStraightCandidates: a later candidate whose point list is a known group's corners is a repeat.</summary>
        private sealed class PolygonEdgeCheck
        {
            public EdgeHolder Holder;
            public List<Vector3D> Edges;

            public bool IsCoincidentWithAnyEdge(ShapeGroup group) => group.Parent != null && Edges.SequenceEqual(group.Parent.Corners);
        }

        /// <summary>GenerateTurnCandidates: a section that starts at one of the segment's marker curves.</summary>
        private sealed class StartPointMatch
        {
            public Cell2 Context;

            public bool IsAtStartPoint(Geometry.Curve2 curve) => curve == Context.Style.Root.Corners.First();
        }
    }
}

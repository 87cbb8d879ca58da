/*
 * Moves shapes onto a plane given as a Pose, in two ways. The Rebase methods project each point
 * straight onto the plane. The Clip methods slide each point along a given direction until it
 * meets the plane. Compound shapes such as composite curves, constraint lists, groups, meshes and
 * models are rebuilt member by member. Each member goes back through a runtime-type switch
 * (RebaseByRuntimeType or ClipByRuntimeType) or through DispatchConvert, so nesting of any depth
 * reaches the same point and vector operations. Every method builds a new shape and only reads the
 * input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Diagnostics;
using Geometry;
using Resources;

namespace App.Geometry
{
    public static partial class GeometryExtensions2
    {
        #region Rebase
        /// <summary>
        /// Only the two endpoints are projected, so the result stays a straight segment lying in
        /// the plane.
        /// </summary>
        public static LineSegment RebaseSegment(this LineSegment shape, Pose plane)
        {
            return new LineSegment()
            {
                First = ProjectPointOntoPlane(shape.First, plane),
                Second = ProjectPointOntoPlane(shape.Second, plane)
            };
        }

        /// <summary>
        /// Only the control points move. Parameters and Weights are assigned from the source
        /// unchanged, because projection does not alter the curve's parameterisation.
        /// </summary>
        public static ParametricCurve RebasePolyline(this ParametricCurve shape, Pose plane)
        {
            return new ParametricCurve()
            {
                Points = shape.Points.Select(x => ProjectPointOntoPlane(x, plane)).ToList(),
                Parameters = shape.Parameters,
                Weights = shape.Weights
            };
        }

        /// <summary>
        /// Each member curve goes through RebaseLoop, so a member can be any curve type that
        /// RebaseByRuntimeType handles, including another CompositeCurve.
        /// </summary>
        public static CompositeCurve RebasePathGroup(this CompositeCurve shape, Pose plane)
        {
            return new CompositeCurve()
            {
                Curves = shape.Curves.Select(x => RebaseLoop(x, plane)).ToList()
            };
        }

        public static Polyline RebasePointList(this Polyline shape, Pose plane)
        {
            return new Polyline()
            {
                Corners = shape.Corners.Select(x => ProjectPointOntoPlane(x, plane)).ToList()
            };
        }

        /// <summary>
        /// The constraint curve is dispatched by runtime type, but Bias is a direction, so it goes
        /// through the vector projection rather than the point projection. Enabled is copied
        /// unchanged.
        /// </summary>
        public static ConstraintSample RebaseEdge(this ConstraintSample shape, Pose plane)
        {
            return new ConstraintSample()
            {
                Constraint = RebaseLoop(shape.Constraint, plane),
                Bias = ProjectVectorOntoPlane(shape.Bias, plane),
                Enabled = shape.Enabled
            };
        }

        public static ConstraintList RebaseSurface(this ConstraintList shape, Pose plane)
        {
            return new ConstraintList()
            {
                Constraints = shape.Constraints.Select(x => RebaseLoop(x, plane)).ToList()
            };
        }

        public static SampleSet RebaseFace(this SampleSet shape, Pose plane)
        {
            // Reference must be set before any MapSegment or MapPoint call, since the context
            // reads it while mapping.
            RebaseFaceContext context = new RebaseFaceContext();
            context.Reference = plane;
            List<CurvePair> segments = shape.Segments.Select(x => context.MapSegment(x)).ToList();
            List<CurvePair> edges = shape.Edges.Select(x => context.MapSegment(x)).ToList();
            // The point sequence is passed unevaluated, so MapPoint runs whenever the SampleSet
            // constructor enumerates it, still against the same context. The grid data (Xs, Ys,
            // Zs, Width, Height) passes through untouched.
            return new SampleSet(shape.Points.Select(x => context.MapPoint(x)), shape.Xs, shape.Ys, shape.Zs, shape.Width, shape.Height, segments, edges);
        }

        public static ConstraintGroup RebaseSolid(this ConstraintGroup shape, Pose plane)
        {
            return new ConstraintGroup(RebaseLoop(shape.Parent, plane), shape.Children.Select(x => RebaseLoop(x, plane)).ToList());
        }

        public static NodeList RebaseBody(this NodeList shape, Pose plane)
        {
            return new NodeList()
            {
                Nodes = shape.Nodes.Select(x => RebaseHandle(x, plane)).ToList()
            };
        }

        /// <summary>
        /// Positions are projected one for one in their original order, so the copied Ranges still
        /// index the same vertices.
        /// </summary>
        public static PointIndexSet RebaseMesh(this PointIndexSet shape, Pose plane)
        {
            return new PointIndexSet()
            {
                Positions = shape.Positions.Select(x => ProjectPointOntoPlane(x, plane)).ToList(),
                Ranges = shape.Ranges.ToList()
            };
        }

        public static ShapeGroup RebaseModel(this ShapeGroup shape, Pose plane)
        {
            return new ShapeGroup()
            {
                Members = shape.Members.Select(x => RebaseVertex(x, plane)).ToList()
            };
        }

        /// <summary>
        /// The cast holds only for results that are Components. For a plain Component the
        /// dispatcher returns null through LogVertex, so callers must expect null.
        /// </summary>
        public static Component RebaseVertex(this Component shape, Pose plane)
        {
            return (Component)RebaseByRuntimeType(shape, plane);
        }

        public static Curve2 RebaseLoop(this Curve2 shape, Pose plane)
        {
            return (Curve2)RebaseByRuntimeType(shape, plane);
        }

        public static Element2 RebaseHandle(this Element2 shape, Pose plane)
        {
            return (Element2)RebaseByRuntimeType(shape, plane);
        }

        /// <summary>
        /// Logs the runtime type name of a shape that has no projection rule, then yields null
        /// instead of throwing.
        /// </summary>
        private static Component LogVertex(this Component shape, Pose plane)
        {
            Logger.Log(StringTable.GetCachedText833() + shape.GetType().Name);
            return null;
        }

        /// <summary>
        /// Cases are tested top to bottom and the first match wins. The Component case near the end
        /// only catches shapes not matched above; moving it earlier would send any listed type that
        /// derives from Component to LogVertex. A Vector3D is projected as a point, while a Vector3
        /// is projected as a direction. Anything unmatched throws ArgumentOutOfRangeException.
        /// </summary>
        private static object RebaseByRuntimeType(object shape, Pose plane)
        {
            switch (shape)
            {
                case LineSegment segment: return RebaseSegment(segment, plane);
                case CircularArc arc: return ProjectArcOntoPlane(arc, plane);
                case Circle circle: return ProjectCircleOntoPlane(circle, plane);
                case Ellipse2 ellipse: return ProjectEllipseOntoPlane(ellipse, plane);
                case ParametricCurve curve: return RebasePolyline(curve, plane);
                case Polyline polyline: return RebasePointList(polyline, plane);
                case CompositeCurve composite: return RebasePathGroup(composite, plane);
                case Vector3D point: return ProjectPointOntoPlane(point, plane);
                case Vector3 vector: return ProjectVectorOntoPlane(vector, plane);
                case Pose pose: return IntersectPlanes(pose, plane);
                case ConstraintSample sample: return RebaseEdge(sample, plane);
                case ConstraintList list: return RebaseSurface(list, plane);
                case SampleSet set: return RebaseFace(set, plane);
                case ConstraintGroup group: return RebaseSolid(group, plane);
                case NodeList nodes: return RebaseBody(nodes, plane);
                case PointIndexSet mesh: return RebaseMesh(mesh, plane);
                case ShapeGroup model: return RebaseModel(model, plane);
                case Component component: return LogVertex(component, plane);
                default: throw new ArgumentOutOfRangeException(nameof(shape));
            }
        }
        #endregion

        #region Clip
        /// <summary>
        /// Returns null when the direction is within 1e-06 of perpendicular to the normal. In that
        /// case the line never crosses the plane, and the division below would be by near zero.
        /// </summary>
        public static Vector3D ClipPoint(this Vector3D point, Pose plane, Vector3 direction)
        {
            if (Math.Abs(GeometryExtensions3.Dot(direction, plane.Normal)) <= 1e-06) return null;

            // Example: the plane is z=0 with normal (0,0,1), the point is (1,2,5) and the
            // direction is (0,0,-1). The numerator is (0,0,1)·(-1,-2,-5) = -5 and the denominator
            // is -1, so the ratio is 5 and the result is (1,2,5)+5·(0,0,-1) = (1,2,0). A negative
            // ratio moves the point against the direction.
            double ratio = plane.Normal * (plane.Location - point) / (plane.Normal * direction);
            return point + ratio * direction;
        }

        /// <summary>
        /// Builds a ray from the point one direction-length long and hands it to IntersectionPoint
        /// with both tolerances. No plane is involved here.
        /// </summary>
        public static Vector3D ClipPointToSegment(this Vector3D point, LineSegment line, Vector3 direction, double tolerance = 1e-06)
        {
            LineSegment ray = new LineSegment() { First = point, Second = point + direction };
            return GeometryExtensions3.IntersectionPoint(line, ray, true, tolerance, 1e-06);
        }

        /// <summary>
        /// Returns null when the two normals are within 1e-06 of perpendicular. The location can
        /// also come back null if the direction is parallel to the plane.
        /// </summary>
        public static Pose ClipRay(this Pose shape, Pose plane, Vector3 direction)
        {
            double dot = GeometryExtensions3.Dot(shape.Normal, plane.Normal);
            if (Math.Abs(dot) <= 1e-06) return null;

            // The plane's normal is flipped when needed so it points to the same side as the
            // original pose normal. For example, a pose normal of (0,0,1) against a plane normal
            // of (0,0,-1) gives dot -1, so the result uses (0,0,1).
            Vector3 normal = dot > 0d ? plane.Normal : NegateVector(plane.Normal);
            return new Pose() { Location = ClipPoint(shape.Location, plane, direction), Normal = normal };
        }

        /// <summary>
        /// The arc is first converted to a ParametricCurve, so the result is a control-point curve
        /// rather than an arc.
        /// </summary>
        public static Curve2 ClipWire(this CircularArc shape, Pose plane, Vector3 direction)
        {
            return ClipPolyline(CurveConversions.ToParametricCurve(shape), plane, direction);
        }

        public static Curve2 ClipArc(this Circle shape, Pose plane, Vector3 direction)
        {
            // When CompareDirection reports a nonzero result for the axis against the plane
            // normal, only the origin is moved along the direction. Axis and Angle are copied as
            // they are.
            if (GeometryExtensions3.CompareDirection(shape.Axis, plane.Normal, 1e-06) != 0)
            {
                return new Circle()
                {
                    Origin = ClipPoint(shape.Origin, plane, direction),
                    Axis = shape.Axis,
                    Angle = shape.Angle
                };
            }

            // In every other case the whole circle is mapped by a matrix built from the plane and
            // the direction. The result is whatever Curve2 TransformItem produces.
            Matrix4x4 matrix = GeometryFactory.LookAtMatrix(plane, direction);
            return TransformItem(shape, matrix);
        }

        /// <summary>
        /// Ellipses always take the matrix path, with no shortcut for a particular axis.
        /// </summary>
        public static Curve2 ClipCurve(this Ellipse2 shape, Pose plane, Vector3 direction)
        {
            Matrix4x4 matrix = GeometryFactory.LookAtMatrix(plane, direction);
            return TransformItem(shape, matrix);
        }

        /// <summary>
        /// Each endpoint is clipped separately. A direction parallel to the plane leaves both
        /// endpoints null rather than failing.
        /// </summary>
        public static LineSegment ClipSegment(this LineSegment shape, Pose plane, Vector3 direction)
        {
            return new LineSegment()
            {
                First = ClipPoint(shape.First, plane, direction),
                Second = ClipPoint(shape.Second, plane, direction)
            };
        }

        /// <summary>
        /// As with rebasing, only the points move; any null from ClipPoint becomes a null entry in
        /// the list.
        /// </summary>
        public static ParametricCurve ClipPolyline(this ParametricCurve shape, Pose plane, Vector3 direction)
        {
            return new ParametricCurve()
            {
                Points = shape.Points.Select(x => ClipPoint(x, plane, direction)).ToList(),
                Parameters = shape.Parameters,
                Weights = shape.Weights
            };
        }

        /// <summary>
        /// Member curves go through DispatchConvert with the same plane and direction, not through
        /// ClipByRuntimeType.
        /// </summary>
        public static CompositeCurve ClipPathGroup(this CompositeCurve shape, Pose plane, Vector3 direction)
        {
            return new CompositeCurve()
            {
                Curves = shape.Curves.Select(x => DispatchConvert(x, plane, direction)).ToList()
            };
        }

        public static Polyline ClipPointList(this Polyline shape, Pose plane, Vector3 direction)
        {
            return new Polyline()
            {
                Corners = shape.Corners.Select(x => ClipPoint(x, plane, direction)).ToList()
            };
        }

        /// <summary>
        /// The constraint curve is clipped along the direction, but Bias is still projected
        /// straight onto the plane, since a direction has no position to slide.
        /// </summary>
        public static ConstraintSample ClipEdge(this ConstraintSample shape, Pose plane, Vector3 direction)
        {
            return new ConstraintSample()
            {
                Constraint = DispatchConvert(shape.Constraint, plane, direction),
                Bias = ProjectVectorOntoPlane(shape.Bias, plane),
                Enabled = shape.Enabled
            };
        }

        public static ConstraintList ClipSurface(this ConstraintList shape, Pose plane, Vector3 direction)
        {
            return new ConstraintList()
            {
                Constraints = shape.Constraints.Select(x => DispatchConvert(x, plane, direction)).ToList()
            };
        }

        /// <summary>
        /// The plane and the direction are stored on the context before any mapping, because
        /// MapSegment and MapPoint both use them.
        /// </summary>
        public static SampleSet ClipFace(this SampleSet shape, Pose plane, Vector3 direction)
        {
            ClipFaceContext context = new ClipFaceContext();
            context.Reference = plane;
            context.Offset = direction;
            List<CurvePair> segments = shape.Segments.Select(x => context.MapSegment(x)).ToList();
            List<CurvePair> edges = shape.Edges.Select(x => context.MapSegment(x)).ToList();
            return new SampleSet(shape.Points.Select(x => context.MapPoint(x)), shape.Xs, shape.Ys, shape.Zs, shape.Width, shape.Height, segments, edges);
        }

        /// <summary>
        /// The parent and every child are converted independently and keep their order, so the
        /// parent–child pairing is preserved.
        /// </summary>
        public static ConstraintGroup ClipSolid(this ConstraintGroup shape, Pose plane, Vector3 direction)
        {
            return new ConstraintGroup(DispatchConvert(shape.Parent, plane, direction), shape.Children.Select(x => DispatchConvert(x, plane, direction)).ToList());
        }

        public static NodeList ClipBody(this NodeList shape, Pose plane, Vector3 direction)
        {
            return new NodeList()
            {
                Nodes = shape.Nodes.Select(x => DispatchConvert(x, plane, direction)).ToList()
            };
        }

        /// <summary>
        /// Positions are clipped one for one, and the copied Ranges keep their meaning as long as
        /// the count does not change.
        /// </summary>
        public static PointIndexSet ClipMesh(this PointIndexSet shape, Pose plane, Vector3 direction)
        {
            return new PointIndexSet()
            {
                Positions = shape.Positions.Select(x => ClipPoint(x, plane, direction)).ToList(),
                Ranges = shape.Ranges.ToList()
            };
        }

        public static ShapeGroup ClipModel(this ShapeGroup shape, Pose plane, Vector3 direction)
        {
            return new ShapeGroup()
            {
                Members = shape.Members.Select(x => ClipVertex(x, plane, direction)).ToList()
            };
        }

        /// <summary>
        /// Results that are not Components make this cast throw InvalidCastException.
        /// </summary>
        public static Component ClipVertex(this Component shape, Pose plane, Vector3 direction)
        {
            return (Component)ClipByRuntimeType(shape, plane, direction);
        }

        /// <summary>
        /// The case order follows the rebase switch, and the first match wins. A shape matching no
        /// case, including a plain Component, throws ArgumentOutOfRangeException instead of
        /// returning null.
        /// </summary>
        private static object ClipByRuntimeType(object shape, Pose plane, Vector3 direction)
        {
            switch (shape)
            {
                case LineSegment segment: return ClipSegment(segment, plane, direction);
                case CircularArc arc: return ClipWire(arc, plane, direction);
                case Circle circle: return ClipArc(circle, plane, direction);
                case Ellipse2 ellipse: return ClipCurve(ellipse, plane, direction);
                case ParametricCurve curve: return ClipPolyline(curve, plane, direction);
                case Polyline polyline: return ClipPointList(polyline, plane, direction);
                case CompositeCurve composite: return ClipPathGroup(composite, plane, direction);
                case Vector3D point: return ClipPoint(point, plane, direction);
                case Pose pose: return ClipRay(pose, plane, direction);
                case ConstraintSample sample: return ClipEdge(sample, plane, direction);
                case ConstraintList list: return ClipSurface(list, plane, direction);
                case SampleSet set: return ClipFace(set, plane, direction);
                case ConstraintGroup group: return ClipSolid(group, plane, direction);
                case NodeList nodes: return ClipBody(nodes, plane, direction);
                case PointIndexSet mesh: return ClipMesh(mesh, plane, direction);
                case ShapeGroup model: return ClipModel(model, plane, direction);
                default: throw new ArgumentOutOfRangeException(nameof(shape));
            }
        }
        #endregion
    }
}

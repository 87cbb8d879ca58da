/*
 * Computes axis-aligned bounding boxes for geometry objects, plus a few center and centroid
 * values. DynamicBounds is the entry point for an arbitrary Component: it picks a per-type method
 * by runtime type. Composite types such as curve lists, node lists, shape groups and constraint
 * wrappers call DynamicBounds again on their members and fold the results with the BoundingBox +
 * operator, so bounds are computed recursively down the object tree. Point lists go through
 * BoundsOfBoxes, which scans the coordinates for minima and maxima. Null inputs mostly yield a
 * null box, and types without a case fall back to a property looked up through Logger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Diagnostics;
using Geometry;
using Mechanics;
using Resources;

namespace App.Geometry
{
    public static partial class GeometryExtensions3
    {
        /// <summary>
        /// A single point gives a zero-size box with both corners set to p.
        /// </summary>
        public static BoundingBox BoundsOfPoint(this Vector3D p)
        {
            if (p == null) return null;
            return new BoundingBox() { Min = p, Max = p };
        }

        public static BoundingBox BoundsOfVector(this Vector3 v)
        {
            if (v == null) return null;
            // The components are copied into a Vector3D because box corners are Vector3D, giving
            // the same zero-size box as BoundsOfPoint.
            Vector3D p = new Vector3D() { X = v.X, Y = v.Y, Z = v.Z };
            return new BoundingBox() { Min = p, Max = p };
        }

        /// <summary>
        /// Converts the frame to Pose and reuses PlaneBounds.
        /// </summary>
        public static BoundingBox BoundsOfWrapped(this Frame2 f) { return f == null ? null : PlaneBounds((Pose)f); }

        /// <summary>
        /// Returns a fresh box with default corners, whatever the axis set holds.
        /// </summary>
        public static BoundingBox EmptyBounds(this AxisSet a) { return new BoundingBox(); }

        /// <summary>
        /// Returns the input instance itself rather than a copy, so a caller that changes the
        /// result changes the original box.
        /// </summary>
        public static BoundingBox BoundsOfBox(this BoundingBox b) { return b == null ? null : b; }

        /// <summary>
        /// Seeds the box with the two endpoints, then adds the coordinate extremes that fall inside
        /// the sweep. Example: origin 0, u = (1,0,0), w = (0,1,0), sweep π. For X the candidate is
        /// atan(0/1) = 0, which is skipped, and the next candidate π is not below the sweep, so X
        /// stays −1..1. For Y, u.Y is 0, so the candidate is π/2, which gives y = 1. Z stays 0.
        /// </summary>
        public static BoundingBox BoundsOfArc(this CircularArc arc)
        {
            if (arc == null || arc.Frame == null) return null;

            // An arc that fails IsFinite at 1e-6 raises a plain Exception rather than returning
            // null.
            if (!IsFinite(arc, 1e-6)) throw new Exception(StringTable.CachedString874());

            // The circle origin comes from Frame.Rotation, the axis from AxisZ and the radius
            // value from Radius, stored in Angle. CenterOfArc returns the same Rotation point.
            Circle circle = new Circle() { Origin = arc.Frame.Rotation, Axis = arc.Frame.AxisZ, Angle = arc.Radius };
            Vector3D v_start = PresentValue(arc);
            Vector3D v_end = EndPoint(arc);

            double _xMax = Math.Max(v_start.X, v_end.X), _xMin = Math.Min(v_start.X, v_end.X);
            double _yMax = Math.Max(v_start.Y, v_end.Y), _yMin = Math.Min(v_start.Y, v_end.Y);
            double _zMax = Math.Max(v_start.Z, v_end.Z), _zMin = Math.Min(v_start.Z, v_end.Z);

            // Points on the arc are origin + cos t·u + sin t·w, with u running from the origin to
            // the start and w = axis × u, so t = 0 is the start point.
            Vector3 v_u = v_start - circle.Origin;
            Vector3 v_w = Cross(circle.Axis, v_u);
            Vector3 v_to_end = v_end - circle.Origin;
            // A negative signed angle has 2π added, so the sweep is measured forward from the
            // start.
            double v_sweep = SignedVectorAngle(v_u, v_to_end, circle.Axis);
            if (v_sweep < 0) v_sweep += 2 * Math.PI;

            double v_u_x = v_u.X;
            double v_u_y = v_u.Y;
            double v_u_z = v_u.Z;

            double v_w_x = v_w.X;
            double v_w_y = v_w.Y;
            double v_w_z = v_w.Z;

            // Setting the derivative of the X coordinate to zero gives tan t = w.x/u.x, so
            // extremes lie at atan(w.x/u.x) plus multiples of π. When u.x is near zero the root is
            // π/2.
            double tMin = Math.Abs(v_u_x) > 1e-6 ? Math.Atan(v_w_x / v_u_x) : 0.5 * Math.PI;
            while (tMin < v_sweep)
            {
                // Atan can return a negative angle, which lies before the start. Such angles are
                // skipped, and adding π moves on to the next extreme.
                if (tMin > 0)
                {
                    double _x = circle.Origin.X + Math.Cos(tMin) * v_u_x + Math.Sin(tMin) * v_w_x;
                    _xMax = Math.Max(_xMax, _x);
                    _xMin = Math.Min(_xMin, _x);
                }
                tMin += Math.PI;
            }

            // The same extreme search as for X, applied to the Y components.
            tMin = Math.Abs(v_u_y) > 1e-6 ? Math.Atan(v_w_y / v_u_y) : 0.5 * Math.PI;
            while (tMin < v_sweep)
            {
                if (tMin > 0)
                {
                    double _y = circle.Origin.Y + Math.Cos(tMin) * v_u_y + Math.Sin(tMin) * v_w_y;
                    _yMax = Math.Max(_yMax, _y);
                    _yMin = Math.Min(_yMin, _y);
                }
                tMin += Math.PI;
            }

            // The same extreme search applied to the Z components.
            tMin = Math.Abs(v_u_z) > 1e-6 ? Math.Atan(v_w_z / v_u_z) : 0.5 * Math.PI;
            while (tMin < v_sweep)
            {
                if (tMin > 0)
                {
                    double _z = circle.Origin.Z + Math.Cos(tMin) * v_u_z + Math.Sin(tMin) * v_w_z;
                    _zMax = Math.Max(_zMax, _z);
                    _zMin = Math.Min(_zMin, _z);
                }
                tMin += Math.PI;
            }

            return new BoundingBox()
            {
                Min = new Vector3D() { X = _xMin, Y = _yMin, Z = _zMin },
                Max = new Vector3D() { X = _xMax, Y = _yMax, Z = _zMax }
            };
        }

        /// <summary>
        /// The half-extent along each world axis is radius·sin(angle between the circle axis and
        /// that world axis). Example: axis (0,0,1) with value 2 in Angle gives sines (1,1,0), so
        /// the box is origin ± (2,2,0).
        /// </summary>
        public static BoundingBox BoundsOfOrientedBox(this Circle c)
        {
            if (c == null) return null;
            Vector3 v = c.Axis;
            // A zero axis has no defined angle to the world axes, so it throws instead of
            // producing a box.
            if (v == new Vector3() { X = 0, Y = 0, Z = 0 }) throw new InvalidOperationException(StringTable.CachedString875());

            double v_alpha_x = VectorAngle(v, new Vector3() { X = 1, Y = 0, Z = 0 });
            double v_alpha_y = VectorAngle(v, new Vector3() { X = 0, Y = 1, Z = 0 });
            double v_alpha_z = VectorAngle(v, new Vector3() { X = 0, Y = 0, Z = 1 });
            Vector3 v_vector = new Vector3()
            {
                X = Math.Sin(v_alpha_x),
                Y = Math.Sin(v_alpha_y),
                Z = Math.Sin(v_alpha_z)
            };
            v_vector *= c.Angle;

            return new BoundingBox() { Min = c.Origin - v_vector, Max = c.Origin + v_vector };
        }

        /// <summary>
        /// The half-extent along each world axis is sqrt(major_i² + minor_i²), where major and
        /// minor are the axis directions after Normalize, scaled by their radii. Example: major
        /// (1,0,0) with radius 2 and minor (0,1,0) with radius 1 give center ± (2,1,0).
        /// </summary>
        public static BoundingBox BoundsOfEllipsoid(this Ellipse2 e)
        {
            if (e == null) return null;
            Vector3 zero_vector = new Vector3() { X = 0, Y = 0, Z = 0 };
            // A zero axis cannot be normalized, so either zero axis throws.
            if (e.MajorAxis == zero_vector || e.MinorAxis == new Vector3() { X = 0, Y = 0, Z = 0 }) throw new InvalidOperationException(StringTable.CachedString876());
            Vector3D v_center = e.Center;
            Vector3 v_minor = GeometryExtensions2.Normalize(e.MinorAxis) * e.MinorRadius;
            double v_minor_x = v_minor.X, v_minor_y = v_minor.Y, v_minor_z = v_minor.Z;
            Vector3 v_major = GeometryExtensions2.Normalize(e.MajorAxis) * e.MajorRadius;
            double v_major_x = v_major.X, v_major_y = v_major.Y, v_major_z = v_major.Z;
            // The components are squared in place, so from here on these variables hold squares
            // that are summed under Sqrt below.
            v_minor_x *= v_minor_x;
            v_minor_y *= v_minor_y;
            v_minor_z *= v_minor_z;
            v_major_x *= v_major_x;
            v_major_y *= v_major_y;
            v_major_z *= v_major_z;

            return new BoundingBox()
            {
                Min = new Vector3D()
                {
                    X = v_center.X - Math.Sqrt(v_minor_x + v_major_x),
                    Y = v_center.Y - Math.Sqrt(v_minor_y + v_major_y),
                    Z = v_center.Z - Math.Sqrt(v_minor_z + v_major_z),
                },
                Max = new Vector3D()
                {
                    X = v_center.X + Math.Sqrt(v_minor_x + v_major_x),
                    Y = v_center.Y + Math.Sqrt(v_minor_y + v_major_y),
                    Z = v_center.Z + Math.Sqrt(v_minor_z + v_major_z),
                }
            };
        }

        /// <summary>
        /// Sorts each axis independently, so the endpoints may come in any order. Example: (3,0,5)
        /// and (1,2,4) give Min (1,0,4) and Max (3,2,5).
        /// </summary>
        public static BoundingBox BoundsOfPointPair(this LineSegment s)
        {
            if (s == null || s.First == null || s.Second == null) return null;

            Vector3D mi = s.First;
            Vector3D ma = s.Second;
            Vector3D v0 = new Vector3D()
            {
                X = Math.Min(mi.X, ma.X),
                Y = Math.Min(mi.Y, ma.Y),
                Z = Math.Min(mi.Z, ma.Z)
            };
            Vector3D v1 = new Vector3D()
            {
                X = Math.Max(mi.X, ma.X),
                Y = Math.Max(mi.Y, ma.Y),
                Z = Math.Max(mi.Z, ma.Z)
            };

            return new BoundingBox()
            {
                Min = v0,
                Max = v1
            };
        }

        /// <summary>
        /// Bounds the curve by its Points list only.
        /// </summary>
        public static BoundingBox BoundsOfPointPairWrapper(this ParametricCurve c) { return c == null ? null : BoundsOfBoxes(c.Points); }

        /// <summary>
        /// The first curve's box seeds the result and each further box is folded in with +=. A null
        /// or empty list gives null.
        /// </summary>
        public static BoundingBox BoundsOfShapeGroup(this CompositeCurve c)
        {
            if (c == null || c.Curves == null) return null;
            List<Curve2> curves = c.Curves;
            if (curves.Count == 0) return null;
            BoundingBox bb = DynamicBounds(curves[0]);
            for (int i = 1; i < curves.Count; i++) bb += DynamicBounds(curves[i]);
            return bb;
        }

        /// <summary>
        /// Bounds the polyline by its corner points.
        /// </summary>
        public static BoundingBox BoundsOfShapeGroupWrapper(this Polyline p) { return p == null ? null : BoundsOfBoxes(p.Corners); }

        /// <summary>
        /// Combines the constraint's box, through the + operator, with bb + Bias. A missing Bias or
        /// a null constraint box gives null.
        /// </summary>
        public static BoundingBox BoundsOfPaddedShape(this ConstraintSample s)
        {
            if (s == null || s.Bias == null) return null;
            BoundingBox bb = DynamicBounds(s.Constraint);
            return bb == null ? null : bb + (bb + s.Bias);
        }

        /// <summary>
        /// Folds the bounds of every constraint the same way BoundsOfShapeGroup folds curves.
        /// </summary>
        public static BoundingBox BoundsOfSolidGroup(this ConstraintList l)
        {
            if (l == null || l.Constraints == null) return null;
            List<Curve2> constraints = l.Constraints;
            if (constraints.Count == 0) return null;
            BoundingBox bb = DynamicBounds(constraints[0]);
            for (int i = 1; i < constraints.Count; i++) bb += DynamicBounds(constraints[i]);
            return bb;
        }

        /// <summary>
        /// The points are copied into a new List so the List overload of BoundsOfBoxes can take
        /// them.
        /// </summary>
        public static BoundingBox BoundsOfPointCollection(this SampleSet s) { return s == null ? null : BoundsOfBoxes(new List<Vector3D>(s.Points)); }

        /// <summary>
        /// Grows the target's box by Priority on every side. Example: Priority 0.5 turns
        /// (0,0,0)–(1,1,1) into (−0.5,−0.5,−0.5)–(1.5,1.5,1.5). Because BoundsOfBox returns its
        /// input, a BoundingBox target has its own corners replaced.
        /// </summary>
        public static BoundingBox BoundsOfInflatedShape(this ToggleSample s)
        {
            if (s == null || s.Target == null) return null;
            BoundingBox bb = DynamicBounds(s.Target);
            double d = s.Priority;
            bb.Min -= new Vector3() { X = d, Y = d, Z = d };
            bb.Max += new Vector3() { X = d, Y = d, Z = d };
            return bb;
        }

        /// <summary>
        /// Folds the bounds of the nodes in list order. A null or empty node list gives null.
        /// </summary>
        public static BoundingBox BoundsOfShapeItems(this NodeList n)
        {
            if (n == null) return null;
            List<Element2> nodes = n.Nodes;
            if (nodes == null || nodes.Count == 0) return null;
            BoundingBox bb = DynamicBounds(nodes[0]);
            for (int i = 1; i < nodes.Count; i++) bb += DynamicBounds(nodes[i]);
            return bb;
        }

        /// <summary>
        /// Starts from the parent's bounds and folds in the bounds of the children at index 1 and
        /// later.
        /// </summary>
        public static BoundingBox BoundsOfMesh(this ConstraintGroup g)
        {
            if (g == null || g.Parent == null) return null;
            BoundingBox bb = DynamicBounds(g.Parent);
            if (g.Children != null)
            {
                for (int i = 1; i < g.Children.Count; i++) bb += DynamicBounds(g.Children[i]);
            }
            return bb;
        }

        /// <summary>
        /// A single pass keeps running minima and maxima per axis. A one-point list gives a
        /// zero-size box, and an empty or null list gives null.
        /// </summary>
        public static BoundingBox BoundsOfBoxes(this List<Vector3D> ps)
        {
            if (ps == null || ps.Count == 0) return null;
            Vector3D p = ps[0];
            double x0 = p.X;
            double y0 = p.Y;
            double z0 = p.Z;
            double x1 = x0;
            double y1 = y0;
            double z1 = z0;
            // Index 0 already seeded the extremes, so the loop stops before it. The direction of
            // the loop does not change the result.
            for (int i = ps.Count - 1; i > 0; i--)
            {
                p = ps[i];
                if (p.X < x0) x0 = p.X;
                if (p.Y < y0) y0 = p.Y;
                if (p.Z < z0) z0 = p.Z;
                if (p.X > x1) x1 = p.X;
                if (p.Y > y1) y1 = p.Y;
                if (p.Z > z1) z1 = p.Z;
            }

            return new BoundingBox()
            {
                Min = new Vector3D() { X = x0, Y = y0, Z = z0 },
                Max = new Vector3D() { X = x1, Y = y1, Z = z1 },
            };
        }

        /// <summary>
        /// Get the bounding box from a list of bounding boxes
        /// </summary>
        /// <param name="bboxes">The input bboxes</param>
        /// <returns>The output bbox</returns>
        public static BoundingBox BoundsOfBoxes(this List<BoundingBox> bboxes)
        {
            // The Count check keeps the LINQ Min and Max calls from running on an empty sequence.
            // Each corner component is taken from a separate scan.
            if (bboxes == null || bboxes.Count == 0) return null;
            return new BoundingBox()
            {
                Min = new Vector3D()
                {
                    X = bboxes.Min(p => p.Min.X),
                    Y = bboxes.Min(p => p.Min.Y),
                    Z = bboxes.Min(p => p.Min.Z)
                },
                Max = new Vector3D()
                {
                    X = bboxes.Max(p => p.Max.X),
                    Y = bboxes.Max(p => p.Max.Y),
                    Z = bboxes.Max(p => p.Max.Z)
                }
            };
        }

        /// <summary>
        /// Null when the set or its Positions list is null, otherwise the bounds of the positions.
        /// </summary>
        public static BoundingBox BoundsOfPointSet(this PointIndexSet s)
        {
            BoundingBox bb;
            if (s == null)
            {
                bb = null;
            }
            else
            {
                List<Vector3D> positions = s.Positions;
                if (positions == null)
                {
                    bb = null;
                }
                else
                    bb = BoundsOfBoxes(positions);
            }
            return bb;
        }

        /// <summary>
        /// Folds the bounds of the members in order. A null or empty member list gives null.
        /// </summary>
        public static BoundingBox BoundsOfCompositeShape(this ShapeGroup g)
        {
            if (g == null) return null;
            List<Component> members = g.Members;
            if (members == null || members.Count == 0) return null;
            BoundingBox bb = DynamicBounds(members[0]);
            for (int i = 1; i < members.Count; i++) bb += DynamicBounds(members[i]);
            return bb;
        }

        /// <summary>
        /// Get the bbox for a component by its runtime type
        /// </summary>
        public static BoundingBox DynamicBounds(this Component o)
        {
            if (o == null) return null;
            // Switching on an object lets the type patterns name types without compile-time checks
            // against Component.
            object shape = o;
            // The first matching case wins, so a type that derives from another listed type is
            // handled by whichever case comes first.
            switch (shape)
            {
                case BoundingBox b:
                    return b.BoundsOfBox();
                case Vector3D p:
                    return p.BoundsOfPoint();
                case Vector3 v:
                    return v.BoundsOfVector();
                case Frame2 f:
                    return f.BoundsOfWrapped();
                case Pose ps:
                    return PlaneBounds(ps);
                case AxisSet a:
                    return a.EmptyBounds();
                case Matrix4x4 m:
                    return m.BoundsOfUnknownShape();
                case CircularArc arc:
                    return arc.BoundsOfArc();
                case Circle c:
                    return c.BoundsOfOrientedBox();
                case Ellipse2 e:
                    return e.BoundsOfEllipsoid();
                case LineSegment s:
                    return s.BoundsOfPointPair();
                case ParametricCurve pc:
                    return pc.BoundsOfPointPairWrapper();
                case CompositeCurve cc:
                    return cc.BoundsOfShapeGroup();
                case Polyline pl:
                    return pl.BoundsOfShapeGroupWrapper();
                case ConstraintSample cs:
                    return cs.BoundsOfPaddedShape();
                case ConstraintList cl:
                    return cl.BoundsOfSolidGroup();
                case SampleSet ss:
                    return ss.BoundsOfPointCollection();
                case ToggleSample ts:
                    return ts.BoundsOfInflatedShape();
                case NodeList nl:
                    return nl.BoundsOfShapeItems();
                case ConstraintGroup cg:
                    return cg.BoundsOfMesh();
                case PointIndexSet pis:
                    return pis.BoundsOfPointSet();
                case ShapeGroup sg:
                    return sg.BoundsOfCompositeShape();
                default:
                    // Types with no case here fall back to a stored box.
                    return BoundsFromCache(o);
            }
        }

        /// <summary>
        /// A matrix gets a box with default corners.
        /// </summary>
        private static BoundingBox BoundsOfUnknownShape(this Matrix4x4 m) { return new BoundingBox(); }

        private static BoundingBox BoundsFromCache(Component o)
        {
            object g0;
            // Uses the property only when it holds a BoundingBox. Otherwise it logs a warning that
            // includes the runtime type name and returns null.
            if (Logger.TryGetProperty(o, StringTable.CachedString877(), out g0) && g0 is BoundingBox) return g0 as BoundingBox;
            Logger.Warn(StringTable.CachedString878() + o.GetType().Name + StringTable.Text166());
            return null;
        }

        /// <summary>
        /// Faces and Segments are read as parallel lists: segment i is added to the groups of both
        /// face ids of face i. Example: face 0 with left 2 and right −1 puts segment 0 only in
        /// group 2 once −1 is removed. Equal left and right ids add the segment twice to that
        /// group.
        /// </summary>
        public static List<List<IndexRange>> VertexFaceGroups(this MeshData m)
        {
            Dictionary<int, List<IndexRange>> groups = new Dictionary<int, List<IndexRange>>();
            for (int i = 0; i < m.Faces.Count; i++)
            {
                int key = m.Faces[i].LeftFace;
                if (!groups.ContainsKey(key)) groups[key] = new List<IndexRange>();
                groups[key].Add(m.Segments[i]);
                key = m.Faces[i].RightFace;
                if (!groups.ContainsKey(key)) groups[key] = new List<IndexRange>();
                groups[key].Add(m.Segments[i]);
            }
            // The −1 face id does not become a group.
            if (groups.ContainsKey(-1)) groups.Remove(-1);
            // Groups come out in the dictionary's enumeration order, not sorted by face id.
            return groups.Select(g => g.Value).ToList();
        }

        /// <summary>
        /// Returns Frame.Rotation, the same point BoundsOfArc treats as the circle origin.
        /// </summary>
        public static Vector3D CenterOfArc(this CircularArc arc, double tolerance = 1e-6) { return arc.Frame.Rotation; }

        /// <summary>
        /// The center of the box
        /// </summary>
        public static Vector3D CenterOfBox(this BoundingBox a)
        {
            // Each axis is the midpoint of Min and Max. Example: (0,0,0)–(2,4,6) gives (1,2,3).
            return new Vector3D()
            {
                X = (a.Max.X + a.Min.X) / 2,
                Y = (a.Max.Y + a.Min.Y) / 2,
                Z = (a.Max.Z + a.Min.Z) / 2
            };
        }

        /// <summary>
        /// Produces one centroid per range, in range order. SourceIndex, TargetIndex and
        /// SourceOffset index three vertices, and TargetOffset indexes a fourth for quads.
        /// </summary>
        public static List<Vector3D> TriangleCentroids(this PointIndexSet s)
        {
            List<IndexRange> ranges = s.Ranges;
            List<Vector3D> positions = s.Positions;
            List<Vector3D> centroids = new List<Vector3D>(ranges.Count);
            for (int i = 0; i < ranges.Count; i++)
            {
                Vector3D p0 = positions[ranges[i].SourceIndex];
                Vector3D p1 = positions[ranges[i].TargetIndex];
                Vector3D p2 = positions[ranges[i].SourceOffset];
                // Triangles average three vertices. Quads average four, so the quad result is the
                // vertex mean, not the area centroid.
                if (!IsQuad(ranges[i]))
                {
                    centroids.Add(new Vector3D()
                    {
                        X = (p0.X + p1.X + p2.X) / 3,
                        Y = (p0.Y + p1.Y + p2.Y) / 3,
                        Z = (p0.Z + p1.Z + p2.Z) / 3
                    });
                }
                else
                {
                    Vector3D p3 = positions[ranges[i].TargetOffset];
                    centroids.Add(new Vector3D()
                    {
                        X = (p0.X + p1.X + p2.X + p3.X) / 4,
                        Y = (p0.Y + p1.Y + p2.Y + p3.Y) / 4,
                        Z = (p0.Z + p1.Z + p2.Z + p3.Z) / 4
                    });
                }
            }
            return centroids;
        }

        /// <summary>
        /// The parent acts as the outer boundary and the children as the inner ones subtracted by
        /// RelativeCentroid.
        /// </summary>
        public static Vector3D MeshCentroid(this ConstraintGroup g, double tolerance = 1e-6)
        {
            return RelativeCentroid(new List<Curve2>() { g.Parent }, g.Children, tolerance);
        }

        /// <summary>
        /// Returns the centroid part of the CentroidAndArea pair.
        /// </summary>
        public static Vector3D PointCollectionCentroid(this SampleSet s, double tolerance = 1e-6) { return CentroidAndArea(s).First; }

        /// <summary>
        /// Subtracts the inner area-weighted sums from the outer ones and divides by the net area.
        /// Example: an outer area of 4 with sum (4,4,0) and an inner area of 1 with sum (0.5,0.5,0)
        /// give (3.5,3.5,0)/3. A null inner counts as empty.
        /// </summary>
        public static Vector3D RelativeCentroid(this IEnumerable<Curve2> outer, IEnumerable<Curve2> inner = null, double tolerance = 1e-6)
        {
            inner = inner ?? new List<Curve2>();
            double outerArea, innerArea;
            Vector3D outerMoment = WeightedCentroid(outer, out outerArea, tolerance);
            Vector3D innerMoment = WeightedCentroid(inner, out innerArea, tolerance);
            // When the areas are equal the double division yields infinity or NaN rather than
            // throwing.
            double area = outerArea - innerArea;
            return new Vector3D()
            {
                X = (outerMoment.X - innerMoment.X) / area,
                Y = (outerMoment.Y - innerMoment.Y) / area,
                Z = (outerMoment.Z - innerMoment.Z) / area
            };
        }

        /// <summary>
        /// Checks run in order: null, validity, closure and self-intersection. The first failure
        /// logs a warning and returns null.
        /// </summary>
        public static Vector3D PolyhedronCentroid(this Contour c, double tolerance = 1e-6)
        {
            if (c == null)
            {
                Logger.Warn(StringTable.CachedString879());
                return null;
            }
            if (!IsValidDynamic(c, tolerance))
            {
                Logger.Warn(StringTable.CachedString880());
                return null;
            }
            if (!IsClosedLoop(c, tolerance))
            {
                Logger.Warn(StringTable.CachedString881());
                return null;
            }
            if (IsSelfIntersectingDynamic(c, tolerance))
            {
                Logger.Warn(StringTable.CachedString882());
                return null;
            }

            double sumX = 0, sumY = 0, sumZ = 0;
            List<Vector3D> points = AsPointList(c);
            Vector3D origin = points[0];
            Vector3 normal = PolygonNormal(c, tolerance);
            if (normal == null) return null;

            // Fans triangles from points[0]. The loop ends at i = Count−3, so the last triangle
            // uses points[Count−3] and points[Count−2]. Example: a square listed as
            // (0,0),(2,0),(2,2),(0,2),(0,0) gives two triangles of area 2 with centroids (4/3,2/3)
            // and (2/3,4/3). Their weighted sum is (4,4), and dividing by the area 4 gives (1,1).
            for (int i = 1; i < points.Count - 2; i++)
            {
                Vector3D a = points[i];
                Vector3D b = points[i + 1];
                double area = Area(a - origin, b - origin, 1e-6);
                // Triangles wound against the polygon normal count negatively, so the parts that a
                // concave fan overshoots cancel out. A zero dot product also counts as −1.
                double sign = Dot(Cross(a - origin, b - origin), normal) > 0 ? 1 : -1;
                sumX += sign * (origin.X + a.X + b.X) / 3 * area;
                sumY += sign * (origin.Y + a.Y + b.Y) / 3 * area;
                sumZ += sign * (origin.Z + a.Z + b.Z) / 3 * area;
            }

            // Divides by the area of the whole contour, not by the signed sum of the fan areas.
            double totalArea = Area(c, 1e-6);
            return new Vector3D() { X = sumX / totalArea, Y = sumY / totalArea, Z = sumZ / totalArea };
        }
    }
}

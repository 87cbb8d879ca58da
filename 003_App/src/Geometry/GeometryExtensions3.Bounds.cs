/*
 * Computes axis-aligned bounding boxes and centroids for the geometry model's curves, surfaces,
 * meshes and groups, and groups mesh faces by the line ids in their adjacency. Each shape overload
 * handles null input by returning null. Composite shapes take the box of their first part and join
 * the others to it with the BoundingBox + operator. GetBoundingBox(Shape) is the common entry
 * point: it dispatches on the shape's runtime type, and a shape with no matching overload falls
 * back to a member invoked by name. Centroids of closed planar contours are area-weighted sums of
 * fan triangles, plus circular segments for arcs, divided by the contour's total area.
 */
using Contouring.Text;
using Defaults;
using Diagnostics2;
using Geometry.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Geometry
{
    public static partial class GeometryExtensions3
    {
        /// <summary>
        /// Converts the frame to Line2 and uses the box of that value.
        /// </summary>
        public static BoundingBox BoundingBox(this Frame frame)
        {
            if (frame != null) return BoundingBox((Line2)frame); else return null;
        }
        public static BoundingBox BoundingBox(this Bounds bounds) => new BoundingBox();
        public static BoundingBox BoundingBox(this BoundingBox box) => (box != null ? box : null);
        /// <summary>
        /// Starts from the box of the arc's two end points, then widens each axis with any interior
        /// point of the sweep where that coordinate peaks. Points on the arc are Center +
        /// cos(theta)*vx + sin(theta)*vy, for theta from 0 up to the sweep angle. The arc is
        /// checked with IsValidArc at tolerance 1e-06 first; an invalid arc throws instead of
        /// returning null.
        /// </summary>
        public static BoundingBox BoundingBox(this Circle circle)
        {
            if (circle == null || circle.Frame == null) { return null; }
            else
            {
                if (!IsValidArc(circle, 1e-06)) throw new Exception(StringTable.Text823());

                Ray ray =
                    new Ray()
                    {
                        Center = circle.Frame.Origin,
                        Normal = circle.Frame.Normal,
                        Length = circle.Radius
                    };

                Point2 start = ComputeStartpoint(circle);
                Point2 end = ComputeEndpoint(circle);

                double minP, maxP;
                if (start.X > end.X) { maxP = start.X; minP = end.X; }
                else { maxP = end.X; minP = start.X; }

                double minQ, maxQ;
                if (start.Y > end.Y) { maxQ = start.Y; minQ = end.Y; }
                else { maxQ = end.Y; minQ = start.Y; }

                double minR, maxR;
                if (start.Z > end.Z) { maxR = start.Z; minR = end.Z; }
                else { maxR = end.Z; minR = start.Z; }

                // vx runs from the centre to the start point, and vy is vx turned a quarter turn
                // about the normal, so theta = 0 is the start point and positive theta follows the
                // arc's direction.
                Vector vx = start - ray.Center;
                Vector vy = Cross(ray.Normal, vx);
                Vector t = end - ray.Center;

                double angle = SignedArcAngle(vx, t, ray.Normal);
                // A negative signed angle is moved into [0, 2π), so the loops below cover the
                // whole counter-clockwise sweep from start to end.
                angle = angle < 0 ? angle + 2 * Math.PI : angle;

                double dx = vx.X;
                double dy = vx.Y;
                double dz = vx.Z;

                double vtx = vy.X;
                double vty = vy.Y;
                double vtz = vy.Z;

                // On the x axis, d/dtheta of cos(theta)*dx + sin(theta)*vtx is zero where
                // tan(theta) = vtx/dx. Atan gives the first such angle in (-π/2, π/2), and the
                // loop steps by π to reach the others inside the sweep. For example, with vx =
                // (1,0,0) and vy = (0,1,0), theta starts at 0, which is skipped because the start
                // point already counts. The next angle is π, which adds center.X - 1 only when the
                // sweep passes π. When dx is nearly zero the first peak is at π/2.
                double theta = Math.Abs(dx) > 1e-06 ? Math.Atan(vtx / dx) : Math.PI / 2;

                while (theta < angle)
                {
                    if (theta > 0)
                    {
                        double tx = ray.Center.X + Math.Cos(theta) * dx + Math.Sin(theta) * vtx;
                        maxP = Math.Max(maxP, tx);
                        minP = Math.Min(minP, tx);
                    }

                    theta += Math.PI;
                }

                // Same peak search for the y coordinate. In the example above, dy = 0, so the
                // peaks at π/2 and 3π/2 give center.Y + 1 and center.Y - 1 when the sweep reaches
                // them.
                theta = Math.Abs(dy) > 1e-06 ? Math.Atan(vty / dy) : Math.PI / 2;
                while (theta < angle)
                {
                    if (theta > 0)
                    {
                        double ty = ray.Center.Y + Math.Cos(theta) * dy + Math.Sin(theta) * vty;
                        maxQ = Math.Max(maxQ, ty);
                        minQ = Math.Min(minQ, ty);
                    }
                    theta += Math.PI;
                }

                // Same peak search for the z coordinate. An arc lying in an xy plane has dz = vtz
                // = 0, so every peak point gives center.Z and the z range stays flat.
                theta = Math.Abs(dz) > 1e-06 ? Math.Atan(vtz / dz) : Math.PI / 2;
                while (theta < angle)
                {
                    if (theta > 0)
                    {
                        double tz = ray.Center.Z + Math.Cos(theta) * dz + Math.Sin(theta) * vtz;
                        maxR = Math.Max(maxR, tz);
                        minR = Math.Min(minR, tz);
                    }
                    theta += Math.PI;
                }

                return new BoundingBox()
                {
                    MinEdge = new Point2() { X = minP, Y = minQ, Z = minR },
                    MaxEdge = new Point2() { X = maxP, Y = maxQ, Z = maxR }
                };
            }
        }
        /// <summary>
        /// Treats the ray as a disc with the given centre, normal and radius Length. Along each
        /// axis, the half-extent is Length times the sine of the angle ArcAngle returns for the
        /// normal and that axis. With normal (0,0,1) and Length 2, the angles are π/2, π/2 and 0,
        /// so the span is (2,2,0) and the box is flat in z.
        /// </summary>
        public static BoundingBox BoundingBox(this Ray ray)
        {
            if (ray == null) return null;
            Vector p = ray.Normal;

            // A zero normal has no angle to the axes, so it throws instead of returning a box.
            if (p == new Vector() { X = 0, Y = 0, Z = 0 }) { throw new InvalidOperationException(StringTable.Text824()); }
            double theta_x = ArcAngle(p, new Vector() { X = 1, Y = 0, Z = 0 });
            double theta_y = ArcAngle(p, new Vector() { X = 0, Y = 1, Z = 0 });
            double theta_z = ArcAngle(p, new Vector() { X = 0, Y = 0, Z = 1 });

            var span = new Vector() { X = Math.Sin(theta_x), Y = Math.Sin(theta_y), Z = Math.Sin(theta_z) };
            span *= ray.Length;

            return new BoundingBox() { MinEdge = ray.Center - span, MaxEdge = ray.Center + span };
        }
        public static BoundingBox BoundingBox(this Arc arc)
        {
            if (arc == null) return null;
            // A zero axis is rejected before either axis is normalized below.
            if (arc.XAxis == new Vector() { X = 0, Y = 0, Z = 0 } || arc.YAxis == new Vector() { X = 0, Y = 0, Z = 0 })
            {
                throw new InvalidOperationException(StringTable.Text825());
            }
            var c = arc.Origin;
            var cx = c.X;
            var cy = c.Y;
            var cz = c.Z;

            var p = CurveExtensions2.Normalize(arc.YAxis) * arc.EndAngle;
            var px = p.X;
            var py = p.Y;
            var pz = p.Z;

            var n = CurveExtensions2.Normalize(arc.XAxis) * arc.StartAngle;
            var nx = n.X;
            var ny = n.Y;
            var nz = n.Z;
            px *= px; py *= py; pz *= pz; nx *= nx; ny *= ny; nz *= nz;

            var minx = cx - Math.Sqrt(px + nx);
            var miny = cy - Math.Sqrt(py + ny);
            var minz = cz - Math.Sqrt(pz + nz);

            var maxx = cx + Math.Sqrt(px + nx);
            var maxy = cy + Math.Sqrt(py + ny);
            var maxz = cz + Math.Sqrt(pz + nz);
            return new BoundingBox()
            { MinEdge = new Point2() { X = minx, Y = miny, Z = minz }, MaxEdge = new Point2() { X = maxx, Y = maxy, Z = maxz } };
        }
        /// <summary>
        /// Builds the box from the per-axis minimum and maximum of the two end points. A segment
        /// missing either end point gives null.
        /// </summary>
        public static BoundingBox BoundingBox(this Segment segment)
        {
            if (segment == null || segment.Start == (Point2)null || segment.End == (Point2)null) return null;
            Point2 start = segment.Start;
            Point2 end = segment.End;
            Point2 min = new Point2() { X = Math.Min(start.X, end.X), Y = Math.Min(start.Y, end.Y), Z = Math.Min(start.Z, end.Z) };
            Point2 max = new Point2() { X = Math.Max(start.X, end.X), Y = Math.Max(start.Y, end.Y), Z = Math.Max(start.Z, end.Z) };
            return new BoundingBox() { MinEdge = min, MaxEdge = max };
        }
        /// <summary>
        /// Uses the box of the control points.
        /// </summary>
        public static BoundingBox BoundingBox(this NurbsCurve curve)
        {
            if (curve != null) return BoundingBox(curve.ControlPoints); else return null;
        }
        /// <summary>
        /// Joins the boxes of the path's curves in list order. An empty curve list gives null, the
        /// same as a null one.
        /// </summary>
        public static BoundingBox BoundingBox(this Path2 path)
        {
            if (path == null || path.Curves == null) { return null; }
            var list = path.Curves;
            if (list.Count == 0) return null;
            var extent = GetBoundingBox(list[0]);
            for (int i = 1; i < list.Count; i++) extent += GetBoundingBox(list[i]);
            return extent;
        }
        public static BoundingBox BoundingBox(this Polyline polyline)
        {
            if (polyline != null) return BoundingBox(polyline.Points); else return null;
        }
        /// <summary>
        /// Joins the base curve's box with that box combined with the Offset vector, so the result
        /// spans both positions. A null offset or a null base box gives null.
        /// </summary>
        public static BoundingBox BoundingBox(this OffsetCurve curve)
        {
            if (curve == null || curve.Offset == (Vector)null) return null;
            var extent = GetBoundingBox(curve.BaseCurve);
            if (extent != null) return extent + (extent + curve.Offset);
            return null;
        }
        public static BoundingBox BoundingBox(this Composite composite)
        {
            if (composite == null || composite.Curves == null) { return null; }
            var list = composite.Curves;
            if (list.Count == 0) return null;
            var extent = GetBoundingBox(list[0]);
            for (int i = 1; i < list.Count; i++) extent += GetBoundingBox(list[i]);
            return extent;
        }
        public static BoundingBox BoundingBox(this Surface2 surface)
        {
            if (surface != null) return BoundingBox(new List<Point2>(surface.Vertices)); else return null;
        }
        /// <summary>
        /// Grows the profile's box by Thickness on every side, so a thickness of 1 adds 2 to each
        /// dimension. A negative thickness shrinks it.
        /// </summary>
        public static BoundingBox BoundingBox(this Extrusion extrusion)
        {
            if (extrusion == null || extrusion.Profile == null) return null;
            var extent = GetBoundingBox(extrusion.Profile);
            double thickness = extrusion.Thickness;
            extent.MinEdge -= new Vector() { X = thickness, Y = thickness, Z = thickness };
            extent.MaxEdge += new Vector() { X = thickness, Y = thickness, Z = thickness };
            return extent;
        }
        /// <summary>
        /// Joins the boxes of the blend's surfaces. An empty surface list gives null.
        /// </summary>
        public static BoundingBox BoundingBox(this Blend blend)
        {
            if (blend == null) return null;
            List<Surface> surfaces = blend.Surfaces;
            if (surfaces == null || surfaces.Count == 0) return null;

            var extent = GetBoundingBox(surfaces[0]);
            for (int n = 1; n < surfaces.Count; n++) extent += GetBoundingBox(surfaces[n]);

            return extent;
        }
        /// <summary>
        /// Starts from the outline's box and joins the boxes of the holes. When Holes is null, the
        /// outline box is returned on its own.
        /// </summary>
        public static BoundingBox BoundingBox(this Group group)
        {
            if (group == null || group.Outline == null)
            { return null; }
            else
            {
                var extent = GetBoundingBox(group.Outline);
                if (group.Holes != null)
                    for (int i = 1; i < group.Holes.Count; i++)
                        extent += GetBoundingBox(group.Holes[i]);
                return extent;
            }

        }
        /// <summary>
        /// Seeds min and max from the first point, then scans the rest from the end down to index
        /// 1. A single point gives a box with equal edges. For (1,5,0) and (3,2,0), the result is
        /// min (1,2,0) and max (3,5,0).
        /// </summary>
        public static BoundingBox BoundingBox(this List<Point2> points)
        {
            if (points == null || points.Count == 0) return null;
            var i = points[0];

            var minx = i.X;
            var miny = i.Y;
            var minz = i.Z;

            var maxx = minx;
            var maxy = miny;
            var maxz = minz;

            for (int n = points.Count - 1; n > 0; n--)
            {
                i = points[n];
                if (i.X < minx) minx = i.X;
                if (i.Y < miny) miny = i.Y;
                if (i.Z < minz) minz = i.Z;

                if (i.X > maxx) maxx = i.X;
                if (i.Y > maxy) maxy = i.Y;
                if (i.Z > maxz) maxz = i.Z;
            }

            return new BoundingBox()
            { MinEdge = new Point2() { X = minx, Y = miny, Z = minz }, MaxEdge = new Point2() { X = maxx, Y = maxy, Z = maxz } };
        }
        /// <summary>
        /// Takes each corner component across all boxes with LINQ Min and Max, six passes over the
        /// list. Boxes with min (0,0,0)/max (1,1,1) and min (-1,2,0)/max (0,3,4) give min (-1,0,0)
        /// and max (1,3,4).
        /// </summary>
        public static BoundingBox BoundingBox(this List<BoundingBox> boxes)
        {
            if (boxes == null || boxes.Count == 0) return null;
            return new BoundingBox()
            {
                MinEdge = new Point2() { X = boxes.Min(y => y.MinEdge.X), Y = boxes.Min(y => y.MinEdge.Y), Z = boxes.Min(y => y.MinEdge.Z) },
                MaxEdge = new Point2() { X = boxes.Max(y => y.MaxEdge.X), Y = boxes.Max(y => y.MaxEdge.Y), Z = boxes.Max(y => y.MaxEdge.Z) }
            };
        }
        /// <summary>
        /// Uses the box of the mesh vertices. A null vertex list gives null, and an empty one also
        /// gives null through the point-list overload.
        /// </summary>
        public static BoundingBox BoundingBox(this Mesh2 mesh)
        {
            if (mesh != null)
            {
                var vertices = mesh.Vertices;
                if (vertices == null)
                {
                    return null;
                }

                return BoundingBox(vertices);
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Joins the boxes of the face's shapes in order. An empty shape list gives null.
        /// </summary>
        public static BoundingBox BoundingBox(this Face3 face)
        {
            if (face == null) return null;
            List<Shape> i = face.Shapes;
            if (i == null || i.Count == 0) return null;

            var extent = GetBoundingBox(i[0]);
            for (int n = 1; n < i.Count; n++) extent += GetBoundingBox(i[n]);

            return extent;
        }
        /// <summary>
        /// The cast to dynamic makes overload resolution happen at run time against the shape's
        /// actual type. The most specific BoundingBox overload in this class is chosen, including
        /// private ones. A type with no closer match falls through to the Shape overload.
        /// </summary>
        public static BoundingBox GetBoundingBox(this Shape shape)
        {
            if (shape == null) return null;
            return BoundingBox((dynamic)shape);
        }

        private static BoundingBox BoundingBox(this Transform2 transform) => new BoundingBox();

        /// <summary>
        /// Fallback for shape types without a dedicated overload. It asks Logger.TryInvokeMember to
        /// call a member on the shape by name and keeps the result only if it is a BoundingBox.
        /// Otherwise it logs an error naming the shape's type and returns null.
        /// </summary>
        private static BoundingBox BoundingBox(Shape shape)
        {
            if (Logger.TryInvokeMember(shape, StringTable.Text826(), out object result) && result is BoundingBox) return result as BoundingBox;
            Logger.LogError(StringTable.Text827() + shape.GetType().Name + StringTable.GetString96());
            return null;
        }

        /// <summary>
        /// Groups faces by line id: face i goes into the list for Adjacency[i].LeftId and also into
        /// the list for Adjacency[i].RightId. Faces must have at least as many entries as
        /// Adjacency. When both ids are equal, the face appears twice in that one list.
        /// </summary>
        public static List<List<Face2>> GroupByLine(this MeshSource source)
        {
            Dictionary<int, List<Face2>> lineelemlist = new Dictionary<int, List<Face2>>();
            for (int i = 0; i < source.Adjacency.Count; i++)
            {
                int x = source.Adjacency[i].LeftId;
                if (!lineelemlist.ContainsKey(x)) lineelemlist[x] = new List<Face2>();
                lineelemlist[x].Add(source.Faces[i]);

                x = source.Adjacency[i].RightId;
                if (!lineelemlist.ContainsKey(x)) lineelemlist[x] = new List<Face2>();
                lineelemlist[x].Add(source.Faces[i]);
            }
            // Faces filed under id -1 are dropped, so only real line ids form groups.
            if (lineelemlist.ContainsKey(-1)) lineelemlist.Remove(-1);

            // The order of the groups follows the dictionary's enumeration, which its contract
            // does not fix.
            return lineelemlist.Select(x => x.Value).ToList();
        }
        public static Point2 GetCenter(this Circle circle, double tol = 1e-06) => circle.Frame.Origin;
        /// <summary>
        /// Midpoint of the two edges: min (0,0,0) and max (2,4,6) give (1,2,3).
        /// </summary>
        public static Point2 GetCenter(this BoundingBox box) => new Point2() { X = (box.MaxEdge.X + box.MinEdge.X) / 2, Y = (box.MaxEdge.Y + box.MinEdge.Y) / 2, Z = (box.MaxEdge.Z + box.MinEdge.Z) / 2 };

        /// <summary>
        /// Returns one centre per face, in face order, so result[i] belongs to Faces[i]. A triangle
        /// averages its three vertices, and a face that IsQuad accepts averages four. For example,
        /// (0,0,0), (3,0,0) and (0,3,0) give (1,1,0).
        /// </summary>
        public static List<Point2> GetFaceCenters(this Mesh2 mesh)
        {
            List<Face2> orig = mesh.Faces;
            List<Point2> listcenter = mesh.Vertices;
            List<Point2> r = new List<Point2>(orig.Count);
            for (int i = 0; i < orig.Count; i++)
            {
                Point2 orig1 = listcenter[orig[i].Index1];
                Point2 orig2 = listcenter[orig[i].Index2];
                Point2 orig3 = listcenter[orig[i].Index3];
                if (!IsQuad(orig[i]))
                    r.Add(new Point2() { X = (orig1.X + orig2.X + orig3.X) / 3, Y = (orig1.Y + orig2.Y + orig3.Y) / 3, Z = (orig1.Z + orig2.Z + orig3.Z) / 3 });
                else
                {
                    var orig4 = listcenter[orig[i].Index4];
                    r.Add(new Point2() { X = (orig1.X + orig2.X + orig3.X + orig4.X) / 4, Y = (orig1.Y + orig2.Y + orig3.Y + orig4.Y) / 4, Z = (orig1.Z + orig2.Z + orig3.Z + orig4.Z) / 4 });
                }
            }
            return r;
        }
        /// <summary>
        /// Uses the outline as the outer boundary and the holes as inner boundaries.
        /// </summary>
        public static Point2 GetCentroid(this Group group, double tol = 1e-06)
        => GetCentroid(new List<Curve3>() { group.Outline }, group.Holes, tol);
        public static Point2 GetCentroid(this Surface2 surface, double tol = 1e-06)
        => Centroid(surface).Point;
        /// <summary>
        /// WeightedCentroid returns a weighted coordinate sum with its total weight. The holes'
        /// sums and weights are subtracted from the outer ones before dividing. A null inner set
        /// counts as no holes. If the two weights are equal, the double division gives infinity or
        /// NaN instead of throwing.
        /// </summary>
        public static Point2 GetCentroid(this IEnumerable<Curve3> outer, IEnumerable<Curve3> inner = null, double tol = 1e-06)
        {
            if (inner == null) { inner = new List<Curve3>(); }

            double totalLength = 0;
            var centroids = WeightedCentroid(outer, out double length1, tol);
            var centroids2 = WeightedCentroid(inner, out double length2, tol);
            totalLength = length1 - length2;

            return new Point2()
            {
                X = (centroids.X - centroids2.X) / totalLength,
                Y = (centroids.Y - centroids2.Y) / totalLength,
                Z = (centroids.Z - centroids2.Z) / totalLength
            };
        }
        /// <summary>
        /// Requires a planar, closed curve that does not cross itself. Each failed check logs its
        /// own message and returns null. The area is then split into a fan of triangles from the
        /// first sample point. Each triangle adds its centroid times its area, and the sum is
        /// divided by the curve's total area.
        /// </summary>
        public static Point2 GetCentroid(this Curve2 curve, double tol = 1e-06)
        {
            if (curve == null) { Logger.LogError(StringTable.Text828()); return null; }
            if (!IsPlanar(curve, tol)) { Logger.LogError(StringTable.Text829()); return null; }
            if (!IsClosedCurve(curve, tol)) { Logger.LogError(StringTable.Text830()); return null; }
            if (HasSelfIntersection(curve, tol)) { Logger.LogError(StringTable.Text831()); return null; }

            double x_sum = 0;
            double y_sum = 0;
            double z_sum = 0;
            List<Point2> m_list = SamplePoints(curve);

            Point2 m1 = m_list[0];
            Vector n = PolygonNormal(curve, tol);
            if (n == (Vector)null) return null;

            for (int i = 1; i < m_list.Count - 2; i++)
            {
                Point2 m2 = m_list[i];
                Point2 m3 = m_list[i + 1];

                double area = Area(m2 - m1, m3 - m1, 1e-06);
                // Triangles wound the same way as the polygon normal add their moments, and the
                // others subtract them. This lets the fan cancel the parts that fall outside a
                // concave outline. For example, triangle (0,0,0), (2,0,0), (0,2,0) has area 2 and
                // centroid (2/3,2/3,0), so with normal +z it adds (4/3,4/3,0).
                if (Dot(Cross(m2 - m1, m3 - m1), n) > 0)
                {
                    x_sum += (m1.X + m2.X + m3.X) / 3 * area;
                    y_sum += (m1.Y + m2.Y + m3.Y) / 3 * area;
                    z_sum += (m1.Z + m2.Z + m3.Z) / 3 * area;
                }
                else
                {
                    x_sum -= (m1.X + m2.X + m3.X) / 3 * area;
                    y_sum -= (m1.Y + m2.Y + m3.Y) / 3 * area;
                    z_sum -= (m1.Z + m2.Z + m3.Z) / 3 * area;
                }
            }

            double totalArea = Area(curve, 1e-06);
            double finalx = x_sum / totalArea;
            double finaly = y_sum / totalArea;
            double finalz = z_sum / totalArea;

            return new Point2() { X = finalx, Y = finaly, Z = finalz };
        }
        /// <summary>
        /// Runs the same validation as the curve overload, then reduces the contour to its corner
        /// points. A contour that is a single Ray returns the ray's centre directly.
        /// </summary>
        public static Point2 GetCentroid(this Surface3 surface, double tol = 1e-06)
        {
            if (surface == null) { Logger.LogError(StringTable.Text828()); return null; }
            if (!IsPlanar(surface, tol)) { Logger.LogError(StringTable.Text829()); return null; }
            if (!IsClosedCurve(surface, tol)) { Logger.LogError(StringTable.Text830()); return null; }
            if (HasSelfIntersection(surface, tol)) { Logger.LogError(StringTable.Text831()); return null; }

            List<Curve3> curves = Explode((Curve3)surface).ToList();
            if (curves.Count == 1 && curves[0] is Ray) return (curves[0] as Ray).Center;

            // The vertex list starts with the first point of the first curve, then adds the end of
            // each segment or circle. Any other curve type logs an error and returns null.
            var m_list = new List<Point2>() { GetFirstPoint(curves[0]) };
            foreach (Curve3 item in curves)
            {
                if (item is Segment) m_list.Add((item as Segment).End);
                else if (item is Circle) m_list.Add(GetLastPoint(item));
                else
                {
                    Logger.LogError(StringTable.Text832() + item.GetType().Name + StringTable.Text833());
                    return null;
                }
            }

            double x_sum = 0;
            double y_sum = 0;
            double z_sum = 0;

            Vector n = ContourNormal(surface, tol);
            if (n == (Vector)null) return null;
            Point2 m1 = m_list[0];

            for (int i = 1; i < m_list.Count - 2; i++)
            {
                Point2 m2 = m_list[i];
                Point2 m3 = m_list[i + 1];

                double area = Area(m2 - m1, m3 - m1, 1e-06);
                if (Dot(Cross(m2 - m1, m3 - m1), n) > 0)
                {
                    x_sum += (m1.X + m2.X + m3.X) / 3 * area;
                    y_sum += (m1.Y + m2.Y + m3.Y) / 3 * area;
                    z_sum += (m1.Z + m2.Z + m3.Z) / 3 * area;
                }
                else
                {
                    x_sum -= (m1.X + m2.X + m3.X) / 3 * area;
                    y_sum -= (m1.Y + m2.Y + m3.Y) / 3 * area;
                    z_sum -= (m1.Z + m2.Z + m3.Z) / 3 * area;
                }
            }

            // The fan uses straight chords, so each arc adds or removes its circular segment. The
            // segment's area is r²/2·(sweep − sin sweep), placed at SegmentCentroid. A half circle
            // of radius 1 adds π/2. The sign comes from whether the arc's midpoint lies on the
            // normal side of the chord.
            foreach (Curve3 item in curves)
            {
                if (item is Circle)
                {
                    Circle arc = item as Circle;
                    double sweep = arc.EndAngle - arc.StartAngle;
                    double segmentArea = Math.Pow(arc.Radius, 2) / 2 * (sweep - Math.Sin(sweep));
                    Point2 start = GetFirstPoint(item);
                    Point2 middle = PointAt(arc, 0.5);
                    Point2 end = GetLastPoint(item);
                    Point2 center = SegmentCentroid(arc);
                    if (Dot(Cross(middle - start, end - start), n) > 0)
                    {
                        x_sum += center.X * segmentArea;
                        y_sum += center.Y * segmentArea;
                        z_sum += center.Z * segmentArea;
                    }
                    else
                    {
                        x_sum -= center.X * segmentArea;
                        y_sum -= center.Y * segmentArea;
                        z_sum -= center.Z * segmentArea;
                    }
                }
            }

            double totalArea = Area(surface, 1e-06);
            double finalx = x_sum / totalArea;
            double finaly = y_sum / totalArea;
            double finalz = z_sum / totalArea;

            return new Point2() { X = finalx, Y = finaly, Z = finalz };
        }
        /// <summary>
        /// Takes the arc's origin.
        /// </summary>
        public static Point2 GetCentroid(this Arc arc, double tol = 1e-06) => arc.Origin;
        /// <summary>
        /// Takes the ray's centre.
        /// </summary>
        public static Point2 GetCentroid(this Ray ray, double tol = 1e-06) => ray.Center;
        /// <summary>
        /// Takes the point at parameter 0.5, the middle of the segment.
        /// </summary>
        public static Point2 GetCentroid(this Segment segment, double tol = 1e-06) => PointAt(segment, 0.5);
    }
}

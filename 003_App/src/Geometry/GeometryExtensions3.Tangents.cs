/*
 * Extension methods that pull edge segments out of meshes, find end tangents and endpoints of
 * curves, split surfaces into component curves, and build quadrature point and weight lists over
 * knot spans. DynamicTangent, GetLastPoint and ResolveElements cast their argument to dynamic, so
 * the overload matching the runtime type is picked; a type with no overload falls to a private
 * base-type overload that logs its type name and returns null. ComputeKnotBasis goes through
 * ComputeBasisFunctions into GetCachedBasis, which fills two static lists once under cacheLock and
 * reuses them on later calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Core;
using Contouring.Text;
using Diagnostics2;
using Factories;
using Geometry.Model;
using Indexing;

namespace Geometry;

public static partial class GeometryExtensions3
{
    /// <summary>
    /// Collects every distinct edge of the mesh as a segment. Each index pair is stored as (min,
    /// max), so an edge shared by two faces collapses to one entry. For example, triangles (0,1,2)
    /// and (2,1,3) yield six pairs, and (1,2) appears twice, leaving five segments.
    /// </summary>
    public static List<Segment> GetEdgePairs(this Mesh2 mesh)
    {
        List<Face2> faces = mesh.Faces;
        List<Tuple<int, int>> list = new List<Tuple<int, int>>();
        for (int i = 0; i < faces.Count; i++)
        {
            Face2 face = faces[i];
            list.Add(new Tuple<int, int>(face.A, face.B));
            list.Add(new Tuple<int, int>(face.B, face.C));
            if (face.IsQuad())
            {
                list.Add(new Tuple<int, int>(face.C, face.D));
                list.Add(new Tuple<int, int>(face.D, face.A));
            }
            else
            {
                list.Add(new Tuple<int, int>(face.C, face.A));
            }
        }
        // Tuple equality compares item values, so Distinct removes repeated pairs here.
        List<Tuple<int, int>> list2 = list.Select(a => new Tuple<int, int>(Math.Min(a.Item1, a.Item2), Math.Max(a.Item1, a.Item2)))
            .Distinct()
            .ToList();
        List<Segment> list3 = new List<Segment>();
        for (int j = 0; j < list2.Count; j++)
        {
            list3.Add(new Segment
            {
                Start = mesh.Vertices[list2[j].Item1],
                End = mesh.Vertices[list2[j].Item2]
            });
        }
        return list3;
    }

    /// <summary>
    /// Edges follow the face's winding order and are not normalized, so a shared edge can appear
    /// with Start and End swapped on the neighbouring face.
    /// </summary>
    public static List<Segment> GetFaceEdges(this Face2 face, Mesh2 mesh)
    {
        List<Segment> list = new List<Segment>();
        list.Add(new Segment
        {
            Start = mesh.Vertices[face.A],
            End = mesh.Vertices[face.B]
        });
        list.Add(new Segment
        {
            Start = mesh.Vertices[face.B],
            End = mesh.Vertices[face.C]
        });
        if (face.IsQuad())
        {
            list.Add(new Segment
            {
                Start = mesh.Vertices[face.C],
                End = mesh.Vertices[face.D]
            });
            list.Add(new Segment
            {
                Start = mesh.Vertices[face.D],
                End = mesh.Vertices[face.A]
            });
        }
        else
        {
            list.Add(new Segment
            {
                Start = mesh.Vertices[face.C],
                End = mesh.Vertices[face.A]
            });
        }
        return list;
    }

    /// <summary>
    /// Concatenates the curves from ResolveElements with those from CollectSegmentsDynamic, in that
    /// order.
    /// </summary>
    public static List<Curve3> CollectSegments(this Surface surface)
    {
        List<Curve3> list = surface.ResolveElements().ToList();
        list.AddRange(surface.CollectSegmentsDynamic());
        return list;
    }

    /// <summary>
    /// Only a curve that DynamicIsClosed accepts gets a direction; any other curve logs one of two
    /// errors, chosen by IsDegenerate, and returns null.
    /// </summary>
    public static Vector ComputeOffsetPoint(this Curve3 curve, double angle)
    {
        if (curve.DynamicIsClosed(1E-06))
        {
            Point2 start = curve.GetFirstPoint();
            Point2 end = curve.GetLastPoint();
            Vector axis = (end - start).Normalize();
            Vector direction;
            // When the endpoints differ, UnitZ has its component along the axis removed. Otherwise
            // UnitX is treated the same way and crossed with the axis. The result is then rotated
            // by angle about the axis.
            if (!start.IsAlmostEqualTo(end))
            {
                direction = Vector.UnitZ;
                direction = (direction - axis.DotProduct(direction) * axis).Normalize();
            }
            else
            {
                Vector reference = Vector.UnitX;
                reference = (reference - axis.DotProduct(reference) * axis).Normalize();
                direction = axis.CrossProduct(reference);
            }
            return direction.Rotate(angle, axis);
        }
        if (curve.IsDegenerate(1E-06))
        {
            Logger.LogError(StringTable.StringAt848());
        }
        else
        {
            Logger.LogError(StringTable.StringAt849());
        }
        return null;
    }

    /// <summary>
    /// The tangent at EndAngle is BasisY rotated by that angle about BasisZ, matching
    /// ComputeEndpoint(Circle), which rotates BasisX. At EndAngle 0 the tangent is BasisY and the
    /// endpoint is Origin + Radius·BasisX.
    /// </summary>
    public static Vector ComputeTangent(this Circle circle)
    {
        return circle.Frame.BasisY.Rotate(circle.EndAngle, circle.Frame.BasisZ);
    }

    /// <summary>
    /// Builds a vector perpendicular to Normal, then crosses Normal with it to get a second
    /// perpendicular. For Normal (0,0,1), |Z| ≥ |X| picks (0,1,0), and the cross product gives
    /// (−1,0,0).
    /// </summary>
    public static Vector ComputeTangent(this Ray ray)
    {
        Vector normal = ray.Normal;
        Vector perpendicular;
        // Both branches give a vector whose dot product with Normal is zero. In the first branch
        // it is zero-length only if X, Y and Z are all zero; in the second, X is nonzero.
        if (!(Math.Abs(normal.Z) < Math.Abs(normal.X)))
        {
            perpendicular = new Vector();
            perpendicular.X = 0.0;
            perpendicular.Y = normal.Z;
            perpendicular.Z = 0.0 - normal.Y;
        }
        else
        {
            perpendicular = new Vector();
            perpendicular.X = normal.Y;
            perpendicular.Y = 0.0 - normal.X;
            perpendicular.Z = 0.0;
        }
        Vector reference = perpendicular;
        return ray.Normal.CrossProduct(reference).Normalize();
    }

    public static Vector ComputeTangent(this Arc arc)
    {
        if (arc == null)
        {
            return null;
        }
        return arc.YAxis;
    }

    public static Vector ComputeTangent(this Segment segment)
    {
        return segment.SegmentDirection(1E-06);
    }

    /// <summary>
    /// The tangent of a path is that of its last curve, found by dynamic dispatch; a path with no
    /// curves returns null.
    /// </summary>
    public static Vector ComputeTangent(this Path2 path)
    {
        if (path.Curves.Count > 0)
        {
            return path.Curves.Last().DynamicTangent();
        }
        return null;
    }

    /// <summary>
    /// Uses the direction of the final polyline leg. Points (0,0,0) then (3,4,0) give (0.6,0.8,0).
    /// </summary>
    public static Vector ComputeTangent(this Polyline polyline)
    {
        List<Point2> points = polyline.Points;
        if (points.Count < 2)
        {
            return null;
        }
        Point2 previous = points[points.Count - 2];
        Point2 last = points[points.Count - 1];
        return new Vector
        {
            X = last.X - previous.X,
            Y = last.Y - previous.Y,
            Z = last.Z - previous.Z
        }.Normalize();
    }

    /// <summary>
    /// Overload resolution happens at run time on the concrete curve type. All overloads live in
    /// this class, so the private Curve3 fallback can still be chosen.
    /// </summary>
    public static Vector DynamicTangent(this Curve3 curve)
    {
        return ComputeTangent((dynamic)curve);
    }

    private static Vector ComputeTangent(this Curve3 curve)
    {
        Logger.LogError(StringTable.StringAt850() + curve.GetType().Name + StringTable.GetString96());
        return null;
    }

    public static Point2 ComputeEndpoint(this Circle circle)
    {
        Vector radius = circle.Frame.BasisX * circle.Radius;
        return circle.Frame.Origin + radius.Rotate(circle.EndAngle, circle.Frame.BasisZ);
    }

    public static Point2 ComputeEndpoint(this Ray ray)
    {
        return ray.GetEndPoint();
    }

    public static Point2 ComputeEndpoint(this Arc arc)
    {
        return arc.GetEndPoint();
    }

    public static Point2 ComputeEndpoint(this Segment segment)
    {
        return segment.End;
    }

    /// <summary>
    /// An invalid curve logs an error and returns null; otherwise the last control point is
    /// returned, or null if there are none.
    /// </summary>
    public static Point2 ComputeEndpoint(this NurbsCurve curve)
    {
        if (curve.IsInvalid())
        {
            Logger.LogError(StringTable.StringAt851());
            return null;
        }
        return curve.ControlPoints.LastOrDefault();
    }

    /// <summary>
    /// Walks the curves from last to first and returns the first non-null end point, so trailing
    /// curves whose dispatch yields null are skipped. An empty path returns null.
    /// </summary>
    public static Point2 ComputeEndpoint(this Path2 path)
    {
        List<Curve3> curves = path.Curves;
        for (int i = curves.Count - 1; i >= 0; i--)
        {
            Point2 point = curves[i].GetLastPoint();
            if (point != null)
            {
                return point;
            }
        }
        return null;
    }

    public static Point2 ComputeEndpoint(this Polyline polyline)
    {
        List<Point2> points = polyline.Points;
        if (points.Count == 0)
        {
            return null;
        }
        return points.Last();
    }

    /// <summary>
    /// Dispatches on the runtime type like DynamicTangent; unmatched types reach the private
    /// fallback below.
    /// </summary>
    public static Point2 GetLastPoint(this Curve3 curve)
    {
        return ComputeEndpoint((dynamic)curve);
    }

    private static Point2 ComputeEndpoint(this Curve3 curve)
    {
        Logger.LogError(StringTable.StringAt852() + curve.GetType().Name + StringTable.GetString43());
        return null;
    }

    /// <summary>
    /// The box extent per axis: Min (1,2,3) and Max (4,6,3) give (3,4,0).
    /// </summary>
    public static Vector ComputeDisplacement(this BoundingBox box)
    {
        return new Vector
        {
            X = box.Max.X - box.Min.X,
            Y = box.Max.Y - box.Min.Y,
            Z = box.Max.Z - box.Min.Z
        };
    }

    /// <summary>
    /// Unless SidesOnly is set, the result holds the base curve and a copy translated by Offset. An
    /// open base also adds two side segments joining each end to its offset point. For base
    /// (0,0,0)–(1,0,0) with offset (0,0,2), the sides are (0,0,0)–(0,0,2) and (1,0,0)–(1,0,2).
    /// </summary>
    public static List<Curve3> GetSubElements(this OffsetCurve offsetCurve)
    {
        Curve3 baseCurve = offsetCurve.BaseCurve;
        Vector offset = offsetCurve.Offset;
        List<Curve3> list = new List<Curve3>();
        if (!offsetCurve.SidesOnly)
        {
            list.Add(baseCurve);
            Curve3 source = baseCurve;
            list.Add(source.TranslateDynamic(offset));
        }
        if (!baseCurve.IsClosedCurve(1E-06))
        {
            Point2 start = baseCurve.GetFirstPoint();
            Point2 end = baseCurve.GetLastPoint();
            Point2 startOffset = start + offset;
            Point2 endOffset = end + offset;
            list.Add(new Segment
            {
                Start = start,
                End = startOffset
            });
            list.Add(new Segment
            {
                Start = end,
                End = endOffset
            });
        }
        return list;
    }

    public static List<Curve3> GetSubElements(this Composite composite)
    {
        return composite.Curves;
    }

    /// <summary>
    /// An open extrusion yields two rays of the extrusion's length, one at each profile end, using
    /// the start and end tangents as normals. A closed extrusion yields an empty list.
    /// </summary>
    public static List<Curve3> GetSubElements(this Extrusion extrusion)
    {
        if (!extrusion.IsClosed)
        {
            Curve3 profile = extrusion.Profile;
            return new List<Curve3>
            {
                new Ray
                {
                    Center = profile.GetFirstPoint(),
                    Normal = profile.DynamicStartTangent(),
                    Length = extrusion.Length
                },
                new Ray
                {
                    Center = profile.GetLastPoint(),
                    Normal = profile.DynamicTangent(),
                    Length = extrusion.Length
                }
            };
        }
        return new List<Curve3>();
    }

    public static List<Curve3> GetSubElements(this Group group)
    {
        return new List<Curve3> { group.Curve };
    }

    /// <summary>
    /// Flattens the sub-elements of every surface in the blend into one list.
    /// </summary>
    public static List<Curve3> GetSubElements(this Blend blend)
    {
        return (from surface in blend.Surfaces
            from item in surface.GetSubElements()
            select item).ToList();
    }

    /// <summary>
    /// Returns the segments used by only one face. A null mesh gives null, and a mesh with no faces
    /// gives an empty list.
    /// </summary>
    public static List<Segment> GetEdgeSegments(this Mesh2 mesh, bool exactMatch = false, double tolerance = 1E-06)
    {
        if (mesh == null)
        {
            return null;
        }
        if (mesh.Faces.Count < 1)
        {
            return new List<Segment>();
        }
        // Index-based path: an edge key that occurs exactly once is a boundary edge. Two triangles
        // sharing edge (1,2) produce six keys; (1,2) occurs twice and is dropped, so four segments
        // remain.
        if (exactMatch)
        {
            List<Tuple<int, int>> list = new List<Tuple<int, int>>();
            foreach (Face2 item in mesh.Faces)
            {
                list.Add(new Tuple<int, int>(Math.Min(item.A, item.B), Math.Max(item.A, item.B)));
                list.Add(new Tuple<int, int>(Math.Min(item.B, item.C), Math.Max(item.B, item.C)));
                // Here D == −1 marks a triangle, so its third edge closes back to A.
                if (item.D == -1)
                {
                    list.Add(new Tuple<int, int>(Math.Min(item.C, item.A), Math.Max(item.C, item.A)));
                }
                else
                {
                    list.Add(new Tuple<int, int>(Math.Min(item.C, item.D), Math.Max(item.C, item.D)));
                    list.Add(new Tuple<int, int>(Math.Min(item.D, item.A), Math.Max(item.D, item.A)));
                }
            }
            return (from edge in list.GroupBy((Tuple<int, int> key) => key).Where((IGrouping<Tuple<int, int>, Tuple<int, int>> g) => g.Count() == 1)
                    .SelectMany((IGrouping<Tuple<int, int>, Tuple<int, int>> g) => g)
                select new Segment
                {
                    Start = mesh.Vertices[edge.Item1],
                    End = mesh.Vertices[edge.Item2]
                }).ToList();
        }
        // Geometric path: segments from all faces are clustered by distance, and only
        // single-member clusters, edges with no matching partner, are kept.
        List<Segment> list2 = mesh.Faces.SelectMany((Face2 face) => face.GetFaceEdges(mesh)).ToList();
        // The tolerance is passed squared, so 1E-06 becomes 1E-12 for the matching functions.
        double num = tolerance * tolerance;
        Func<Segment, Node> toNode = SegmentToNode;
        Func<Node, Node, bool> nodesMatch = (first, second) => NodesMatch(first, second, num);
        Func<Segment, Segment, bool> segmentsMatch = (first, second) => SegmentsMatch(first, second, num);
        return ClusterExtensions.ClusterByDistance<Segment>(list2, toNode, nodesMatch, segmentsMatch, 1)
            .Where(cluster => cluster.Count == 1)
            .SelectMany(cluster => cluster)
            .ToList();
    }

    public static List<Curve3> ResolveElements(this Surface surface)
    {
        return GetSubElements((dynamic)surface);
    }

    private static List<Curve3> GetSubElements(this Surface surface)
    {
        Logger.LogError(StringTable.StringAt853() + surface.GetType().Name + StringTable.GetString96());
        return null;
    }

    /// <summary>
    /// Flags are read in parallel with Faces by index. A face is kept when exactly one of NeighborA
    /// and NeighborB is −1, because comparing the two equality results with != acts as an exclusive
    /// or.
    /// </summary>
    public static Mesh2 BuildBoundaryMesh(this MeshSource source)
    {
        List<Face2> list = new List<Face2>();
        for (int i = 0; i < source.Flags.Count; i++)
        {
            TriangleFlag flag = source.Flags[i];
            if (flag.NeighborA == -1 != (flag.NeighborB == -1))
            {
                list.Add(source.Faces[i]);
            }
        }
        // The vertex list is copied with ToList, so the new mesh keeps every vertex and indices in
        // the kept faces remain valid.
        return new Mesh2
        {
            Vertices = source.Vertices.ToList(),
            Faces = list
        };
    }

    /// <summary>
    /// A triangle gives three indices and a quad gives four. A null face gives an empty list.
    /// </summary>
    public static List<int> GetNodeIndices(this Face2 face)
    {
        if (face == null)
        {
            return new List<int>();
        }
        List<int> list = new List<int> { face.A, face.B, face.C };
        if (face.D != -1)
        {
            list.Add(face.D);
        }
        return list;
    }

    /// <summary>
    /// Keeps groups whose solid normal makes CompareDirection return 1, plus those returning −1
    /// when includeOpposite is set. Any other result drops the group.
    /// </summary>
    public static List<Group> FilterByPlane(this List<Group> groups, Vector direction, bool includeOpposite = false, double tolerance = 1E-06)
    {
        List<Group> list = new List<Group>();
        foreach (Group item in groups)
        {
            int num = direction.CompareDirection(item.SolidNormal(), tolerance);
            if (num == 1)
            {
                list.Add(item);
            }
            else if (includeOpposite && num == -1)
            {
                list.Add(item);
            }
        }
        return list;
    }

    /// <summary>
    /// The larger of StartAngle and EndAngle becomes d and the smaller becomes minor. The axis is
    /// XAxis when StartAngle is larger, otherwise YAxis. The two points sit at Origin ± sqrt(d² −
    /// minor²)·axis; StartAngle 5 and EndAngle 3 give Origin ± 4·XAxis. Equal values give two
    /// points at Origin.
    /// </summary>
    public static Pair<Point2, Point2> ComputeFocalPoints(this Arc Soil)
    {
        if (Soil.ReportIfNull(StringTable.GetString1(), StringTable.StringAt854()))
        {
            return null;
        }
        Vector axis;
        double d;
        double minor;
        if (Soil.StartAngle > Soil.EndAngle)
        {
            d = Soil.StartAngle;
            minor = Soil.EndAngle;
            axis = Soil.XAxis;
        }
        else
        {
            d = Soil.EndAngle;
            minor = Soil.StartAngle;
            axis = Soil.YAxis;
        }
        double x = System.Math.Sqrt(d * d - minor * minor);
        axis *= x;
        return new Pair<Point2, Point2>
        {
            First = Soil.Origin + axis,
            Second = Soil.Origin - axis
        };
    }

    /// <summary>
    /// Builds one rule with order points for each pair of adjacent spans and concatenates them,
    /// keeping points and weights aligned. Spans [0, 0.5, 1] with order 2 give four points and four
    /// weights.
    /// </summary>
    public static Pair<List<double>, List<double>> ComputeKnotBasis(this IList<double> knots, int degree, int order)
    {
        List<double> spans = knots.GetKnotSpans(degree);
        List<double> list = new List<double>();
        List<double> list2 = new List<double>();
        for (int i = 0; i < spans.Count - 1; i++)
        {
            var rule = ComputeBasisFunctions(order, spans[i], spans[i + 1], 1.0);
            list.AddRange(rule.First);
            list2.AddRange(rule.Second);
        }
        return new Pair<List<double>, List<double>>
        {
            First = list,
            Second = list2
        };
    }

    /// <summary>
    /// A count below 1 returns a default Pair. Counts up to 100 use the cached rules; larger counts
    /// are built directly on [lower, upper].
    /// </summary>
    public static Pair<List<double>, List<double>> ComputeBasisFunctions(int count, double lower = -1.0, double upper = 1.0, double scale = 1.0)
    {
        if (count < 1)
        {
            return new Pair<List<double>, List<double>>();
        }
        if (count <= 100)
        {
            return GeometryExtensions3.GetCachedBasis(lower, upper, count, scale);
        }
        return GeometryExtensions3.BuildGaussLegendreRule(lower, upper, count, scale);
    }

    /// <summary>
    /// On first use, both static lists are filled under cacheLock with rules for 1 to 100 points on
    /// [0, 1]. Entry count − 1 holds the count-point rule: basisCache holds the points (First) and
    /// BasisCache holds the weights (Second).
    /// </summary>
    private static Pair<List<double>, List<double>> GetCachedBasis(double lower, double upper, int count, double scale)
    {
        lock (GeometryExtensions3.cacheLock)
        {
            if (GeometryExtensions3.basisCache == null)
            {
                GeometryExtensions3.basisCache = new List<List<double>>();
                GeometryExtensions3.BasisCache = new List<List<double>>();
                for (int i = 1; i <= 100; i++)
                {
                    Pair<List<double>, List<double>> rule = GeometryExtensions3.BuildGaussLegendreRule(0.0, 1.0, i, 1.0);
                    GeometryExtensions3.basisCache.Add(rule.First);
                    GeometryExtensions3.BasisCache.Add(rule.Second);
                }
            }
        }
        // The exact interval [0, 1] returns copies of the cached lists, with the weights multiplied
        // by scale. Any other interval is mapped from the cached [0, 1] rule by BuildLinearRule.
        if (lower == 0.0 && upper == 1.0)
        {
            return new Pair<List<double>, List<double>>
            {
                First = new List<double>(GeometryExtensions3.basisCache[count - 1]),
                Second = GeometryExtensions3.BasisCache[count - 1].Select(w => w * scale).ToList()
            };
        }
        // Passes the cached [0, 1] points and weights with the requested bounds and scale to
        // BuildLinearRule.
        return GeometryExtensions3.BuildLinearRule(lower, upper, GeometryExtensions3.basisCache[count - 1], GeometryExtensions3.BasisCache[count - 1], scale);
    }
}

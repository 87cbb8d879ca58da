/*
 * Finds where line segments cross other curves (segments, arcs, circles, ellipses, polylines and
 * composite curves), casts segments and polylines onto a face mesh, and computes face and polygon
 * normals. IntersectFace picks a routine by curve type. The polyline and composite routines split
 * a curve into edges, send each edge back through the segment or dispatch routines, then merge
 * nearby duplicates with CollapseClusters. A segment whose IsClosed is set, or a call with limited
 * set, skips the check that a hit lies within the segment's ends. Unsupported curve types are
 * logged and give null rather than an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using Diagnostics;
using Geometry;
using Mechanics;
using Resources;

namespace App.Geometry
{
    public static partial class GeometryExtensions3
    {

        /// <summary>
        /// Returns the crossing point of two segments, or null. A point just beyond an end still
        /// counts if it is within epsilon of that end. Example: A runs from (0,0,0) to (1,0,0) and
        /// B crosses at x = 1.0000005. Then u is slightly above 1, but the point is 5e-7 from
        /// A.Second, so it is kept with epsilon 1e-6.
        /// </summary>
        public static Vector3D IntersectionPoint(this LineSegment A, LineSegment B, bool limited = false, double epsilon = 1e-6, double errorK = 1e-6)
        {
            // Every tolerance test below compares squared distances, so no square roots are taken.
            double eps2 = epsilon * epsilon;
            // errorK goes only to the parameter solver. When the solver returns null, no point is
            // returned.
            PairHolder<double, double> retVal = GeometryExtensions.FindIntersectionParameters(A, B, errorK);
            if (retVal == null) return null;
            double[] ts = new double[] { retVal.First, retVal.Second };
            double u = ts[0];
            double v = ts[1];
            //
            Vector3D ptAClosest = A.First + u * (A.Second - A.First);
            Vector3D ptBClosest = B.First + v * (B.Second - B.First);
            //
            if (DistanceSquared(ptAClosest, ptBClosest) <= eps2)
            {
                // The single | is a logical OR on bools. Either flag turns off the range check for
                // that segment.
                bool aExtand = A.IsClosed | limited;
                bool bExtand = B.IsClosed | limited;
                // Averaging the two closest points spreads a small skew between the lines evenly
                // onto both.
                Vector3D retPt = (ptAClosest + ptBClosest) * 0.5;
                if (!aExtand && ((u < 0 && DistanceSquared(A.First, retPt) > eps2)
                    || (u > 1 && DistanceSquared(A.Second, retPt) > eps2))) return null;
                if (!bExtand && ((v < 0 && DistanceSquared(B.First, retPt) > eps2)
                    || (v > 1 && DistanceSquared(B.Second, retPt) > eps2))) return null;
                return retPt;
            }
            else return null;
        }

        /// <summary>
        /// For pairs where IsSameArc(A, B, 1e-6) is false, one point comes from IntersectionPoint.
        /// Where it is true, the result is instead the endpoints of each non-closed segment that
        /// lie within epsilon of the other segment. With limited set, that second case returns an
        /// empty list.
        /// </summary>
        public static List<Vector3D> IntersectSegment(this LineSegment A, LineSegment B, bool limited = false, double epsilon = 1e-6)
        {
            List<Vector3D> retVal = new List<Vector3D>();
            if (!IsSameArc(A, B, 1e-6))
            {
                Vector3D iPt = IntersectionPoint(A, B, limited, epsilon, 1e-6);
                if (iPt != null) retVal.Add(iPt);
            }
            else if (!limited)
            {
                double eps2 = epsilon * epsilon;
                if (!A.IsClosed)
                {
                    if (DistanceSquaredToEdge(A.First, B, false) <= eps2) retVal.Add(A.First);
                    if (DistanceSquaredToEdge(A.Second, B, false) <= eps2) retVal.Add(A.Second);
                }
                if (!B.IsClosed)
                {
                    if (DistanceSquaredToEdge(B.First, A, false) <= eps2) retVal.Add(B.First);
                    if (DistanceSquaredToEdge(B.Second, A, false) <= eps2) retVal.Add(B.Second);
                }
                // Endpoints shared by both segments are added twice above. CollapseClusters is
                // applied so that such a point can be reported once.
                retVal = GeometryExtensions.CollapseClusters(retVal, epsilon);
            }
            return retVal;
        }

        /// <summary>
        /// Tests every pair i &lt; j once. With n segments that is n(n−1)/2 tests. Hits are not
        /// merged, so three segments through one point give three entries. Fewer than two segments
        /// give an empty list.
        /// </summary>
        public static List<Vector3D> IntersectAllSegments(this List<LineSegment> Ps, bool limited = false, double epsilon = 1e-6)
        {
            List<BoundingBox> boxes = new List<BoundingBox>();
            // Boxes are built only when limited is false. When limited is true the list stays
            // empty.
            if (!limited) boxes = Ps.Select<LineSegment, BoundingBox>(DelegateCache.Instance.BoundsOfSegmentB).ToList();
            List<Vector3D> retVal = new List<Vector3D>();
            for (int i = 0; i < Ps.Count - 1; i++)
            {
                for (int j = i + 1; j < Ps.Count; j++)
                {
                    // The || stops at limited, so the empty box list is never indexed. When boxes
                    // are built, pairs whose boxes miss each other by more than epsilon are
                    // skipped.
                    if (limited || Intersects(boxes[i], boxes[j], epsilon))
                    {
                        Vector3D iPt = IntersectionPoint(Ps[i], Ps[j], limited, epsilon, 1e-6);
                        if (iPt != null) retVal.Add(iPt);
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Works on a deep clone, so setting IsClosed never changes the caller's segment. First it
        /// finds points on the full circle, then it keeps those on the arc's span.
        /// </summary>
        public static List<Vector3D> IntersectCircle(this CircularArc arc, LineSegment S, bool limited = false, double epsilon = 1e-6)
        {
            LineSegment line = Cloner.DeepClone<LineSegment>(S);
            line.IsClosed = limited || line.IsClosed;
            List<Vector3D> candidates = new List<Vector3D>();
            Vector3D midPoint = PointAt(arc, 0.5);
            Vector3D center = CenterOfArc(arc, 1e-6);
            // A dot product above 1e-6 means the line is not parallel to the arc plane, so it
            // meets that plane once. Otherwise the line runs parallel to the plane, and the work
            // goes to the circle routine.
            if (Math.Abs(Dot(arc.Frame.AxisZ, UnitEdgeVector(line, 1e-6))) > 1e-6)
            {
                Vector3D iPt = IntersectSegmentWithLine(line, (Pose)arc.Frame, true, epsilon);
                // The plane crossing counts only if it lies within epsilon of the circle of this
                // radius.
                if (iPt != null && Math.Abs(Distance(iPt, center) - arc.Radius) <= epsilon) candidates.Add(iPt);
            }
            else
            {
                // Angle carries the radius here, because IntersectSphere reads circle.Angle as the
                // radius.
                Circle circle = new Circle() { Origin = center, Axis = arc.Frame.AxisZ, Angle = arc.Radius };
                // limited is passed as false because the clone's IsClosed already carries the
                // extension flag.
                candidates = IntersectSphere(circle, line, false, epsilon);
            }
            List<Vector3D> retVal = new List<Vector3D>();
            double halfSweep = ArcSweep(arc) / 2.0;
            double tolAngle = epsilon / arc.Radius;
            // This is the squared chord for the angle halfSweep + tolAngle, measured from the arc
            // midpoint. Example: radius 1 and sweep π give about 2.000002. Points on the swept
            // half lie within √2 of the midpoint and pass, and points on the far half do not.
            double maxChord2 = 2.0 * Math.Pow(arc.Radius, 2.0) * (1.0 - Math.Cos(Math.Abs(halfSweep + tolAngle)));
            foreach (Vector3D pt in candidates)
            {
                // A point must lie on the segment, unless the line is extended, and it must lie
                // within the arc's chord reach from its midpoint.
                if ((line.IsClosed || DistanceToEdge(pt, line, false) <= epsilon) && DistanceSquared(midPoint, pt) <= maxChord2) retVal.Add(pt);
            }
            return retVal;
        }

        /// <summary>
        /// Uses the same two cases as IntersectCircle, with circle.Angle used as the radius and no
        /// check on the arc's span.
        /// </summary>
        public static List<Vector3D> IntersectSphere(this Circle circle, LineSegment S, bool limited = false, double epsilon = 1e-6)
        {
            LineSegment line = Cloner.DeepClone<LineSegment>(S);
            line.IsClosed = limited || line.IsClosed;
            List<Vector3D> candidates = new List<Vector3D>();
            Pose plane = new Pose() { Location = circle.Origin, Normal = circle.Axis };
            if (Math.Abs(Dot(circle.Axis, UnitEdgeVector(line, 1e-6))) > 1e-6)
            {
                Vector3D iPt = IntersectSegmentWithLine(line, plane, true, epsilon);
                if (iPt != null && Math.Abs(Distance(iPt, circle.Origin) - circle.Angle) <= epsilon) candidates.Add(iPt);
            }
            else
            {
                // Takes the foot of the perpendicular from the centre onto the line. Its distance
                // to the centre decides between no hit, one tangent hit or two hits.
                Vector3D foot = ClosestPoint(line, circle.Origin, true);
                double dist = Distance(foot, circle.Origin);
                if (Math.Abs(circle.Angle - dist) <= epsilon) candidates.Add(foot);
                else if (circle.Angle - dist > 0)
                {
                    // Pythagoras: with radius 5 and foot distance 3, the hits lie 4 units either
                    // side of the foot.
                    double halfChord = Math.Sqrt(circle.Angle * circle.Angle - dist * dist);
                    Vector3 offset = UnitEdgeVector(line, 1e-6) * halfChord;
                    candidates.Add(foot + offset);
                    candidates.Add(foot - offset);
                }
            }
            // An extended line skips the end check, so every candidate is returned.
            if (line.IsClosed) return candidates;
            List<Vector3D> retVal = new List<Vector3D>();
            foreach (Vector3D pt in candidates)
            {
                if (DistanceToEdge(pt, line, false) <= epsilon) retVal.Add(pt);
            }
            return retVal;
        }

        /// <summary>
        /// Null arguments are reported and give null. Other inputs give a list, which may be empty.
        /// </summary>
        public static List<Vector3D> IntersectEllipse(this Ellipse2 E, LineSegment S, bool limited = false, double epsilon = 1e-6)
        {
            if (ReportIfNull(E, StringTable.Text010(), StringTable.CachedString968()) || ReportIfNull(S, StringTable.Text010(), StringTable.CachedString968())) return null;
            LineSegment line = new LineSegment() { First = S.First, Second = S.Second, IsClosed = limited || S.IsClosed };
            List<Vector3D> candidates = new List<Vector3D>();
            // The plane normal is the value returned by ComputeEllipseCenter.
            Pose plane = new Pose() { Location = E.Center, Normal = ComputeEllipseCenter(E, 1e-6) };
            if (Math.Abs(Dot(plane.Normal, UnitEdgeVector(line, 1e-6))) > 1e-6)
            {
                Vector3D iPt = IntersectSegmentWithLine(line, plane, true, epsilon);
                // A plane crossing is kept when Length(iPt, E) is within epsilon.
                if (iPt != null && Length(iPt, E) <= epsilon) candidates.Add(iPt);
            }
            else
            {
                // Moves the line into the frame built from the ellipse centre and axes. There the
                // curve is x²/a² + y²/b² = 1, and the quadratic below is solved in those local
                // coordinates.
                Frame2 frame = GeometryFactory.PlaneFromPoints(E.Center, E.MajorAxis, E.MinorAxis);
                Matrix4x4 matrix = GeometryFactory.InverseFrameMatrix(frame);
                LineSegment local = GeometryExtensions2.TransformBy(line, matrix);
                Vector3D p0 = local.First;
                Vector3D p1 = local.Second;
                double a = E.MajorRadius;
                double b = E.MinorRadius;
                bool isSingle = false;
                bool isTangent = false;
                bool isReal = true;
                Vector3D pt1 = new Vector3D();
                Vector3D pt2 = new Vector3D();
                double dx = p1.X - p0.X;
                double dy = p1.Y - p0.Y;
                // The coordinate that changes most is solved for, so |slope| ≤ 1 and a vertical
                // line never divides by a dx near zero.
                bool steep = Math.Abs(dx) < Math.Abs(dy);
                double qa, qb, qc, slope, offset;
                if (steep)
                {
                    slope = dx / dy;
                    offset = p1.X - slope * p1.Y;
                    // This branch substitutes x = slope·y + offset into the ellipse to get qa·y² +
                    // qb·y + qc = 0.
                    qa = a * a + b * b * slope * slope;
                    qb = 2.0 * b * b * offset * slope;
                    qc = b * b * offset * offset - b * b * a * a;
                }
                else
                {
                    slope = dy / dx;
                    offset = p1.Y - slope * p1.X;
                    // Substituting y = slope·x + offset gives (b² + a²m²)x² + 2a²mc·x + a²c² −
                    // a²b² = 0. Example: a = 2, b = 1 and the line y = 0 give qa = 1, qb = 0 and
                    // qc = −4, so x = ±2.
                    qa = b * b + a * a * slope * slope;
                    qb = 2.0 * a * a * offset * slope;
                    qc = a * a * offset * offset - a * a * b * b;
                }
                double discriminant = qb * qb - 4.0 * qa * qc;
                double scaled = discriminant / (4.0 * qa);
                double root;
                double maxRadius = Math.Max(a, b);
                // A discriminant this close to zero, scaled by the largest radius squared, is
                // treated as a possible tangent. Its sign is kept in isReal, and the root uses its
                // absolute value so the square root never fails.
                if (Math.Abs(scaled) < epsilon * maxRadius * maxRadius * 10.0)
                {
                    isTangent = true;
                    root = Math.Sqrt(Math.Abs(discriminant));
                    isReal = discriminant > 0;
                }
                else
                {
                    // Clearly negative: the line misses the ellipse, and an empty list is
                    // returned.
                    if (scaled < 0) return new List<Vector3D>();
                    root = Math.Sqrt(discriminant);
                }
                if (steep)
                {
                    pt1.Y = (-qb - root) / (2.0 * qa);
                    pt2.Y = (-qb + root) / (2.0 * qa);
                    pt1.X = slope * pt1.Y + offset;
                    pt2.X = slope * pt2.Y + offset;
                }
                else
                {
                    pt1.X = (-qb - root) / (2.0 * qa);
                    pt2.X = (-qb + root) / (2.0 * qa);
                    pt1.Y = slope * pt1.X + offset;
                    pt2.Y = slope * pt2.X + offset;
                }
                // Both solutions get the average local Z of the segment ends, because the
                // quadratic only solves X and Y.
                double z = (p0.Z + p1.Z) / 2.0;
                pt1.Z = z;
                pt2.Z = z;
                if (isTangent)
                {
                    double eps2 = epsilon * epsilon;
                    // Near-tangent roots this close together are merged into one point.
                    if (DistanceSquared(pt1, pt2) <= eps2)
                    {
                        pt1 = (pt1 + pt2) / 2.0;
                        isSingle = true;
                    }
                    else
                    {
                        Vector3D mid = (pt1 + pt2) / 2.0;
                        // If the midpoint of the two roots lies on the ellipse within epsilon, the
                        // line is taken as touching there. A negative discriminant with no such
                        // touch means no hit.
                        Vector3D projected = ProjectOntoEllipse(a, b, mid, epsilon);
                        if (DistanceSquared(mid, projected) <= epsilon * epsilon)
                        {
                            pt1 = (mid + projected) / 2.0;
                            isSingle = true;
                        }
                        else if (!isReal) return new List<Vector3D>();
                    }
                }
                // Maps the local solutions back to world coordinates with the frame's forward
                // matrix.
                matrix = GeometryFactory.FrameToMatrix(frame);
                candidates.Add(GeometryExtensions2.TransformBy(pt1, matrix));
                if (!isSingle) candidates.Add(GeometryExtensions2.TransformBy(pt2, matrix));
            }
            if (line.IsClosed) return candidates;
            List<Vector3D> retVal = new List<Vector3D>();
            foreach (Vector3D pt in candidates)
            {
                if (DistanceToEdge(pt, line, false) <= epsilon) retVal.Add(pt);
            }
            return retVal;
        }

        /// <summary>
        /// Each polyline edge is tested bounded (limited false), against the line clone carrying
        /// the extension flag. A hit at a shared vertex is found by both neighbouring edges, and
        /// CollapseClusters merges these.
        /// </summary>
        public static List<Vector3D> IntersectPolyline(this Polyline P, LineSegment S, bool limited = false, double epsilon = 1e-6)
        {
            LineSegment line = Cloner.DeepClone<LineSegment>(S);
            line.IsClosed = limited || S.IsClosed;
            List<Vector3D> outVal = new List<Vector3D>();
            foreach (LineSegment edge in ToPeriods(P))
            {
                Vector3D iPt = IntersectionPoint(edge, line, false, epsilon, 1e-6);
                if (iPt != null) outVal.Add(iPt);
            }
            return GeometryExtensions.CollapseClusters(outVal, epsilon);
        }

        /// <summary>
        /// Dispatches each flattened curve through IntersectFace. Null results from unsupported
        /// types are skipped, not added.
        /// </summary>
        public static List<Vector3D> IntersectMesh(this CompositeCurve P, LineSegment S, bool limited = false, double epsilon = 1e-6)
        {
            LineSegment line = Cloner.DeepClone<LineSegment>(S);
            line.IsClosed = limited || S.IsClosed;
            List<Vector3D> outVal = new List<Vector3D>();
            foreach (Curve2 edge in FlattenInstruments(P))
            {
                List<Vector3D> hits = IntersectFace(edge, line, false, epsilon);
                if (hits != null) outVal.AddRange(hits);
            }
            return GeometryExtensions.CollapseClusters(outVal, epsilon);
        }

        /// <summary>
        /// Tests all n·m edge pairs of the two polylines. errorK is passed through to the parameter
        /// solver for each pair.
        /// </summary>
        public static List<Vector3D> IntersectPolylines(this Polyline P1, Polyline P2, double epsilon = 1e-6, double errorK = 1e-6)
        {
            List<Vector3D> outVal = new List<Vector3D>();
            List<LineSegment> edges2 = ToPeriods(P2);
            foreach (LineSegment iB1 in ToPeriods(P1))
            {
                foreach (LineSegment iB2 in edges2)
                {
                    Vector3D iPt = IntersectionPoint(iB1, iB2, false, epsilon, errorK);
                    if (iPt != null) outVal.Add(iPt);
                }
            }
            return GeometryExtensions.CollapseClusters(outVal, epsilon);
        }

        /// <summary>
        /// Null inputs give an empty list, while an unsupported curve type gives null. Cases are
        /// tested top to bottom, so a value that matches more than one type uses the first.
        /// </summary>
        public static List<Vector3D> IntersectFace(this Curve2 C, LineSegment S, bool limited = false, double epsilon = 1e-6)
        {
            if (C == null || S == null) return new List<Vector3D>();
            switch (C)
            {
                case LineSegment segment:
                    return IntersectSegment(segment, S, limited, epsilon);
                case CircularArc arc:
                    return IntersectCircle(arc, S, limited, epsilon);
                case Circle circle:
                    return IntersectSphere(circle, S, limited, epsilon);
                case Ellipse2 ellipse:
                    return IntersectEllipse(ellipse, S, limited, epsilon);
                case Polyline polyline:
                    return IntersectPolyline(polyline, S, limited, epsilon);
                case CompositeCurve composite:
                    return IntersectMesh(composite, S, limited, epsilon);
                default:
                    return ReportUnsupportedFace(C, S, limited, epsilon);
            }
        }

        /// <summary>
        /// Logs the curve's type name and returns null. Callers such as IntersectMesh must cope
        /// with that null.
        /// </summary>
        private static List<Vector3D> ReportUnsupportedFace(this Curve2 C, LineSegment S, bool limited = false, double epsilon = 1e-6)
        {
            Logger.Log(StringTable.CachedString969() + C.GetType().Name + StringTable.Text166());
            return null;
        }

        /// <summary>
        /// Returns the longest gap between consecutive control points, counting the closing pair
        /// from last to first. Example: (0,0), (3,0), (3,4) give gaps 3 and 4 plus a closing gap of
        /// 5, so the result is 5. An empty point list makes Last() throw.
        /// </summary>
        public static double Diameter(this Polyline e)
        {
            List<Vector3D> ctrlPts = ToPoints((Contour)e, 1e-6, 1e-6);
            double maxArc = Distance(ctrlPts.Last(), ctrlPts.First());

            for (int i = 0; i < ctrlPts.Count - 1; i++)
            {
                double dst = Distance(ctrlPts[i], ctrlPts[i + 1]);
                maxArc = dst > maxArc ? dst : maxArc;
            }
            return maxArc;
        }

        public static List<Vector3D> CastSegment(this LineSegment S, PointIndexSet mesh, double epsilon = 1e-6)
        {
            List<Vector3D> retVal = new List<Vector3D>();
            // The mesh is first refined with SplitLongEdges. Each face is tested as the triangle
            // at SourceIndex, TargetIndex and SourceOffset.
            PointIndexSet refined = GeometryExtensions2.SplitLongEdges(mesh);
            List<IndexRange> faces = refined.Ranges;
            List<Vector3D> vertices = refined.Positions;
            for (int i = 0; i < faces.Count; i++)
            {
                Vector3D v0 = vertices[faces[i].SourceIndex];
                Vector3D v1 = vertices[faces[i].TargetIndex];
                Vector3D v2 = vertices[faces[i].SourceOffset];
                // Between two Vector3 values, * is a dot product here, which is why det, u, v and
                // the parameter come out as doubles.
                Vector3 dir = PointAt(S, 1.0) - PointAt(S, 0.0);
                Vector3 edge1 = v1 - v0;
                Vector3 edge2 = v2 - v0;
                Vector3 pvec = Cross(dir, edge2);
                double det = edge1 * pvec;
                // A det near zero means the segment runs parallel to the triangle's plane, so the
                // face is skipped.
                if (det > -epsilon && det < epsilon) continue;
                double invDet = 1.0 / det;
                Vector3 tvec = PointAt(S, 0.0) - v0;
                // u and v are barycentric weights. Example: triangle (0,0,0), (1,0,0), (0,1,0)
                // with a segment from (0.25,0.25,1) to (0.25,0.25,−1) gives det 2, u = v = 0.25
                // and parameter 0.5. The hit is (0.25,0.25,0).
                double u = tvec * pvec * invDet;
                if (u < 0 || u > 1) continue;
                Vector3 qvec = Cross(tvec, edge1);
                double v = dir * qvec * invDet;
                if (v < 0 || u + v > 1) continue;
                // Only hits with a parameter along dir above zero and at most 1 are kept. The
                // point is rebuilt from barycentrics, so it lies on the face.
                if (edge2 * qvec * invDet > double.Epsilon && edge2 * qvec * invDet <= 1.0) retVal.Add((1.0 - u - v) * v0 + u * v1 + v * v2);
            }
            return retVal;
        }

        /// <summary>
        /// Hits from each edge are appended without merging, so a hit at a shared vertex can appear
        /// twice.
        /// </summary>
        public static List<Vector3D> CastPolyline(this Polyline P, PointIndexSet mesh, double epsilon = 1e-6)
        {
            List<Vector3D> retVal = new List<Vector3D>();
            foreach (LineSegment edge in ToPeriods(P))
            {
                retVal.AddRange(CastSegment(edge, mesh, epsilon));
            }
            return retVal;
        }

        /// <summary>
        /// Only segments and polylines can be cast. Other curve types are logged and give null.
        /// </summary>
        public static List<Vector3D> CastFace(this Curve2 C, PointIndexSet mesh, double epsilon = 1e-6)
        {
            switch (C)
            {
                case LineSegment segment:
                    return CastSegment(segment, mesh, epsilon);
                case Polyline polyline:
                    return CastPolyline(polyline, mesh, epsilon);
                default:
                    return ReportUnsupportedCast(C, mesh, epsilon);
            }
        }

        private static List<Vector3D> ReportUnsupportedCast(this Curve2 C, PointIndexSet mesh, double epsilon = 1e-6)
        {
            Logger.Log(StringTable.CachedString970() + C.GetType().Name + StringTable.Text166());
            return null;
        }

        public static Vector3 TriangleNormal(this IndexRange face, PointIndexSet mesh)
        {
            List<Vector3D> vertices = mesh.Positions;
            // IndexOf finds the stored range equal to face. If there is none it returns −1, and
            // the indexer throws.
            IndexRange range = mesh.Ranges[mesh.Ranges.IndexOf(face)];
            Vector3D a = vertices[range.SourceIndex];
            Vector3D b = vertices[range.TargetIndex];
            Vector3D c = vertices[range.SourceOffset];
            Vector3 normal;
            // A triangle uses one corner cross product. A quad adds the cross products at two
            // opposite corners, which averages out slight non-planarity before normalising.
            if (!IsQuad(range)) normal = Cross(b - a, c - b);
            else
            {
                Vector3D d = vertices[range.TargetOffset];
                normal = Cross(a - d, b - a) + Cross(c - b, d - c);
            }
            return GeometryExtensions2.Normalize(normal);
        }

        /// <summary>
        /// Returns one unit normal per face in face order, using the same formula as
        /// TriangleNormal.
        /// </summary>
        public static List<Vector3> ComputeNormals(this PointIndexSet mesh)
        {
            List<Vector3> retVal = new List<Vector3>(mesh.Ranges.Count);
            List<Vector3D> vertices = mesh.Positions;
            List<IndexRange> faces = mesh.Ranges;
            for (int i = 0; i < mesh.Ranges.Count; i++)
            {
                Vector3D a = vertices[faces[i].SourceIndex];
                Vector3D b = vertices[faces[i].TargetIndex];
                Vector3D c = vertices[faces[i].SourceOffset];
                if (!IsQuad(faces[i]))
                {
                    Vector3 normal = Cross(b - a, c - b);
                    retVal.Add(GeometryExtensions2.Normalize(normal));
                }
                else
                {
                    Vector3D d = vertices[faces[i].TargetOffset];
                    Vector3 normal = Cross(a - d, b - a) + Cross(c - b, d - c);
                    retVal.Add(GeometryExtensions2.Normalize(normal));
                }
            }
            return retVal.ToList();
        }

        /// <summary>
        /// Converts with ToPathData first, so the normals follow that result's face order.
        /// </summary>
        public static List<Vector3> ComputeNormals(this MeshData mesh)
        {
            return ComputeNormals(CurveConversions.ToPathData(mesh));
        }

        /// <summary>
        /// Null, invalid or unclosed contours are logged and give null, and so does a near-zero
        /// summed normal.
        /// </summary>
        public static Vector3 PolygonNormal(this Contour P, double epsilon = 1e-6)
        {
            if (P == null)
            {
                Logger.Log(StringTable.CachedString971());
                return null;
            }
            else if (!IsValidDynamic(P, epsilon))
            {
                Logger.Log(StringTable.CachedString972());
                return null;
            }
            else if (!IsClosedLoop(P, epsilon))
            {
                Logger.Log(StringTable.CachedString973());
                return null;
            }
            List<Vector3D> points = AsPointList(P);
            Vector3D centroid = PointCentroid(points);
            Vector3 normal = new Vector3();
            // Sums the cross products of consecutive points taken relative to the centroid. The
            // result points along the polygon's normal, and its length grows with the enclosed
            // area.
            for (int i = 0; i < points.Count - 1; i++) normal += Cross(points[i] - centroid, points[i + 1] - centroid);
            if (Magnitude(normal) < epsilon)
            {
                Logger.Log(StringTable.CachedString974());
                return null;
            }
            normal = GeometryExtensions2.Normalize(normal);
            // Flips the normal when IsCounterClockwise returns false for it, so IsCounterClockwise
            // holds for the returned normal.
            if (!IsCounterClockwise(P, normal, epsilon)) normal = -normal;
            return normal;
        }
    }
}

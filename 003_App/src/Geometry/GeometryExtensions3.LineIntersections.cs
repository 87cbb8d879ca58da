/*
 * Intersects a cutting Line2 with boxes, circles, arcs, ellipses, segments, paths and polylines,
 * and evaluates curves and NURBS surfaces at a length or a normalized parameter. In the routines
 * whose code is shown here, a Line2 acts as the set of points p with Direction·(p − Origin) = 0,
 * so its Direction plays the role of a plane normal. IntersectLines and IntersectSegment apply
 * that test, and the circle, arc, box and polyline routines build on them. The Curve3 entry points
 * IntersectCurveDynamic, PointAtLength and CurvePointAt use dynamic dispatch to reach the overload
 * for the runtime type. Types without an overload fall to private Curve3 overloads that log and
 * return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contouring.Text;
using Geometry.Model;

namespace Geometry
{
    public static partial class GeometryExtensions3
    {
        /// <summary>
        /// 직선의 교점
        /// </summary>
        public static Segment IntersectLines(this Line2 line0, Line2 line1, double diff = 1E-06)
        {
            // A nonzero CheckParallel result means the two directions are parallel, so there is no
            // single common line and null is returned.
            if (CheckParallel(line0.Direction, line1.Direction, 1e-06) != 0)
                return (Segment)null;
            // Each Direction is used as a plane normal and num1/num2 are the plane offsets, so the
            // planes are Direction·p + num = 0; their common line runs along the normalized cross
            // product.
            Vector normal= CurveExtensions2.Normalize(Cross(line0.Direction, line1.Direction));
            double num1 = -Dot(line0.Direction, CurveFactory.ToVector(line0.Origin));
            double num2 = -Dot(line1.Direction, CurveFactory.ToVector(line1.Origin));
            Point2 start;
            Vector directionA = line0.Direction;
            Vector directionB = line1.Direction;
            // To get a point on the common line, one coordinate is set to zero: Z if the normal's
            // Z is not negligible, else Y, else X. The 2×2 determinant used below is then a
            // nonzero component of the unnormalized cross product.
            if (Math.Abs(normal.Z) >= 1E-06)
            {
                // Example: direction (1,0,0) through (2,0,0) gives num1 = −2, and (0,1,0) through
                // (0,3,0) gives num2 = −3; the determinant is 1, so x = 2, y = 3.
                double x=(directionA.Y * num2 - directionB.Y * num1) / (directionA.X * directionB.Y - directionB.X * directionA.Y);
                double y=(directionB.X * num1 - directionA.X * num2) / (directionA.X * directionB.Y - directionB.X * directionA.Y);
                start = new Point2() { X = x, Y = y, Z = 0.0 };
            }
            else if (Math.Abs(normal.Y) >= 1E-06)
            {
                double x = (directionA.Z * num2 - directionB.Z * num1) / (directionA.X * directionB.Z - directionB.X * directionA.Z);
                double z = (directionB.X * num1 - directionA.X * num2) / (directionA.X * directionB.Z - directionB.X * directionA.Z);
                start = new Point2() { X = x, Y = 0.0, Z = z };
            }
            else
            {
                double y = (directionA.Z * num2 - directionB.Z * num1) / (directionA.Y * directionB.Z - directionB.Y * directionA.Z);
                double z = (directionB.Y * num1 - directionA.Y * num2) / (directionA.Y * directionB.Z - directionB.Y * directionA.Z);
                start = new Point2() { X = 0.0, Y = y, Z = z };
            }
            // Start lies on the line and End is one unit along it. Flipped = true lets
            // IntersectSegment skip its range check when it is called with boundary set.
            return new Segment() { Start = start, End = start + normal, Flipped = true };
        }
        /// <summary>
        /// 경계 상자와 직선의 교점 리스트
        /// </summary>
        public static Polyline IntersectPolygon(this BoundingBox ellipse, Line2 line, double diff = 1E-06)
        {
            // CompareByAngle reads line, center and xAxis from this state, so all three must be
            // set before Sort runs.
            LineSortState uVar = new LineSortState();
            uVar.line = line;
            List<Point2> pts = new List<Point2>();
            foreach (Segment edge in BoxEdges(ellipse))
            {
                // Passing boundary as true drops the range check only for edges whose Flipped flag
                // is set; other edges are clipped to their ends.
                Point2 mc = IntersectSegment(edge, uVar.line, true, 1E-06);
                if (mc != (Point2)null)
                    pts.Add(mc);
            }
            // Two edges that meet at a corner both report that corner, so points within diff are
            // merged before counting.
            pts = GeometryExtensions2.RemoveDuplicates(pts, diff);
            if (pts.Count < 2)
                return (Polyline)null; // 라인과 만나지 않을 때 null 반환
            // Points are ordered by angle around their mean, measured from the first point. The
            // first point is then appended so the polyline closes.
            uVar.center = Mean((IEnumerable<Point2>)pts);
            uVar.xAxis = pts[0] - uVar.center;
            pts.Sort(new Comparison<Point2>(uVar.CompareByAngle));
            pts.Add(Enumerable.First<Point2>((IEnumerable<Point2>)pts));
            return new Polyline() { Points = pts };
        }
        /// <summary>
        /// 원호와 직선의 교점 리스트
        /// </summary>
        public static List<Point2> IntersectLine(this Circle arc, Line2 line, double diff = 1E-06)
        {
            // The arc's full circle is intersected first, built as a Ray from the frame origin,
            // the frame Z axis and the radius.
            Ray xr= new Ray();
            xr.Center=arc.Frame.Origin;
            xr.Normal=arc.Frame.ZAxis;
            xr.Length=arc.Radius;

            List<Point2> ps = IntersectLine(xr, line, diff);
            if (ps.Count < 0)
                return new List<Point2>();

            // Start, middle (parameter 0.5) and end points form two chords. A circle hit is kept
            // when the segment from the centre to it crosses either chord.
            Point2 pt0=ComputeStartPoint(arc);
            Point2 pt1=PointAtParameter(arc, 0.5);
            Point2 pt2=ComputeEndpoint(arc);

            Segment edge0=new Segment() { Start = pt0, End = pt1 };
            Segment edge1=new Segment() { Start = pt1, End = pt2 };

            List<Point2> xList=new List<Point2>(); 
            for (int i = 0; i < ps.Count; i++)
            if (IntersectSegments(edge0, new Segment() { Start = xr.Center, End = ps[i] }, false, diff, 1E-06) != (Point2)null)
                xList.Add(ps[i]);
            else if (IntersectSegments(edge1, new Segment() { Start = xr.Center, End = ps[i] }, false, diff, 1E-06) != (Point2)null)
                xList.Add(ps[i]);
            return xList;
        }
        //원과 직선의 교점 리스트
        public static List<Point2> IntersectLine(this Ray circle, Line2 line, double diff = 1E-06)
        {
            // If the circle's normal is parallel to the cutting Direction, an empty list is
            // returned.
            if (CheckParallel(circle.Normal, line.Direction, 1e-06) != 0)
                return new List<Point2>();
            // The cut is intersected with the circle's plane, giving a line in that plane.
            // ProjectPoint then supplies the foot of the centre on it, which serves as the chord
            // midpoint.
            Segment line1 = IntersectLines(line, new Line2() { Origin = circle.Center, Direction = circle.Normal }, diff);
            Point2 point = ProjectPoint(line1, circle.Center, true);
            double distance = Distance(point, circle.Center);
            // A distance within diff of the radius is treated as tangent, and one point is
            // returned.
            if (Math.Abs(circle.Length - distance) < diff)
                return new List<Point2>() { point };
            if (distance < circle.Length)
            {
                Vector direct = SegmentDirection(line1, 1E-06);
                // The half-chord comes from Pythagoras: radius 5 and distance 3 give 4, so the two
                // points lie 4 units either side of the foot along the line.
                double num = Math.Sqrt(circle.Length * circle.Length - distance * distance);
                direct *= num;
                return new List<Point2>() { point + direct, point - direct };
            }
            return new List<Point2>();
        }
        //타원과 직선의 교점 리스트
        public static List<Point2> IntersectLine(this Arc ellipse, Line2 line, double diff = 1E-06)
        {
            EllipseState v=new EllipseState();
            v.ellipse = ellipse;
            // If ReportIfNull fires for either argument, the method returns null rather than an
            // empty list.
            if (ReportIfNull(v.ellipse, StringTable.GetString1(), StringTable.StringAt930()) || ReportIfNull(line, StringTable.GetString1(), StringTable.StringAt930()))
                return (List<Point2>)null;
            // num1 and num2 are the Direction's components along the ellipse axes. When both are
            // negligible, Direction is orthogonal to both axes and an empty list is returned.
            double num1 = Dot(v.ellipse.XAxis, line.Direction);
            double num2= Dot(v.ellipse.YAxis, line.Direction);
            if (Math.Abs(num1) + Math.Abs(num2) < diff)
                return new List<Point2>();
            // StartAngle and EndAngle scale the cos and sin terms here, as in
            // PointAtParameter(Arc), so a crossing satisfies num5 + num3·cos t + num4·sin t = 0.
            double num3= num1 * v.ellipse.StartAngle;
            double num4= num2 * v.ellipse.EndAngle;
            double num5= Dot(line.Direction, v.ellipse.Origin - line.Origin);
            List<double> tList = new List<double>();
            bool flag = true;
            bool zeroFlag = false;
            // With u = tan(t/2), the crossing condition becomes (num5 − num3)u² + 2·num4·u + (num3
            // + num5) = 0. When num3 equals num5 the square term vanishes: one root is t = π, and
            // the other solves the linear part, written as 2(π − atan(num3/num4)).
            if (Math.Abs(num3 - num5) < diff)
            {
                if (Math.Abs(num4) > 1E-16)
                    tList.AddRange(new[] { 2.0 * (Math.PI - Math.Atan(num3 / num4)), Math.PI });
                else
                    tList.Add(Math.PI);
            }
            else
            {
                // Otherwise num6 is the quarter-discriminant, and the roots are t = 2·atan((num4 ∓
                // √num6)/(num3 − num5)).
                double num6 = num3 * num3 + num4 * num4 - num5 * num5;
                flag = num6 > 0.0;
                // zeroFlag marks a near-tangent case, where the discriminant divided by twice the
                // larger of StartAngle and EndAngle is under diff. A slightly negative
                // discriminant is then clamped to zero instead of rejecting the line.
                zeroFlag = Math.Abs(num6) / (2.0 * Math.Max(v.ellipse.StartAngle, v.ellipse.EndAngle)) < diff;
                if (flag == false)
                    if (zeroFlag)
                        num6 = 0.0;
                    else
                        return new List<Point2>();
                num6 = Math.Sqrt(num6);
                tList.Add(2.0 * Math.Atan((num4 - num6) / (num3 - num5)));
                tList.Add(2.0 * Math.Atan((num4 + num6) / (num3 - num5)));
            }
            Func<double, Point2> func = new Func<double, Point2>(v.PointAt);
            // In the near-tangent case, the point at the mean of both roots is tested against the
            // line and returned alone if close. If the discriminant was negative and that test
            // fails, the result is empty.
            if (zeroFlag != false)
            {
                Point2 xyz = func((tList[0] + tList[1]) / 2.0);
                if (Distance(xyz, line) < diff)
                    return new List<Point2>() { xyz };
                if (flag == false)
                    return new List<Point2>();
            }
            // Otherwise each root angle becomes a point through the state's PointAt.
            return Enumerable.ToList<Point2>(Enumerable.Select<double, Point2>((IEnumerable<double>)tList, func));
        }
        //직선과 직선의 교점
        public static List<Point2> IntersectLine(this Segment line0, Line2 line1, double diff = 1E-06)
        {
            // The call is range-checked (boundary false), so the list holds zero or one point
            // inside the segment.
            List<Point2> pts = new List<Point2>();
            Point2 xyz = IntersectSegment(line0, line1, false, diff);
            if (xyz != (Point2)null)
                pts.Add(xyz);
            return pts;
        }
        /// <summary>
        /// 직선과 직선의 교점
        /// </summary>
        public static Point2 IntersectSegment(this Segment line0, Line2 line1, bool boundary = true, double diff = 1E-06)
        {
            // The boundary request is honoured only for Flipped segments, such as those from
            // IntersectLines. For any other segment, the hit must lie between Start and End.
            boundary &= line0.Flipped;
            Vector offset0= line0.End - line0.Start;
            if (Math.Abs(offset0 * line1.Direction) < diff) //라인과 직선의 평행여부 단위벡터와의 내적으로 결정
                return (Point2)null;
            // t solves Direction·(Start + t·offset0 − Origin) = 0, so t is 0 at Start and 1 at
            // End.
            double t = line1.Direction * (line1.Origin - line0.Start) / (line1.Direction * offset0);
            // diff is a distance, so it is divided by the length to give a parameter tolerance.
            // For example, length 10 accepts t from −1E-07 to 1 + 1E-07.
            double num = diff / GetLength(offset0);
            if (!boundary)
                if (t < -num || t > 1.0 + num)
                    return (Point2)null;
            return line0.Start + t * offset0;
        }

        public static List<Point2> IntersectLine(this Path2 boundary, Line2 line, double diff = 1E-06)
        {
            // IntersectCurve reads line and diff from this state. Hits are concatenated in curve
            // order, with no duplicate removal here.
            CurveState v=new CurveState();
            v.line = line;
            v.diff = diff;
            return Enumerable.ToList<Point2>(Enumerable.SelectMany<Curve3, Point2>((IEnumerable<Curve3>)boundary.Curves, new Func<Curve3, IEnumerable<Point2>>(v.IntersectCurve)));
        }

        public static List<Point2> IntersectLine(this Polyline boundary, Line2 line, double diff = 1E-06)
        {
            List<Point2> pts = new List<Point2>();
            // ClassifySides gives one code per vertex, and num1 holds the code in effect. A code-0
            // vertex is emitted itself when the walk leaves it, instead of a computed crossing.
            List<int> categoryList = ClassifySides(line, boundary.Points, diff);
            int num1 = categoryList[0];
            // For a closed polyline ending on a code-0 vertex, that last vertex is excluded from
            // the scan.
            int num2 = IsClosed2(boundary, diff) && categoryList[categoryList.Count - 1] == 0 ? categoryList.Count - 1 : categoryList.Count;
            for (int index = 1; index < num2; ++index)
            {
                if (categoryList[index] != num1)
                {
                    // Example with codes [1, 0, −1]: at index 1, segment P0–P1 yields P1 (t = 1).
                    // At index 2, the code-0 branch would add P1 again, but the squared-distance
                    // test skips it, leaving one hit.
                    if (num1 != 0)
                    {
                        Point2 xyz = IntersectSegment(new Segment() { Start = boundary.Points[index - 1], End = boundary.Points[index] }, line, false, diff);
                        if (xyz != (Point2)null)
                            pts.Add(xyz);
                    }
                    else if (pts.Count == 0 || SquaredDistance(pts[pts.Count - 1], boundary.Points[index - 1]) > diff * diff)
                        pts.Add(boundary.Points[index - 1]);
                    num1 = categoryList[index];
                }
            }
            // The loop emits a code-0 vertex only when leaving it, so a trailing code-0 end vertex
            // is added here when the hit count is odd.
            if (categoryList[categoryList.Count - 1] == 0 && num1 != categoryList[categoryList.Count - 1] && pts.Count % 2 == 1)
                pts.Add(GetLastPoint(boundary));
            return pts;
        }

        public static List<Point2> IntersectCurveDynamic(this Curve3 curve, Line2 line, double diff = 1E-06)
        {
            // Runtime overload resolution on the curve's actual type picks an IntersectLine
            // overload above.
            return IntersectLine((dynamic)curve, line, diff);
        }
        private static List<Point2> IntersectLine(this Curve3 curve, Line2 line, double diff = 1E-06)
        {
            // Logs the unsupported type name and returns null, not an empty list.
            Diagnostics.Logger.LogError(StringTable.StringAt931() + curve.GetType().Name + StringTable.GetString96());
            return (List<Point2>)null;
        }
        #region 파라미터 대입
        /// <summary>
        /// The distance becomes a fraction of the length, which PointAtParameter then clamps to [0,
        /// 1].
        /// </summary>
        public static Point2 PointAtDistance(this Circle arc, double dist) => arc.PointAtParameter(dist / GetLength(arc));
        public static Point2 PointAtDistance(this Ray circle, double dist)
        {
            // Distance is converted to an angle: a quarter of the circumference gives π/2.
            double num = 6.283185307179586 * dist / GetLength(circle);
            // BasisX is the reference axis unless Normal is within 1E-06 of it by absolute dot
            // product, in which case BasisY is used.
            Vector direct=1.0 - Math.Abs(Dot(circle.Normal, Vector.BasisX)) > 1E-06 ? Vector.BasisX : Vector.BasisY;
            // The zero-distance point lies a radius away from Center along the normalized Cross of
            // Normal and that axis, and is rotated by the angle about Normal.
            return CurveFactory.ToPoint(CurveExtensions2.Rotate(CurveExtensions2.Normalize(Cross(circle.Normal, direct)) * circle.Length, num, circle.Normal)) + circle.Center;
        }
        public static Point2 PointAtDistance(this Segment line, double dist) => line.PointAtParameter(dist / GetLength(line));
        public static Point2 PointAtDistance(this Path2 boundary, double dist)
        {
            // t is not clamped here; PointAtParameter(Path2) returns null for t above 1.
            double t = dist / GetLength(boundary);
            return boundary.PointAtParameter(t);
        }
        public static Point2 PointAtDistance(this Polyline boundary, double dist)
        {
            double t = dist / GetLength(boundary);
            return boundary.PointAtParameter(t);
        }
        /// <summary>
        /// 라인, 호(아크), 타원(NurbsSpline), 원(Arc)의 시작지점으로부터 일정길이 떨어진 지점의 포인트를 구한다..
        /// </summary>
        public static Point2 PointAtLength(this Curve3 curve, double dist)
        {
            // Only distances above the curve length throw; negative ones are passed to the
            // overload chosen at runtime.
            if (dist > CurveLength(curve))
                throw new ArgumentOutOfRangeException(StringTable.StringAt932());
            return (Point2)GeometryExtensions3.PointAtDistance((dynamic)curve, dist);
        }
        private static Point2 PointAtDistance(this Curve3 curve, double dist)
        {
            // Reached for curve types with no PointAtDistance overload.
            Diagnostics.Logger.LogError(StringTable.StringAt933() + curve.GetType().Name + StringTable.GetString96());
            return null;

        }
        #endregion
        #region 매개변수 값으로 대입
        public static Point2 PointAtParameter(this Circle arc, double t)
        {
            if (ReportIfNull(arc, StringTable.GetString1(), StringTable.StringAt934()))
                return null;
            // t is clamped to [0, 1], as in the other single-curve overloads below.
            if (t < 0.0)
                t = 0.0;
            if (t > 1.0)
                t = 1.0;
            // The angle grows from StartAngle by ArcSpan·t: a span of π and t = 0.5 give
            // StartAngle + π/2, and the frame X axis is rotated that far about the arc's axis.
            double num = ArcSpan(arc) * t + arc.StartAngle;
            Vector xr=arc.Frame.XAxis;
            return arc.Frame.Origin + CurveExtensions2.Rotate(xr, num, GeometryExtensions2.ToAxis(arc, 1e-06).Direction) * arc.Radius;
        }
        public static Point2 PointAtParameter(this Ray circle, double t)
        {
            if (ReportIfNull(circle, StringTable.GetString1(), StringTable.StringAt934()))
                return null;
            if (t < 0.0)
                t = 0.0;
            if (t > 1.0)
                t = 1.0;
            // t = 0.25 is a quarter turn from the zero point of PointAtDistance(Ray).
            return circle.PointAtDistance(t * GetLength(circle));
        }
        public static Point2 PointAtParameter(this Arc ellipse, double t)
        {
            if (ReportIfNull(ellipse, StringTable.GetString1(), StringTable.StringAt934()))
                return null;
            if (t < 0.0)
                t = 0.0;
            if (t > 1.0)
                t = 1.0;
            // The whole ellipse is swept as t goes over [0, 1]: t = 0.25 gives Origin +
            // YAxis·EndAngle.
            double d = t * 2.0 * Math.PI;
            double num1 = ellipse.StartAngle * Math.Cos(d);
            double num2 = ellipse.EndAngle * Math.Sin(d);
            return ellipse.Origin + ellipse.XAxis * num1 + ellipse.YAxis * num2;
        }
        public static Point2 PointAtParameter(this Segment line, double t)
        {
            if (ReportIfNull(line, StringTable.GetString1(), StringTable.StringAt934()))
                return null;
            if (t < 0.0)
                t = 0.0;
            if (t > 1.0)
                t = 1.0;
            Vector offset = line.End - line.Start;
            return line.Start + offset * t;
        }
        public static Point2 PointAtParameter(this NurbsCurve bSpline, double t, bool normalize = true)
        {
            if (ReportIfNull(bSpline, StringTable.GetString1(), StringTable.StringAt934()))
                return null;
            // index1 is passed as the degree to FindSpan and BlossomCoefficientList. With
            // normalize set, t is first mapped through LerpEndpoints against the knots; t is not
            // clamped.
            int index1 = GetSpanCount(bSpline);
            List<double> xr= bSpline.Knots;
            if (normalize)
                t = CurveExtensions.LerpEndpoints(t, bSpline.Knots, index1);
            int index2 = FindSpan(xr, index1, t);
            List<double> source= BlossomCoefficientList(xr, index2, index1, t);
            Point2 point = new Point2();
            double num1 = 0.0;
            // Basis values apply to consecutive control points from index num2. Each weighted term
            // is summed, and the sum is divided by the total weight.
            int num2 = index2 - index1 + 1;
            for (int index3 = 0; index3 < source.Count; ++index3)
            {
                int index4 = num2 + index3;
                double num3 = source[index3] * bSpline.Weights[index4];
                point += bSpline.ControlPoints[index4] * num3;
                num1 += num3;
            }
            return point / num1;
        }
        public static Point2 PointAtParameter(this Path2 boundary, double t)
        {
            if (ReportIfNull(boundary, StringTable.GetString1(), StringTable.StringAt934()))
                return null;
            // Exact 0 and 1 go straight to the endpoints. Otherwise t becomes a distance and the
            // pieces are walked: lengths 3 and 5 with t = 0.5 give distance 4, leaving remainder 1
            // and local parameter 0.2 on the second piece.
            if (t == 0.0)
                return ComputeStartPoint(boundary);
            if (t == 1.0)
                return ComputeEndpoint(boundary);
            double num = t * GetLength(boundary);
            foreach (Curve3 curve in GetSegments(boundary))
            {
                double length = CurveLength(curve);
                if (length >= num)
                    return CurvePointAt(curve, num / length);
                num -= length;
            }
            // Reached when t exceeds 1 or rounding leaves a remainder past the last piece.
            return null;
        }
        public static Point2 PointAtParameter(this Polyline boundary, double t)
        {
            if (ReportIfNull(boundary, StringTable.GetString1(), StringTable.StringAt934()))
                return null;
            if (t == 0.0)
                return ComputeStartPoint(boundary);
            if (t == 1.0)
                return ComputeEndpoint(boundary);
            // This is the same length walk over straight segments, each evaluated by the clamped
            // Segment overload.
            double num = t * GetLength(boundary);
            foreach (Segment line in GetSegments(boundary))
            {
                double length = GetLength(line);
                if (length >= num)
                    return PointAtParameter(line, num / length);
                num -= length;
            }
            return null;
        }
        public static Point2 PointAtParameter(this Surface2 nurbsSurface, double u, double v, bool normalize = true)
        {
            if (ReportIfNull(nurbsSurface, StringTable.GetString1(), StringTable.StringAt934()))
                return null;
            if (normalize)
            {
                u = CurveExtensions.LerpEndpoints(u, nurbsSurface.UKnots, nurbsSurface.UDegree);
                v = CurveExtensions.LerpEndpoints(v, nurbsSurface.VKnots, nurbsSurface.VDegree);
            }
            int dmo = nurbsSurface.UDegree;
            System.Collections.ObjectModel.ReadOnlyCollection<double> ms= nurbsSurface.UKnots;
            int index1=FindSpan(ms, dmo, u);
            List<double> source1= BlossomCoefficientList(ms, index1, dmo, u);
            int dmP = nurbsSurface.VDegree;
            System.Collections.ObjectModel.ReadOnlyCollection<double> msv= nurbsSurface.VKnots;
            int index2 = FindSpan(msv, dmP, v);
            List<double> source2 = BlossomCoefficientList(msv, index2, dmP, v);
            // Control points are stored row by row, with vcnt[1] per row. Row index3 + num1
            // therefore starts at (index3 + num1)·vcnt[1], and num2 offsets the column.
            int num1 = index1 - dmo + 1;
            int num2 = index2 - dmP + 1;
            List<int> vcnt = ControlPointCounts(nurbsSurface);
            double num3 = 0.0;
            Point2 m= new Point2();
            for (int index3 = 0; index3 < source1.Count; ++index3)
            {
                double num4 = source1[index3];
                int num5 = (index3 + num1) * vcnt[1];
                for (int index4 = 0; index4 < source2.Count; ++index4)
                {
                    int index5 = num5 + index4 + num2;
                    double num6 = source2[index4];
                    // Each term's weight is the u basis value times the v basis value times the
                    // control-point weight. Dividing by their sum gives the rational point.
                    double num7 = num4 * num6 * nurbsSurface.Weights[index5];
                    num3 += num7;
                    m += nurbsSurface.ControlPoints[index5] * num7;
                }
            }
            return m / num3;
        }

        public static Point2 CurvePointAt(this Curve3 curve, double t)
        {
            if (ReportIfNull(curve, StringTable.GetString1(), nameof(CurvePointAt)))
                return null;
            // The curve's runtime type selects a PointAtParameter overload; unsupported types
            // reach the logging fallback.
            return (Point2)GeometryExtensions3.PointAtParameter((dynamic)curve, t);
        }

        private static Point2 PointAtParameter(this Curve3 curve, double t)
        {
            Diagnostics.Logger.LogError(StringTable.StringAt935() + curve.GetType().Name + StringTable.GetString96());
            return null;
        }
        #endregion

        #region 2차원 계산
        public static Point2 InterpolateAtX(this Point2 pt0, Point2 pt1, double x, double diff = 1E-09)
        {
            // Returns null when the X values differ by less than diff, where the slope is
            // undefined.
            if (Math.Abs(pt1.X - pt0.X) < diff)
                return (Point2)null;
            // Example: (0, 0) and (2, 4) at x = 1 give y = 2. Z is not set.
            return new Point2() { X = x, Y = (pt1.Y - pt0.Y) * (x - pt0.X) / (pt1.X - pt0.X) + pt0.Y };
        }
        #endregion

        public static Point2 FindIntersectionMidpoint(this Curve3 curve, bool inverse = false, double diff = 1E-06)
        {
            // The point from Tangent is returned first if DispatchContains accepts it, with
            // inverse passed through.
            Point2 essentialPt = Tangent(curve, diff);
            if (essentialPt != (Point2)null && DispatchContains(curve, new List<Point2>() { essentialPt }, inverse, diff))
                return essentialPt;

            List<Point2> pts = SamplePoints(curve);
            // Fewer than three samples leave no non-adjacent pair.
            if (pts.Count < 3)
                return null;

            double maxRad = 0.0;
            // j starts at i + 2, so neighbouring samples are skipped. A midpoint is tested only
            // when its pair is farther apart than the best accepted pair, so the result is the
            // midpoint of the widest non-adjacent accepted pair.
            for (int i = 0; i < pts.Count - 1; i++)
            {
                for (int j = i + 2; j < pts.Count; j++)
                {
                    double distance = SquaredDistance(pts[i], pts[j]);
                    if (distance > maxRad)
                    {
                        Point2 pt = (pts[i] + pts[j]) * 0.5;
                        if (DispatchContains(curve, new List<Point2>() { pt }, inverse, diff))
                        {
                            essentialPt = pt;
                            maxRad = distance;
                        }
                    }
                }
            }
            // If no midpoint is accepted, whatever Tangent returned is returned, which may be
            // null.
            return essentialPt;
        }
    }
}

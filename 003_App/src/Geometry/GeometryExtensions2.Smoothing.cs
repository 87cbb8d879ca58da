/*
 * Reduces a point list to the outline that a pivot-and-turn scan keeps, computes per-curve
 * integrals of powers of Dmt that add up around a boundary, and joins paths, segments or polylines
 * whose ends meet within a tolerance. SmoothPath may move tilted input into a plane frame, sorts
 * it around a pivot, feeds AppendConvexPoint until the sorted list is empty, then moves the result
 * back. Integrate uses runtime dispatch on the curve's type to pick an IntegrateShape overload,
 * and the segment-based overloads all go through IntegrateSegment. The MergeOverlaps overloads
 * share one pairwise loop that folds a piece into a later one and then retries the same index.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Geometry {
  public static partial class GeometryExtensions2 {
    public static List<Geometry.Model.Point2> SmoothPath(List<Geometry.Model.Point2> points, double tolerance = 1e-06) {
      // The same Cloner test runs before and after xc34049c3f401061f; whenever it passes, or fewer
      // than three points remain, the error is logged and the input list is returned as is.
      if (x0656fa0a0eba7c1b.Cloner.x8d499a5f49df35bd(points, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.Text663())) {
        x0656fa0a0eba7c1b.Logger.LogError(Contouring.Text.StringTable.Text664());
        return points;
      }
      xc34049c3f401061f(points, tolerance);
      if (x0656fa0a0eba7c1b.Cloner.x8d499a5f49df35bd(points, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.Text663())) {
        x0656fa0a0eba7c1b.Logger.LogError(Contouring.Text.StringTable.Text665());
        return points;
      }
      if (points.Count < 3) {
        x0656fa0a0eba7c1b.Logger.LogError(Contouring.Text.StringTable.Text666());
        return points;
      }

      // If the points are not within tolerance of the axis from ToAxis, every point's DmU is
      // zeroed before continuing and a warning is logged.
      Geometry.Model.Line2 axis = ToAxis(points, tolerance);
      if (!GeometryExtensions3.WithinTolerance(points, axis, tolerance)) {
        points = points.Select(point => {
          point.DmU = 0;
          return point;
        }).ToList();
        x0656fa0a0eba7c1b.Logger.LogWarning(Contouring.Text.StringTable.Text667());
      }
      xdd93ef9b37ce4bb4.Frame worldFrame = new xdd93ef9b37ce4bb4.Frame(), planeFrame = null;
      // Tilted when the absolute value of xf4c4576932c45fe4(axis.DgT, Vector.bUq) differs from 1
      // by more than tolerance; only then are points moved into planeFrame, built from the point
      // mean and a direction from ComputeOrientedBox, and moved back with the frames swapped at
      // the end.
      bool tilted = 1 - Math.Abs(GeometryExtensions3.xf4c4576932c45fe4(axis.DgT, Geometry.Model.Vector.bUq)) > tolerance;
      if (tilted) {
        Geometry.Model.Vector direction = GeometryExtensions3.SegmentDirection(ComputeOrientedBox(points, tolerance), 1e-06);
        planeFrame = CurveFactory.x8704b6817a4b0c85(GeometryExtensions3.Mean((IEnumerable<Geometry.Model.Point2>)points), GeometryExtensions3.xf029e4b86c0082d9(direction, axis.DgT), direction);
        points = points.Select(point => GeometryExtensions3.Transform(point, worldFrame, planeFrame)).ToList();
      }
      // The pivot is the point with the smallest DmU; if the two smallest tie within tolerance,
      // the order is refined by Dmt and the first of it is taken. points[1] exists because at
      // least three points passed the count check.
      IOrderedEnumerable<Geometry.Model.Point2> ordered = points.OrderBy(point => point.DmU);
      points = ordered.ToList();
      Geometry.Model.Point2 pivot = points[0];
      if (Math.Abs(pivot.DmU - points[1].DmU) < tolerance) {
        points = ordered.ThenBy(point => point.Dmt).ToList();
        pivot = points.First();
      }
      // The pivot leaves the list so it is not scanned against itself; the rest are keyed by DgW
      // of their offset from the pivot and put in descending key order by an ascending sort
      // followed by Reverse.
      points.Remove(pivot);
      var slopes = points.Select(point => point - pivot).Select(offset => offset.DgW).ToList();
      points = points.Zip(slopes, (point, slope) => (point, slope)).OrderBy(pair => pair.slope).Select(pair => pair.point).Reverse().ToList();
      var groups = points.GroupBy(point => point.DmU);
      // When any DmU value occurs more than once, only the first point of each value in the
      // current order is kept (a group shares one DmU, so the inner sort keeps that order); groups
      // follow each value's first appearance.
      if (groups.Where(group => group.Count() > 1).Any()) points = groups.Select(group => group.OrderBy(point => point.DmU).First()).ToList();
      // The hull starts with the pivot; each AppendConvexPoint call either consumes one remaining
      // point or drops one hull point, so the loop ends once every candidate has been accepted.
      List<Geometry.Model.Point2> hull = new List<Geometry.Model.Point2> { pivot };
      while (points.Count > 0) {
        AppendConvexPoint(points, hull);
      }
      if (tilted) hull = hull.Select(point => GeometryExtensions3.Transform(point, planeFrame, worldFrame)).ToList();
      return hull;
    }

    /// <summary>
    /// With at most one hull point the candidate is taken outright; otherwise the last hull point
    /// is dropped when the Dgu of xf029e4b86c0082d9(lastEdge, nextEdge) is negative, and the
    /// candidate stays first in remaining to be tested against the new last edge on the next call.
    /// A drop needs two hull points, so the hull never falls below one and each candidate is
    /// eventually accepted.
    /// </summary>
    static void AppendConvexPoint(List<Geometry.Model.Point2> remaining, List<Geometry.Model.Point2> hull) {
      if (remaining.Count > 0) {
        Geometry.Model.Point2 candidate = remaining[0];
        if (hull.Count <= 1) {
          hull.Add(candidate);
          remaining.RemoveAt(0);
        } else {
          Geometry.Model.Point2 last = hull[hull.Count - 1], previous = hull[hull.Count - 2];
          Geometry.Model.Vector lastEdge = last - previous, nextEdge = candidate - last;
          if (GeometryExtensions3.xf029e4b86c0082d9(lastEdge, nextEdge).Dgu < 0) hull.RemoveAt(hull.Count - 1);
          else {
            hull.Add(candidate);
            remaining.RemoveAt(0);
          }
        }
      }
    }

    /// <summary>
    /// The cast to dynamic resolves the overload at runtime on the curve's actual type, so Segment,
    /// Polyline, Circle, Ray and Path2 reach their own IntegrateShape; any other type falls to the
    /// Curve3 overload, which logs and returns NaN.
    /// </summary>
    public static double Integrate(this Geometry.Model.Curve3 curve, int order, double tolerance = 1e-06) => IntegrateShape((dynamic)curve, order, tolerance);
    static double IntegrateShape(Geometry.Model.Curve3 curve, int order, double tolerance = 1e-06) {
      x0656fa0a0eba7c1b.Logger.LogError(Contouring.Text.StringTable.Text668() + curve.GetType().Name + Contouring.Text.StringTable.GetString96());
      return double.NaN;
    }
    /// <summary>
    /// Sums the children, dispatching each dynamically again, so nested paths recurse; an empty
    /// path gives 0.
    /// </summary>
    static double IntegrateShape(Geometry.Model.Path2 path, int order, double tolerance = 1e-06) {
      if (path.dlo.Count == 0) return 0;
      double total = 0;
      foreach (Geometry.Model.Curve3 curve in path.dlo) total += IntegrateShape((dynamic)curve, order, tolerance);
      return total;
    }
    static double IntegrateShape(Geometry.Model.Segment segment, int order, double tolerance = 1e-06) => IntegrateSegment(segment.Start, segment.End, order, tolerance);
    /// <summary>
    /// Sums IntegrateSegment over consecutive vertex pairs; fewer than two vertices give 0.
    /// </summary>
    static double IntegrateShape(Geometry.Model.Polyline polyline, int order, double tolerance = 1e-06) {
      List<Geometry.Model.Point2> vertices = polyline.dlp; double total = 0;
      for (int i = 0; i < vertices.Count - 1; i++) total += IntegrateSegment(vertices[i], vertices[i + 1], order, tolerance);
      return total;
    }
    /// <summary>
    /// Closed forms for orders 0 to 2 use the start angle, the signed sweep, the radius and
    /// center.Dmt; the sweep turns negative when the Dgu test below is negative, so the arc's
    /// direction sets the result's sign. Other orders integrate what
    /// CurveExtensions2.xe02121d02fc28690(circle, 0.01, 100) returns.
    /// </summary>
    static double IntegrateShape(Geometry.Model.Circle circle, int order, double tolerance = 1e-06) {
      Geometry.Model.Point2 center = circle.Frame.Dgw, start = GeometryExtensions3.x66b5b244c8bd97eb(circle); double radius = circle.Radius;
      GeometryExtensions3.ComputeEndpoint(circle); double startAngle = GeometryExtensions3.DihedralAngle(Geometry.Model.Vector.bUp, start - center, Geometry.Model.Line2.bUm), sweep = Math.Abs(GeometryExtensions3.ArcSpan(circle));
      if (GeometryExtensions3.xf029e4b86c0082d9(start - center, GeometryExtensions3.xd9f9e344ac05a4be(circle)).Dgu < 0) sweep *= -1;
      switch (order) {
        case 0: return center.Dmt * radius * (-Math.Sin(startAngle) + Math.Sin(startAngle + sweep)) + radius * radius * (2 * sweep - Math.Sin(2 * startAngle) + Math.Sin(2 * (startAngle + sweep))) / 4;
        case 1: return radius * ((Math.Sin(3 * (sweep + startAngle)) + 9 * Math.Sin(sweep + startAngle) - Math.Sin(3 * startAngle) - 9 * Math.Sin(startAngle)) * radius * radius + 6 * (Math.Sin(2 * (sweep + startAngle)) + 2 * sweep - Math.Sin(2 * startAngle)) * center.Dmt * radius + 12 * (Math.Sin(sweep + startAngle) - Math.Sin(startAngle)) * center.Dmt * center.Dmt) / 24;
        case 2: return radius * ((Math.Sin(4 * (sweep + startAngle)) + 8 * Math.Sin(2 * (sweep + startAngle)) + 12 * sweep - Math.Sin(4 * startAngle) - 8 * Math.Sin(2 * startAngle)) * radius * radius * radius - 32 * (Math.Sin(sweep + startAngle) * (Math.Sin(sweep + startAngle) * Math.Sin(sweep + startAngle) - 3) + (Math.Cos(startAngle) * Math.Cos(startAngle) + 2) * Math.Sin(startAngle)) * center.Dmt * radius * radius + 24 * (Math.Sin(2 * (sweep + startAngle)) + 2 * sweep - Math.Sin(2 * startAngle)) * center.Dmt * center.Dmt * radius + 32 * (Math.Sin(sweep + startAngle) - Math.Sin(startAngle)) * center.Dmt * center.Dmt * center.Dmt) / 96;
        default: return IntegrateShape(CurveExtensions2.xe02121d02fc28690(circle, 0.01, 100), order, tolerance);
      }
    }
    /// <summary>
    /// Treats the ray as a full circle of radius Length about Center: order 0 gives πr², order 1
    /// πr²·c and order 2 πr²(c²+r²/4) with c = center.Dmt, each times the sign of Normal.Dgu; these
    /// equal the integral of Dmt^order over the disc. Other orders integrate what xe02121d02fc28690
    /// returns.
    /// </summary>
    static double IntegrateShape(Geometry.Model.Ray ray, int order, double tolerance = 1e-06) {
      double radius = ray.Length; Geometry.Model.Point2 center = ray.Center; int sign = (int)(ray.Normal.Dgu / Math.Abs(ray.Normal.Dgu));
      switch (order) {
        case 0: return Math.PI * radius * radius * sign;
        case 1: return radius * radius * Math.PI * center.Dmt * sign;
        case 2: return 0.25 * radius * radius * Math.PI * (4 * center.Dmt * center.Dmt + radius * radius) * sign;
      }
      return IntegrateShape(CurveExtensions2.xe02121d02fc28690(ray, 0.01, 100), order, tolerance);
    }
    /// <summary>
    /// Integrates Dmt^(order+1)/(order+1) with respect to DmU along the straight segment, Dmt
    /// varying linearly; summed around a closed boundary this gives, by Green's theorem, the signed
    /// integral of Dmt^order over the enclosed region. Order 0 with start (Dmt 1, DmU 0) and end
    /// (Dmt 3, DmU 2): height is −2 and −(1+3)·(−2)·0.5 = 4, mean Dmt 2 times DmU span 2.
    /// </summary>
    public static double IntegrateSegment(Geometry.Model.Point2 start, Geometry.Model.Point2 end, int order, double tolerance = 1e-06) {
      double width, height = start.DmU - end.DmU;
      // A segment with no DmU change contributes nothing for any order, including the rejected
      // ones below.
      if (Math.Abs(height) < tolerance) return 0;
      switch (order) {
        case 0: return -(start.Dmt + end.Dmt) * height * 0.5;
        case 1: return (start.Dmt * start.Dmt + start.Dmt * end.Dmt + end.Dmt * end.Dmt) * -height / 6;
        case 2: return -(start.Dmt + end.Dmt) * (start.Dmt * start.Dmt + end.Dmt * end.Dmt) * height / 12;
        // Order −1 would divide by order+1 = 0, so it is logged and contributes 0.
        case -1:
          x0656fa0a0eba7c1b.Logger.LogError(Contouring.Text.StringTable.Text669());
          return 0;
        case -2:
          // Order −2 integrates −1/Dmt and takes the log of end.Dmt/start.Dmt, so both ends need
          // nonzero Dmt of one sign; with equal Dmt at both ends the result is height/start.Dmt.
          if (start.Dmt < 0 ^ end.Dmt < 0 || Math.Abs(start.Dmt) < tolerance || Math.Abs(end.Dmt) < tolerance) {
            x0656fa0a0eba7c1b.Logger.LogError(Contouring.Text.StringTable.Text670());
            return 0;
          }
          width = start.Dmt - end.Dmt;
          if (Math.Abs(width) < tolerance) return height / start.Dmt;
          return -height * Math.Log(end.Dmt / start.Dmt) / width;
        // The general case scales (end^(k+2) − start^(k+2))/((k+1)(k+2)) by the DmU change over
        // the Dmt change; order 3 with start Dmt 1, end Dmt 2 and height −1 gives −1·31/(20·−1) =
        // 1.55. Constant Dmt reduces to −start^(k+1)·height/(k+1).
        default:
          width = start.Dmt - end.Dmt;
          if (Math.Abs(width) < tolerance) return -(Math.Pow(start.Dmt, order + 1) * height) / (order + 1);
          double denominator = (order + 1) * (order + 2), powerDifference = Math.Pow(end.Dmt, order + 2) - Math.Pow(start.Dmt, order + 2);
          return height * powerDifference / (denominator * width);
      }
    }
    /// <summary>
    /// Splits every path into single-curve paths with x72be3864f8054297, then joins pairs whose
    /// ends, taken from x9c62909d1aae956f and GetLastPoint, meet; squared distances are compared
    /// with tolerance squared. The earlier piece i is always folded into the later piece j,
    /// reversed (each curve through x311685a7bc79b9c3 and the list order flipped) when the matching
    /// ends face the same way.
    /// </summary>
    public static List<Geometry.Model.Path2> MergeOverlaps(this List<Geometry.Model.Path2> paths, double tolerance = 1e-06) {
      List<Geometry.Model.Path2> merged = new List<Geometry.Model.Path2>();
      foreach (Geometry.Model.Path2 path in paths)
        foreach (Geometry.Model.Curve3 curve in GeometryExtensions3.x72be3864f8054297((Geometry.Model.Curve3)path)) merged.Add(new Geometry.Model.Path2 { dlo = new List<Geometry.Model.Curve3> { curve } });
      double squaredTolerance = tolerance * tolerance;
      for (int i = 0; i < merged.Count; i += 1) for (int j = i + 1; j < merged.Count; j += 1) {
          if (GeometryExtensions3.SquaredDistance(GeometryExtensions3.x9c62909d1aae956f(merged[j]), GeometryExtensions3.x9c62909d1aae956f(merged[i])) <= squaredTolerance) {
            merged[i].dlo = merged[i].dlo.Select(curve => curve.x311685a7bc79b9c3()).ToList();
            merged[i].dlo.Reverse();
            merged[j].dlo.InsertRange(0, merged[i].dlo);
            // Removing i and decrementing it makes the loop revisit that index, now holding the
            // next piece; break ends the inner loop since piece i is gone. The grown piece j can
            // still absorb others when the outer loop reaches it.
            merged.RemoveAt(i--);
            break;
          } else if (GeometryExtensions3.SquaredDistance(GeometryExtensions3.x9c62909d1aae956f(merged[j]), GeometryExtensions3.GetLastPoint(merged[i])) <= squaredTolerance) {
            merged[j].dlo.InsertRange(0, merged[i].dlo);
            merged.RemoveAt(i--);
            break;
          } else if (GeometryExtensions3.SquaredDistance(GeometryExtensions3.GetLastPoint(merged[j]), GeometryExtensions3.x9c62909d1aae956f(merged[i])) <= squaredTolerance) {
            merged[j].dlo.AddRange(merged[i].dlo);
            merged.RemoveAt(i--);
            break;
          } else if (GeometryExtensions3.SquaredDistance(GeometryExtensions3.GetLastPoint(merged[j]), GeometryExtensions3.GetLastPoint(merged[i])) <= squaredTolerance) {
            merged[i].dlo = merged[i].dlo.Select(curve => curve.x311685a7bc79b9c3()).ToList();
            merged[i].dlo.Reverse();
            merged[j].dlo.AddRange(merged[i].dlo);
            merged.RemoveAt(i--);
            break;
          }
        }
      return merged;
    }
    /// <summary>
    /// Turns each segment into a two-vertex polyline and merges those.
    /// </summary>
    public static List<Geometry.Model.Polyline> MergeOverlaps(this List<Geometry.Model.Segment> segments, double tolerance = 1e-06) => MergeOverlaps(segments.Select(segment => new Geometry.Model.Polyline { dlp = new List<Geometry.Model.Point2> { segment.Start, segment.End } }).ToList(), tolerance);
    public static List<Geometry.Model.Polyline> MergeOverlaps(this List<Geometry.Model.Polyline> polylines, double tolerance = 1e-06) {
      // Each vertex list is rebuilt, so the joins below extend new lists, not the caller's.
      List<Geometry.Model.Polyline> merged = polylines.Select(polyline => new Geometry.Model.Polyline { dlp = polyline.dlp.Select(point => point).ToList() }).ToList();
      double squaredTolerance = tolerance * tolerance;
      for (int i = 0; i < merged.Count; i += 1) for (int j = i + 1; j < merged.Count; j += 1) {
          // Start meets start: i's vertices after its shared first, reversed, go in front of j; i
          // = [A,B,C] and j = [A,D] give [C,B,A,D], keeping j's copy of the shared point.
          if (GeometryExtensions3.SquaredDistance(merged[j].dlp[0], merged[i].dlp[0]) <= squaredTolerance) {
            List<Geometry.Model.Point2> head = merged[i].dlp.Skip(1).ToList(); head.Reverse();
            merged[j].dlp.InsertRange(0, head);
            merged.RemoveAt(i--);
            break;
          } else if (GeometryExtensions3.SquaredDistance(merged[j].dlp[0], merged[i].dlp.Last()) <= squaredTolerance) {
            List<Geometry.Model.Point2> combined = merged[i].dlp;
            combined.AddRange(merged[j].dlp.Skip(1).ToList());
            merged[j].dlp = combined;
            merged.RemoveAt(i--);
            break;
          } else if (GeometryExtensions3.SquaredDistance(merged[j].dlp.Last(), merged[i].dlp[0]) <= squaredTolerance) {
            merged[j].dlp.AddRange(merged[i].dlp.Skip(1).ToList());
            merged.RemoveAt(i--);
            break;
          } else if (GeometryExtensions3.SquaredDistance(merged[j].dlp.Last(), merged[i].dlp.Last()) <= squaredTolerance) {
            merged[i].dlp.Reverse();
            merged[j].dlp.AddRange(merged[i].dlp.Skip(1).ToList());
            merged.RemoveAt(i--);
            break;
          }
        }
      return merged;
    }
  }
}

#region Namespaces
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using App.Core;
using Contouring.Text;
using Diagnostics2;
using Geometry.Model;
#endregion // Namespaces

namespace Geometry
{
  /// <summary>
  /// Common geometric<-->algebraic interaction methods.
  /// </summary>
  public static partial class GeometryExtensions3
  {
    //Operations with the control point sequences

    /// <summary>
    /// Summator for vectors found in containers.
    /// </summary>
    public static Vector SumAll(this IEnumerable<Vector> vectors)
    {
      Vector sum = new Vector();
      foreach (Vector vector in vectors) sum += vector;
      return sum;
    } //SumAll()

    //Element-wise manipulation

    /// <summary>
    /// Returns the point on the curve which lies at the specified absolute
    /// length from the start of the curve.
    /// </summary>
    /// <param name="curve">The curve.</param>
    /// <param name="distance">The specified absolute
    /// length.</param>
    /// <param name="epsilon">Epsilon value used to assess
    /// the bounds of \p distance.</param>
    public static Vector PointAtDistance
    (this Circle curve, double distance, double epsilon = 1e-6)
    {
      // Converts the absolute distance into the normalized parameter. For example, 5 along a curve
      // of length 20 gives 0.25. A zero length yields an infinite or NaN parameter rather than an
      // exception.
      double parameter = distance/Length(curve);
      return PointAtParameter(curve, parameter, epsilon);
    } //PointAtDistance()

    /// <summary>
    /// Returns the point on the curve which lies at the specified absolute
    /// length from the start of the curve.
    /// </summary>
    /// <param name="curve">The curve.</param>
    /// <param name="distance">The specified absolute
    /// length.</param>
    /// <param name="epsilon">Epsilon value used to assess
    /// the bounds of \p distance.</param>
    public static Vector PointAtDistance
    (this Ray curve, double distance, double epsilon = 1e-6)
    {
      double parameter = distance/Length(curve);
      return PointAtParameter(curve, parameter, epsilon);
    } //PointAtDistance()

    /// <summary>
    /// Returns the point on the curve which lies at the specified absolute
    /// length from the start of the curve.
    /// </summary>
    /// <param name="curve">The curve.</param>
    /// <param name="distance">The specified absolute
    /// length.</param>
    /// <param name="epsilon">Epsilon value used to assess
    /// the bounds of \p distance.</param>
    public static Vector PointAtDistance
    (this Segment curve, double distance, double epsilon = 1e-6)
    {
      double parameter = distance/Length(curve);
      return PointAtParameter(curve, parameter, epsilon);
    } //PointAtDistance()

    /// <summary>
    /// Returns the point on the path which lies at the specified absolute
    /// length from the start of the path.
    /// </summary>
    /// <param name="path">The path.</param>
    /// <param name="distance">The specified absolute
    /// length.</param>
    /// <param name="epsilon">Epsilon value used to assess
    /// the bounds of \p distance.</param>
    public static Vector PointAtDistance
    (this Path2 path, double distance, double epsilon = 1e-6)
    {
      double parameter = distance/Length(path);
      return PointAtParameter(path, parameter, epsilon);
    } //PointAtDistance()

    /// <summary>
    /// Returns the point on the polyline which lies at the
    /// specified length from the start of the polyline.
    /// </summary>
    /// <param name="polyline">The polyline.</param>
    /// <param name="distance">The specified absolute
    /// length.</param>
    /// <param name="epsilon">Epsilon value used to assess
    /// the bounds of \p distance.</param>
    public static Vector PointAtDistance(this Polyline polyline, 
      double distance, double epsilon = 1e-6)
    {
      double parameter = distance/Length(polyline);
      return PointAtParameter(polyline, parameter, epsilon);
    } //PointAtDistance()

    /// <summary>
    /// Returns the point on a curve which lies at the specified absolute
    /// length from the start, dispatching on the runtime type of the curve.
    /// </summary>
    /// <param name="curve">The curve.</param>
    /// <param name="distance">The specified absolute length.</param>
    /// <param name="epsilon">Epsilon value used to assess
    /// the bounds of \p distance.  This parameter is optional and defaults to 1e-6.</param>
    public static Vector PointAtDistanceDynamic(this Curve3 curve, double distance, double epsilon = 1e-6)
    {
      // The cast to dynamic defers overload choice to run time, so the most specific
      // PointAtDistance overload for the actual curve type is picked. Types without one fall
      // through to the Curve3 overload below.
      return PointAtDistance((dynamic)curve, distance, epsilon);
    } //PointAtDistanceDynamic()

    /// <summary>
    /// Fallback for curve types without a specific implementation; logs an
    /// error and returns \c null.
    /// </summary>
    /// <param name="curve">The curve.</param>
    /// <param name="distance">The specified absolute length.</param>
    /// <param name="epsilon">Unused.</param>
    private static Vector PointAtDistance(this Curve3 curve, double distance, double epsilon = 1e-6)
    {
      // Reached only when no more specific overload matches the runtime type. The caller gets null
      // and must handle it.
      Logger.LogError(StringTable.StringAt944() + curve.GetType().Name + StringTable.GetString96());
      return null;
    } //PointAtDistance()

    /// <summary>
    /// Returns the point on a given topology element which lies at the
    /// specified normalized length from the start.
    /// </summary>
    /// <param name="curve">The topology, may not be \c null.</param>
    /// <param name="parameter">Length into \p curve, normalized to
    /// [0, 1] in order to be agnostic wrt. its actual length,</param>
    /// <param name="epsilon">Parameter allowing to assess if \p parameter
    /// should be given special treatment near its extrema.  This parameter is optional
    /// and defaults to 1e-6.</param>
    public static Vector PointAtParameter(this Circle curve, double parameter, double epsilon = 1e-6)
    {
      // Null input is reported and yields null, so callers cannot tell it apart from an
      // out-of-range parameter.
      if (ReportIfNull(curve, StringTable.GetString1(), StringTable.StringAt945())) return null;
      // Turns the length tolerance into parameter units. For example, 1e-6 on a curve of length 10
      // allows 1e-7 past either end. With zero length this becomes infinite, so no parameter is
      // rejected.
      double relativeEpsilon = epsilon/Length(curve);
      // Parameters outside [0, 1] by more than the tolerance give null. Values just past an end
      // are accepted as they stand, without clamping.
      if (parameter > 1.0 + relativeEpsilon || parameter < 0.0 - relativeEpsilon) return null;
      // Interpolates linearly between the start and end angles. For example, start 0, end pi and
      // parameter 0.5 give pi/2.
      double angle = curve.StartAngle + (curve.EndAngle - curve.StartAngle) * parameter;
      return CurveExtensions2.Rotate(curve.Frame.XAxis, angle, curve.Frame.ZAxis);
    } //PointAtParameter()

    /// <summary>
    /// Returns the point on a given topology element which lies at the
    /// specified normalized length from the start.
    /// </summary>
    /// <param name="curve">The topology, may not be \c null.</param>
    /// <param name="parameter">Length into \p curve, normalized to
    /// [0, 1] in order to be agnostic wrt. its actual length,</param>
    /// <param name="epsilon">Parameter allowing to assess if \p parameter
    /// should be given special treatment near its extrema.  This parameter is optional
    /// and defaults to 1e-6.</param>
    public static Vector PointAtParameter(this Ray curve, double parameter, 
      double epsilon = 1e-6)
    {
      if (ReportIfNull(curve, StringTable.GetString1(), StringTable.StringAt945())) return null;
      double relativeEpsilon = epsilon/Length(curve);
      if (parameter > 1.0 + relativeEpsilon || parameter < 0.0 - relativeEpsilon) return null;
      Vector normal = curve.Normal;
      // Uses Z as the reference unless the normal is within 1e-6 of parallel to it. Otherwise the
      // cross product below would be near zero and could not be normalized.
      Vector reference = 1.0 - Math.Abs(Dot(normal, Vector.UnitZ)) > 1e-6 ?
        Vector.UnitZ : Vector.UnitX;
      Vector axis = CurveExtensions2.Normalize(Cross(normal, reference));
      // The parameter maps onto a full turn, so 0 and 1 give the same direction.
      return CurveExtensions2.Rotate(Cross(normal, axis),
        parameter * 2.0 * Math.PI, normal);
    } //PointAtParameter()

    /// <summary>
    /// Returns the point on a given topology element which lies at the
    /// specified normalized length from the start.
    /// </summary>
    /// <param name="curve">The topology, may not be \c null.</param>
    /// <param name="parameter">Length into \p curve, normalized to
    /// [0, 1] in order to be agnostic wrt. its actual length; values outside
    /// that range are clamped.</param>
    /// <param name="epsilon">Parameter allowing to assess if \p parameter
    /// should be given special treatment near its extrema.  This parameter is optional
    /// and defaults to 1e-6.</param>
    /// <remarks>The value passed through epsilon is currently unused.</remarks>
    public static Vector PointAtParameter(this Arc curve, double parameter, double epsilon = 1e-6)
    {
      if (ReportIfNull(curve, StringTable.GetString1(), StringTable.StringAt945())) return null;
      // Out-of-range parameters are clamped here instead of rejected. Unlike the other overloads,
      // this one never returns null for a bad parameter.
      if (parameter < 0.0) 
        parameter = 0.0;
      else if (parameter > 1.0) 
        parameter = 1.0;
      double angle = parameter*2.0*Math.PI;
      double sign = curve.StartAngle*curve.EndAngle < 0.0 ? -1.0 : 1.0;
      return CurveExtensions2.Normalize
      (
        curve.YAxis*(sign*Math.Cos(angle)*curve.EndAngle) -
        curve.XAxis*(sign*Math.Sin(angle)*curve.StartAngle)
      );
    } //PointAtParameter()

    /// <summary>
    /// Returns the point at the specified normalized length from the edge start.
    /// </summary>
    /// <param name="segment">Edge geometry.</param>
    /// <param name="parameter">Normalized length into \p segment.</param>
    /// <param name="epsilon">Parameter controlling assessment of extremal
    /// cases in \p parameter.  This parameter is optional and defaults to 1e-6.</param>
    public static Vector PointAtParameter(this Segment segment, double parameter, double epsilon = 1e-6)
    {
      if (ReportIfNull(segment, StringTable.GetString1(), StringTable.StringAt945())) return null;
      double relativeEpsilon = epsilon / Length(segment);
      if (parameter > 1.0 + relativeEpsilon || parameter < 0.0 - relativeEpsilon) return null;
      return SegmentDirection(segment, 1e-6);
    } //PointAtParameter()

    /// <summary>
    /// Returns the point on a given curve which lies at the specified normalized
    /// length from the start.
    /// </summary>
    /// <param name="curve">Underlying curve.</param>
    /// <param name="parameter">Normalized length into \p curve at which
    /// the point should be returned.</param>
    /// <param name="epsilon">Unused.  This parameter is optional and defaults to 1e-6.</param>
    public static Vector PointAtParameter(this NurbsCurve curve, double parameter, double epsilon = 1e-6)
    {
      if (ReportIfNull(curve, StringTable.GetString1(), StringTable.StringAt945())) return null;
      // Samples once at the parameter and normalizes element 1 of the result.
      return CurveExtensions2.Normalize(SampleCurve(curve, 1, parameter, true)[1]);
    } //PointAtParameter()

    /// <summary>
    /// Returns the point on a given path which lies at the specified normalized
    /// length from the start.
    /// </summary>
    /// <param name="path">Underlying contour.</param>
    /// <param name="parameter">Normalized length into \p path at which
    /// the point should be returned.</param>
    /// <param name="epsilon">Tolerance used to assess cases with \p parameter
    /// being close to the path bounds.  This parameter is optional and defaults to 1e-6.</param>
    public static Vector PointAtParameter(this Path2 path, double parameter, double epsilon = 1e-6)
    {
      if (ReportIfNull(path, StringTable.GetString1(), StringTable.StringAt945())) return null;
      // Computed once and reused for both the tolerance and the target length.
      double totalLength = Length(path);
      double relativeEpsilon = epsilon/totalLength;
      if (parameter > 1.0 + relativeEpsilon || parameter < 0.0 - relativeEpsilon) return null;
      // The parameter becomes an absolute length. The loop then consumes each part's length in
      // order until the target falls inside a part.
      double remaining = parameter*totalLength;
      foreach(Curve3 part in Parts(path))
      {
        double partLength = CurveLength(part);
        // The comparison is >=, so a target exactly at a joint resolves to the end of the earlier
        // part. A zero-length part reached with zero remaining gives 0/0, that is NaN, as its
        // local parameter.
        if (partLength >= remaining) return
          PointAtParameterDynamic(part, remaining/partLength);
        // Reached when the target lies beyond this part. The remainder carries over to the next
        // part.
        remaining -= partLength;
      }
      // Reached only if rounding or a parameter just above 1 (within tolerance) leaves length
      // unconsumed after the last part.
      return ComputeTangent(path);
    } //PointAtParameter()

    /// <summary>
    /// Returns the point on a given polyline which lies at the specified normalized
    /// length from the start.
    /// </summary>
    /// <param name="polyline">Underlying contour.</param>
    /// <param name="parameter">Length into \p polyline, normalized to
    /// [0, 1] in order to be agnostic wrt. its actual length, at which
    /// the point should be returned.</param>
    /// <param name="epsilon">Tolerance used to assess cases with \p parameter
    /// being close to the polyline bounds.  This parameter is optional and defaults to 1e-6.</param>
    public static Vector PointAtParameter(this Polyline polyline, double parameter, double epsilon = 1e-6)
    {
      if (ReportIfNull(polyline, StringTable.GetString1(), StringTable.StringAt945())) return null;
      double totalLength = Length(polyline); //Length of \p polyline.
      double relativeEpsilon = epsilon/totalLength;
      //Magnitude of epsilon relative to \p polyline's length.
      if (parameter > 1.0 + relativeEpsilon || parameter < 0.0 - relativeEpsilon) return null;
      // For example, a polyline of total length 12 at parameter 0.5 gives a target of 6. The first
      // segment whose running total reaches 6 is chosen.
      double target = parameter * totalLength;
      double accumulated = 0.0;
      foreach (Segment segment in Parts(polyline))
      {
        accumulated += Length(segment);
        // Uses <=, so a target exactly at a vertex selects the segment ending there.
        if (target <= accumulated) return SegmentDirection(segment, 1e-6);
      }
      // Reached when accumulated rounding keeps the total just below the target, or when the
      // polyline has no segments.
      return ComputeTangent(polyline);
    } //PointAtParameter()

    /// <summary>
    /// Returns a pair of points which lie on a given surface at the
    /// specified normalized location.
    /// </summary>
    /// <param name="surface">The surface.</param>
    /// <param name="parameter">Normalized length into \p surface at which
    /// the points should be returned.</param>
    /// <param name="maxLength">The max even length of \p surface (i.e. its 
    /// length when u or v is 0).</param>
    /// <param name="epsilon">Unused.  This parameter is optional and defaults to 1e-6.</param>
    /// <returns>A pair of normalized sample vectors of \p surface at 
    /// the specified location, or \c null if \p surface is \c null.</returns>
    public static Pair<Vector, Vector> PointPairAtParameter(this Surface2 surface,
      double parameter, double maxLength, double epsilon = 1e-6)
    {
      if (ReportIfNull(surface, StringTable.GetString1(), StringTable.StringAt945())) return null;
      // Samples once in each direction at the same parameter. Entry [1][0] feeds First and entry
      // [0][1] feeds Second.
      List<List<Vector>> samples = SampleSurface(surface, 1, parameter, maxLength, true);
      Pair<Vector, Vector> result = new Pair<Vector, Vector>()
      {
        First = CurveExtensions2.Normalize(samples[1][0]),
        Second = CurveExtensions2.Normalize(samples[0][1])
      };
      return result;
    } //PointPairAtParameter()

    /// <summary>
    /// Returns the point on a curve at the specified normalized length,
    /// dispatching on the runtime type of the curve.
    /// </summary>
    /// <param name="curve">The curve.</param>
    /// <param name="parameter">Normalized length into \p curve.</param>
    /// <param name="epsilon">Tolerance passed on to the specific implementation.
    /// This parameter is optional and defaults to 1e-6.</param>
    public static Vector PointAtParameterDynamic(this Curve3 curve, double parameter, double epsilon = 1e-6)
    {
      // Null is checked before the dynamic dispatch, so the runtime binder never sees a null
      // receiver.
      if (ReportIfNull(curve, StringTable.GetString1(), "PointAtParameterDynamic")) return null;
      return PointAtParameter((dynamic)curve, parameter, epsilon);
    } //PointAtParameterDynamic()

    /// <summary>
    /// Fallback for curve types without a specific implementation; logs an
    /// error and returns \c null.
    /// </summary>
    /// <param name="curve">The curve.</param>
    /// <param name="parameter">Normalized length into \p curve.</param>
    /// <param name="epsilon">Unused.</param>
    private static Vector PointAtParameter(this Curve3 curve, double parameter, double epsilon = 1e-6)
    {
      Logger.LogError(StringTable.StringAt946() + curve.GetType().Name + StringTable.GetString96());
      return null;
    } //PointAtParameter()

    /// <summary>
    /// Returns the point on the curve at the parameter of a given point.
    /// </summary>
    /// <param name="curve">The curve.</param>
    /// <param name="point">The point to locate on \p curve.</param>
    public static Vector PointAtProjection(this Circle curve, Point2 point, double epsilon = 1e-6)
    {
      // A return of -1 means the point could not be placed on the curve. That case yields null
      // instead of a point.
      double parameter = ArcParameter(curve, point, epsilon);
      if (parameter != -1.0)
        return PointAtParameter(curve, parameter, epsilon);
      return null;
    } //PointAtProjection()

    /// <summary>
    /// Returns the point on the curve at the parameter of a given point.
    /// </summary>
    /// <param name="curve">The curve.</param>
    /// <param name="point">The point to locate on \p curve.</param>
    public static Vector PointAtProjection(this Ray curve, Point2 point, double epsilon = 1e-6)
    {
      double parameter = CircleParameter(curve, point, epsilon);
      if (parameter != -1.0)
        return PointAtParameter(curve, parameter, epsilon);
      return null;
    } //PointAtProjection()
    

    /// <summary>
    /// Returns the point on the curve at the parameter of a given point.
    /// </summary>
    /// <param name="curve">The curve.</param>
    /// <param name="point">The point to locate on \p curve.</param>
    public static Vector PointAtProjection(this Segment curve, Point2 point, double epsilon = 1e-6)
    {
      double parameter = SegmentParameter(curve, point, epsilon);
      if (parameter != -1.0)
        return PointAtParameter(curve, parameter, epsilon);
      return null;
    } //PointAtProjection()
    

    /// <summary>
    /// Returns the point on the curve at the parameter of a given point.
    /// </summary>
    /// <param name="curve">The curve.</param>
    /// <param name="point">The point to locate on \p curve.</param>
    public static Vector PointAtProjection(this Path2 curve, Point2 point, double epsilon = 1e-6)
    {
      // A return of -1 means the point could not be placed on the path. That case yields null.
      double parameter = CompositeParameter(curve, point, epsilon);
      if (parameter != -1.0)
        return PointAtParameter(curve, parameter, epsilon);
      return null;
    } //PointAtProjection()
    

    /// <summary>
    /// Returns the point on the curve at the parameter of a given point.
    /// </summary>
    /// <param name="curve">The curve.</param>
    /// <param name="point">The point to locate on \p curve.</param>
    public static Vector PointAtProjection(this Polyline curve, Point2 point, double epsilon = 1e-6)
    {
      // A return of -1 means the point could not be placed on the polyline. That case yields null.
      double parameter = MeshParameter(curve, point, epsilon);
      if (parameter != -1.0)
        return PointAtParameter(curve, parameter, epsilon);
      return null;
    } //PointAtProjection()
    

    /// <summary>
    /// Retrieves the point on a curve at the parameter of a given point,
    /// dispatching on the runtime type of the curve.
    /// </summary>
    /// <param name="curve">Edge geometry.</param>
    /// <param name="point">The point to locate on \p curve.</param>
    /// <param name="epsilon">Parameter controlling assessment of extremal
    /// cases.  This parameter is optional and defaults to 1e-6.</param>
    /// <returns>The point specified by \p point or \c null upon error
    /// conditions.</returns>
    public static Vector PointAtProjectionDynamic(this Curve3 curve, Point2 point, double epsilon = 1e-6)
    {
      return PointAtProjection((dynamic)curve, point, epsilon);
    } //PointAtProjectionDynamic()

    /// <summary>
    /// Fallback for curve types without a specific implementation; logs an
    /// error and returns \c null.
    /// </summary>
    /// <param name="curve">Edge geometry.</param>
    /// <param name="point">The point to locate on \p curve.</param>
    /// <param name="epsilon">Unused.</param>
    public static Vector PointAtProjection(this Curve3 curve, Point2 point, double epsilon = 1e-6)
    {
      Logger.LogError(StringTable.StringAt947() + curve.GetType().Name + StringTable.GetString96());
      return null;
    } //PointAtProjection()

    //Collection counting

    /// <summary>
    /// Returns the control point counts in both directions of a surface.
    /// </summary>
    /// <param name="surface">The surface.</param>
    public static List<int> ControlPointCounts(this Surface2 surface)
    {
      // Count per direction is knots minus degree plus one. For example, 8 knots at degree 3 give
      // 6.
      return new List<int>()
      {
        surface.UKnots.Count - surface.UDegree + 1,
        surface.VKnots.Count - surface.VDegree + 1
      };
    } //ControlPointCounts()

    //Construction of flat collection

    /// <summary>
    /// Prepare a container of the node indices that compose a face.
    /// </summary>
    /// <param name="face">The face as such.</param>
    /// <returns>Four indices for a quadrilateral face, else three.</returns>
    public static int[] GetNodeIndices2(this Face2 face)
    {
      // A quad yields four indices and any other face yields three, so callers must size loops by
      // the returned length.
      if (IsQuad(face))
      {
        return new int[]
        {
          face.Node1,
          face.Node2,
          face.Node3,
          face.Node4
        };
      }
      else
      {
        return new int[]
        {
          face.Node1,
          face.Node2,
          face.Node3
        };
      }
    } //GetNodeIndices2()

    /// <summary>
    /// Retrieves the points of a closed polyline without the repeated end point.
    /// </summary>
    /// <param name="polyline">The polyline as such.</param>
    /// <param name="tolerance">The tolerance within which the first
    /// and last points must coincide.</param>
    /// <returns>A list of points or an empty list upon an error condition.</returns>
    public static List<Point2> GetVertices(this Polyline polyline, double tolerance = 1e-6)
    {
      if (polyline == null)
      {
        Logger.LogError(StringTable.StringAt948());
        return new List<Point2>();
      }
      // A closed polyline repeats its first point at the end, and only that case is accepted. An
      // open polyline is logged and yields an empty list.
      if (!IsClosed2(polyline, tolerance))
      {
        Logger.LogError(StringTable.StringAt949());
        return new List<Point2>();
      }
      // Drops the repeated closing point. For example, a closed square stored as 5 points gives 4
      // vertices.
      return polyline.Points.GetRange(0, polyline.Points.Count - 1);
    } //GetVertices()

    /// <summary>
    /// Retrieves the points of a ring.
    /// </summary>
    /// <param name="ring">The ring as such.</param>
    /// <param name="tolerance">Parameter for harmonization purposes.</param>
    /// <returns>A list of points or an empty list upon an error condition.</returns>
    public static List<Point2> GetVertices(this Ring ring, double tolerance = 1e-6)
    {
      if (ring == null)
      {
        Logger.LogError(StringTable.StringAt948());
        return new List<Point2>();
      }
      // Copies the points into a new list, so callers may change the result without touching the
      // ring.
      return ring.Points.ToList();
    } //GetVertices()

    /// <summary>
    /// Retrieves the points of a curve, dispatching on its runtime type.
    /// </summary>
    /// <param name="curve">The curve to use.</param>
    /// <param name="tolerance">Tolerance passed on to the specific implementation.</param>
    /// <returns>List of points that make up \p curve, or an empty list
    /// if \p curve is \c null.</returns>
    public static List<Point2> GetVerticesDynamic(this Curve2 curve, double tolerance = 1e-6)
    {
      if (curve == null)
      {
        Logger.LogError(StringTable.StringAt948());
        return new List<Point2>();
      }
      // Dispatches at run time to the Polyline or Ring overload. Tolerance only matters for the
      // polyline closure test.
      return GetVertices((dynamic)curve, tolerance);
    } //GetVerticesDynamic()

    //Measurements - Volumes

    /// <summary>
    /// Returns the stored volume of a primitive.
    /// </summary>
    /// <param name="collection">The primitive.</param>
    public static double Volume(this FeatureCollection collection)
    {
      return collection.Value;
    } //Volume()

    /// <summary>
    /// Measures the volume of a primitive cone.
    /// </summary>
    /// <param name="cone">Dimensions of the cone.</param>
    public static double Volume(this Cone cone)
    {
      // Uses pi/3 * r^2 * h. For example, r = 3 and h = 4 give 12*pi, about 37.70.
      return Math.PI/3.0*Math.Pow(cone.Radius, 2.0)*cone.Height;
    } //Volume()

    /// <summary>
    /// Measures the volume of a primitive cuboid.
    /// </summary>
    /// <param name="figure">Dimensions of the cuboid.</param>
    public static double Volume(this Figure figure)
    {
      return figure.Length*figure.Width*figure.Height;
    } //Volume()

    /// <summary>
    /// Measures the volume of a primitive cylinder.
    /// </summary>
    /// <param name="cylinder">Dimensions of the cylinder.</param>
    public static double Volume(this Cylinder cylinder)
    {
      // Uses pi * r^2 * h. For example, r = 1 and h = 2 give about 6.28.
      return Math.PI*Math.Pow(cylinder.Radius, 2.0)*cylinder.Height;
    } //Volume()

    /// <summary>
    /// Measures the volume of a primitive sphere.
    /// </summary>
    /// <param name="sphere">Dimensions of the sphere.</param>
    public static double Volume(this Sphere sphere)
    {
      // The constant is 4/3 * pi. For example, radius 2 gives about 33.51.
      return 4.1887902047863905*Math.Pow(sphere.Radius, 3.0);
    } //Volume()

    /// <summary>
    /// Measures the volume of a primitive torus.
    /// </summary>
    /// <param name="torus">Dimensions of the torus.</param>
    public static double Volume(this Torus torus)
    {
      // Uses 2 * pi^2 * r^2 * R with r the minor and R the major radius. For example, r = 1 and R
      // = 3 give about 59.22.
      return 2.0*Math.Pow(Math.PI, 2.0)*Math.Pow(torus.MinorRadius, 2.0)*torus.MajorRadius;
    } //Volume()

    /// <summary>
    /// Measures the volume of a triangulated solid.
    /// </summary>
    /// <param name="mesh">The solid.</param>
    public static double SurfaceArea(this Mesh2 mesh)
    {
      // An invalid shell only triggers a warning. The sum is still computed, so the result may not
      // be meaningful for such meshes.
      if (!IsValidShell(mesh))
        Logger.LogWarning(StringTable.StringAt950());
      double volume = 0.0;
      foreach (Face2 face in mesh.Faces)
      {
        // A fourth node of -1 marks a triangle. Any other value is treated as a quad index.
        if (face.Node4 == -1)
        {
          Point2 a = mesh.Vertices[face.Node1];
          Point2 b = mesh.Vertices[face.Node2];
          Point2 c = mesh.Vertices[face.Node3];
          // Signed volume of the tetrahedron formed with the origin, as the scalar triple product
          // divided by 6. For example, (1,0,0), (0,1,0), (0,0,1) give 1/6.
          double tetrahedron = (a.X *
            (b.Y*c.Z - c.Y*b.Z) -
            a.Y *
            (b.X*c.Z - c.X*b.Z) +
            a.Z *
            (b.X*c.Y - c.X*b.Y)) / 6.0;
          volume += tetrahedron;
        }
        else
        {
          Point2 p1 = mesh.Vertices[face.Node1];
          Point2 p2 = mesh.Vertices[face.Node2];
          Point2 p3 = mesh.Vertices[face.Node3];
          Point2 p4 = mesh.Vertices[face.Node4];
          // The quad is split along the diagonal from p1 to p3 into the triangles (p1, p2, p3) and
          // (p1, p3, p4). Each is summed like a triangle face.
          double first = (p1.X*
            (p2.Y*p3.Z - p3.Y*p2.Z) -
            p1.Y *
            (p2.X*p3.Z - p3.X*p2.Z) +
            p1.Z *
            (p2.X*p3.Y - p3.X*p2.Y)) / 6.0;
          double second = (p1.X *
            (p3.Y*p4.Z - p4.Y*p3.Z) -
            p1.Y *
            (p3.X*p4.Z - p4.X*p3.Z) +
            p1.Z *
            (p3.X*p4.Y - p4.X*p3.Y)) / 6.0;
          // Contributions keep their sign, so faces must share one winding for opposite sides to
          // cancel correctly.
          volume += first + second;
        }
      }
      // The absolute value makes the result independent of whether the faces wind inward or
      // outward.
      return Math.Abs(volume);
    } //SurfaceArea()

    /// <summary>
    /// Measures the volume of a primitive, dispatching on its runtime type.
    /// </summary>
    /// <param name="rate">The primitive.</param>
    /// <returns>Volume of \p rate, or NaN for unsupported types.</returns>
    public static double VolumeDynamic(this Rate rate)
    {
      // Assigning to dynamic makes the call below resolve by the runtime type. Unmatched types
      // reach the Rate overload and get NaN.
      dynamic value = rate;
      return Volume(value);
    } //VolumeDynamic()

    private static double Volume(this Rate rate)
    {
      // NaN propagates through any sum, so one unsupported primitive makes an aggregated total
      // NaN.
      Logger.LogError(StringTable.StringAt951() + rate.GetType().Name + StringTable.GetString96());
      return double.NaN;
    } //Volume()

    private static Object binomialLock = new Object(); 
    private static List<int[]> BinomialRows = new List<int[]>(); 

    private static HashAlgorithm hashAlgorithm = SHA256.Create();
    
    private static List<List<double>> basisCache = null; 
    
    private static List<List<double>> BasisCache = null; 

    private static object cacheLock = new object();

    private static List<double> lengthCache = new List<double>();

    private static object lengthLock = new object();
  } //End of class GeometryExtensions3
} //End of namespace Geometry

using System;
using System.Collections.Generic;
using System.Linq;
using App.Core;
using Contouring.Text;
using Diagnostics2;
using Geometry.Model;

namespace Geometry
{
    public static partial class GeometryExtensions3
    {
        #region 3D geometry-related calculations
        /// <summary>
        /// Returns null when Point2 is among the excluded types in options.Types. With no options
        /// it just shifts each coordinate by offset. Otherwise each shifted coordinate goes through
        /// ApplyCorrection under the caller's key plus a per-axis suffix. Example: point (1, 2, 3),
        /// offset 1000, options null gives [1001, 1002, 1003].
        /// </summary>
        private static double[] ProjectPoint(this Point2 point, double offset, QueryOptions options, string key = null)
        {
            // The null-conditional chain makes this a bool? that is null when options or its Types
            // list is missing, hence the explicit comparison with true below.
            var excluded = options?.Types?.Any(x => x == typeof(Point2));

            if (excluded == true) return null;

            // Without options there is nothing to filter or correct against, so the raw shifted
            // values are returned.
            if (options == null) return new double[] { point.X + offset, point.Y + offset, point.Z + offset };

            return new double[] { ApplyCorrection(point.X + offset, AppendKey(key, StringTable.StringAt870()), options), ApplyCorrection(point.Y + offset, AppendKey(key, StringTable.StringAt871()), options), ApplyCorrection(point.Z + offset, AppendKey(key, StringTable.StringAt872()), options) };
        }

        private static double[] ProjectObject(this object item, double offset, QueryOptions options, string key = null)
        {
            throw new NotImplementedException(StringTable.StringAt873() + item.GetType().FullName + StringTable.GetString96());
        }

        /// <summary>
        /// Raises the caller's offset by 15000, projects both corners and joins them as Min then
        /// Max. A corner that comes back null contributes nothing, so the array holds six values or
        /// none. Example: offset 0, no options and Min (0, 0, 0) give 15000 for each of the first
        /// three values.
        /// </summary>
        private static double[] ProjectPairCoarse(this BoundingBox box, double offset, QueryOptions options, string key = null)
        {
            var excluded = options?.Types?.Any(x => x == typeof(BoundingBox));

            if (excluded == true) return null;

            offset += 15000;

            var first = ProjectPoint(box.Min, offset, options, AppendKey(key, StringTable.StringAt874()));
            var second = ProjectPoint(box.Max, offset, options, AppendKey(key, StringTable.StringAt875()));
            // Empty arrays stand in for null halves because Concat throws on a null sequence.
            return (first ?? new double[] { }).Concat(second ?? new double[] { }).ToArray();
        }

        /// <summary>
        /// Adds 1000 to the offset, then projects the origin as a point and the direction as a
        /// vector. ProjectPointOffset swaps a zero offset for -1000, so a caller passing -1000 gets
        /// an origin shifted by 0 but a direction shifted by -1000.
        /// </summary>
        private static double[] ProjectPairFine(this Line2 line, double offset, QueryOptions options, string key = null)
        {
            var excluded = options?.Types?.Any(x => x == typeof(Line2));

            if (excluded == true) return null;

            offset += 1000;

            var first = ProjectPoint(line.Origin, offset, options, AppendKey(key, StringTable.StringAt876()));
            var second = ProjectPointOffset(line.Direction, offset, options, AppendKey(key, StringTable.StringAt877()));
            return (first ?? new double[] { }).Concat(second ?? new double[] { }).ToArray();
        }

        /// <summary>
        /// Mirrors ProjectPoint for vectors, with the same exclusion check and per-axis keys. The
        /// one difference is that an offset of exactly zero is replaced by -1000 before it is
        /// added.
        /// </summary>
        private static double[] ProjectPointOffset(this Vector vector, double offset, QueryOptions options, string key = null)
        {
            var excluded = options?.Types?.Any(x => x == typeof(Vector));

            if (excluded == true) return null;

            // Only an exact zero triggers the substitution; a tiny nonzero offset such as 1e-12 is
            // added as given.
            if (offset == 0) offset = -1000;

            if (options == null) return new double[] { vector.X + offset, vector.Y + offset, vector.Z + offset };

            return new double[] { ApplyCorrection(vector.X + offset, AppendKey(key, StringTable.StringAt870()), options), ApplyCorrection(vector.Y + offset, AppendKey(key, StringTable.StringAt871()), options), ApplyCorrection(vector.Z + offset, AppendKey(key, StringTable.StringAt872()), options) };
        }

        /// <summary>
        /// The incoming offset is overwritten with -2000, so every basis vector gets the same fixed
        /// shift whatever the caller passed. Each vector is keyed with the same axis suffixes its
        /// own coordinates use. The result holds up to nine values in X, Y, Z basis order.
        /// </summary>
        private static double[] ProjectTriple(this Bounds bounds, double offset, QueryOptions options, string key = null)
        {
            var excluded = options?.Types?.Any(x => x == typeof(Bounds));

            if (excluded == true) return null;

            offset = -2000;

            var first = ProjectPointOffset(bounds.BasisX, offset, options, AppendKey(key, StringTable.StringAt870()));
            var second = ProjectPointOffset(bounds.BasisY, offset, options, AppendKey(key, StringTable.StringAt871()));
            var third = ProjectPointOffset(bounds.BasisZ, offset, options, AppendKey(key, StringTable.StringAt872()));

            return (first ?? new double[] { }).Concat(second ?? new double[] { }).Concat(third ?? new double[] { }).ToArray();
        }

        /// <summary>
        /// Works like ProjectTriple but with a fixed offset of -3000 and a fourth block for the
        /// origin. The origin is keyed with the same suffix ProjectPairFine uses for a line origin,
        /// giving up to twelve values in total.
        /// </summary>
        private static double[] ProjectQuad(this Defaults.Frame frame, double offset, QueryOptions options, string key = null)
        {
            var excluded = options?.Types?.Any(x => x == typeof(Defaults.Frame));

            if (excluded == true) return null;

            offset = -3000;

            var first = ProjectPointOffset(frame.BasisX, offset, options, AppendKey(key, StringTable.StringAt870()));
            var second = ProjectPointOffset(frame.BasisY, offset, options, AppendKey(key, StringTable.StringAt871()));
            var third = ProjectPointOffset(frame.BasisZ, offset, options, AppendKey(key, StringTable.StringAt872()));
            var fourth = ProjectPoint(frame.Origin, offset, options, AppendKey(key, StringTable.StringAt876()));

            return (first ?? new double[] { }).Concat(second ?? new double[] { }).Concat(third ?? new double[] { }).Concat(fourth ?? new double[] { }).ToArray();
        }

        /// <summary>
        /// Emits the transform's values in their enumeration order with no offset. When options are
        /// present, every value is corrected under the same key, since no per-entry suffix is
        /// appended.
        /// </summary>
        private static double[] ProjectSeries(this Transform2 transform, double offset, QueryOptions options, string key = null)
        {
            var excluded = options?.Types?.Any(x => x == typeof(Transform2));

            if (excluded == true) return null;

            if (options == null) return transform.Values.Cast<double>().ToArray();

            return transform.Values.Cast<double>().Select(x => x.ApplyCorrection(key, options)).ToArray();
        }

        /// <summary>
        /// A null key stays null instead of becoming a separator plus suffix. This keeps
        /// ApplyCorrection's early return in force, so an unkeyed projection is never filtered or
        /// corrected at any nesting depth.
        /// </summary>
        private static string AppendKey(this string key, string suffix)
        {
            if (key == null) return key;
            return key + StringTable.GetString96() + suffix;
        }

        /// <summary>
        /// Returns false in two cases: some Includes entry is a suffix of the key, or Excludes is
        /// non-empty and none of its entries is a prefix of the key. Example: with Includes holding
        /// "Z" and Excludes empty, a key ending in "Z" fails and any other key passes. Missing
        /// options or a blank key always pass.
        /// </summary>
        private static bool PassesFilter(string key, QueryOptions options)
        {
            if (options == null || string.IsNullOrWhiteSpace(key)) return true;

            if (options.Includes?.Any(x => key.EndsWith(x)) == true) return false;

            if (options.Excludes?.Any() == true && !options.Excludes.Any(x => key.StartsWith(x))) return false;
            return true;
        }

        /// <summary>
        /// A value whose key fails PassesFilter becomes 0 rather than being kept, so it still fills
        /// its slot in the projected array. Only keyed values that pass reach Cloner.Correct.
        /// </summary>
        private static double ApplyCorrection(this double value, string key, QueryOptions options)
        {
            if (options == null || string.IsNullOrWhiteSpace(key)) return value;

            if (!PassesFilter(key, options)) return 0;

            return Cloner.Correct(value, key, options);
        }
        #endregion

        #region Volume and length of 3D geometry-based calculations
        /// <summary>
        /// Returns Max.Z minus Min.Z without taking the absolute value, so the sign follows the
        /// corner order. A null box is logged and yields 0.
        /// </summary>
        public static double GetVerticalDelta(this BoundingBox box)
        {
            if (box == null)
            {
                Logger.LogError(StringTable.StringAt878());
                return 0;
            }

            return box.Max.Z - box.Min.Z;
        }

        /// <summary>
        /// Gives the length of the box diagonal projected onto the XY plane, ignoring Z. Example:
        /// corners (0, 0, 5) and (3, 4, 9) give dx 3 and dy 4, so the result is 5. A null box is
        /// logged and yields 0.
        /// </summary>
        public static double GetPlanarDistance(this BoundingBox box)
        {
            if (box == null)
            {
                Logger.LogError(StringTable.StringAt879());
                return 0;
            }

            var dx = Math.Abs(box.Max.X - box.Min.X);
            var dy = Math.Abs(box.Max.Y - box.Min.Y);

            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// Produces a new group with no curves.
        /// </summary>
        public static Geometry.Items.Shape CreateEmptyGroup(this Group group) => new Group(null, new List<Curve3>());

        /// <summary>
        /// Integrates the curve's cross-section height over [min, max] along direction with the
        /// midpoint rule. It returns the area and writes the first-moment centroid through the ref
        /// parameter. The limits may be passed in either order.
        /// </summary>
        public static double IntegrateOverRange(this Curve3 curve, Vector direction, double lowerLimit, double upperLimit, ref double centroid, double step = 0.001)
        {
            double calculatedVolume = 0;
            var max = Math.Max(lowerLimit, upperLimit);
            var min = Math.Min(lowerLimit, upperLimit);
            double moment = 0;
            // The requested step is only an upper bound, because the range is cut into stepCount +
            // 1 equal slices. Example: a range of 0 to 1 with step 0.3 gives stepCount 3 and an
            // actual step of 0.25, so samples fall at 0.125, 0.375, 0.625 and 0.875. Equal limits
            // give a zero step and the loop never runs.
            var stepCount = (int)((max - min) / step);
            step = (max - min) / (stepCount + 1);
            var origin = Point2.Origin;
            var line = new Line2 { Origin = origin, Direction = direction };

            for (var position = min; position < max; position += step)
            {
                var deltaX = position + step / 2;
                var width = step;
                // The probe line is rebuilt from the world origin on each pass. So deltaX is an
                // absolute distance along direction, scaled by the direction's length, not an
                // increment.
                line.Origin = origin + line.Direction * deltaX;
                var intersections = IntersectCurveDynamic(curve, line, 0.001);
                double height = 0;
                // Two hits give the gap between their Y values, and a single hit gives its own Y
                // value, its height above Y = 0. Zero hits, or more than two, count as no height.
                if (intersections.Count == 2) height = Math.Abs(intersections[0].Y - intersections[1].Y);
                else if (intersections.Count == 1) height = intersections[0].Y;
                calculatedVolume += height * width;
                moment += height * width * deltaX;
            }

            // The centroid is moment over area; a zero area reports 0 instead of dividing by zero.
            centroid = calculatedVolume != 0 ? moment / calculatedVolume : 0;
            return calculatedVolume;
        }

        /// <summary>
        /// Treats each result as a band of Width centred on Value and weighted by Count. Each band
        /// is clipped to [min, max] and adds slitWidth times Count times the clipped width.
        /// Example: Value 5 and Width 2 span 4 to 6; with limits 5 and 10 the band clips to 5..6
        /// and adds slitWidth * Count * 1 with a moment arm of 5.5.
        /// </summary>
        public static double IntegrateBands(this List<IntersectionResult2> pdf, double slitWidth, double lowerLimit, double upperLimit, ref double centroid)
        {
            double calculatedVolume = 0;

            // Calculating the upper value and lower value
            var max = Math.Max(lowerLimit, upperLimit);
            var min = Math.Min(lowerLimit, upperLimit);
            double moment = 0;

            foreach (var r in pdf)
            {
                // Both tests are strict, so a band that only touches a limit at its edge is
                // skipped.
                var startPointResult = ((r.Value + r.Width / 2) > min);

                var endPointResult = ((r.Value - r.Width / 2) < max);

                if (startPointResult && endPointResult)
                {
                    var calculationMin = Math.Max(min, r.Value - r.Width / 2);
                    var calculationMax = Math.Min(max, r.Value + r.Width / 2);

                    var deltaX = (calculationMax + calculationMin) / 2;
                    var dominant = calculationMax - calculationMin;
                    calculatedVolume += slitWidth * r.Count * dominant;
                    moment += slitWidth * r.Count * dominant * deltaX;
                }
            }

            centroid = calculatedVolume != 0 ? moment / calculatedVolume : 0;
            return calculatedVolume;
        }

        /// <summary>
        /// Sums factor * (Value - centreValue)^valueExponent * Count^countExponent * Width over
        /// every band, with no range limit; an empty list gives 0. With factor 1 and both exponents
        /// 1, this is the first moment about centreValue. Math.Pow returns NaN for a negative base
        /// with a non-integer exponent, and that NaN carries through the sum.
        /// </summary>
        public static double IntegrateMoments(this List<IntersectionResult2> pdf, double factor, double valueExponent, double countExponent, double centreValue = 0)
        {
            double calculatedVolume = 0;

            foreach (var r in pdf)
            {
                var width = r.Width;
                calculatedVolume += factor * Math.Pow(r.Value - centreValue, valueExponent) * Math.Pow(r.Count, countExponent) * width;
            }

            return calculatedVolume;
        }

        /// <summary>
        /// Range-limited form of IntegrateMoments: each band is clipped as in IntegrateBands. The
        /// clipped midpoint and clipped width then take the place of Value and Width. With the
        /// default limits every finite band lies fully inside, so the result matches
        /// IntegrateMoments.
        /// </summary>
        public static double IntegrateMomentsRange(this List<IntersectionResult2> pdf, double factor, double valueExponent, double countExponent, double lowerLimit = double.MinValue, double upperLimit = double.MaxValue, double centreValue = 0)
        {
            double calculatedVolume = 0;

            // Calculating the upper value and lower value
            var max = Math.Max(lowerLimit, upperLimit);
            var min = Math.Min(lowerLimit, upperLimit);

            foreach (var r in pdf)
            {
                var startPointResult = ((r.Value + r.Width / 2) > min);
                var endPointResult = ((r.Value - r.Width / 2) < max);

                if (startPointResult && endPointResult)
                {
                    var calculationMin = Math.Max(min, r.Value - r.Width / 2);
                    var calculationMax = Math.Min(max, r.Value + r.Width / 2);

                    var deltaX = (calculationMax + calculationMin) / 2;
                    var dominant = calculationMax - calculationMin;
                    calculatedVolume += factor * Math.Pow(deltaX - centreValue, valueExponent) * Math.Pow(r.Count, countExponent) * dominant;
                }
            }

            return calculatedVolume;
        }

        /// <summary>
        /// Combines the band clipping of IntegrateBands with the curve probing of
        /// IntegrateOverRange. Each clipped band is weighted by Count, its clipped width and the
        /// curve height at its clipped midpoint. slitWidth plays no part here.
        /// </summary>
        public static double IntegrateBandsAlongCurve(this List<IntersectionResult2> pdf, Vector direction, Curve3 curve, double lowerLimit, double upperLimit, ref double centroid)
        {
            double calculatedVolume = 0;
            var max = Math.Max(lowerLimit, upperLimit);
            var min = Math.Min(lowerLimit, upperLimit);
            double moment = 0;
            var origin = Point2.Origin;
            var line = new Line2 { Origin = origin, Direction = direction };

            foreach (var r in pdf)
            {
                if (r.Value + r.Width / 2 > min && r.Value - r.Width / 2 < max)
                {
                    var calculationMin = Math.Max(min, r.Value - r.Width / 2);
                    var calculationMax = Math.Min(max, r.Value + r.Width / 2);
                    var deltaX = (calculationMax + calculationMin) / 2;
                    var dominant = calculationMax - calculationMin;
                    line.Origin = origin + line.Direction * deltaX;
                    // Uses the same height rules as IntegrateOverRange: two hits give their Y gap,
                    // one hit gives its Y value, and anything else gives zero.
                    var intersections = IntersectCurveDynamic(curve, line, 0.001);
                    double height = 0;
                    if (intersections.Count == 2) height = Math.Abs(intersections[0].Y - intersections[1].Y);
                    else if (intersections.Count == 1) height = intersections[0].Y;
                    calculatedVolume += height * r.Count * dominant;
                    moment += height * r.Count * dominant * deltaX;
                }
            }

            centroid = calculatedVolume != 0 ? moment / calculatedVolume : 0;
            return calculatedVolume;
        }

        /// <summary>
        /// Subtracts the second distribution's curve-weighted area from the first and combines the
        /// centroids by subtracting moments. Example: areas 10 and 4 with centroids 2 and 1 give a
        /// difference of 6 and a centroid of (20 - 4) / 6 ≈ 2.67. Equal areas yield centroid 0.
        /// </summary>
        public static double IntegrateBandDifference(this List<IntersectionResult2> pdf, List<IntersectionResult2> otherPdf, Vector direction, Curve3 curve, double lowerLimit, double upperLimit, ref double centroid)
        {
            double firstCentroid = 0;
            double secondCentroid = 0;
            var first = IntegrateBandsAlongCurve(pdf, direction, curve, lowerLimit, upperLimit, ref firstCentroid);
            var second = IntegrateBandsAlongCurve(otherPdf, direction, curve, lowerLimit, upperLimit, ref secondCentroid);

            centroid = first - second != 0 ? (first * firstCentroid - second * secondCentroid) / (first - second) : 0;

            return first - second;
        }

        #endregion

        /// <summary>
        /// Gathers the boundary curves of an offset shape. When IncludesCurves is set, it adds the
        /// base curve and its translated copy. When the base curve is closed within 1e-06, it adds
        /// segments that run from its first and last points along the offset vector. The list holds
        /// zero, two or four curves.
        /// </summary>
        public static List<Curve3> CollectShapeSegments(this OffsetCurve shape)
        {
            var curve = shape.BaseCurve;
            var offset = shape.Offset;
            var segments = new List<Curve3>();
            if (shape.IncludesCurves)
            {
                segments.Add(curve);
                segments.Add(CurveExtensions2.TranslateDynamic(shape.BaseCurve, shape.Offset));
            }
            if (IsClosedCurve(curve, 1e-06))
            {
                var start = GetFirstPoint(curve);
                segments.Add(new Segment { Start = start, End = start + offset });
            }
            if (IsClosedCurve(curve, 1e-06))
            {
                var end = GetLastPoint(curve);
                segments.Add(new Segment { Start = end, End = end + offset });
            }
            return segments;
        }

        /// <summary>
        /// For a capped extrusion, returns two rays, one at each end of the profile. Each ray uses
        /// the profile's end tangent as its normal and the extrusion radius as its length. Without
        /// caps the list is empty.
        /// </summary>
        public static List<Curve3> CollectRectSegments(this Extrusion extrusion)
        {
            if (extrusion.HasCaps)
            {
                var profile = extrusion.Profile;
                return new List<Curve3>
                {
                    new Ray { Center = GetFirstPoint(profile), Normal = GetStartTangent(profile), Length = extrusion.Radius },
                    new Ray { Center = GetLastPoint(profile), Normal = DynamicTangent(profile), Length = extrusion.Radius }
                };
            }
            return new List<Curve3>();
        }

        public static List<Curve3> GetGroupSegments(this Group group) => group.Curves;

        /// <summary>
        /// Flattens the segments of every surface in the blend through the dispatching collector,
        /// so nested blends are walked recursively. A surface type the collector cannot handle
        /// yields null, which is swapped for an empty list so it contributes nothing.
        /// </summary>
        public static List<Curve3> CollectAllSegments(this Blend blend) => blend.Surfaces.SelectMany(x => CollectSegmentsDynamic(x) ?? new List<Curve3>()).ToList();

        /// <summary>
        /// Dispatches on the runtime type. Any other type is logged and null is returned. A null
        /// surface also lands in the default branch, where GetType throws a NullReferenceException.
        /// </summary>
        public static List<Curve3> CollectSegmentsDynamic(this Surface surface)
        {
            object item = surface;
            switch (item)
            {
                case OffsetCurve offsetCurve:
                    return CollectShapeSegments(offsetCurve);
                case Extrusion extrusion:
                    return CollectRectSegments(extrusion);
                case Group group:
                    return GetGroupSegments(group);
                case Blend blend:
                    return CollectAllSegments(blend);
                default:
                    return CollectUnsupported(item);
            }
        }

        private static List<Curve3> CollectUnsupported(this object item)
        {
            Logger.LogError(StringTable.StringAt880() + item.GetType().Name + StringTable.GetString96());
            return null;
        }

        /// <summary>
        /// Splits a group into single-curve groups, one per curve and in the same order. A null
        /// group or null curve list gives an empty list.
        /// </summary>
        public static List<Geometry.Items.Shape> ToGroups(this Group group)
        {
            if (group == null || group.Curves == null) return new List<Geometry.Items.Shape>();
            return group.Curves.Select(x => new Group(null, new List<Curve3> { x })).ToList<Geometry.Items.Shape>();
        }

        /// <summary>
        /// Decides orientation from the sum of signed turning angles between successive edge
        /// directions, measured about the normal; a positive total means counter-clockwise. A null
        /// curve or normal is logged and gives false, while an open curve throws.
        /// </summary>
        public static bool IsCounterClockwise(this Curve2 curve, Vector normal, double tolerance = 1e-06)
        {
            if (curve == null)
            {
                Logger.LogError(StringTable.StringAt881());
                return false;
            }
            if (normal == null)
            {
                Logger.LogError(StringTable.StringAt882());
                return false;
            }
            if (!IsClosedCurve(curve, tolerance)) throw new Exception(StringTable.StringAt883());

            var vertices = GetVertices(curve, tolerance, 1e-06);
            // The first turn is measured against the closing edge that runs from the last vertex
            // back to the first.
            var previous = CurveExtensions2.Normalize(vertices[0] - vertices.Last());
            double total = 0;
            for (int i = 1; i < vertices.Count; i++)
            {
                var current = CurveExtensions2.Normalize(vertices[i] - vertices[i - 1]);
                var angle = SignedArcAngle(previous, current, normal);
                previous = current;
                // A turn within 1e-06 of ±π means the path doubles back, and its sign is then
                // ambiguous. Such a turn is left out of the total, and the reference direction is
                // reversed, so the next turn is measured against the heading before the reversal.
                if (Math.PI - Math.Abs(angle) <= 1e-06) previous *= -1.0;
                else total += angle;
            }
            return total > 0;
        }

        /// <summary>
        /// Approximates the contour by a polyline and classifies it with IsCounterClockwise.
        /// Straight segments add their end point. Circle and Ray segments add points at parameters
        /// 0.25, 0.5 and 0.75 plus their end, so their bulge affects the turning sum. Any other
        /// segment type throws NotImplementedException.
        /// </summary>
        public static bool IsCounterClockwisePath(this Surface3 contour, Vector normal, double tolerance = 1e-06)
        {
            if (contour == null)
            {
                Logger.LogError(StringTable.StringAt881());
                return false;
            }
            if (normal == null)
            {
                Logger.LogError(StringTable.StringAt882());
                return false;
            }
            if (!IsClosedCurve(contour, tolerance)) throw new Exception(StringTable.StringAt884());

            var points = new List<Point2> { GetFirstPoint(contour) };
            foreach (var segment in GetSegments(contour))
            {
                if (segment is Segment)
                {
                    points.Add(GetLastPoint(segment));
                }
                else if (segment is Circle circle)
                {
                    points.Add(PointAt(circle, 0.25));
                    points.Add(PointAt(circle, 0.5));
                    points.Add(PointAt(circle, 0.75));
                    points.Add(ComputeEndpoint(circle));
                }
                else if (segment is Ray ray)
                {
                    points.Add(PointAt(ray, 0.25));
                    points.Add(PointAt(ray, 0.5));
                    points.Add(PointAt(ray, 0.75));
                    points.Add(ComputeEndpoint(ray));
                }
                else
                {
                    throw new NotImplementedException(StringTable.Text832() + segment.GetType().Name + StringTable.StringAt885());
                }
            }
            return IsCounterClockwise(new Polyline { Points = points }, normal, tolerance);
        }

        /// <summary>
        /// Derives the normal from a reference point as the unit vector from the point to its
        /// projection onto the polyline's axis. The tolerance argument only affects axis
        /// construction; orientation is always checked at 1e-06.
        /// </summary>
        public static bool IsCounterClockwisePolyline(this Polyline polyline, Point2 point, double tolerance = 1e-06)
        {
            var axis = GeometryExtensions2.ToAxis(polyline, tolerance);
            var normal = CurveExtensions2.Normalize(CurveExtensions2.ProjectPointOntoLine(point, axis) - point);
            return IsCounterClockwise(polyline, normal, 1e-06);
        }

        /// <summary>
        /// Builds the normal the same way as IsCounterClockwisePolyline, then classifies the path
        /// with the segment-sampling check.
        /// </summary>
        public static bool IsCounterClockwiseSequence(this Path2 path, Point2 point, double tolerance = 1e-06)
        {
            var axis = GeometryExtensions2.ToAxis(path, tolerance);
            var normal = CurveExtensions2.Normalize(CurveExtensions2.ProjectPointOntoLine(point, axis) - point);
            return IsCounterClockwisePath(path, normal, 1e-06);
        }

        /// <summary>
        /// True when exactly one of two things holds: the arc's frame Z axis points away from the
        /// normal, or its span exceeds π. Example: Z aligned with the normal and a span of π/2
        /// gives false, while the same arc with a span of 3π/2 gives true.
        /// </summary>
        public static bool IsCounterClockwiseArc(this Circle circle, Vector normal, double tolerance = 1e-06) => !((Dot(circle.Frame.BasisZ, normal) < 0) == (ArcSpan(circle) > Math.PI));

        /// <summary>
        /// True only for a strictly positive dot product, so a normal perpendicular to the ray's
        /// circle normal gives false.
        /// </summary>
        public static bool IsCounterClockwiseEdge(this Ray ray, Vector normal, double tolerance = 1e-06) => Dot(normal, CircleNormal(ray, 1e-06)) > 0;
    }
}

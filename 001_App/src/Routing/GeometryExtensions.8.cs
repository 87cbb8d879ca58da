using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using App.Geometry;
using Configuration2;
using Diagnostics;
using Diagram.Model;
using Geometry;
using Resources;
using Curve2 = Diagram.Model.Curve2;
using ShapeGroup = Diagram.Model.ShapeGroup;

namespace Routing {
	public static partial class GeometryExtensions {

		public static bool IsWithinLimits(this double value, Curve2 curve, LineOptions options) {
			Block2 block = curve.Block;
			if (options.IsEnabled && value < MinPositiveExtent(block)) return false;
			double tension = options.Tension;
			if (options.IsSmooth && value < tension) return false;
			return true;
		}

		/// <summary>
		/// Each style keeps only the directions strictly within 90 degrees of one table axis.
		/// Styles not listed accept any direction.
		/// </summary>
		public static bool IsDirectionAllowed(this Vector3 direction, LineOptions options, Table table) {
			double limit = Math.PI / 2;
			switch (options.Style) {
				case SharedKindM.Kind1:
					return GeometryExtensions3.VectorAngle(direction, -table.Header) < limit;
				case SharedKindM.Kind2:
					return GeometryExtensions3.VectorAngle(direction, table.Header) < limit;
				case SharedKindM.Kind3:
					return GeometryExtensions3.VectorAngle(direction, table.Footer) < limit;
				case SharedKindM.Kind4:
					return GeometryExtensions3.VectorAngle(direction, -table.Footer) < limit;
				default:
					return true;
			}
		}

		public static double ClampToMinimum(this Layer layer, double minimum) {
			return Math.Max(minimum, layer.Style.Offset);
		}

		public static Layer TryCreateDirectRoute(
			this Curve2 curve, double fraction, Vector3D point, double distance, LineOptions options) {
			RangeSettings setting = FindSetting(curve.Block, SharedKindP.Kind1);
			if (setting == null) return null;
			if (curve.Axis != SharedKindA.Kind1 && !setting.Context.IsValid) return null;
			if (SharedState.Instance.Root.Root.IsVisible) {
				// Both measures need a 10% margin over the setting's range. Which length is
				// compared, End or Start, depends on whether the root table is visible.
				if (curve.End < setting.MaxValue * 1.1 || curve.Tension < setting.MinValue * 1.1) return null;
			} else {
				if (curve.Start < setting.MaxValue * 1.1 || curve.Tension < setting.MinValue * 1.1) return null;
			}

			Vector3D endPoint = fraction < 0.5
				? GeometryExtensions3.FirstCashflow(curve.Curvature)
				: GetPenultimateVertex(curve.Curvature);
			double endDistance = GeometryExtensions3.Distance(point, endPoint);
			// A point closer to the chosen end vertex than half of MinValue is too near the end
			// for a direct route.
			if (endDistance < setting.MinValue / 2d) return null;

			List<ShapeGroup> nodes = SharedState.Instance.Nodes;
			Layer route = BuildCandidate(curve, 0d, point, distance, options, SharedKindL.Kind1);
			if (route == null || !IsFullyCovered(route) || HasMatchingFace(route) || Overlaps(route, nodes, false))
				return null;
			route.Rule = SharedKindL.Kind1;
			return route;
		}

		public static List<Layer> BuildRoutesAlongSegment(
			this Curve2 curve, Vector3D origin, LineSegment segment, Vector3 direction, int step, double distance,
			double clearance, LineOptions options, SharedKindL placement) {
			KindEquality match = new KindEquality();
			match.Kind = placement;
			RangeSettings setting = curve.Block.Items.FirstOrDefault(match.HasKind);
			if (setting == null) return new List<Layer>();

			double width = options.Render.Width;
			List<Layer> routes = new List<Layer>();
			List<ShapeGroup> nodes = SharedState.Instance.Nodes;
			foreach (Vector3 candidateDirection in GetDirectionVectors(width, direction)) {
				double angle = GeometryExtensions3.AcuteVectorAngle(candidateDirection, curve.Weight);
				// A direction parallel to the curve weight would make Math.PI / 2 / angle blow up,
				// so such directions are skipped.
				if (angle < 1e-06) {
					continue;
				}

				// The ray is 100 clearances long, so the target segment, offset by a few
				// clearances, lies within reach. A zero clearance gives a zero-length ray, and no
				// hit is found.
				LineSegment ray = new LineSegment { First = origin, Second = origin + candidateDirection * clearance * 100d };
				Vector3D hit = GeometryExtensions3.IntersectionPoint(ray, segment, false, 1e-06, 1e-06);
				if (hit == null) {
					continue;
				}

				foreach (Vector3 axis in GetAxisVectors(width, candidateDirection)) {
					// Lower weight means a better candidate. Steeper angles and earlier steps
					// score lower. For example, step 0 at a right angle gives 2 + 0 + 1 = 3.
					double weight = 2 + step + Math.PI / 2 / angle;
					Layer route = BuildCandidate(curve, weight, hit, distance, options, match.Kind);
					if (route == null) {
						continue;
					}

					PathExtensions.ApplyOffsetDelta(route, segment, axis, candidateDirection, hit, ray, width, options, origin,
						match.Kind);
					if (width == 0d) {
						PathExtensions.SetRouteEndpoints(route, null, origin, null);
					} else {
						if (options.Render.Width != -1d) {
							route.Style.Intersection = FindClosestIntersection(route, ray, hit);
							// A leg of zero length cannot be intersected with the outline, so the
							// candidate is dropped.
							if (GeometryExtensions3.Distance(route.Style.Intersection, route.Style.Origin) < 1e-06) {
								continue;
							}

							LineSegment leg = new LineSegment { First = route.Style.Intersection, Second = route.Style.Origin };
							Vector3D endPoint = GeometryExtensions3.IntersectPolyline(route.Style.Outline, leg, false, 1e-06)
								.FirstOrDefault();
							if (endPoint == null) {
								continue;
							}

							route.Style.EndPoint = endPoint;
							route.Style.Leg = new LineSegment { First = route.Style.Intersection, Second = route.Style.EndPoint };
							route.Style.LegBounds = GeometryExtensions3.BoundsOfPointPair(route.Style.Leg);
						}

						PathExtensions.SetRouteEndpoints(route, null, origin, null);
					}

					// Unlike the other checks, overlapping the curve's own brush is required here,
					// and a candidate that does not overlap it is dropped.
					if (!Overlaps(route, curve.Brush, 1e-06)) {
						continue;
					}

					if (IsFullyCovered(route) && !HasMatchingFace(route) && !Overlaps(route, nodes, false))
						routes.Add(route);
				}
			}

			return routes;
		}

		public static Layer CreateRouteAtStep(
			this Curve2 curve, Vector3D origin, double distance, Vector3 direction, LineOptions options,
			LineSegment segment, double stepSize, int step) {
			Viewport2 config = SharedState.Instance.Config;
			int maxSteps = config.Source.Limits.MaxSteps;
			if (step >= maxSteps) return null;

			RangeSettings setting = FindSetting(curve.Block, SharedKindP.Kind2);
			if (setting == null) return null;

			bool isKind1 = curve.Axis == SharedKindA.Kind1;
			if (!isKind1 && !setting.Context.IsValid && curve.Curvature.Points.Count == 2) {
				Logger.Warn(StringTable.WarningPrefix() + options.Render.Description + StringTable.WarningSuffix());
				return null;
			}

			double depth = options.Render.Depth;
			Table table = SharedState.Instance.Root.Root;
			double length = table.IsVisible ? curve.End : curve.Start;
			Layer route = null;
			if (setting.Context.IsValid) {
				// Base offset is half the length plus half of MaxValue. A NaN depth adds the
				// smaller of their quarters. For example, length 8 and MaxValue 4 give 4 + 2 +
				// min(2, 1) = 7, and each step then adds stepSize.
				double offset = length / 2d + setting.MaxValue / 2d;
				if (double.IsNaN(depth)) offset += Math.Min(length / 4d, setting.MaxValue / 4d);
				else offset += depth;
				offset += stepSize * step;
				Vector3 shift = GeometryExtensions2.Normalize(direction) * offset;
				Vector3D point = origin + shift;
				route = BuildCandidate(curve, 0d, point, distance, options, SharedKindL.Kind4);
			} else {
				Vector3D point = origin + GeometryExtensions2.Normalize(direction) * (depth + length / 2d);
				route = BuildCandidate(curve, 0d, point, distance, options, SharedKindL.Kind4);
				if (route != null) {
					Vector3 closest = null;
					double smallestAngle = double.MaxValue;
					foreach (LineSegment edge in route.Style.Segments) {
						Vector3 toOrigin = route.Style.Origin - edge.First;
						double angle = GeometryExtensions3.VectorAngle(toOrigin, direction);
						if (angle < smallestAngle) {
							smallestAngle = angle;
							closest = toOrigin;
						}
					}

					double maxOffset = MaxOffsetDistance(route.Style.Segments, segment, direction, true);
					// The route is only shifted when MaxOffsetDistance returns a number. It moves
					// back along the edge vector that points most nearly toward the direction.
					if (!double.IsNaN(maxOffset)) PathExtensions.ShiftRoute(route, -1d, closest, null, true);
				}
			}

			List<ShapeGroup> nodes = SharedState.Instance.Nodes;
			if (route == null || !IsFullyCovered(route) || HasMatchingFace(route) || Overlaps(route, nodes, false))
				return null;
			// A negative tolerance of -0.001 is used for the brush overlap test here, while the
			// other brush checks use 1e-06.
			if (Overlaps(route, curve.Brush, -0.001)) return null;
			return route;
		}
	}
}

/*
 * Builds and filters candidate routes (Layer objects) for a curve, and separately splits document
 * overlay rows into routed groups. FindRoutes samples the curve at the fractions from
 * ComputeStepSizes and projects each sample onto the table's Left plane. At each sample it may try
 * a direct route (TryCreateDirectRoute), then runs a stepped search over two sides using
 * CreateRouteAtStep or BuildRoutesAlongSegment. Each of the three builders rejects candidates that
 * are not fully covered, that have a matching face, or that cross the shared node list. All
 * methods read global state from SharedState.Instance (Nodes, Config, Root), so results depend on
 * that state at call time.
 */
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

		/// <summary>
		/// Returns false when IsEnabled and the value is below the block's minimum positive extent,
		/// or when IsSmooth and the value is below Tension. For example, IsSmooth with Tension 2
		/// rejects 1.5. FindRoutes uses this to abandon the whole search for a thresholded owner
		/// bag.
		/// </summary>
		public static bool IsWithinLimits(this double value, Curve2 curve, LineOptions options) {
			Block2 block = curve.Block;
			if (options.IsEnabled && value < MinPositiveExtent(block)) return false;
			double tension = options.Tension;
			if (options.IsSmooth && value < tension) return false;
			return true;
		}

		/// <summary>
		/// Each of the four styles admits only directions strictly within a right angle of
		/// +/-Header or +/-Footer, so a direction exactly perpendicular to the reference is
		/// rejected. Any other style accepts every direction.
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

		/// <summary>
		/// Returns Style.Scale, raised to at least the minimum. For example, Scale 3 with minimum 5
		/// gives 5. FindRoutes uses the result as its step size.
		/// </summary>
		public static double ClampToMinimum(this Layer layer, double minimum) {
			return Math.Max(minimum, layer.Style.Scale);
		}

		public static Layer TryCreateDirectRoute(
			this Curve2 curve, double fraction, Vector3D point, double distance, LineOptions options) {
			// A Kind1 range setting is required; when the curve's axis is not Kind1, the setting's
			// context must also be valid.
			RangeSettings setting = FindByKind(curve.Block, SharedKindP.Kind1);
			if (setting == null) return null;
			if (curve.Axis != SharedKindA.Kind1 && !setting.Context.IsValid) return null;
			// The visible table compares End, otherwise Start. The length and the tension must
			// both reach 110% of the setting's bounds; with MaxValue 10 the length must be at
			// least 11.
			if (SharedState.Instance.Root.Root.IsVisible) {
				if (curve.End < setting.MaxValue * 1.1 || curve.Tension < setting.MinValue * 1.1) return null;
			} else {
				if (curve.Start < setting.MaxValue * 1.1 || curve.Tension < setting.MinValue * 1.1) return null;
			}

			// Fractions below 0.5 measure against the first vertex, others against the penultimate
			// one. A point closer than half of MinValue to that end is rejected.
			Vector3D endPoint = fraction < 0.5
				? GeometryExtensions3.FirstCashflow(curve.Curvature)
				: GetPenultimateVertex(curve.Curvature);
			double endDistance = GeometryExtensions3.Distance(point, endPoint);
			if (endDistance < setting.MinValue / 2d) return null;

			List<ShapeGroup> nodes = SharedState.Instance.Nodes;
			// Uses weight 0 and Kind1 placement; Rule is set only after every check passes.
			Layer route = BuildCandidate(curve, 0d, point, distance, options, SharedKindL.Kind1);
			if (route == null || !IsFullyCovered(route) || HasMatchingFace(route) || Crosses(route, nodes, false))
				return null;
			route.Rule = SharedKindL.Kind1;
			return route;
		}

		public static List<Layer> BuildRoutesAlongSegment(
			this Curve2 curve, Vector3D origin, LineSegment segment, Vector3 direction, int step, double distance,
			double clearance, LineOptions options, SharedKindL placement) {
			KindEquality match = new KindEquality();
			match.Kind = placement;
			// With no setting of the placement kind, an empty list is returned rather than null.
			RangeSettings setting = curve.Block.Items.FirstOrDefault(match.HasKind);
			if (setting == null) return new List<Layer>();

			double width = options.Render.Width;
			List<Layer> routes = new List<Layer>();
			List<ShapeGroup> nodes = SharedState.Instance.Nodes;
			foreach (Vector3 candidateDirection in GetDirectionVectors(width, direction)) {
				double angle = GeometryExtensions3.AcuteVectorAngle(candidateDirection, curve.Weight);
				// Skips directions nearly parallel to curve.Weight, which also keeps the division
				// in the weight formula away from zero.
				if (angle < 1e-06) {
					continue;
				}

				// The ray runs clearance*100 from the origin; the candidate is anchored where it
				// meets the segment, and a miss skips the direction.
				LineSegment ray = new LineSegment { First = origin, Second = origin + candidateDirection * clearance * 100d };
				Vector3D hit = GeometryExtensions3.IntersectionPoint(ray, segment, false, 1e-06, 1e-06);
				if (hit == null) {
					continue;
				}

				foreach (Vector3 axis in GetAxisVectors(width, candidateDirection)) {
					// Smaller angles give larger weights. With step 0, an angle of PI/2 gives 3
					// and an angle of PI/4 gives 4.
					double weight = 2 + step + Math.PI / 2 / angle;
					Layer route = BuildCandidate(curve, weight, hit, distance, options, match.Kind);
					if (route == null) {
						continue;
					}

					PathExtensions.ApplyOffsetDelta(route, segment, axis, candidateDirection, hit, ray, width, options, origin,
						match.Kind);
					// With zero width, only the endpoints are set. A width of -1 also skips the
					// connector computation.
					if (width == 0d) {
						PathExtensions.SetRouteEndpoints(route, null, origin, null);
					} else {
						if (options.Render.Width != -1d) {
							// The connector runs from the closest ray intersection to the first
							// point where that leg meets the route's Root polyline. A degenerate
							// leg or no intersection drops the candidate.
							route.Style.Extent = FindClosestIntersection(route, ray, hit);
							if (GeometryExtensions3.Distance(route.Style.Extent, route.Style.Start) < 1e-06) {
								continue;
							}

							LineSegment leg = new LineSegment { First = route.Style.Extent, Second = route.Style.Start };
							Vector3D endPoint = GeometryExtensions3.IntersectPolyline(route.Style.Root, leg, false, 1e-06)
								.FirstOrDefault();
							if (endPoint == null) {
								continue;
							}

							route.Style.EndPoint = endPoint;
							route.Style.Connector = new LineSegment { First = route.Style.Extent, Second = route.Style.EndPoint };
							route.Style.Marker = GeometryExtensions3.BoundsOfPointPair(route.Style.Connector);
						}

						PathExtensions.SetRouteEndpoints(route, null, origin, null);
					}

					// Here a candidate is kept only if it does cross curve.Brush;
					// CreateRouteAtStep applies the opposite rule.
					if (!Crosses(route, curve.Brush, 1e-06)) {
						continue;
					}

					if (IsFullyCovered(route) && !HasMatchingFace(route) && !Crosses(route, nodes, false))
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
			// The step must stay below the configured MaxSteps. A Kind2 range setting is required.
			if (step >= maxSteps) return null;

			RangeSettings setting = FindByKind(curve.Block, SharedKindP.Kind2);
			if (setting == null) return null;

			bool isKind1 = curve.Axis == SharedKindA.Kind1;
			// A two-corner curve on a non-Kind1 axis with an invalid context logs a warning naming
			// the render description and yields null.
			if (!isKind1 && !setting.Context.IsValid && curve.Curvature.Corners.Count == 2) {
				Logger.Warn(StringTable.WarningPrefix() + options.Render.Description + StringTable.WarningSuffix());
				return null;
			}

			double depth = options.Render.Depth;
			Table table = SharedState.Instance.Root.Root;
			double length = table.IsVisible ? curve.End : curve.Start;
			Layer route = null;
			if (setting.Context.IsValid) {
				// Example: length 8, MaxValue 4, NaN depth gives 4 + 2 + min(2, 1) = 7. Then
				// stepSize 3 at step 2 adds 6, for 13 along the normalized direction.
				double offset = length / 2d + setting.MaxValue / 2d;
				if (double.IsNaN(depth)) offset += Math.Min(length / 4d, setting.MaxValue / 4d);
				else offset += depth;
				offset += stepSize * step;
				Vector3 shift = GeometryExtensions2.Normalize(direction) * offset;
				Vector3D point = origin + shift;
				route = BuildCandidate(curve, 0d, point, distance, options, SharedKindL.Kind4);
			} else {
				// Without a valid context the offset is depth plus half the length, and the step
				// plays no part.
				Vector3D point = origin + GeometryExtensions2.Normalize(direction) * (depth + length / 2d);
				route = BuildCandidate(curve, 0d, point, distance, options, SharedKindL.Kind4);
				if (route != null) {
					// Picks the link whose vector from its first point to the route start is most
					// aligned with the direction. ShiftRoute then uses that vector with -1, but
					// only when MaxOffsetDistance is not NaN.
					Vector3 closest = null;
					double smallestAngle = double.MaxValue;
					foreach (LineSegment edge in route.Style.Links) {
						Vector3 toOrigin = route.Style.Start - edge.First;
						double angle = GeometryExtensions3.VectorAngle(toOrigin, direction);
						if (angle < smallestAngle) {
							smallestAngle = angle;
							closest = toOrigin;
						}
					}

					double maxOffset = MaxOffsetDistance(route.Style.Links, segment, direction, true);
					if (!double.IsNaN(maxOffset)) PathExtensions.ShiftRoute(route, -1d, closest, null, true);
				}
			}

			List<ShapeGroup> nodes = SharedState.Instance.Nodes;
			if (route == null || !IsFullyCovered(route) || HasMatchingFace(route) || Crosses(route, nodes, false))
				return null;
			// Any crossing of the curve's brush, at tolerance -0.001, rejects the route.
			if (Crosses(route, curve.Brush, -0.001)) return null;
			return route;
		}

		/// <summary>
		///     This method finds all possible routes along the given curve
		/// </summary>
		/// <param name="curve">The curve along which the routes are placed</param>
		/// <param name="options">Route options from the UI</param>
		/// <param name="placement">The placement kind of the routes</param>
		/// <param name="direction">
		///     A direction which has to be taken by the potential route instead of the defined one
		/// </param>
		public static List<Layer> FindRoutes(
			this Curve2 curve, LineOptions options,
			SharedKindL placement, Vector3 direction = null) {
			// The state carries the placement key and the curve; its predicates IsOtherKey,
			// IsInRange and IsBelowThreshold filter readings and routes below.
			CandidateState state = new CandidateState();
			state.Key = placement;
			state.Range = curve;
			Reading[] readings = state.Range.Block.Items.Select(DelegateCache.Instance2.ReadingOf).ToArray();
			// With a forced direction and no reading of this key, the result is null rather than
			// an empty list, so callers must handle both.
			if (direction != null && readings.All(state.IsOtherKey)) {
				return null;
			}

			Table table = SharedState.Instance.Root.Root;
			Viewport2 config = SharedState.Instance.Config;
			int maxCount = config.Source.Limits.MaxCount;
			SharedKindJ kind = config.Source.Mode;
			// Range mode selects the IsInRange filter instead of IsBelowThreshold in the
			// forced-direction, Kind0 branch.
			bool inRangeMode = kind == SharedKindJ.Kind2 || kind == SharedKindJ.Kind3;
			List<Layer> routes = new List<Layer>();
			// Each sample's distance to this projected midpoint (fraction 0.5) is passed to every
			// builder.
			Vector3D midPoint = GeometryExtensions2.ProjectPointOntoPlane(
				GeometryExtensions3.PointAt(state.Range.Curvature, 0.5), table.Left);
			List<double> steps = ComputeStepSizes(state.Range, config);
			if (steps == null) return routes;

			// A thresholded owner bag whose threshold fails IsWithinLimits ends the search with an
			// empty list.
			if (SharedState.Instance.Owners.TryGetValue(state.Range.Brush, out BagContainer bag)
				&& bag is ThresholdedBag thresholded
				&& !IsWithinLimits(thresholded.Threshold, state.Range, options)) {
				return routes;
			}

			// stepSize starts at 0 and is shared across all fractions and steps. It is fixed by
			// the first found route or by first.MaxValue, and persists for later samples.
			double stepSize = 0d;
			RangeSettings first = state.Range.Block.Items.First();
			double halfWidth = OrderSideBounds(first, GetPathDirection(state.Range.Curvature)).Second / 2d;
			double clearance = GetMinimumClearance(state.Range, options, first);
			// These caches are filled by GetOrCreateLayer for two-corner curves and reused across
			// fractions.
			List<List<LineSegment>> layerSegments = new List<List<LineSegment>>();
			List<List<Vector3>> layerDirections = new List<List<Vector3>>();
			int stepCount = config.Source.Limits.StepCount;
			foreach (double fraction in steps) {
				PointProximity proximity = new PointProximity();
				// The check is strict and runs only before each fraction and step, and one step
				// may add several routes, so the count can end above maxCount.
				if (routes.Count > maxCount) {
					break;
				}

				proximity.Reference = GeometryExtensions2.ProjectPointOntoPlane(
					GeometryExtensions3.PointAt(state.Range.Curvature, fraction), table.Left);
				// Skips samples that did not project, are not fully covered, or are already
				// reachable within 1e-6.
				if (proximity.Reference == null || !IsFullyCovered(proximity.Reference)
					|| IsReachable(proximity.Reference, state.Range, 1e-06)) {
					continue;
				}

				LineSegment startSegment;
				// A two-corner curve has a single period; otherwise the first period close to the
				// sample is used, and First throws if none is close.
				if (state.Range.Curvature.Corners.Count == 2)
					startSegment = GeometryExtensions3.ToPeriods(state.Range.Curvature).First();
				else
					startSegment = GeometryExtensions3.ToPeriods(state.Range.Curvature).First(proximity.IsCloseTo);
				double distance = GeometryExtensions3.Distance(proximity.Reference, midPoint);
				if (direction == null && Lookup(options.Render, SharedKindP.Kind1) != null) {
					Layer directRoute = TryCreateDirectRoute(state.Range, fraction, proximity.Reference, distance, options);
					if (directRoute != null) {
						bool blocked = false;
						// On a visible table with invalid segments, the direct route is dropped
						// only when the config is active and the route crosses the brush.
						if (table.IsVisible && !AllSegmentsValid(options))
							blocked = config.IsActive ? Crosses(directRoute, state.Range.Brush, 1e-06) : false;
						if (!blocked) routes.Add(directRoute);
					}
				}

				// The stepped search below runs only when at least one item passes IsNotDirectRange.
				if (!state.Range.Block.Items.Any(DelegateCache.Instance2.IsNotDirectRange)) {
					continue;
				}

				for (int step = 0; step < stepCount; step++) {
					if (routes.Count > maxCount) {
						break;
					}

					PairHolder<List<LineSegment>, List<Vector3>> layer = null;
					// Two-corner curves take precomputed per-side segments and directions.
					// Otherwise the side direction is the tangent crossed with +/-Border, and the
					// offset is max(halfWidth, clearance + step*stepSize). For example, 2, 1, 1.5
					// at step 2 gives 4.
					if (state.Range.Curvature.Corners.Count == 2) {
						layer = GetOrCreateLayer(state.Range, stepSize, step, clearance, layerSegments, layerDirections);
					}

					foreach (int side in new int[] { 0, 1 }) {
						LineSegment segment;
						Vector3 sideDirection;
						if (layer != null) {
							segment = layer.First[side];
							sideDirection = layer.Second[side];
						} else {
							Vector3 tangent = GeometryExtensions3.ValueAtFraction(state.Range.Curvature, fraction, 1e-06);
							Vector3 normal = side == 0 ? table.Border : -table.Border;
							sideDirection = GeometryExtensions3.Cross(tangent, normal);
							double offset = Math.Max(halfWidth, clearance + step * stepSize);
							segment = GeometryExtensions2.OffsetSideways(startSegment, offset, normal, false, 1e-06, 1e-06);
							segment.IsClosed = true;
						}

						if (!IsDirectionAllowed(sideDirection, options, table)) {
							continue;
						}

						// A forced direction only accepts sides pointing opposite it, within one
						// degree.
						if (direction != null
							&& Math.Abs(GeometryExtensions3.VectorAngle(sideDirection, direction) - Math.PI) > Math.PI / 180) {
							continue;
						}

						bool stepRouteTried = false;
						// At step 0 this route is added directly, and the flag keeps the branch
						// below from calling CreateRouteAtStep again for the same side.
						if (direction == null && options.Render.IsVisible && step == 0) {
							Layer stepRoute = CreateRouteAtStep(state.Range, proximity.Reference, distance, sideDirection, options,
								segment, stepSize, step);
							stepRouteTried = true;
							if (stepRoute != null) routes.Add(stepRoute);
						}

						List<Layer> found = new List<Layer>();
						if (direction != null && state.Range.Axis == SharedKindA.Kind0) {
							List<Layer> built = BuildRoutesAlongSegment(state.Range, proximity.Reference, segment, sideDirection,
								step, distance, clearance, options, state.Key);
							if (inRangeMode)
								found = built.Where(state.IsInRange).ToList();
							else
								found = built.Where(state.IsBelowThreshold).ToList();
							// This branch overwrites stepSize with the first item's MaxValue each
							// time it runs.
							stepSize = first.MaxValue;
						} else if (direction != null) {
							found = BuildRoutesAlongSegment(state.Range, proximity.Reference, segment, sideDirection, step,
								distance, clearance, options, state.Key);
						} else if (!stepRouteTried && (options.Render.Width == -1d
							|| options.Render.Segments.Any(DelegateCache.Instance2.IsTurnReading))) {
							// Later steps with no step size yet take it from the first route
							// collected so far.
							if (step > 0 && stepSize == 0d && routes.Any()) {
								stepSize = ClampToMinimum(routes.First(), halfWidth);
							}

							Layer route = CreateRouteAtStep(state.Range, proximity.Reference, distance, sideDirection, options,
								segment, stepSize, step);
							if (route != null) found.Add(route);
						} else {
							found = BuildRoutesAlongSegment(state.Range, proximity.Reference, segment, sideDirection, step,
								distance, clearance, options, state.Key);
						}

						if (!found.Any()) {
							continue;
						}

						routes.AddRange(found);
						// The first non-empty result fixes the step size when none is set.
						if (stepSize == 0d) stepSize = ClampToMinimum(found.First(), halfWidth);
					}
				}
			}

			// Candidates from every step and side are returned together, ordered by the key that
			// DelegateCache.Instance2.OrderWeight computes for each route.
			return routes.OrderBy(DelegateCache.Instance2.OrderWeight).ToList();
		}

		/// <summary>
		/// Routes each row of each overlay grid with the grid's target. Groups are collected into
		/// one flat list, and non-empty leftovers are wrapped in a CellList carrying that same
		/// target.
		/// </summary>
		public static PairHolder<List<List<Cell2>>, List<CellList>> SplitIntoGroups(this Document2 document) {
			List<List<Cell2>> groups = new List<List<Cell2>>();
			List<CellList> remainingLists = new List<CellList>();
			foreach (CellGrid grid in document.Overlays) {
				FlagOptions target = grid.Target;
				foreach (List<Cell> row in grid.Rows) {
					PairHolder<List<List<Cell2>>, List<Cell>> routed = Route(row, target, true);
					groups.AddRange(routed.First);
					List<Cell> remaining = routed.Second;
					if (remaining.Any()) {
						remainingLists.Add(new CellList { Cells = remaining, Target = target });
					}
				}
			}

			return new PairHolder<List<List<Cell2>>, List<CellList>> { First = groups, Second = remainingLists };
		}
	}
}

/*
 * Geometry helpers and cost scoring for placing routes. Candidate directions and parameter
 * sequences from GetDirectionVectors, GetCandidateAngles and Interleave feed the two route
 * builders. The builders create sections with CreateSection, shift them through PathExtensions,
 * and keep only those that pass the face, coverage and crossing checks. Cost methods sum a node's
 * non-NaN transform fields, each weighted by a configured page limit, and add the children of a
 * node with no Owner. Many methods read the root table and configuration from
 * SharedState.Instance, so that state must be set up before they run.
 */
namespace Routing;

#region Namespaces

using System.Collections.Generic;
using System.Linq;
using System;
using Geometry;
using App.Geometry;
using Configuration2;
using Diagram.Model;
using UnitConversions;
using ShapeGroup = Diagram.Model.ShapeGroup;

#endregion



public static partial class GeometryExtensions
{

	public static List<double> SymmetricSequence(this double center, double low, double high, double step)
	{
		// Swapping the bounds makes argument order irrelevant; the recursion runs at most once
		// because the swapped call has low <= high.
		if (low > high) return SymmetricSequence(center, high, low, step);

		List<double> upward = GenerateRange(center, high, step);
		List<double> downward = GenerateRange(low, center, step);
		// Interleave pairs elements by index and never emits second[0], so the reversed lower
		// range contributes from its index 1 onward, alternating with the upper range.
		downward.Reverse();
		return Interleave(upward, downward);
	}

	public static List<double> Interleave(this List<double> first, List<double> second)
	{
		List<double> result = new List<double>();
		// An empty first list has no head element, so the lists are swapped to make the nonempty
		// one the head; two empty lists give an empty result.
		if (!first.Any())
		{
			if (second.Any()) return Interleave(second, first);
			return result;
		}

		int shorter = System.Math.Min(first.Count, second.Count);
		int longer = System.Math.Max(first.Count, second.Count);
		// second[0] is never added. After first[0], elements alternate first[i], second[i] while
		// both lists have them. Example: first [5,6,7] and second [5,4] give 5, then 6 and 4, then
		// the tail 7, so [5,6,4,7].
		result.Add(first[0]);
		for (int i = 1; i < shorter; i++)
		{
			result.Add(first[i]);
			result.Add(second[i]);
		}

		// Starting at 1 or later keeps first[0] from being added twice when second is empty
		// (shorter is 0). The tail then comes from the longer list, so a nonempty first with an
		// empty second returns first's elements.
		for (int i = System.Math.Max(shorter, 1); i < longer; i++)
		{
			if (first.Count > second.Count) result.Add(first[i]);
			else result.Add(second[i]);
		}

		return result;
	}

	public static List<Vector3D> GetOutlinePoints(this Vector3D center, double width, double height, Vector3 right, Vector3 up,
		Vector3D origin)
	{
		// The outline lies in the plane through origin whose normal is right × up, so the center
		// is dropped onto that plane first.
		Pose plane = GeometryFactory.CreatePlaneRay(origin, GeometryExtensions3.Cross(right, up));
		// Corners run top-left, top-right, bottom-right, bottom-left. With unit vectors, width 4
		// and height 2, top-left sits 2 units against right and 1 unit along up from the projected
		// center.
		Vector3D topLeft = GeometryExtensions2.ProjectPointOntoPlane(center, plane) - right * width / 2d + up * height / 2d;
		Vector3D topRight = topLeft + right * width;
		Vector3D bottomRight = topRight - up * height;
		Vector3D bottomLeft = bottomRight - right * width;
		return new List<Vector3D> { topLeft, topRight, bottomRight, bottomLeft };
	}

	public static List<Vector3D> GetOutlinePoints(this Vector3D center, double width, double height, Table table)
	{
		// The table's Header and Footer act as right and up, and the plane is the table's Left
		// pose.
		Vector3 right = table.Header;
		Vector3 up = table.Footer;
		Vector3D topLeft = GeometryExtensions2.ProjectPointOntoPlane(center, table.Left) - right * width / 2d + up * height / 2d;
		Vector3D topRight = topLeft + right * width;
		Vector3D bottomRight = topRight - up * height;
		Vector3D bottomLeft = bottomRight - right * width;
		return new List<Vector3D> { topLeft, topRight, bottomRight, bottomLeft };
	}

	public static List<Vector3D> GetCornerPoints(this Vector3D first, Vector3D second, Table table)
	{
		// A null input point, or a corner that FindIntersection cannot produce, makes the whole
		// result null rather than a partial list.
		if (first == (Vector3D) null || second == (Vector3D) null) return null;

		BoundingBox box = GeometryExtensions3.BoundsOfBoxes(new List<Vector3D> { first, second });
		Vector3D min = GeometryExtensions2.ProjectPointOntoPlane(box.Min, table.Left);
		Vector3D max = GeometryExtensions2.ProjectPointOntoPlane(box.Max, table.Left);
		Vector3D cornerA = FindIntersection(min, max, table.Footer, -table.Header);
		Vector3D cornerB = FindIntersection(min, max, table.Header, -table.Footer);
		if (cornerA == (Vector3D) null || cornerB == (Vector3D) null) return null;
		// min and max sit at opposite positions, with the two computed corners between them.
		return new List<Vector3D> { min, cornerA, max, cornerB };
	}

	public static List<Vector3D> GetBoxCorners(this Vector3D first, Vector3D second)
	{
		BoundingBox box = GeometryExtensions3.BoundsOfBoxes(new List<Vector3D> { first, second });
		Vector3D min = box.Min;
		Vector3D max = box.Max;
		// X varies fastest, then Y, then Z. Index i takes the max on X for bit 0, on Y for bit 1
		// and on Z for bit 2, so index 5 (binary 101) is max X, min Y, max Z.
		return new List<Vector3D>
		{
			new Vector3D { X = min.X, Y = min.Y, Z = min.Z },
			new Vector3D { X = max.X, Y = min.Y, Z = min.Z },
			new Vector3D { X = min.X, Y = max.Y, Z = min.Z },
			new Vector3D { X = max.X, Y = max.Y, Z = min.Z },
			new Vector3D { X = min.X, Y = min.Y, Z = max.Z },
			new Vector3D { X = max.X, Y = min.Y, Z = max.Z },
			new Vector3D { X = min.X, Y = max.Y, Z = max.Z },
			new Vector3D { X = max.X, Y = max.Y, Z = max.Z }
		};
	}

	public static App.Contracts3.PairHolder<List<LineSegment>, List<Vector3>> GetOrCreateLayer(this Diagram.Model.Curve2 curve,
		double offset, int index, double spacing, List<List<LineSegment>> layers, List<List<Vector3>> directions)
	{
		List<LineSegment> segments;
		List<Vector3> layerDirections;
		// layers and directions are parallel caches keyed by index; on a hit, curve, offset and
		// spacing are ignored.
		if (layers.Count > index)
		{
			segments = layers[index];
			layerDirections = directions[index];
		}
		else
		{
			layerDirections = GetOppositeDirections(curve);
			segments = BuildOffsetPoints(curve, index, offset, spacing);
			// The new layer lands at position layers.Count. A later lookup finds it under this
			// index only if index equalled layers.Count, so requesting indices in order 0, 1, 2
			// keeps the caches aligned.
			layers.Add(segments);
			directions.Add(layerDirections);
		}

		return new App.Contracts3.PairHolder<List<LineSegment>, List<Vector3>> { First = segments, Second = layerDirections };
	}

	public static Vector3[] GetDirectionVectors(this double angle, Vector3 axis = null)
	{
		// A zero angle with an explicit axis yields just that axis; zero with a null axis falls
		// through to the four-direction path.
		if (angle == 0d && axis != (Vector3) null)
		{
			return new[] { GeometryExtensions2.Normalize(axis) };
		}

		Table table = SharedState.Instance.Root.Root;
		if (angle == 90d)
		{
			return table.Items;
		}

		Vector3 normal = table.Border;
		Vector3 baseDirection = table.Header;
		double radians = DoubleUnitExtensions.ConvertAngle5To14(angle);
		// The table Header is rotated about the Border normal and its negation, by the converted
		// angle and by its supplement. For example, PI/6 gives rotations of PI/6 and 5PI/6 each
		// way.
		double supplement = System.Math.PI - radians;
		Vector3 first = GeometryExtensions2.Normalize(GeometryExtensions2.RotateAroundAxis(baseDirection, radians, normal));
		Vector3 second = GeometryExtensions2.Normalize(GeometryExtensions2.RotateAroundAxis(baseDirection, radians, -normal));
		Vector3 third = GeometryExtensions2.Normalize(GeometryExtensions2.RotateAroundAxis(baseDirection, supplement, normal));
		Vector3 fourth = GeometryExtensions2.Normalize(GeometryExtensions2.RotateAroundAxis(baseDirection, supplement, -normal));
		return new[] { first, second, third, fourth };
	}

	public static List<Vector3D> GetOutlinePoints(this Vector3D center, double width, double height, Vector3 right, Vector3 up)
	{
		// The root table's Left location serves as the plane origin, so SharedState.Instance must
		// hold a root first.
		Vector3D origin = SharedState.Instance.Root.Root.Left.Location;
		return GetOutlinePoints(center, width, height, right, up, origin);
	}

	public static double ComputeTertiaryCost(this ElementNode node)
	{
		TertiaryAccumulator accumulator = new TertiaryAccumulator();
		PageLimits limits = SharedState.Instance.Config.Target;
		// Only width and height count here. A NaN field is skipped rather than poisoning the sum,
		// so a node whose fields are both NaN scores 0 before its children are added.
		accumulator.Total = 0d;
		if (!double.IsNaN(node.Transform.Width)) accumulator.Total = accumulator.Total + limits.MinWidth * node.Transform.Width;
		if (!double.IsNaN(node.Transform.Height)) accumulator.Total = accumulator.Total + limits.MaxHeight * node.Transform.Height;
		if (node.Owner == null) node.Children.ForEach(accumulator.AccumulateVolume);
		return accumulator.Total;
	}

	public static List<double> GetCandidateAngles(this LineSegment segment, Cell cell, RangeSettings settings, Table table,
		FlagOptions options)
	{
		// The results are parameters along the segment, not angles; the search starts at the
		// parameter of the anchor's foot point on the segment.
		Vector3D foot = GeometryExtensions2.ProjectPointOntoLine(cell.Anchor, segment);
		double start = GeometryExtensions3.ProjectOntoSegment(segment, foot, 1e-06);
		if (options.IsHighlighted) return new List<double> { start };

		double size = settings.MinValue;
		// A segment whose direction makes more than PI/2 with the table Header uses MaxValue as
		// the step size.
		if (GeometryExtensions3.AcuteVectorAngle(GeometryExtensions3.UnitEdgeVector(segment, 1e-06), table.Header) > System.Math.PI / 2d)
			size = settings.MaxValue;
		Viewport2 viewport = SharedState.Instance.Config;
		double scale = viewport.Source.Display.Scale;
		// The step turns a size into a fraction of the segment: size 10, scale 2 and length 50
		// give 10 / 2 / 50 = 0.1.
		double step = size / scale / GeometryExtensions3.SegmentLength(segment);
		List<double> forward = GenerateRange(start, 1d, step);
		List<double> backward = GenerateRange(start, 0d, step);
		// The range toward 1 leads, so Interleave alternates forward and backward values and never
		// emits backward[0].
		return Interleave(forward, backward);
	}

	public static List<(Vector3, LineSegment)> CreateCandidatePairs(this Cell cell, FlagOptions options)
	{
		double angle = options.Render.Floor;
		Pose plane = SharedState.Instance.Root.Root.Left;
		List<(Vector3, LineSegment)> pairs = new List<(Vector3, LineSegment)>();
		// Floor values of -1 and 0 both yield no candidates.
		if (angle != -1d && !(angle == 0d))
		{
			foreach (Vector3 direction in GetDirectionVectors(angle, null))
			{
				// Each candidate pairs a direction with a 300-unit segment running along it from
				// the anchor, after the anchor is projected onto the root Left plane.
				LineSegment segment = new LineSegment
				{
					First = GeometryExtensions2.ProjectPointOntoPlane(cell.Anchor, plane),
					Second = GeometryExtensions2.ProjectPointOntoPlane(cell.Anchor, plane) + direction * 300d
				};
				pairs.Add((direction, segment));
			}
		}

		return pairs;
	}

	public static double ComputeCost(this ElementNode node, SharedKindN kind = SharedKindN.Kind0)
	{
		// Any kind other than Kind0, Kind1 or Kind2 gives NaN.
		if (kind == SharedKindN.Kind0) return ComputePrimaryCost(node);
		if (kind == SharedKindN.Kind1) return ComputeTertiaryCost(node);
		if (kind == SharedKindN.Kind2) return ComputeSecondaryCost(node);
		return double.NaN;
	}

	public static double ComputeSecondaryCost(this ElementNode node)
	{
		AreaAccumulator accumulator = new AreaAccumulator();
		PageLimits limits = SharedState.Instance.Config.Target;
		accumulator.Total = 0d;
		// Weight and Density are both weighted by MaxWidth. Children are added through
		// AccumulateArea, and there are no subtype terms.
		if (!double.IsNaN(node.Transform.Width)) accumulator.Total = accumulator.Total + limits.MinWidth * node.Transform.Width;
		if (!double.IsNaN(node.Transform.Height)) accumulator.Total = accumulator.Total + limits.MaxHeight * node.Transform.Height;
		if (!double.IsNaN(node.Transform.Depth)) accumulator.Total = accumulator.Total + limits.MinHeight * node.Transform.Depth;
		if (!double.IsNaN(node.Transform.Weight)) accumulator.Total = accumulator.Total + limits.MaxWidth * node.Transform.Weight;
		if (!double.IsNaN(node.Transform.Density)) accumulator.Total = accumulator.Total + limits.MaxWidth * node.Transform.Density;
		if (node.Owner == null) node.Children.ForEach(accumulator.AccumulateArea);
		return accumulator.Total;
	}

	public static double ComputePrimaryCost(this ElementNode node)
	{
		LengthAccumulator accumulator = new LengthAccumulator();
		accumulator.Total = 0d;
		PageLimits limits = SharedState.Instance.Config.Target;
		if (!double.IsNaN(node.Transform.Width)) accumulator.Total = accumulator.Total + node.Transform.Width * limits.MinWidth;
		if (!double.IsNaN(node.Transform.Height)) accumulator.Total = accumulator.Total + node.Transform.Height * limits.MaxHeight;
		if (!double.IsNaN(node.Transform.Depth)) accumulator.Total = accumulator.Total + node.Transform.Depth * limits.MinHeight;
		if (!double.IsNaN(node.Transform.Weight)) accumulator.Total = accumulator.Total + node.Transform.Weight * limits.MaxWidth;
		if (!double.IsNaN(node.Transform.Density)) accumulator.Total = accumulator.Total + node.Transform.Density * limits.MaxWidth;

		// Only the first matching subtype adds its two extra terms; other node types contribute
		// just the five shared terms.
		if (node is Cell2 cell)
		{
			if (!double.IsNaN(cell.Energy)) accumulator.Total = accumulator.Total + cell.Energy * limits.StepX;
			if (!double.IsNaN(cell.Heat)) accumulator.Total = accumulator.Total + cell.Heat * limits.StepY;
		}
		else if (node is Layer layer)
		{
			if (!double.IsNaN(layer.Opacity)) accumulator.Total = accumulator.Total + layer.Opacity * limits.Padding;
			if (!double.IsNaN(layer.Thickness)) accumulator.Total = accumulator.Total + layer.Thickness * limits.Spacing;
		}
		else if (node is Transform2 transform)
		{
			if (!double.IsNaN(transform.Rotation)) accumulator.Total = accumulator.Total + transform.Rotation * limits.Columns;
			if (!double.IsNaN(transform.Pitch)) accumulator.Total = accumulator.Total + transform.Pitch * limits.Margin;
		}

		if (node.Owner == null) node.Children.ForEach(accumulator.AccumulateLength);
		return accumulator.Total;
	}

	public static Metrics4 ToMetrics(this ElementNode node, double primary = -1d)
	{
		double left = primary;
		// -1 means "not supplied", so a primary cost of exactly -1 is recomputed.
		if (left == -1d)
		{
			left = ComputeCost(node, SharedKindN.Kind0);
		}

		// Right and Bottom copy Weight and Density unweighted, NaN included.
		return new Metrics4
		{
			Left = left,
			Right = node.Transform.Weight,
			Bottom = node.Transform.Density,
			Top = ComputeCost(node, SharedKindN.Kind2),
			Scale = ComputeCost(node, SharedKindN.Kind1)
		};
	}
	public static ValueBuckets ToSnapshot(this List<ElementNode> nodes)
	{
		// Values and Buckets are parallel arrays: entry i of each comes from nodes[i].
		return new ValueBuckets
		{
			Values = nodes.Select<ElementNode, double>(DelegateCache.Instance2.CostOf).ToArray(),
			Buckets = nodes.Select<ElementNode, HashSet<ISharedSettings>>(DelegateCache.Instance2.ItemSetOf).ToArray()
		};
	}

	public static double ComputeCost(this List<ElementNode> nodes)
	{
		// An empty list sums to 0.
		return nodes.Select<ElementNode, double>(DelegateCache.Instance2.CostOfB).Sum();
	}
	public static bool IsPointBlocked(this ElementNode node, Vector3D point)
	{
		MembershipCheck check = new MembershipCheck();
		check.Reference = point;
		// For a node with no Owner, the point is blocked if any child contains it; that node's own
		// style is not checked.
		if (node.Owner == null)
		{
			return node.Children.Any(check.IsContained);
		}

		// The ring test runs only when the point intersects Style.Cursor.
		if (GeometryExtensions3.Intersects(check.Reference, node.Style.Cursor, 1e-06))
		{
			if (IsInsideRingDefault(node.Style.Root, new List<Vector3D> { check.Reference }, true, 1e-06)) return true;
		}

		// When Focus is set and intersected, a point lying on Edge or on Connector counts as
		// blocked; a null segment is skipped.
		if (node.Style.Focus != null && GeometryExtensions3.Intersects(check.Reference, node.Style.Focus, 1e-06))
		{
			LineSegment baseSegment = node.Style.Edge;
			if (baseSegment != null && IsPointOnSegment(check.Reference, baseSegment, 1e-06)) return true;
			LineSegment secondarySegment = node.Style.Connector;
			if (secondarySegment != null && IsPointOnSegment(check.Reference, secondarySegment, 1e-06)) return true;
		}

		return false;
	}

	public static bool AllSegmentsValid(this OptionsBase options)
	{
		// All returns true for an empty segment list.
		return options.Render.Segments.All(DelegateCache.Instance2.IsValidReading);
	}

	public static Vector3D FindClosestIntersection(this ElementNode node, LineSegment region, Vector3D reference)
	{
		ClosestIntersectionFinder finder = new ClosestIntersectionFinder();
		finder.Model = node;
		finder.Region = region;
		finder.Reference = reference;
		Table table = SharedState.Instance.Root.Root;
		// Each root table direction is projected into the region, and projections failing
		// IsValidDistance are dropped. The one nearest the reference wins, or null results when
		// none remain.
		List<Vector3D> projected = table.Items.Select<Vector3, Vector3D>(finder.ProjectToRegion).ToList();
		return projected.Where(finder.IsValidDistance).OrderBy(finder.MeasureDistanceToReference).FirstOrDefault();
	}

	public static List<Cell2> BuildRoutes(this Cell ba, int bb, List<LineSegment> bc, FlagOptions bd,
		SharedKindO be)
	{
		// Without range settings for the category, no routes are built.
		RangeSettings bf = FindByKind(ba.Block, ToCategory(be));
		if (bf == null) return new List<Cell2>();
		Table bg = SharedState.Instance.Root.Root;
		List<ShapeGroup> bh = SharedState.Instance.Nodes;
		List<Cell2> bi = new List<Cell2>();
		foreach ((Vector3, LineSegment) bn in CreateCandidatePairs(ba, bd))
		{
			Vector3D bo = null;
			Vector3 bq = null;
			Vector3 br = bn.Item1;
			LineSegment bs = bn.Item2;
			// Only the first segment the ray hits is used; its direction bq later chooses the
			// shift axis.
			foreach (LineSegment bv in bc)
			{
				bo = GeometryExtensions3.IntersectionPoint(bs, bv, false, 1e-06, 1e-06);
				if (bo != (Vector3D) null)
				{
					bq = GetLineDirection(bv);
					break;
				}
			}

			if (bo == (Vector3D) null)
			{
				continue;
			}

			double bt = bd.Render.Floor;
			foreach (Vector3 ca in GetAxisVectors(bt, br))
			{
				double cb = 0d;
				// cb is the angle to Origin7, or 0 when Origin7 is null.
				if (ba.Origin7 != (Vector3) null)
					cb = GeometryExtensions3.AcuteVectorAngle(br, ba.Origin7);
				Cell2 cc = CreateSection(ba, bd, bo, bb, cb, null, be);
				if (cc == null)
				{
					continue;
				}

				double cd = ResolveSpacing(bd.Render, bf);
				// The shift magnitude is three quarters of the larger of MinValue and the resolved
				// spacing; MinValue 8 and spacing 12 give 9.
				double ce = System.Math.Max(bf.MinValue, cd) * 0.75;
				Vector3 cf;
				// When the axis is parallel to the hit segment (CompareDirection returns 1, or the
				// angle is below 1e-6), the route moves along the axis. Otherwise it moves along
				// the candidate direction projected onto Header.
				double cg = GeometryExtensions3.AcuteVectorAngle(bq, ca);
				if (GeometryExtensions3.CompareDirection(bq, ca, 1e-06) == 1) cg = 0d;
				if (cg < 1e-06)
					cf = ca * ce;
				else cf = GeometryExtensions2.Normalize(GeometryExtensions2.ProjectVectorOntoVector(br, bg.Header)) * ce;
				// A further half-width is added along the candidate direction: half of MinValue
				// when that direction lines up with Header, half of MaxValue otherwise.
				if (GeometryExtensions3.AcuteVectorAngle(br, bg.Header) < 1e-06)
					cf += br * bf.MinValue / 2d;
				else cf += br * bf.MaxValue / 2d;
				PathExtensions.ShiftRoute(cc, bt, cf, null, true);
				// The shifted route's new end is the point nearest bo among projections into the
				// candidate segment; without one, the route is dropped.
				Vector3D ch = FindClosestIntersection(cc, bs, bo);
				if (ch == (Vector3D) null)
				{
					continue;
				}

				PathExtensions.SetRouteEndpoints(cc, ch, GeometryExtensions2.ProjectPointOntoPlane(ba.Anchor, bg.Left), null);
				if (cc.Style.Edge == null)
				{
					continue;
				}

				// A route is kept only if it has no matching face, is fully covered and crosses
				// none of the shared node groups.
				if (HasMatchingFace((ElementNode) cc)) continue;
				if (IsFullyCovered(cc) && !Crosses(cc, bh, false))
					bi.Add(cc);
			}
		}

		return bi;
	}

	public static List<Cell2> BuildRoutesWithFallback(this Cell ba, int route_number, List<LineSegment> curves, FlagOptions project,
		SharedKindO profile)
	{
        List<Cell2> bf = new List<Cell2>();
		RangeSettings grid = FindByKind(ba.Block, ToCategory(profile));

        // If the profile's category has no settings, the Kind2 category is tried before returning
        // an empty list.
        if (grid == null) grid = FindByKind(ba.Block, ToCategory(SharedKindO.Kind2));
		if (grid == null) return bf;

        Table repo = SharedState.Instance.Root.Root;
		List<ShapeGroup> grids = SharedState.Instance.Nodes;

		foreach (LineSegment routecurve in curves)
		{
			// bq is reset for each curve and then set from the first section created on that
			// curve, so later sections on the same curve shift along that one direction.
			Vector3 bq = null;
			foreach (double bs in GetCandidateAngles(routecurve, ba, grid, repo, project))
			{
				Vector3D bt = GeometryExtensions3.PointAtParameter(routecurve, bs);
				if (IsReachable(bt, ba, 1e-06))
				{
					continue;
				}

				int bu = 0;
				Vector3 bv = GeometryExtensions2.Normalize(bt - ba.Anchor);
				Vector3 bw;
				Cell2 bx;
				double by;
				Vector3D bz;
				// bu first encodes orientation: 0 along Origin7, 1 along Origin7 × Border, 2
				// otherwise. It stays 0 when Origin7 is null.
				if (ba.Origin7 != (Vector3) null)
				{
					Vector3 cc = GeometryExtensions3.Cross(ba.Origin7, repo.Border);
					if (GeometryExtensions3.AcuteVectorAngle(bv, ba.Origin7) < 1e-06)
						bu = 0;
					else if (GeometryExtensions3.AcuteVectorAngle(bv, cc) < 1e-06)
						bu = 1;
					else bu = 2;
				}

				// Position is then added: +1 at parameter 0, +2 for any parameter other than 0 and
				// 0.5. For example, a direction along the cross product at parameter 0.25 gives 3.
				if (bs == 0d)
					bu++;
				else if (!(bs == 0.5))
					bu += 2;
				// The cell Extent goes to CreateSection and to the shift only when the grid
				// context is valid.
				bw = grid.Context.IsValid ? ba.Extent : null;
				bx = CreateSection(ba, project, bt, route_number, bu, bw, profile);
				if (bx == null)
				{
					continue;
				}

				if (bq == (Vector3) null)
					bq = GeometryExtensions2.Normalize(bt - ba.Anchor);

                by = MaxOffsetDistance(bx.Style.Links, routecurve, bq, false);
				// A NaN offset leaves the section unshifted.
				if (!double.IsNaN(by))
					PathExtensions.ShiftRoute(bx, project.Render.Floor, bq * by,
						bw, true);
				bz = GeometryExtensions2.ProjectPointOntoPlane(ba.Anchor, repo.Left);
				// Only the end is set, to the anchor on the root plane, together with the
				// candidate chosen by SelectClosestCandidate. Unlike BuildRoutes, no null Edge
				// check follows.
				PathExtensions.SetRouteEndpoints(bx, null, bz,
					SelectClosestCandidate(bx, bz));
				if (!HasMatchingFace((ElementNode) bx) && IsFullyCovered(bx) && !Crosses(bx, grids, false))
					bf.Add(bx);
			}
		}

		return bf;
	}
}

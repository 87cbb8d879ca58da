// Members of GeometryExtensions.11.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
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
	#region Get Extended Routes With Offset

	//===========================================
	// Get Routes
	//===========================================

	public static List<Cell2> BuildRoutes(this Cell ba, int bb, List<LineSegment> bc, FlagOptions bd,
		SharedKindO be)
	{
		RangeSettings bf = FindRangeSettings(ba.Block, ToCategory(be));
		if (bf == null) return new List<Cell2>();
		Table bg = SharedState.Instance.Root.Table;
		List<ShapeGroup> bh = SharedState.Instance.Nodes;
		List<Cell2> bi = new List<Cell2>();
		foreach ((Vector3, LineSegment) bn in CreateCandidatePairs(ba, bd))
		{
			Vector3D bo = null;
			Vector3 bq = null;
			Vector3 br = bn.Item1;
			LineSegment bs = bn.Item2;
			// The first boundary curve that the ray hits supplies both the hit point and the
			// reference direction.
			foreach (LineSegment bv in bc)
			{
				bo = GeometryExtensions3.IntersectionPoint(bs, bv, false, 1e-06, 1e-06);
				if (bo != (Vector3D) null)
				{
					bq = GetLineDirection(bv);
					break;
				}
			}

			// A ray that hits no boundary curve gives no route.
			if (bo == (Vector3D) null)
			{
				continue;
			}

			double bt = bd.Render.Angle;
			foreach (Vector3 ca in GetAxisVectors(bt, br))
			{
				double cb = 0d;
				if (ba.Origin7 != (Vector3) null)
					cb = GeometryExtensions3.AcuteVectorAngle(br, ba.Origin7);
				Cell2 cc = CreateSection(ba, bd, bo, bb, cb, null, be);
				if (cc == null)
				{
					continue;
				}

				double cd = ResolveSpacing(bd.Render, bf);
				// The base offset is the larger of the minimum range and the resolved spacing,
				// scaled by 0.75. For example, a minimum of 2 and a spacing of 4 give 4 * 0.75 =
				// 3.
				double ce = System.Math.Max(bf.MinValue, cd) * 0.75;
				Vector3 cf;
				double cg = GeometryExtensions3.AcuteVectorAngle(bq, ca);
				// A CompareDirection result of 1 forces the angle to zero, so this direction takes
				// the axis branch below even if the measured angle is not tiny.
				if (GeometryExtensions3.CompareDirection(bq, ca, 1e-06) == 1) cg = 0d;
				if (cg < 1e-06)
					cf = ca * ce;
				else cf = GeometryExtensions2.Normalize(GeometryExtensions2.ProjectVectorOntoVector(br, bg.Header)) * ce;
				// Directions aligned with the table header are pushed by half the minimum range.
				// All other directions are pushed by half the maximum range.
				if (GeometryExtensions3.AcuteVectorAngle(br, bg.Header) < 1e-06)
					cf += br * bf.MinValue / 2d;
				else cf += br * bf.MaxValue / 2d;
				PathExtensions.ShiftRoute(cc, bt, cf, null, true);
				// If the shifted route never crosses the ray, it is discarded.
				Vector3D ch = FindClosestIntersection(cc, bs, bo);
				if (ch == (Vector3D) null)
				{
					continue;
				}

				PathExtensions.SetRouteEndpoints(cc, ch, GeometryExtensions2.ProjectPointOntoPlane(ba.Anchor, bg.Left), null);
				// Routes left without a base segment after their endpoints are set are dropped.
				if (cc.Style.BaseSegment == null)
				{
					continue;
				}

				if (HasMatchingFace((ElementNode) cc)) continue;
				// A route is kept only if it is fully covered and does not duplicate an existing
				// node.
				if (IsFullyCovered(cc) && !IsDuplicate(cc, bh, false))
					bi.Add(cc);
			}
		}

		return bi;
	}

	//===========================================
	// Get Routes
	//===========================================

	public static List<Cell2> BuildRoutesWithFallback(this Cell ba, int route_number, List<LineSegment> curves, FlagOptions project,
		SharedKindO profile)
	{
        List<Cell2> bf = new List<Cell2>();
		RangeSettings grid = FindRangeSettings(ba.Block, ToCategory(profile));

        // If the profile has no range settings, the Kind2 settings are used instead. With neither,
        // the result is an empty list.
        if (grid == null) grid = FindRangeSettings(ba.Block, ToCategory(SharedKindO.Kind2));
		if (grid == null) return bf;

        Table repo = SharedState.Instance.Root.Table;
		List<ShapeGroup> grids = SharedState.Instance.Nodes;

		foreach (LineSegment routecurve in curves)
		{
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
				// The base index is 0 when the direction follows Origin7, 1 when it follows
				// Origin7 crossed with the border, and 2 otherwise. Without Origin7 it stays 0.
				if (ba.Origin7 != (Vector3) null)
				{
					Vector3 cc = GeometryExtensions3.Cross(ba.Origin7, repo.Border);
					if (GeometryExtensions3.AcuteVectorAngle(bv, ba.Origin7) < 1e-06)
						bu = 0;
					else if (GeometryExtensions3.AcuteVectorAngle(bv, cc) < 1e-06)
						bu = 1;
					else bu = 2;
				}

				// A parameter of 0 adds 1 to the index, and any parameter other than 0 or 0.5 adds
				// 2. For example, a cross-aligned direction (1) at parameter 0.25 becomes 3, while
				// the midpoint 0.5 keeps its base value.
				if (bs == 0d)
					bu++;
				else if (!(bs == 0.5))
					bu += 2;
				bw = grid.Context.IsValid ? ba.Extent : null;
				bx = CreateSection(ba, project, bt, route_number, bu, bw, profile);
				if (bx == null)
				{
					continue;
				}

				// The shift direction is fixed by the first accepted candidate on each curve. It
				// is reset to null for every curve, so later candidates on the same curve reuse
				// it.
				if (bq == (Vector3) null)
					bq = GeometryExtensions2.Normalize(bt - ba.Anchor);

                by = MaxOffsetDistance(bx.Style.Vertices, routecurve, bq, false);
				// A NaN offset means no shift distance was found, so the route keeps its position
				// and is still considered.
				if (!double.IsNaN(by))
					PathExtensions.ShiftRoute(bx, project.Render.Angle, bq * by,
						bw, true);
				bz = GeometryExtensions2.ProjectPointOntoPlane(ba.Anchor, repo.Left);
				PathExtensions.SetRouteEndpoints(bx, null, bz,
					SelectClosestCandidate(bx, bz));
				if (!HasMatchingFace((ElementNode) bx) && IsFullyCovered(bx) && !IsDuplicate(bx, grids, false))
					bf.Add(bx);
			}
		}

		return bf;
	}
	#endregion



}
}

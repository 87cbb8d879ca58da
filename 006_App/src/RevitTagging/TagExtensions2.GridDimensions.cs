using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using App.Codes;
using App.Slots;
using CurveHelpers;
using ElementHelpers;
using GeometryModel;
using SettingsModels;

namespace RevitTagging
{
    using Geometry = ItemOperations.Geometry;

    /// <summary>
    /// Grid dimensions in views: where the dimension lines of a group of parallel grids go (the
    /// leader specs and offsets, and the selector the specs sort the grid corners with).
    /// </summary>
    public static partial class TagExtensions2
    {
        private static List<TagLeader> BuildTagSpecs(List<(Grid, Curve)> gridsAndLocations, GridOptions options, View view, DirectionInfo leaderDirection)
        {
            GridBoundsSelector selector = new GridBoundsSelector();
            selector.View = view;
            bool showLabels = options.ShowLabels;
            bool showTicks = options.ShowTicks;
            bool snapToGrid = options.SnapToGrid;
            bool lockGrid = options.LockGrid;
            selector.SecondaryPlane = VectorConverter.ToDirection(selector.View.UpDirection);
            selector.Plane = VectorConverter.ToDirection(selector.View.RightDirection);

            BoundsInfo bounds = CurveMeasures.CombineBounds(gridsAndLocations
                .Select(selector.GetBounds)
                .Where(DelegateCache.DelegateTargets.HasBounds)
                .Select(DelegateCache.DelegateTargets.ToBoundsInfo)
                .ToList());
            List<TagLeader> leaders = new List<TagLeader>();
            // When no grid has usable bounds in this view, an empty list is returned and no tag
            // spec is made.
            if (bounds is null) return leaders;

            List<Candidate> corners = Geometry.GetCorners(bounds.GetMin(), bounds.GetMax());
            // A leader within 45 degrees of the view's right direction counts as horizontal; at
            // exactly 45 degrees it counts as vertical.
            bool isHorizontal = CurveMeasures.AngleBetween(leaderDirection, selector.Plane) < Math.PI / 4;
            if (isHorizontal)
            {
                if (showTicks)
                {
                    // Each flag adds at most one leader, at the extreme corner along the view
                    // axis, pointing outward from the grid bounds.
                    XYZ leftPoint = VectorConverter.ToXyz(corners.OrderBy(selector.ComputeAlongPlane).FirstOrDefault());
                    leaders.Add(new TagLeader(leftPoint, StatusCode.Closed, -VectorConverter.ToXyz(selector.Plane)));
                }
                if (snapToGrid)
                {
                    XYZ rightPoint = VectorConverter.ToXyz(corners.OrderByDescending(selector.ComputeAlongPlaneAlt).FirstOrDefault());
                    leaders.Add(new TagLeader(rightPoint, StatusCode.Draft, VectorConverter.ToXyz(selector.Plane)));
                }
            }
            else
            {
                if (lockGrid)
                {
                    XYZ bottomPoint = VectorConverter.ToXyz(corners.OrderBy(selector.ComputeAlongSecondary).FirstOrDefault());
                    leaders.Add(new TagLeader(bottomPoint, StatusCode.Void, -VectorConverter.ToXyz(selector.SecondaryPlane)));
                }
                if (showLabels)
                {
                    XYZ topPoint = VectorConverter.ToXyz(corners.OrderByDescending(selector.ComputeAlongSecondaryAlt).FirstOrDefault());
                    leaders.Add(new TagLeader(topPoint, StatusCode.Final, VectorConverter.ToXyz(selector.SecondaryPlane)));
                }
            }
            return leaders;
        }

        /// <summary>
        /// This uses the same 45-degree test as BuildTagSpecs, so the offset always matches the
        /// branch that chose the side.
        /// </summary>
        private static DirectionInfo ComputeLeaderOffset(GridOptions options, StatusCode side, DirectionInfo leaderDirection, DirectionInfo plane, DirectionInfo secondaryPlane)
        {
            bool isHorizontal = CurveMeasures.AngleBetween(leaderDirection, plane) < Math.PI / 4;
            if (isHorizontal)
            {
                // The offset is perpendicular to the leader; Draft and Final sides go along the
                // normal and the other sides go the opposite way, each scaled by its own option.
                DirectionInfo normal = CurveTransforms.Normalize(CurveMeasures.CrossProduct(plane, leaderDirection));
                if (side == StatusCode.Draft) return normal * options.RightOffset;
                else return -normal * options.TopOffset;
            }
            else
            {
                DirectionInfo normal = CurveTransforms.Normalize(CurveMeasures.CrossProduct(secondaryPlane, leaderDirection));
                if (side == StatusCode.Final) return normal * options.LeftOffset;
                else return -normal * options.BottomOffset;
            }
        }

	private sealed class GridBoundsSelector
	{
		public View View;

		public DirectionInfo Plane;

		public DirectionInfo SecondaryPlane;

		internal BoundingBoxXYZ GetBounds((Grid Grid, Curve Curve) pair)
		{
			return pair.Grid.get_BoundingBox(View);
		}

		internal double ComputeAlongPlane(Candidate candidate)
		{
			// Measured from the shared Candidate.Origin along the primary direction; the secondary
			// variants use SecondaryPlane.
			return CurveHelpers.CurveMeasures.MeasureAlong(Candidate.Origin, candidate, Plane);
		}

		internal double ComputeAlongPlaneAlt(Candidate candidate)
		{
			return CurveHelpers.CurveMeasures.MeasureAlong(Candidate.Origin, candidate, Plane);
		}

		internal double ComputeAlongSecondary(Candidate candidate)
		{
			return CurveHelpers.CurveMeasures.MeasureAlong(Candidate.Origin, candidate, SecondaryPlane);
		}

		internal double ComputeAlongSecondaryAlt(Candidate candidate)
		{
			return CurveHelpers.CurveMeasures.MeasureAlong(Candidate.Origin, candidate, SecondaryPlane);
		}
	}
    }
}

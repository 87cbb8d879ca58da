using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

using App.Codes;
using App.Slots;
using CurveHelpers;
using ElementHelpers;
using GeometryModel;
using ItemOperations;
using SettingsModels;
using Fentetor.Data;

namespace RevitTagging
{
    using Geometry = ItemOperations.Geometry;

	/// <summary>
	/// Column dimensions to grids.
	/// </summary>
	public static partial class TagHelpers
	{
		public static void CreateDimensions(this Document doc, View view, DimensionType dType, List<PointReferenceTag> dimInfos)
		{
			DirectionInfo up = VectorConverter.ToDirection(view.UpDirection);
			DirectionInfo right = VectorConverter.ToDirection(view.RightDirection);

			DimensionOptions innerRc = Fentetor.App.DimensionSettings;
			LeaderBuilder code = LeaderBuilder.Default;

			foreach (PointReferenceTag info in dimInfos)
			{
				List<Reference> refList = new List<Reference> { info.FaceReference };
				List<Candidate> uvs = new List<Candidate> { info.Anchor };
				GridOffset curve0 = info.Nearest.HorizontalOffset;
				GridOffset curve1 = info.Nearest.VerticalOffset;
				double xValue0 = CurveMeasures.Dot(Geometry.GetVector(curve0), right);
				double xValue1 = CurveMeasures.Dot(Geometry.GetVector(curve1), right);

				GridOffset rightCurve = curve0;
				Grid rightRef = info.Nearest.HorizontalGrid;
				GridOffset leftCurve = curve1;
				Grid leftRef = info.Nearest.VerticalGrid;
				// The two grids are ordered by how far their direction lies along the view's right
				// vector; the one with the larger dot product is treated as the right grid, the
				// other as the left.
				if (xValue0 < xValue1)
				{
					rightCurve = curve1;
					rightRef = info.Nearest.VerticalGrid;
					leftCurve = curve0;
					leftRef = info.Nearest.HorizontalGrid;
				}

				foreach (StatusCode xDir in GetXDirVisibles(innerRc))
				{
					GridOffset mainCurve = null;
					Reference staticRef = null;

					// Final and Void dimension against the right grid, Closed and Draft against
					// the left one. Any other status leaves mainCurve and staticRef null.
					if (xDir == StatusCode.Final || xDir == StatusCode.Void)
					{
						mainCurve = rightCurve;
						staticRef = new Reference(rightRef);
					}
					else if (xDir == StatusCode.Closed || xDir == StatusCode.Draft)
					{
						mainCurve = leftCurve;
						staticRef = new Reference(leftRef);
					}
					// Skip the side when the anchor, projected with the default leader builder,
					// already lies on the chosen grid line; a dimension from the grid to itself
					// would have zero length.
					if (TagExtensions3.IsOnCurve(CurveTransforms.Project(info.Anchor, code), mainCurve)) continue;

					Candidate position = GetDimensionPosition(uvs, innerRc, xDir, right, up);
					doc.CreateDimension(view, dType, refList, staticRef, mainCurve, position, uvs);
				}
			}
		}

		public static void CreateDimensions(this Document doc, View view, DimensionType dType, List<VerticalEdgeTag> dimInfos)
		{
			DirectionInfo up = VectorConverter.ToDirection(view.UpDirection);
			DirectionInfo right = VectorConverter.ToDirection(view.RightDirection);
			DimensionOptions innerRc = Fentetor.App.DimensionSettings;

			foreach (VerticalEdgeTag dimInfo in dimInfos)
			{
				// Elements with no nearest grids have nothing to dimension against.
				if (dimInfo.Nearest == null)
				{
					continue;
				}
				foreach (StatusCode xDir in GetXDirVisibles(innerRc))
				{
					(List<Candidate> uvList, List<Reference> referenceList) = dimInfo.GetSideCandidates(xDir, right, up);
					// Only anchors on the requested side of the element anchor get a dimension; a
					// side with none is skipped.
					if (uvList.Count == 0)
					{
						continue;
					}

					(Reference staticRef, GridOffset mainCurve) = innerRc.GetStaticReference(dimInfo, xDir, right, up);
					Candidate position = uvList.GetDimensionPosition(innerRc, xDir, right, up);

					List<Reference> dimensionRefs = new List<Reference>();
					// Anchors that already lie on the grid line are dropped, so a reference is
					// never dimensioned to the grid it coincides with. uvList keeps every anchor,
					// so the placement and direction still use all of them.
					for (int i = 0; i < uvList.Count; i++)
					{
						if (!TagExtensions3.IsOnCurve(VectorConverter.ToXyz(CurveTransforms.Project(uvList[i])), mainCurve))
						{
							dimensionRefs.Add(referenceList[i]);
						}
					}

					doc.CreateDimension(view, dType, dimensionRefs, staticRef, mainCurve, position, uvList);
				}
			}
		}

		private static (List<Candidate> UvList, List<Reference> ReferenceList) GetSideCandidates(this VerticalEdgeTag dimInfo, StatusCode direction, DirectionInfo right, DirectionInfo up)
		{
			List<Candidate> uvList = new List<Candidate>();
			List<Reference> referenceList = new List<Reference>();
			for (int i = 0; i < dimInfo.Anchors.Count; i++)
			{
				Candidate uv = dimInfo.Anchors[i];
				if (uv.IsOnSide(direction, dimInfo.Anchor, right, up))
				{
					uvList.Add(uv);
					referenceList.Add(dimInfo.References[i]);
				}
			}

			return (uvList, referenceList);
		}

		private static Dimension CreateDimension(this Document doc, View view, DimensionType dType, List<Reference> referenceList, Reference staticRef, GridOffset curve, Candidate position, List<Candidate> uvList)
		{
			// A position that lies on the grid line itself is rejected before any references are
			// collected.
			if (TagExtensions3.IsOnCurve(position, curve)) return null;
			ReferenceArray refArray = new ReferenceArray();
			if (staticRef != null)
				refArray.Append(staticRef);
			referenceList.ForEach(dimRef => refArray.Append(dimRef));
			// A dimension needs at least two references. An empty reference list with no grid
			// reference, or a lone reference, returns null.
			if (refArray.Size < 2) return null;

			DirectionInfo direction2 = null;
			// With a grid reference, or fewer than two anchors, the dimension line runs
			// perpendicular to the grid inside the view plane (grid direction crossed with the
			// view direction). Otherwise it follows the span from the first anchor to the last.
			if (staticRef != null || uvList.Count < 2) direction2 = CurveMeasures.CrossProduct(Geometry.GetVector(curve), VectorConverter.ToDirection(view.ViewDirection));
			else direction2 = uvList.First() - uvList.Last();

			double lengthTolerance = VectorConverter.FromInternalUnits(doc.Application.ShortCurveTolerance, SpecTypeId.Length);
			// A direction shorter than the application's short-curve tolerance cannot give a bound
			// line, so no dimension is made. Two anchors at the same point hit this case.
			if (CurveMeasures.GetLength(direction2) < lengthTolerance) return null;

			Line valLine = Line.CreateBound(VectorConverter.ToXyz(position), VectorConverter.ToXyz(position + direction2));
			try
			{
				return doc.Create.NewDimension(view, valLine, refArray, dType);
			}
			catch (Exception ex)
			{
				TagExtensions2.ReportError(ex, true);
				return null;
			}
		}

		private static Candidate GetDimensionPosition(this List<Candidate> uvList, DimensionOptions options, StatusCode direction, DirectionInfo right, DirectionInfo up)
		{
			// The spacing is first turned into feet and then into internal length units, so the
			// offset follows the project's units.
			double spacing = VectorConverter.FromInternalUnits(TagExtensions4.ProjectUnitsToFeet(options.Spacing), SpecTypeId.Length);
			// The line is placed at the mean of the anchors, pushed one spacing away from them:
			// Closed goes left, Draft right, Final up, Void down. For example, anchors at (0,0)
			// and (2,0) with a spacing of 1 give (1,-1) for Void.
			Candidate position = CurveMeasures.Average(uvList);
			if (direction == StatusCode.Closed)
			{
				position -= CurveTransforms.Normalize(right) * spacing;
			}
			else if (direction == StatusCode.Draft)
			{
				position += CurveTransforms.Normalize(right) * spacing;
			}
			else if (direction == StatusCode.Final)
			{
				position += CurveTransforms.Normalize(up) * spacing;
			}
			else if (direction == StatusCode.Void)
			{
				position -= CurveTransforms.Normalize(up) * spacing;
			}
			return position;
		}

		private static (Reference StaticRef, GridOffset Curve) GetStaticReference(this DimensionOptions options, VerticalEdgeTag dimInfo, StatusCode direction, DirectionInfo right, DirectionInfo up)
		{
			Reference staticRef = null;
			bool edgesToGrid = options.Style == ColumnDimensionStyle.EdgesToGrid;
			GridOffset curve = null;
			GridOffset curve0 = dimInfo.Nearest.HorizontalOffset;
			GridOffset curve1 = dimInfo.Nearest.VerticalOffset;
			DirectionInfo vector0 = Geometry.GetVector(curve0);
			DirectionInfo vector1 = Geometry.GetVector(curve1);
			if (direction == StatusCode.Closed || direction == StatusCode.Draft)
			{
				// For left/right sides the grid with the smaller dot product against the right
				// vector is picked, for up/down sides the smaller one against the up vector. The
				// same grid is used whatever the requested side.
				if (CurveMeasures.Dot(vector0, right) < CurveMeasures.Dot(vector1, right))
				{
					curve = dimInfo.Nearest.HorizontalOffset;
					// A grid reference is only added in EdgesToGrid style and only when the
					// nearest curve is a GeometryCurve; otherwise the dimension runs between the
					// edges alone.
					if (edgesToGrid && curve is GeometryCurve) staticRef = new Reference(dimInfo.Nearest.HorizontalGrid);
				}
				else
				{
					curve = dimInfo.Nearest.VerticalOffset;
					if (edgesToGrid && curve is GeometryCurve) staticRef = new Reference(dimInfo.Nearest.VerticalGrid);
				}
			}
			else if (direction == StatusCode.Final || direction == StatusCode.Void)
			{
				if (CurveMeasures.Dot(vector0, up) < CurveMeasures.Dot(vector1, up))
				{
					curve = dimInfo.Nearest.HorizontalOffset;
					if (edgesToGrid && curve is GeometryCurve) staticRef = new Reference(dimInfo.Nearest.HorizontalGrid);
				}
				else
				{
					curve = dimInfo.Nearest.VerticalOffset;
					if (edgesToGrid && curve is GeometryCurve) staticRef = new Reference(dimInfo.Nearest.VerticalGrid);
				}
			}
			return (staticRef, curve);
		}

		private static bool IsOnSide(this Candidate candidate, StatusCode direction, Candidate anchor, DirectionInfo right, DirectionInfo up)
		{
			// The comparisons are strict, so a candidate level with the anchor along that axis
			// belongs to no side.
			if (direction == StatusCode.Closed && CurveMeasures.SignedDistance(anchor, candidate, right) < 0d) return true;
			else if (direction == StatusCode.Draft && CurveMeasures.SignedDistance(anchor, candidate, right) > 0d) return true;
			else if (direction == StatusCode.Final && CurveMeasures.SignedDistance(anchor, candidate, up) > 0d) return true;
			else if (direction == StatusCode.Void && CurveMeasures.SignedDistance(anchor, candidate, up) < 0d) return true;
			else return false;
		}

		/// <summary>
		/// The list order Closed, Draft, Final, Void sets the order in which dimensions are created
		/// for each element.
		/// </summary>
		private static List<StatusCode> GetXDirVisibles(this DimensionOptions options)
		{
			List<StatusCode> directions = new List<StatusCode>();
			if (options.ShowSecondary)
			{
				directions.Add(StatusCode.Closed);
			}
			if (options.IsTagged)
			{
				directions.Add(StatusCode.Draft);
			}
			if (options.ShowPrimary)
			{
				directions.Add(StatusCode.Final);
			}
			if (options.IsHidden)
			{
				directions.Add(StatusCode.Void);
			}
			return directions;
		}
	}
}

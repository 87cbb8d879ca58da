/*
 * Places dimension strings across grid lines in one or more views. DimensionViews picks the target
 * views, reads the grids and the grid id map from GetSelectedGrids, and finds the dimension type
 * whose name equals the stored GridOptions label. It then calls DimensionView for each view inside
 * one shared transaction, collecting per-view errors and showing progress only for batches.
 * DimensionView groups the view's grids by direction through GroupGridsByAxis. For each group of
 * at least two grids it creates one dimension per leader from BuildTagSpecs.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;

using App.Strings;

using System.Collections.Generic;
using System.Linq;

using App.Slots;

using Grid = Autodesk.Revit.DB.Grid;
using Line = Autodesk.Revit.DB.Line;
using Transaction = Autodesk.Revit.DB.Transaction;
using App.Codes;
using KeyHelpers;
using ElementHelpers;
using GeometryModel;
using CurveHelpers;
using ItemOperations;
using SettingsModels;
using Preferences;

namespace RevitTagging
{
	public static partial class TagExtensions2
	{
		public static void DimensionViews(Autodesk.Revit.DB.Document document, List<Autodesk.Revit.DB.ElementId> viewIds = null)
		{
			// A null or empty list falls back to the active view alone.
			if (viewIds == null || viewIds.Count == 0)
				viewIds = new List<Autodesk.Revit.DB.ElementId>() { document.GetActiveView().Id };

			List<Grid> grids = document.GetSelectedGrids(out Dictionary<Autodesk.Revit.DB.ElementId, Autodesk.Revit.DB.ElementId> gridMap);
			// With no grids, a dialog is shown and the method returns before any transaction is
			// opened.
			if (grids.Count == 0)
			{
				Autodesk.Revit.UI.TaskDialog.Show(StringTable.LazyString79(), StringTable.LazyString80());
				return;
			}
			GridOptions options = Fentetor.App.Settings.GetOrCreate(document, () => new GridOptions());
			// Matching is by exact name, and the first match wins.
			Autodesk.Revit.DB.DimensionType dimensionType = document.GetDimensionTypes().FirstOrDefault(type => type.Name == options.GridLabel);
			if (dimensionType == null)
			{
				Autodesk.Revit.UI.TaskDialog.Show(StringTable.LazyString289(), StringTable.LazyString290());
				return;
			}

			List<string> errors = new List<string>();
			int processed = 0;
			bool showProgress = viewIds.Count > 1;
			if (showProgress)
			{
				Fentetor.App.GateChecks.Start(StringTable.LazyString292(), viewIds.Count);
				Fentetor.App.GateChecks.AddSeparator();
				Fentetor.App.GateChecks.Log(string.Format(StringTable.LazyString293(), viewIds.Count));
				Fentetor.App.GateChecks.AddSeparator();
			}
			try
			{
				// A single transaction covers every view; exceptions from one view are caught
				// inside the loop, so the other views are still committed.
				using (Transaction transaction = new Transaction(document, StringTable.LazyString294()))
				{
					transaction.Start();
					foreach (Autodesk.Revit.DB.ElementId viewId in viewIds)
					{
						try
						{
							if (!(document.GetElement(viewId) is View view))
							{
								errors.Add(string.Format(StringTable.LazyString295(), viewId));
								if (showProgress)
								{
									Fentetor.App.GateChecks.Log(string.Format(StringTable.LazyString296(), viewId));
									Fentetor.App.GateChecks.Advance();
								}
								continue;
							}
							if (showProgress)
							{
								Fentetor.App.GateChecks.Log(StringTable.LazyString297() + view.Name);
								// When Advance returns true the loop stops, and the views already
								// dimensioned are still committed.
								if (Fentetor.App.GateChecks.Advance())
								{
									Fentetor.App.GateChecks.Log(StringTable.LazyString298());
									break;
								}
							}
							DimensionView(document, view, grids, gridMap, options, dimensionType);
							processed++;
						}
						catch (System.Exception ex)
						{
							// The view is looked up again because the pattern variable from the
							// try block is out of scope here; the id text is used when it is not a
							// View.
							string viewName = document.GetElement(viewId) is View failedView ? failedView.Name : viewId.ToString();
							errors.Add(StringTable.LazyString299() + viewName + StringTable.LazyString300() + ex.Message);
							if (showProgress)
							{
								Fentetor.App.GateChecks.Log(StringTable.LazyString301() + ex.Message);
								Fentetor.App.GateChecks.Advance();
							}
							ReportError(ex, false);
						}
					}
					transaction.Commit();
				}
			}
			finally
			{
				// Runs in finally so the progress log is closed even when the transaction itself
				// throws.
				if (showProgress)
				{
					Fentetor.App.GateChecks.AddSeparator();
					Fentetor.App.GateChecks.Log(string.Format(StringTable.LazyString302(), processed, viewIds.Count));
					Fentetor.App.GateChecks.AddSeparator();
					Fentetor.App.GateChecks.Finish();
				}
			}

			if (errors.Count > 0)
			{
				string message = string.Format(StringTable.LazyString303(), processed) + string.Join(StringTable.LazyString96(), errors);
				Autodesk.Revit.UI.TaskDialog.Show(StringTable.LazyString304(), message);
			}
		}
		private static void DimensionView(Autodesk.Revit.DB.Document document, Autodesk.Revit.DB.View view, List<Autodesk.Revit.DB.Grid> grids, Dictionary<Autodesk.Revit.DB.ElementId, Autodesk.Revit.DB.ElementId> gridMap, GridOptions options, Autodesk.Revit.DB.DimensionType dimensionType)
		{
			// Views of other kinds return without work, but the caller still counts them as
			// processed.
			if (!(view is Autodesk.Revit.DB.ViewDrafting || view is ViewPlan || view is Autodesk.Revit.DB.ViewSection))
				return;
			List<Grid> visibleGrids = grids.Where(grid => grid.CanBeVisibleInView(view)).ToList();
			if (visibleGrids.Count == 0)
				return;

			DirectionInfo up = view.UpDirection.ToDirection();
			DirectionInfo right = view.RightDirection.ToDirection();
			var groups = visibleGrids.GroupGridsByAxis(view);
			foreach (var group in groups)
			{
				DirectionInfo axis = group.Key;
				// The normal is the axis turned 90 degrees in the XY plane, so axis (1,0) gives
				// (0,1); the dimension line runs along it, across the grids.
				DirectionInfo normal = new DirectionInfo();
				normal.SetX(-axis.GetY());
				normal.SetY(axis.GetX());
				Autodesk.Revit.DB.XYZ offset = normal.ToXyz();
				// An axis with no XY part gives a near-zero normal, and that group is skipped.
				if (offset.GetLength() < Fentetor.App.cFe.Application.ShortCurveTolerance)
				{
					continue;
				}

				List<(Grid, Autodesk.Revit.DB.Curve)> members = group.ToList();
				// A single grid cannot form a dimension.
				if (members.Count < 2)
				{
					continue;
				}

				BoundsInfo bounds = members
					.Select(member => member.Item1.get_BoundingBox(view))
					.Where(box => box != null)
					.Select(box => new BoundsInfo(box))
					.ToList()
					.CombineBounds();
				// If no member has a bounding box in this view, the group is skipped.
				if (bounds == null)
				{
					continue;
				}

				List<TagLeader> leaders = BuildTagSpecs(members, options, view, axis);
				foreach (TagLeader leader in leaders)
				{
					Autodesk.Revit.DB.XYZ start = leader.Start;
					StatusCode orientation = leader.Orientation;
					Autodesk.Revit.DB.XYZ end = leader.End;
					// Every unmapped grid is kept. Mapped grids are grouped by their gridMap
					// value, and only the one nearest the leader midpoint survives, so two grids
					// mapped to one id at distances 3 and 7 add just the one at 3.
					var dimensioned = members.Where(member => !gridMap.ContainsKey(member.Item1.Id)).ToList();
					var mapped = members
						.OrderBy(member => member.Item2.Distance((start + end) / 2.0))
						.Where(member => gridMap.ContainsKey(member.Item1.Id))
						.GroupBy(member => gridMap[member.Item1.Id])
						.Select(sameGrid => sameGrid.First())
						.ToList();
					dimensioned.AddRange(mapped);
					// For each kept grid, its curve endpoint closer to the leader start is chosen.
					List<Autodesk.Revit.DB.XYZ> nearestPoints = dimensioned
						.Select(member => new List<Autodesk.Revit.DB.XYZ> { member.Item2.GetEndPoint(0), member.Item2.GetEndPoint(1) })
						.Select(points => points.OrderBy(point => point.DistanceTo(start)).First())
						.ToList();
					Autodesk.Revit.DB.XYZ origin;
					// ShortestGrid anchors at the chosen endpoint farthest from the start; any
					// other anchor uses the nearest one.
					if (options.Anchor == Fentetor.Data.GridDimensionAnchor.ShortestGrid)
					{
						origin = nearestPoints.OrderByDescending(point => point.DistanceTo(start)).First();
					}
					else
					{
						origin = nearestPoints.OrderBy(point => point.DistanceTo(start)).First();
					}

					Autodesk.Revit.DB.ReferenceArray references = new Autodesk.Revit.DB.ReferenceArray();
					foreach ((Grid, Autodesk.Revit.DB.Curve) member in dimensioned)
					{
						references.Append(new Autodesk.Revit.DB.Reference(member.Item1));
					}

					DirectionInfo leaderOffset = ComputeLeaderOffset(options, orientation, axis, right, up);
					origin += leaderOffset.ToXyz();
					// A dimension needs at least two references.
					if (references.Size > 1)
					{
						Line line = Line.CreateBound(origin, origin + offset);
						try
						{
							document.Create.NewDimension(view, line, references, dimensionType);
						}
						catch (System.Exception ex)
						{
							// A failed dimension is reported, and the remaining leaders are still
							// tried.
							ReportError(ex, true);
						}

					}
				}
			}
		}
		private static IEnumerable<IGrouping<DirectionInfo, (Grid, Autodesk.Revit.DB.Curve)>> GroupGridsByAxis(this List<Grid> grids, View view)
		{
			// Only each grid's first view-specific curve is used, and grids without one are
			// dropped.
			List<(Grid, Autodesk.Revit.DB.Curve)> pairs = grids
				.Where(grid => grid.CanBeVisibleInView(view))
				.Select(grid => (grid, grid.GetCurvesInView(DatumExtentType.ViewSpecific, view).FirstOrDefault()))
				.Where(pair => pair.Item2 != null)
				.ToList();

			// Directions within the tolerance count as one axis, and each group is keyed by the
			// first direction LINQ meets.
			IEqualityComparer<DirectionInfo> comparer = new AxisComparer(SettingsProvider.GetTolerance(1d));
			var groups = pairs.GroupBy(pair => (pair.Item2.GetEndPoint(1) - pair.Item2.GetEndPoint(0)).Normalize().ToDirection(), comparer);
			return groups;
		}
	}
}

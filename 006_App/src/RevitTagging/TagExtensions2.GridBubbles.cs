using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using App.Slots;
using App.Strings;
using ElementHelpers;
using GeometryModel;
using KeyHelpers;

// The grid bubbles of the selected grids: ShowGridBubbles, SetGridBubbleVisibility and
// PartitionGrids.
namespace RevitTagging
{
    using Options = Autodesk.Revit.DB.Options;

    public static partial class TagExtensions2
    {
        public static void ShowGridBubbles(Document document)
        {
            List<Grid> grids = new List<Grid>();
            foreach (ElementId id in Fentetor.App.cFe.UiDocument.Selection.GetElementIds())
            {
                Element element = document.GetElement(id);

                // Plain grids are collected directly. Each multi-segment grid contributes its
                // child grids.
                if (element is Grid) // Add simple grid
                {
                    grids.Add(element as Grid);
                }
                else if (element is MultiSegmentGrid)
                {
                    // Add child grids from multi-segment grid
                    grids.AddRange((element as MultiSegmentGrid).GetGridIds().Select(document.GetElement).Cast<Grid>());
                }
            }

            // With nothing usable selected, the user is told and no transaction is opened.
            if (grids.Count == 0)
            {
                TaskDialog.Show(StringTable.LazyString320(), StringTable.LazyString321());
                return;
            }

            // Only apply to plan, drafting, or elevation views
            View view = ActiveViewAccessor.GetActiveView(document);
            // Only drafting, plan and section views are accepted, since right and up directions
            // are read from this view.
            if (!(view is ViewDrafting) && !(view is ViewPlan) && !(view is ViewSection))
            {
                TaskDialog.Show(StringTable.LazyString284(), StringTable.LazyString285());
                return;
            }

            DirectionInfo rightDirection = view.RightDirection.ToDirection();
            DirectionInfo upDirection = view.UpDirection.ToDirection();

            var gridGroups = PartitionGrids(grids);

            bool showHeaders = Fentetor.App.AnnotationSettings.ShowHeaders;
            bool showFooters = Fentetor.App.AnnotationSettings.ShowFooters;

            bool allowResize = Fentetor.App.AnnotationSettings.AllowResize;
            bool allowMove = Fentetor.App.AnnotationSettings.AllowMove;

            using (Transaction transaction = new Transaction(document, StringTable.LazyString322()))
            {
                transaction.Start();

                // Grids
                foreach (Grid grid in gridGroups.GetGrids())
                {
                    grid.SetGridBubbleVisibility(view, showFooters, allowResize, showHeaders, allowMove);
                }

                // Multigrids
                Options options = new Options();
                options.View = view;

                foreach (MultiSegmentGrid multiGrid in gridGroups.GetMultiSegmentGrids())
                {
                    List<Grid> segments = multiGrid.GetGridIds().Select(id => ((Document)options.View.Document).GetElement(id)).Cast<Grid>().ToList();

                    // Create curve list, extend last bend to end point
                    var curves = segments.Select(segment => segment.GetCurvesInView(DatumExtentType.ViewSpecific, options.View).FirstOrDefault()).ToList();
                    // A multi-segment grid is skipped when any segment has no curve in this view,
                    // because its points could not be built.
                    if (curves.Any(curve => curve == null)) continue;
                    // Take each segment's midpoint, then the end of the last segment, so the first
                    // and last points span the whole grid.
                    var points = curves.Select(curve => curve.Evaluate(0.5, true).ToCandidate()).ToList();
                    points.Add(curves.Last().GetEndPoint(1).ToCandidate());

                    // Create selection envelope
                    var envelope = new GeometrySketch();
                    envelope.SetPoints(points);

                    var firstPoint = envelope.GetFirstPoint();
                    var lastPoint = envelope.GetLastPoint();
                    var horizontalOffset = firstPoint.ProjectedOffset(lastPoint, rightDirection);
                    var verticalOffset = firstPoint.ProjectedOffset(lastPoint, upDirection);

                    Grid horizontalStart = null;
                    Grid horizontalEnd = null;
                    Grid verticalStart = null;
                    Grid verticalEnd = null;

                    // The dominant axis from first to last point decides orientation. Equal
                    // magnitudes count as vertical.
                    if (Math.Abs(horizontalOffset) > Math.Abs(verticalOffset))
                    {
                        // Segments are ordered so that "start" is the left end along the view's
                        // right direction.
                        if (horizontalOffset > 0)
                        {
                            horizontalStart = segments.First();
                            horizontalEnd = segments.Last();
                        }
                        else
                        {
                            horizontalStart = segments.Last();
                            horizontalEnd = segments.First();
                        }
                    }
                    else
                    {
                        // The vertical case is mirrored: a positive offset makes the last segment
                        // the start.
                        if (verticalOffset > 0)
                        {
                            verticalStart = segments.Last();
                            verticalEnd = segments.First();
                        }
                        else
                        {
                            verticalStart = segments.First();
                            verticalEnd = segments.Last();
                        }
                    }

                    // Only the end segments are passed on, so bubbles change only at the outer
                    // ends of a multi-segment grid.
                    if (horizontalStart != null) horizontalStart.SetGridBubbleVisibility(view, showFooters, allowResize, showHeaders, allowMove);
                    if (horizontalEnd != null) horizontalEnd.SetGridBubbleVisibility(view, showFooters, allowResize, showHeaders, allowMove);
                    if (verticalStart != null) verticalStart.SetGridBubbleVisibility(view, showFooters, allowResize, showHeaders, allowMove);
                    if (verticalEnd != null) verticalEnd.SetGridBubbleVisibility(view, showFooters, allowResize, showHeaders, allowMove);
                }

                transaction.Commit();
            }

            // Refresh view
            using (Transaction refresh = new Transaction(document, StringTable.LazyString323()))
            {
                refresh.Start();
                var cropBoxActive = view.CropBoxActive;
                // Turning the crop box off and back on leaves the view as it was, but the extra
                // edit inside a committed transaction makes the view redraw, so the bubble changes
                // show at once.
                view.CropBoxActive = !cropBoxActive;
                view.CropBoxActive = cropBoxActive;
                refresh.Commit();
            }
        }
        private static void SetGridBubbleVisibility(this Grid grid, View view, bool showFirstHorizontal, bool showSecondHorizontal, bool showFirstVertical, bool showSecondVertical)
        {
            // Grids that cannot show in this view are left untouched.
            if (!grid.CanBeVisibleInView(view)) return;
            Curve curve = grid.GetCurvesInView(DatumExtentType.ViewSpecific, view).FirstOrDefault();
            // A grid with no view-specific curve here has no ends to work with.
            if (curve == null) return;

            // Get grid end points
            DirectionInfo right = view.RightDirection.ToDirection(); // View right and up
            DirectionInfo up = view.UpDirection.ToDirection();

            Candidate start = curve.GetEndPoint(0).ToCandidate(); // Curve end point coordinates
            Candidate end = curve.GetEndPoint(1).ToCandidate();

            double horizontal = start.ProjectedOffset(end, right);
            double vertical = start.ProjectedOffset(end, up);

            // Assign grid bubbles
            DatumEnds horizontalFirst = 0;
            DatumEnds horizontalSecond = 0;
            DatumEnds verticalFirst = 0;
            DatumEnds verticalSecond = 0;

            // A zero horizontal offset falls to the else branch, so End1 counts as first.
            if (horizontal > 0)
            {
                horizontalFirst = DatumEnds.End0;
                horizontalSecond = DatumEnds.End1;
            }
            else
            {
                horizontalFirst = DatumEnds.End1;
                horizontalSecond = DatumEnds.End0;
            }

            // The vertical mapping is mirrored: a positive upward offset makes End1 the first end.
            if (vertical > 0)
            {
                verticalFirst = DatumEnds.End1;
                verticalSecond = DatumEnds.End0;
            }
            else
            {
                verticalFirst = DatumEnds.End0;
                verticalSecond = DatumEnds.End1;
            }

            // Fix grid bubbles based on grid direction
            if (Math.Abs(horizontal) > Math.Abs(vertical))
            {
                // Ends without a bubble in this view are skipped rather than shown or hidden.
                if (grid.HasBubbleInView(horizontalFirst, view))
                {
                    if (showFirstHorizontal) grid.ShowBubbleInView(horizontalFirst, view);
                    else grid.HideBubbleInView(horizontalFirst, view);
                }

                if (grid.HasBubbleInView(horizontalSecond, view))
                {
                    if (showSecondHorizontal) grid.ShowBubbleInView(horizontalSecond, view);
                    else grid.HideBubbleInView(horizontalSecond, view);
                }
            }
            else
            {
                if (grid.HasBubbleInView(verticalFirst, view))
                {
                    if (showFirstVertical) grid.ShowBubbleInView(verticalFirst, view);
                    else grid.HideBubbleInView(verticalFirst, view);
                }

                if (grid.HasBubbleInView(verticalSecond, view))
                {
                    if (showSecondVertical) grid.ShowBubbleInView(verticalSecond, view);
                    else grid.HideBubbleInView(verticalSecond, view);
                }
            }
        }

        /// <summary>
        /// Takes a collection of ordinary grids, filters out multi-segment grids,
        /// and returns both lists in a pair
        /// </summary>
        static GridPair<List<Grid>, List<MultiSegmentGrid>> PartitionGrids(this List<Grid> grids)
        {
            var plainGrids = new List<Grid>();
            var multiGrids = new List<MultiSegmentGrid>();

            if (grids.Count == 0)
            {
                var emptyPair = new GridPair<List<Grid>, List<MultiSegmentGrid>>();
                emptyPair.SetFirst(plainGrids);
                emptyPair.SetSecond(multiGrids);
                return emptyPair;
            }

            // The collector scans the whole document, so every multi-segment grid is considered,
            // not just those whose segments were passed in.
            var allMultiGrids = new FilteredElementCollector(grids[0].Document)
                     .OfClass(typeof(MultiSegmentGrid))
                     .Cast<MultiSegmentGrid>()
                     .ToList();
            // Segment ids of all multi-segment grids are excluded from the plain list so their
            // bubbles are driven per chain rather than per segment.
            var excluded = new HashSet<long>(allMultiGrids.SelectMany(m => m.GetGridIds()).Select(id => id.Value));
            plainGrids = grids.Where(g => !excluded.Contains(g.Id.Value)).ToList();
            var included = new HashSet<long>(grids.Select(g => g.Id.Value));
            // A multi-segment grid is returned once if any of its segments was in the input, even
            // when only one segment was selected.
            multiGrids = allMultiGrids.Where(m => m.GetGridIds().Any(id => included.Contains(id.Value))).ToList();

            var pair = new GridPair<List<Grid>, List<MultiSegmentGrid>>();
            pair.SetFirst(plainGrids);
            pair.SetSecond(multiGrids);
            return pair;
        }
    }
}

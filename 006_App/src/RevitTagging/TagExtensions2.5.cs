using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using App.Codes;
using App.ElementExport;
using App.Slots;
using App.Strings;
using CurveHelpers;
using ElementHelpers;
using ElementModel;
using GeometryModel;
using ItemOperations;
using KeyHelpers;
using RequestModel;
using ScheduleModel;
using x0656fa0a0eba7c1b;
using x6a2cd1f8a574f009;

namespace RevitTagging
{
    public static partial class TagExtensions2
    {
        /// <summary>
        /// Process tag head position
        /// </summary>
        private static TagElement CopyTagWithLeaders(this TagElement tagElement, LeaderBuilder transform, ElementId elementId, FilterSet filterSet)
        {
            // Work on a deep copy so the transform never moves the original tag's geometry.
            var copy = tagElement.DeepCopy<TagElement>();

            // Calculate projections
            copy.GetSession().SetAnchorPoint(copy.GetSession().GetAnchorPoint().ApplyTransform(transform));
            GeometrySketch contour = copy.GetSession().GetContour().ApplyTransform(transform);

            // Calculate group contour
            copy.GetSession().SetContour(contour);
            copy.GetSession().SetContourLength(contour.GetLength());
            copy.GetSession().SetContourArea(contour.GetArea());

            Element element = filterSet.Criteria.GetDocument().GetElement(elementId);
            // The elbow path needs both a valid element and an elbow point. Without them, the
            // leader is one straight segment from head to contour, or stays unchanged when there
            // is no head point either.
            if (ActiveViewAccessor.IsValid(element) && copy.GetSession().GetElbowPoint() != null)
            {
                copy.GetSession().SetElbowPoint(copy.GetSession().GetElbowPoint().ApplyTransform(transform));
                // The leader end is transformed with the elbow point so the elbow segment keeps
                // its shape.
                copy.GetSession().SetLeaderEnd(copy.GetSession().GetLeaderEnd().ApplyTransform(transform));
                GeometryCurve elbowSegment = new GeometryCurve();
                elbowSegment.SetStart(copy.GetSession().GetElbowPoint());
                elbowSegment.SetEnd(copy.GetSession().GetLeaderEnd());
                copy.GetSession().SetElbowSegment(elbowSegment);
                copy.GetSession().SetElbowSegmentLength(copy.GetSession().GetElbowSegment().GetLength());

                copy.GetSession().SetHeadPoint(copy.GetSession().GetHeadPoint().ApplyTransform(transform));
                GeometryCurve headSegment = new GeometryCurve();
                headSegment.SetStart(copy.GetSession().GetHeadPoint());
                headSegment.SetEnd(copy.GetSession().GetElbowPoint());
                copy.GetSession().SetHeadSegment(headSegment);
                copy.GetSession().SetHeadSegmentLength(copy.GetSession().GetHeadSegment().GetLength());

                // Leader length is the head segment plus the elbow segment. For example, 3.0 + 1.5
                // = 4.5.
                copy.GetSession().SetLeaderLength(copy.GetSession().GetHeadSegmentLength() +
                    copy.GetSession().GetElbowSegmentLength());
            }
            else if (copy.GetSession().GetHeadPoint() != null)
            {
                copy.GetSession().SetHeadPoint(copy.GetSession().GetHeadPoint().ApplyTransform(transform));
                GeometryCurve anchorToHead = new GeometryCurve();
                anchorToHead.SetStart(copy.GetSession().GetAnchorPoint());
                anchorToHead.SetEnd(copy.GetSession().GetHeadPoint());
                // First() throws when the contour does not meet the line from anchor to head. The
                // head must lie outside the contour along that line. The tolerance is 1e-06.
                copy.GetSession().SetLeaderEnd(copy.GetSession().GetContour().IntersectWith(anchorToHead, false, 1e-06).First());
                GeometryCurve headSegment = new GeometryCurve();
                headSegment.SetStart(copy.GetSession().GetHeadPoint());
                headSegment.SetEnd(copy.GetSession().GetLeaderEnd());
                copy.GetSession().SetHeadSegment(headSegment);
                copy.GetSession().SetHeadSegmentLength(copy.GetSession().GetHeadSegment().GetLength());

                copy.GetSession().SetLeaderLength(copy.GetSession().GetHeadSegmentLength());
            }

            return copy;
        }

        private static void PreviewTagUpdates(this List<TagViewEntry> entries, FilterSet filterSet)
        {
            ClashSettings criteria = filterSet.Criteria;

            var tagLookup = TagExtensions4.BuildTagLookup(filterSet);

            using (Transaction transaction = new Transaction(Fentetor.App.Context.Document, StringTable.LazyString314()))
            {
                KeyedCache cache = new KeyedCache();
                transaction.Start();

                TagCollections tags = new TagCollections();
                foreach (TagViewEntry entry in entries)
                {
                    Element element = criteria.GetDocument().GetElement(entry.TagElementId);

                    if (element is IndependentTag independentTag)
                    {
                        // Attached leaders are made free so later placement can move the leader
                        // end. The rollback below restores the original condition.
                        if (independentTag.LeaderEndCondition == LeaderEndCondition.Attached) independentTag.LeaderEndCondition = LeaderEndCondition.Free;
                        tags.GetIndependentTags().Add(independentTag);
                    }
                    else if (element is RoomTag roomTag) tags.GetRoomTags().Add(roomTag);
                    else if (element is SpaceTag spaceTag) tags.GetSpaceTags().Add(spaceTag);
                }

                cache.Cache = new Dictionary<ElementKey, CenterBase>();
                Dictionary<ElementId, List<CenterBase>> centersByTag = new Dictionary<ElementId, List<CenterBase>>();
                foreach (TagViewEntry entry in entries)
                {
                    TagElement style = entry.TagStyle;

                    // Entries whose centers give the same key overwrite each other, so the last
                    // one wins.
                    cache.Cache[ActiveViewAccessor.GetKey(style.GetCenter())] =
                        style.GetCenter();
                    centersByTag.AddToList(entry.TagElementId, style.GetCenter());

                    if (style is ItemRecord itemRecord)
                    {
                        itemRecord.GetCenters().ForEach(cache.Store);
                    }
                    else if (style is PlanarElement planarElement)
                    {
                        planarElement.GetCenters().ForEach(cache.StoreAlt);
                    }
                }

                List<TagRecord> records = TagExtensions3.CollectTagResults(tags, criteria, cache.Cache, centersByTag);
                // ToDictionary throws if two records share a TagElementId.
                Dictionary<ElementId, TagRecord> recordsById = records.ToDictionary(tagRecord => tagRecord.TagElementId, tagRecord => tagRecord);

                foreach (TagViewEntry entry in entries)
                {
                    if (recordsById.TryGetValue(entry.TagElementId, out TagRecord match))
                    {
                        entry.LeaderSettings = match;
                        // CreateTagModel may return null. In that case the entry keeps its old
                        // session but still takes the new leader settings.
                        TagSession session = TagExtensions4.CreateTagModel(match, filterSet, tagLookup)?.GetSession();
                        if (session != null) entry.TagStyle.SetSession(session);
                    }
                }

                // This is a preview, so everything done in this transaction is rolled back. That
                // includes switching attached leaders to free. Only the values copied into the
                // entries before this point survive.
                transaction.RollBack();
            }
        }

        public static List<ElementId> DeleteElementsAndReport(Document document, List<ElementId> elementIds)
        {
            // With an empty list, nothing is opened or deleted. The user gets a message and an
            // empty list comes back.
            if (!elementIds.Any())
            {
                MessageDialog.Show(StringTable.LazyString315(), StringTable.LazyString316(), MessageBoxImage.Asterisk);
                return new List<ElementId>();
            }

            using (Transaction transaction = new Transaction(document, StringTable.LazyString317()))
            {
                transaction.Start();
                document.Delete(elementIds);
                transaction.Commit();
            }

            // An id counts as deleted when GetElement returns null after the commit. Ids that
            // still resolve are left out of the count and of the returned list.
            var missing = elementIds.Where(id => document.GetElement(id) == null).ToList();
            MessageDialog.Show(string.Format(StringTable.LazyString318(), missing.Count), StringTable.LazyString316(), MessageBoxImage.Asterisk);

            return missing;
        }
        private static void RunSyncSteps(this ItemContext context, RequestSource source, bool skipLayout)
        {
            TagSessionManager.Current().SetContext(context);
            TagSessionManager.Current().SetRequestSource(source);
            TagSessionManager.Current().SetScope(context.GetScope());

            // Progress runs as steps out of 5. Each check returns early on cancel, leaving the
            // session values already set in place.
            if (Fentetor.App.GateChecks.IsCancelled(StringTable.LazyString319(), 1, 5)) return;
            // Calculate point spot
            if (!skipLayout)
            {
                Fentetor.App.GateChecks.BeginProgress(StringTable.LazyString319());
                GroupingService.AssignGroups(context);
            }

            // Calculate leader segments elbow
            if (!skipLayout)
            {
                if (Fentetor.App.GateChecks.IsCancelled(StringTable.LazyString319(), 2, 5)) return;
                SyncTagDictionaries(context);
            }

            // Groups are resolved even when layout is skipped. Placements and heads then use
            // whatever snapshots the session already holds.
            GroupingService.ResolveGroups(context);

            // Calculate other projections
            if (!skipLayout)
            {
                if (Fentetor.App.GateChecks.IsCancelled(StringTable.LazyString319(), 3, 5)) return;
                GroupingService.ProjectGroups(context);
            }

            TagSessionManager.Current().SetPlacements(GroupingService.BuildPlacements(context));
            GroupingService.ApplyPlacements(context);

            // Calculate tag head
            if (Fentetor.App.GateChecks.IsCancelled(StringTable.LazyString319(), 4, 5)) return;
            // Heads are computed from the session snapshots, so SyncTagDictionaries must already
            // have run in this or an earlier request.
            context.SetHeads(Geometry.ComputeHeads(context.GetItems(), TagSessionManager.Current().GetSnapshots()));
        }
        public static void SyncTagDictionaries(this ItemContext context)
        {
            // Blocks the calling thread until the async capture finishes. The Revit API must stay
            // on this thread.
            var snapshots = Geometry.CaptureSnapshotsAsync(context).GetAwaiter().GetResult();
            TagDictionaryHelper.Normalize(snapshots.Values.ToList());
            GroupingService.ApplySnapshots(context, snapshots);

            // Calculate leader points
            Dictionary<ClashItem, TagSnapshot> leaderSnapshots = Geometry.CaptureLeaderSnapshotsAsync(context).GetAwaiter().GetResult();
            TagSessionManager.Current().SetSnapshots(GroupingService.MergeSnapshots(snapshots, leaderSnapshots));
            // Normalize again because merging leader snapshots can bring in entries that were not
            // normalized.
            TagDictionaryHelper.Normalize(TagSessionManager.Current().GetSnapshots().Values.ToList());
        }

        public static void ShowGridBubbles(Document document)
        {
            List<Grid> grids = new List<Grid>();
            foreach (ElementId id in Fentetor.App.Context.UIDocument.Selection.GetElementIds())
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

            bool showHeaders = Fentetor.App.GridBubbleFlags.ShowHeaders;
            bool showFooters = Fentetor.App.GridBubbleFlags.ShowFooters;

            bool allowResize = Fentetor.App.GridBubbleFlags.AllowResize;
            bool allowMove = Fentetor.App.GridBubbleFlags.AllowMove;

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

    }
}

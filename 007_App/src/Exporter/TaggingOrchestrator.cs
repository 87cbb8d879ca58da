/*
 * Tags Revit plan and section views with the tagging assistant. Each command shows a settings
 * dialog, reads MEP or structure settings and passes the views and an optional element selection
 * to TagViews. For each view, TagViews activates and zooms it, deletes tags that will be replaced,
 * and calls TagSingleView. That method runs BuildTagModel, CollectTaggableItems,
 * ResolveTagDuplicates, MarkFlaggedTags and ExecuteTagPlacement in that order, then writes tag
 * values back into parameters. The static fields progress and results are shared across these
 * calls, and an optional summary window pairs each view report with that view's placed tags by
 * list index.
 */
namespace Exporter
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using Annotations2;
    using App.Resources;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Architecture;
    using Autodesk.Revit.DB.Electrical;
    using Autodesk.Revit.DB.Mechanical;
    using Autodesk.Revit.UI;
    using Geometry.Extensions;
    using Model;
    using RevitElementFactory;
    using x0656fa0a0eba7c1b;
    using TaggingReports;
    using x49477a8d420d3da1;
    using ProgressTracing;
    using TaggingSteps;

    /// <summary>
    /// Contains the Tagging Assistant functionality.
    /// </summary>
    public static class TaggingOrchestrator
    {
        /// <summary>
        /// Set by TagViews for each view from a format string with two arguments: the 1-based view
        /// index and the view count. ExecuteTagPlacement copies it into the caption of the
        /// placement progress bar.
        /// </summary>
        private static string progress;

        /// <summary>
        /// Collects the placed and failed points, curves and regions raised by placement events.
        /// TagViews replaces it at the start of each run, OnTaggingProgress appends to it, and
        /// nothing in this class reads it back.
        /// </summary>
        private static TaggingResults results;

        /// <summary>
        /// Tags the specified views of the document.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <param name="views">The views.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="elements">The elements.</param>
        public static void TagViews(this Document doc, List<View> views, ExportRequest settings, List<Element> elements)
        {
            // Only enabled filters count here. If none are enabled, the run logs one warning and
            // returns before any view is touched, before results is reset and before the stopwatch
            // starts.
            ExportFilter[] enabledFilters = settings.Filters.Where(e => e.Value.IsEnabled).ToArray();
            if (!enabledFilters.Any())
            {
                Logger.RecordWarning(StringTable.CachedString2144());
                return;
            }

            // A new instance for every run, so placement results from an earlier run are not mixed
            // into this one.
            results = new TaggingResults();

            // Starts as null, so ActivateViewForTagging closes no window for the first view. After
            // each successful activation it holds that view's ID, so the previous view's window is
            // closed when the next one opens.
            var previousViewId = default(ElementId);

            // Times the whole loop, skipped and failed views included. The elapsed time becomes
            // the summary heading.
            var sw = Stopwatch.StartNew();

            // Filled in pairs with viewTags: both lists get an entry in the same iteration or
            // neither does.
            var reports = new List<ViewTagReport>();
            var viewTags = new List<List<Element>>();

            for (var i = 0; i < views.Count; i++)
            {
                var view = views[i];

                // Null or deleted views are skipped with a warning but still count in the i-of-n
                // numbering used for progress.
                if (view == null || !view.IsValidObject)
                {
                    Logger.RecordWarning(StringTable.CachedString2145());
                    continue;
                }

                // For example, the third of five views formats with 3 and 5. This is set before
                // the cancellation check, so it always names the view being processed.
                progress = string.Format(StringTable.GetString656(), i + 1, views.Count);
                // Checked once per view before any work. Breaking out still stops the stopwatch,
                // ends all progress and shows the summary for the views already finished.
                if (TraceHost.Instance.Writer.IsCancelRequested())
                {
                    break; // cancelled
                }

                // Only ViewPlan and ViewSection instances, including their subclasses, go on.
                // Other views are reported and skipped without being activated.
                if (!(view is ViewPlan) && !(view is ViewSection))
                {
                    ReportUnsupportedView(view);
                    continue;
                }

                // This only warns; the view is still tagged even if annotation categories are
                // hidden.
                WarnHiddenAnnotationCategories(view, enabledFilters);

                // A view that can't be activated is skipped. previousViewId keeps the last view
                // that was activated, so that window is still the one closed next time.
                if (!ActivateViewForTagging(doc, view, previousViewId))
                {
                    continue;
                }

                // Set only after activation succeeds and before the try, so it is updated even if
                // tagging this view later fails.
                previousViewId = view.Id;

                // Records whether SwitchCrop was called with false, so the finally block knows to
                // call it again with true.
                var zoomed = false;

                // Stays null if an exception is thrown before SaveViewState returns.
                // RestoreViewState in the finally block is then called with null.
                SavedViewState viewState = null;

                try
                {
                    // The settings for this view are derived from the request using the view
                    // scale, so views at different scales can get different values.
                    var viewSettings = ElementExtensions.GetViewSettings(settings, view.Scale);

                    // The view state is saved before any zoom or crop change, so the finally block
                    // can put the view back as it was.
                    viewState = ViewSteps.SaveViewState(view);

                    // The view is refit before the view context is created. It is refit again
                    // after the crop change further down.
                    ZoomToView(doc, view);

                    var viewContext = ElementExtensions.CreateViewContext(viewSettings, doc, view);
                    // Whole-view commands pass null elements, which gives null elementKeys.
                    // PlaceMissingTags treats null as no selection. A selection is turned into
                    // keys against this view's context.
                    var elementKeys = elements?.Select(e => ElementExtensions.GetElementKey(e, viewContext)).ToList();
                    // Existing tags are deleted before BuildTagBundle and CollectScope run, so
                    // both see the view after the removal.
                    PlaceMissingTags(viewSettings, elementKeys, viewContext);
                    viewContext.Tags = ElementExtensions.BuildTagBundle(viewSettings, viewContext);
                    var scope = ElementExtensions.CollectScope(viewContext, elementKeys, viewSettings);

                    // A continue inside the try still runs the finally block, so progress, crop
                    // and view state are restored for a view cancelled at this point.
                    if (TraceHost.Instance.Writer.IsCancelRequested()) // check for cancellation again
                    {
                        continue;
                    }

                    // SwitchCrop's return value is kept in zoomed, which decides whether the
                    // finally block switches the crop back. The zoom afterwards refits the window
                    // to the changed view.
                    zoomed = ViewSteps.SwitchCrop(doc, view, false);
                    ZoomToView(doc, view);

                    // Returns null when the view has no taggable bundles, when every element is
                    // reported as untaggable, or when cancellation is detected inside
                    // BuildTagModel.
                    var report = TagSingleView(view, viewSettings, viewContext, elementKeys, scope);
                    // A null report means the view had nothing to tag. It adds nothing to the
                    // summary lists, so reports and viewTags stay the same length and line up by index,
                    // as BuildSummaryRows expects.
                    if (report == null)
                    {
                        continue;
                    }

                    // Nodes are sorted before LayoutSteps places the tags, so placement follows
                    // the sorted order.
                    ViewSteps.SortReportNodes(report);

                    // Both lists are appended only after PlaceTags returns. If it throws, neither
                    // list grows and the index pairing still holds.
                    var placedTags = LayoutSteps.PlaceTags(report, viewContext, scope, settings);
                    viewTags.Add(placedTags);
                    reports.Add(report);
                }
                catch (Exception ex)
                {
                    // A failure in one view is logged with the view name and the exception
                    // message, and the loop moves on to the next view. Nothing from the failed
                    // view reaches the summary.
                    Logger.RecordError(StringTable.CachedString2146() + view.Name + StringTable.CachedString2147() + ex.Message);
                }
                finally
                {
                    // Runs for every view that entered the try block, whether it finished, was
                    // cancelled, produced no report or threw.
                    TraceHost.Instance.Writer.EndProgress();

                    if (zoomed)
                    {
                        zoomed = false;
                        // The crop is switched back on and the window refit before the saved view
                        // state is restored.
                        ViewSteps.SwitchCrop(doc, view, true);
                        ZoomToView(doc, view);
                    }

                    // Restored last, after the crop and zoom changes are undone, with the state
                    // saved at the start of the try.
                    ViewSteps.RestoreViewState(view, viewState);
                }
            }

            sw.Stop();
            // Closes any progress still open, including after a cancellation break.
            TraceHost.Instance.Writer.EndAll();

            // Even when ShowSummary is set, ShowTaggingSummary opens no window if no node produced
            // a problem row.
            if (settings.ShowSummary)
            {
                ShowTaggingSummary(reports, viewTags, sw.Elapsed);
            }
        }

        /// <summary>
        /// Tags the specified view.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="viewSettings">The settings.</param>
        /// <param name="viewContext">The document context.</param>
        /// <param name="elements">The elements.</param>
        /// <param name="scope">The export scope.</param>
        /// <returns>The tagging report of the view, or null.</returns>
        public static ViewTagReport TagSingleView(this View view, ExportRequest viewSettings, DocumentContext viewContext, List<ElementKey> elements, ExportScope scope)
        {
            // GetTaggableBundles reads the scope built in TagViews. With no bundles the view is
            // reported and null is returned before any model is built.
            var mepElements = ElementExtensions.GetTaggableBundles(scope);

            if (!mepElements.Any())
            {
                ReportNoTagCategories(view);
                return null;
            }

            // BuildTagModel has already logged the reason when it returns null, except on
            // cancellation, which it returns silently.
            var layer = BuildTagModel(view, viewSettings, viewContext, elements, scope, mepElements);

            if (layer == null)
            {
                return null;
            }

            // One record per owner key. If two records share a key, the later one wins; see
            // CollectTaggableItems.
            Dictionary<ElementKey, TagRecordCache> tagRecords = CollectTaggableItems(layer);

            // Must run before MarkFlaggedTags: it sets each record's Parent, which MarkFlaggedTags
            // reads.
            ResolveTagDuplicates(
                layer,
                tagRecords,
                viewContext);

            MarkFlaggedTags(layer);

            // The mesh list is rebuilt from the keyed records after merging, so it reflects the
            // deduplicated set.
            layer.Meshes = ElementExtensions.CollectTagRecords(viewContext, tagRecords).Cast<Scene>().ToList();

            // Placement blocks until finished. Only nodes for which HasOwner is true are kept in
            // the report.
            var taggedNodes = ExecuteTagPlacement(layer, viewSettings, view).Nodes;
            taggedNodes = taggedNodes.Where(e => Pipeline.DataLoader.HasOwner(e)).ToList();

            // ViewId is kept as an integer; BuildSummaryRows turns it back into an ElementId.
            var report = new ViewTagReport
            {
                ViewName = view.Name,
                ViewId = view.Id.IntegerValue,
                Nodes = taggedNodes,
            };

            // Parameter values are written in their own transaction after placement, even when no
            // node was kept.
            var parameterBundles = ElementExtensions.GetParameterBundles(scope, viewContext);
            ApplyTagParameters(viewContext.Document, parameterBundles);

            return report;
        }

        /// <summary>
        /// Builds the tag model of the view.
        /// </summary>
        /// <param name="view">The active view.</param>
        /// <param name="viewSettings">The settings.</param>
        /// <param name="viewContext">The document context.</param>
        /// <param name="elements">The elements.</param>
        /// <param name="scope">The export scope.</param>
        /// <param name="mepElements">The element bundles.</param>
        /// <returns>The layer, or null.</returns>
        public static Layer BuildTagModel(this View view, ExportRequest viewSettings, DocumentContext viewContext, List<ElementKey> elements, ExportScope scope, List<ElementBundle> mepElements)
        {
            // prepare
            var doc = viewContext.Document;
            // The enabled categories are set before the first cancellation check, so a cancel at
            // that check leaves them set.
            ViewSteps.SetEnabledCategories(mepElements, scope, viewContext, viewSettings);

            if (TraceHost.Instance.Writer.IsCancelRequested()) // check for cancellation
            {
                return null;
            }

            // get unique elements
            var uniqEls = ElementExtensions.GetUntaggableElements(mepElements, viewContext);

            // When the counts match, the view is reported as missing tag types and no layer is
            // built.
            if (uniqEls.Count == mepElements.Sum(e => e.Elements.Count))
            {
                ReportMissingTagTypes(viewSettings, view);
                return null;
            }

            var allSizes = ElementExtensions.GetElementSizes(mepElements);
            // Sizes are converted to millimetres and the smallest is divided by 10; for example, a
            // smallest size of 150 mm gives 15. An empty size list makes Min throw, and TagViews
            // catches and logs that for the view.
            var overallMinSize = allSizes.Select(d => Pipeline.DataLoader.ToMillimeters(d)).Min() / 10.0;

            // Depth is stored on the view data before RecordCrop receives the same object.
            viewContext.ViewData.Depth = ElementExtensions.GetTypicalSize(mepElements, viewContext, allSizes);
            ViewSteps.RecordCrop(viewContext.ViewData);

            // The snapshot built here, together with overallMinSize, feeds CollectCurves and
            // CollectPoints below.
            var snapshot = ElementExtensions.CollectSnapshot(scope, doc, viewSettings, overallMinSize, viewContext);

            if (TraceHost.Instance.Writer.IsCancelRequested())
            {
                // check for cancellation after long running op
                return null;
            }

            // Regions need only the scope. Curves also get the selected keys, which may be null,
            // and points get overallMinSize; both also get the untaggable list and the snapshot.
            var regions = ElementExtensions.CollectRegions(scope, viewContext);
            var curves = ElementExtensions.CollectCurves(
                scope,
                elements,
                viewContext,
                uniqEls,
                snapshot,
                viewSettings);
            var points = ElementExtensions.CollectPoints(
                scope,
                viewContext,
                overallMinSize,
                uniqEls,
                snapshot,
                viewSettings);

            // Checked once more after the three collection steps, so a cancel there skips
            // BuildLayer.
            if (TraceHost.Instance.Writer.IsCancelRequested())
            {
                return null;
            }

            // Combines regions, curves, points and the snapshot into the layer that TagSingleView
            // then processes.
            var layer = LayoutSteps.BuildLayer(doc, viewContext, regions, curves, points, snapshot);
            return layer;
        }

        /// <summary>
        /// Places the tags of the layer in the view.
        /// </summary>
        /// <param name="layer">The layer.</param>
        /// <param name="viewSettings">The settings.</param>
        /// <param name="view">The view.</param>
        /// <returns>The placed tags.</returns>
        public static Root ExecuteTagPlacement(this Layer layer, ExportRequest viewSettings, View view)
        {
            // The handler makes OnTaggingProgress receive progress and result events during
            // PlaceAsync. Two delegates for the same static method compare equal, which is why the
            // unsubscribe below can create its own instance.
            Logger.SubscribePlacement(new EventHandler<PlacementEventArgs>(OnTaggingProgress));
            // The caption combines the shared progress text with the view ID.
            TraceHost.Instance.Writer.BeginProgress(string.Format(StringTable.CachedString2148(), progress, view.Id), 10, StringTable.CachedString2149());

            // GetAwaiter().GetResult() blocks this thread until placement finishes and rethrows a
            // failure as its original exception rather than an AggregateException. Clearance comes
            // from the view-specific settings.
            var taggedElements = Pipeline.HeadPlacement.PlaceAsync(layer, viewSettings.Clearance).GetAwaiter().GetResult();

            // Ends the progress section opened above before the handler is removed.
            TraceHost.Instance.Writer.EndProgress();

            Logger.UnsubscribePlacement(new EventHandler<PlacementEventArgs>(OnTaggingProgress));
            return taggedElements;
        }

        /// <summary>
        /// Reports a view type that can't be tagged.
        /// </summary>
        /// <param name="view">The view.</param>
        public static void ReportUnsupportedView(View view)
        {
            // The view name sits between two table strings; the message is logged as a warning and
            // tagging of this view stops in TagViews.
            Logger.RecordWarning(StringTable.CachedString2150() + view.Name + StringTable.CachedString2151());
        }

        /// <summary>
        /// Reports that no taggable elements can be found in the view.
        /// </summary>
        /// <param name="view">The view.</param>
        public static void ReportNoTagCategories(View view)
        {
            // Called by TagSingleView when the scope yields no taggable bundles.
            Logger.RecordWarning(StringTable.CachedString2152() + view.Name + StringTable.CachedString2153());
        }

        /// <summary>
        /// Reports that the elements of the view can't be tagged.
        /// </summary>
        /// <param name="viewSettings">The settings.</param>
        /// <param name="view">The view.</param>
        public static void ReportMissingTagTypes(ExportRequest viewSettings, View view)
        {
            // Built from two table strings around the view name.
            var str = StringTable.CachedString2154() + view.Name + StringTable.CachedString2155();

            // The extra text is added when any filter, enabled or not, uses tag types.
            if (viewSettings.Filters.Any(e => e.Value.UseTagTypes))
            {
                str += StringTable.CachedString2156();
            }

            Logger.RecordWarning(str);
        }

        /// <summary>
        /// Checks the view for hidden categories used by Tagging Assistant.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="enabledFilters">The enabled categories.</param>
        public static void WarnHiddenAnnotationCategories(this View view, ExportFilter[] enabledFilters)
        {
            // If all annotation categories are hidden, one warning is logged and the per-category
            // check is skipped.
            if (view.AreAnnotationCategoriesHidden)
            {
                Logger.RecordWarning(StringTable.CachedString2157() + view.Name + StringTable.TextEntry218());
                return;
            }

            // The category ID of each enabled filter is checked against the view, and the names of
            // the hidden ones are collected in filter order.
            var hiddenCatNames =
                enabledFilters
                    .Select(e => new ElementId(e.Value.CategoryId))
                    .Where(d => view.GetCategoryHidden(d))
                    .Select(d => Category.GetCategory(view.Document, d).Name)
                    .ToList();

            // Nothing is logged when every enabled category is visible.
            if (hiddenCatNames.Any())
            {
                var str = StringTable.CachedString2158() + view.Name + StringTable.CachedString2159();
                // The hidden names are joined with the same separator used for the ID lists in
                // BuildSummaryRows.
                str += string.Join(StringTable.TextEntry236(), hiddenCatNames);
                Logger.RecordWarning(str);
            }
        }

        /// <summary>
        /// Changes the active view.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <param name="viewToOpen">The view to open.</param>
        /// <param name="previouslyOpenedViewId">The previously opened view ID.</param>
        /// <param name="cleanupPreviousView">Close the previously opened view window.</param>
        /// <returns>The success of the view change.</returns>
        public static bool ActivateViewForTagging(this Document doc, View viewToOpen, ElementId previouslyOpenedViewId, bool cleanupPreviousView = true)
        {
            // An invalid target view returns false and TagViews skips it.
            if (viewToOpen == null || !viewToOpen.IsValidObject)
            {
                Logger.RecordWarning(StringTable.CachedString2160());
                return false;
            }

            // A new UIDocument wrapper is created on each call; nothing is cached between views.
            var uiDoc = new UIDocument(doc);

            // Requires an active graphical view. Without one the method returns false and the
            // target view is skipped.
            var activeView = uiDoc.ActiveGraphicalView;
            if (activeView == null || !activeView.IsValidObject)
            {
                Logger.RecordWarning(StringTable.CachedString2161() + viewToOpen?.Name + StringTable.GetString585());
                return false;
            }

            // A view change is requested only when the target isn't already active.
            if (activeView.Id != viewToOpen.Id)
            {
                uiDoc.RequestViewChange(viewToOpen);
            }

            // close the previously opened view window
            if (previouslyOpenedViewId == null || !cleanupPreviousView)
            {
                return true;
            }

            var openViewWindows = uiDoc.GetOpenUIViews();

            // With a single open window nothing is closed, even if it shows the previous view.
            if (openViewWindows.Count == 1)
            {
                // Only one window opened, no need to do clean up.
                return true;
            }

            // Closes the first window showing the previous view and stops. If none matches,
            // nothing is closed and the result is still true.
            foreach (var openedView in openViewWindows)
            {
                if (openedView.ViewId != previouslyOpenedViewId)
                {
                    continue;
                }

                openedView.Close();
                break;
            }

            return true;
        }

        /// <summary>
        /// Performs a zoom to fit operation on view.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <param name="view">The view.</param>
        public static void ZoomToView(this Document doc, View view)
        {
            // Only a window already open for the view is zoomed. If none is open, the call does
            // nothing.
            var uiDoc = new UIDocument(doc);

            foreach (var openedView in uiDoc.GetOpenUIViews())
            {
                if (openedView.ViewId != view.Id)
                {
                    continue;
                }

                openedView.ZoomToFit();
                return;
            }
        }

        /// <summary>
        /// Handles the progress and result events raised while the tags are placed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event data.</param>
        public static void OnTaggingProgress(object sender, PlacementEventArgs e)
        {
            // Progress events only advance the progress bar. Result events are appended to the
            // shared results. Any other event type is ignored.
            if (e is Pipeline.PlacementProgress)
            {
                TraceHost.Instance.Writer.UpdateProgress(e.Progress);
            }
            else if (e is Pipeline.PlacementResults placementResults)
            {
                // Each of the six lists grows by the matching list of the event, so several result
                // events in one run add up.
                results.PlacedPoints.AddRange(placementResults.PlacedPoints);
                results.FailedPoints.AddRange(placementResults.FailedPoints);
                results.PlacedCurves.AddRange(placementResults.PlacedCurves);
                results.FailedCurves.AddRange(placementResults.FailedCurves);
                results.PlacedRegions.AddRange(placementResults.PlacedRegions);
                results.FailedRegions.AddRange(placementResults.FailedRegions);
            }
        }

        /// <summary>
        /// Shows the elements that couldn't be tagged.
        /// </summary>
        /// <param name="reports">The view reports.</param>
        /// <param name="viewTags">The placed tags of each view.</param>
        /// <param name="elapsed">The elapsed time.</param>
        public static void ShowTaggingSummary(List<ViewTagReport> reports, List<List<Element>> viewTags, TimeSpan elapsed)
        {
            // Rows come only from nodes with a non-empty reason and a placed tag in the same view.
            var problemRows = BuildSummaryRows(reports, viewTags);

            if (!problemRows.Any())
            {
                return;
            }

            var section = new ResultSections.ResultSection<TaggingSummary.SummaryRow>
            {
                Heading = string.Format(StringTable.CachedString2162(), elapsed.Minutes, elapsed.Seconds),
                Rows = problemRows,
            };

            var headers = new List<string>();

            // A view column is added only when more than one view produced a report.
            if (reports.Count > 1)
            {
                headers.Add(StringTable.CachedString2163());
            }

            headers.Add(StringTable.CachedString1987());

            // The owner is set before Show so the window is tied to the Revit main window.
            var summaryWindow = new App.Core.TaggingSummaryWindow(section, headers, null, false, System.Windows.Controls.VirtualizationMode.Recycling, null, false);
            global::Geometry5.DialogRegistry.SetRevitOwner(summaryWindow);
            summaryWindow.Show();
        }

        /// <summary>
        /// Compiles the rows of the tagging summary.
        /// </summary>
        /// <param name="reports">The view reports.</param>
        /// <param name="viewTags">The placed tags of each view.</param>
        /// <returns>The summary rows.</returns>
        public static List<TaggingSummary.SummaryRow> BuildSummaryRows(this List<ViewTagReport> reports, List<List<Element>> viewTags)
        {
            var rows = new List<TaggingSummary.SummaryRow>();

            for (var i = 0; i < reports.Count; i++)
            {
                var report = reports[i];
                // viewTags is indexed in step with reports, so both lists must have the same length and
                // order.
                var placedTags = viewTags[i];

                // Maps each tagged element ID to its tag, for the tags placed in this report's
                // view only.
                var elementsByTarget = MapElementsByTarget(placedTags);

                foreach (var node in report.Nodes)
                {
                    // The reason starts from a default table string. The first positive value in
                    // the order Width, Height, Depth, Weight, Speed replaces it; for example,
                    // Width 0 and Height 3 select the Height text even if Depth is also positive.
                    var note = StringTable.TextEntry10();

                    if (node.Transform.Width > 0)
                    {
                        note = StringTable.CachedString2164();
                    }
                    else if (node.Transform.Height > 0)
                    {
                        note = StringTable.CachedString2165();
                    }
                    else if (node.Transform.Depth > 0)
                    {
                        note = StringTable.CachedString2166();
                    }
                    else if (node.Transform.Weight > 0)
                    {
                        note = StringTable.CachedString2167();
                    }
                    else if (node.Transform.Speed > 0)
                    {
                        note = StringTable.CachedString2168();
                    }

                    // A node that keeps the default text is listed or skipped depending on whether
                    // that text is null or empty.
                    if (string.IsNullOrEmpty(note))
                    {
                        continue;
                    }

                    // The node owner's ID is turned into the ElementId used as the lookup key in
                    // elementsByTarget.
                    var taggedEltId = new ElementId(ElementExtensions.GetOwnerId(node.Owner));

                    // Keeps one inventory record per distinct Parent, the first in order, so each
                    // parent ID appears once in the records column.
                    var uniqueRecords = node
                        .Transform.Inventory
                        .GroupBy(_ => _.Parent)
                        .Select(_ => _.First())
                        .ToList();

                    // Nodes whose element got no tag in this view produce no row.
                    if (!elementsByTarget.TryGetValue(taggedEltId, out var taggedElt))
                    {
                        continue;
                    }

                    // Each column is a list of owner IDs joined by the shared separator; an empty
                    // source list gives an empty string.
                    var hostList = string.Join(
                        StringTable.TextEntry236(),
                        node.Transform.Tags.Select(_ => ElementExtensions.GetOwnerId(_)));

                    var ductList = string.Join(
                        StringTable.TextEntry236(),
                        node.Transform.Flags.Select(_ => ElementExtensions.GetOwnerId(_)));

                    var pipeList = string.Join(
                        StringTable.TextEntry236(),
                        node.Transform.Keys.Select(_ => ElementExtensions.GetOwnerId(_)));

                    var recordList = string.Join(
                        StringTable.TextEntry236(),
                        uniqueRecords.Select(_ => ElementExtensions.GetOwnerId(_.Parent)));

                    // TagId is the placed tag, ElementId the tagged element.
                    rows.Add(new TaggingSummary.SummaryRow
                    {
                        TagId = taggedElt.Id,
                        ElementId = taggedEltId,
                        Reason = note,
                        ViewName = report.ViewName,
                        ViewId = new ElementId(report.ViewId),
                        ElementName = DocumentGeometryExtensions.ToUniqueString(taggedElt),
                        Hosts = hostList,
                        Ducts = ductList,
                        Pipes = pipeList,
                        Records = recordList,
                    });
                }
            }

            return rows;
        }

        /// <summary>
        /// Turns a tags list into a dictionary keyed off of the IDs of the tagged elements.
        /// </summary>
        /// <param name="taggedElts">The tags.</param>
        /// <returns>Dictionary&lt;ElementId, Element&gt;.</returns>
        public static Dictionary<ElementId, Element> MapElementsByTarget(this List<Element> taggedElts)
        {
            var elementsByTarget = new Dictionary<ElementId, Element>();

            foreach (var tag in taggedElts)
            {
                // Deleted tags are skipped so their properties aren't read.
                if (!tag.IsValidObject)
                {
                    continue;
                }

                if (tag is RoomTag roomTag)
                {
                    // A link instance ID of -1, the value of an invalid ElementId, means the room
                    // is in the host model; otherwise the room's ID in the linked model is the
                    // key. A later tag for the same target replaces an earlier one.
                    var taggedRoomId = roomTag.TaggedRoomId;
                    if (taggedRoomId.LinkInstanceId.IntegerValue != -1)
                    {
                        elementsByTarget[roomTag.TaggedRoomId.LinkedElementId] = tag;
                    }
                    else
                    {
                        elementsByTarget[roomTag.TaggedRoomId.HostElementId] = tag;
                    }
                }
                else if (tag is SpaceTag spaceTag)
                {
                    // Space tags are keyed by the tagged space's ID.
                    elementsByTarget[spaceTag.Space.Id] = tag;
                }
                else if (tag is IndependentTag independentTag)
                {
                    // Only the first tag source is used. Tags with no source are left out of the
                    // map.
                    var tagSource = ElementExtensions.GetTagSources(independentTag).FirstOrDefault();
                    if (tagSource != null)
                    {
                        var hostId = new ElementId(tagSource.HostId);
                        elementsByTarget[hostId] = tag;
                    }
                }
            }

            return elementsByTarget;
        }

        /// <summary>
        /// Compiles a Dictionary of tag records keyed off of <see cref="ElementKey"/> objects.
        /// </summary>
        /// <param name="layer">The layer.</param>
        /// <returns>Dictionary&lt;ElementKey, TagRecordCache&gt;.</returns>
        public static Dictionary<ElementKey, TagRecordCache> CollectTaggableItems(this Layer layer)
        {
            var tagRecords = new List<TagRecordCache>();

            // The six collections are flattened into one list. Tracks, Banks and Clips hold nested
            // sequences, so they are flattened twice.
            tagRecords.AddRange(layer.Batches.SelectMany(_ => _.Segments));
            tagRecords.AddRange(layer.Frames.SelectMany(_ => _.Items));
            tagRecords.AddRange(layer.Rows.SelectMany(_ => _.Samples));
            tagRecords.AddRange(layer.Tracks.SelectMany(_ => _.Cells.SelectMany(c => c)));
            tagRecords.AddRange(layer.Banks.SelectMany(_ => _.Rows.SelectMany(r => r)));
            tagRecords.AddRange(layer.Clips.SelectMany(_ => _.Cells.SelectMany(c => c)));

            var recordsByKey = new Dictionary<ElementKey, TagRecordCache>();

            // Keys come from each record's owner. A duplicate key keeps the record added last, in
            // the order batches, frames, rows, tracks, banks, clips.
            foreach (var tagRecord in tagRecords)
            {
                var key = ElementExtensions.GetOwnerKey(tagRecord);
                recordsByKey[key] = tagRecord;
            }

            return recordsByKey;
        }

        /// <summary>
        /// Links the tag records to their graph items, merging the items of combined elements.
        /// </summary>
        /// <param name="layer">The layer.</param>
        /// <param name="tagRecords">The tag records.</param>
        /// <param name="viewContext">The document context.</param>
        public static void ResolveTagDuplicates(this Layer layer, Dictionary<ElementKey, TagRecordCache> tagRecords, DocumentContext viewContext)
        {
            // Copied to an array, so items added to the layer lists during the merge loop below
            // are not looked up as originals.
            var graphItems = layer.Lights.Cast<GraphItem>()
                .Concat(layer.Cameras)
                .Concat(layer.Sprites)
                .ToArray();

            var itemsByKey = new Dictionary<ElementKey, GraphItem>();

            // The first graph item per owner key is kept. Later items with the same key are logged
            // with host and link IDs and ignored.
            foreach (var graphItem in graphItems)
            {
                var id = ElementExtensions.GetOwnerKey(graphItem);
                if (itemsByKey.ContainsKey(id))
                {
                    Logger.RecordWarning(
                        string.Format(
                            StringTable.CachedString2169(),
                            id.HostId,
                            id.LinkId));

                    continue;
                }

                itemsByKey[id] = graphItem;
            }

            var merged = new List<GraphItem>();

            // Each loaded document is keyed by its link instance ID; ToDictionary throws if two
            // documents produce the same ID.
            var documentsByLinkId = ElementExtensions.GetDocuments(viewContext.Document, viewContext)
                .ToDictionary(document => ElementExtensions.GetLinkInstanceId(document, viewContext), document => document);

            foreach (var entry in tagRecords)
            {
                var record = entry.Value;
                var key = entry.Key;

                // The record's key selects the document by link ID, and its host ID is resolved to
                // the element in that document.
                documentsByLinkId.TryGetValue(key.LinkId, out var doc);
                var el = doc.GetElement(new ElementId(key.HostId));

                GraphItem graphItem = null;

                // The returned keys are used to find member items in itemsByKey; any member found
                // switches the record to a merged item.
                var guids = ElementExtensions.GetMemberRecords(el, viewContext);

                // Elements with member keys go through the merge path; all others use their own
                // graph item.
                if (guids.Any())
                {
                    var itemsToMerge = new List<GraphItem>();

                    if (itemsByKey.TryGetValue(key, out var ownItem))
                    {
                        itemsToMerge.Add(ownItem);
                    }

                    var mergedSystem = false;

                    foreach (var guid in guids)
                    {
                        if (itemsByKey.TryGetValue(guid, out var memberItem))
                        {
                            mergedSystem = true;
                            itemsToMerge.Add(memberItem);
                        }
                    }

                    // If no member has an item, the record uses its own item, which may be null
                    // and is then skipped.
                    if (!mergedSystem)
                    {
                        graphItem = ownItem;
                    }
                    else
                    {
                        // The own item comes first when present, so MergeTagGroup copies its base
                        // fields. The inputs are collected for removal, and the new item is added
                        // to the layer list that matches its type; a base GraphItem is added to
                        // none.
                        graphItem = MergeTagGroup(itemsToMerge, el, key.LinkId);
                        merged.AddRange(itemsToMerge);

                        // add to the appropriate collection
                        if (graphItem is PlainGraphItem plain)
                        {
                            layer.Lights.Add(plain);
                        }
                        else if (graphItem is RangedItem ranged)
                        {
                            layer.Cameras.Add(ranged);
                        }
                        else if (graphItem is DefaultGraphItem standard)
                        {
                            layer.Sprites.Add(standard);
                        }
                    }
                }
                else
                {
                    // An item found here that was earlier gathered into merged is taken off that
                    // list, so RemoveMergedTags keeps it in the layer.
                    itemsByKey.TryGetValue(key, out graphItem);

                    if (merged.Contains(graphItem))
                    {
                        merged.Remove(graphItem);
                    }
                }

                if (graphItem == null)
                {
                    continue;
                }

                // Linking the record enables its item, whether own or merged.
                record.Parent = graphItem;

                graphItem.IsEnabled = true;

                // A marker without an anchor gets the centre of its item's box. If the item is not
                // an ExtendedGraphItem, Layout.Z is also set to double.MaxValue.
                if (record is Marker marker && marker.Anchor == null)
                {
                    var box = Pipeline.DataLoader.GetBox(graphItem);
                    marker.Anchor = GeometryExtensions.GetBoxCenter(box);

                    if (!(record.Parent is ExtendedGraphItem))
                    {
                        marker.Parent.Layout.Z = double.MaxValue;
                    }
                }

                // For a sample whose element is a Wire, the curve is the item's first label, or
                // null if it has none.
                if (record is Sample sample && el is Wire)
                {
                    sample.Curve = graphItem.Labels.FirstOrDefault();
                }
            }

            // Removal waits until after the loop, so lookups during the loop still find the merged
            // inputs.
            RemoveMergedTags(layer, merged);
        }

        /// <summary>
        /// Merges the specified graph items.
        /// </summary>
        /// <param name="graphItems">The graph items.</param>
        /// <param name="el">The element.</param>
        /// <param name="linkId">The link instance ID.</param>
        /// <returns>The merged graph item.</returns>
        public static GraphItem MergeTagGroup(this List<GraphItem> graphItems, Element el, int linkId)
        {
            // The merge path in ResolveTagDuplicates always passes at least one item, but an empty
            // list returns null here.
            if (!graphItems.Any())
            {
                return null;
            }

            // The element's category ID is cast to BuiltInCategory, and the category kind from
            // GetCategoryInfo selects the concrete type; unmatched kinds get a base GraphItem.
            var bic = (BuiltInCategory)el.Category.Id.IntegerValue;
            var catType = ElementExtensions.GetCategoryInfo(bic);
            GraphItem result;

            switch (catType)
            {
                case ElementInfo.oP:
                    result = new PlainGraphItem();
                    break;

                case ElementInfo.op:
                    result = new RangedItem();
                    break;

                case ElementInfo.oQ:
                    result = new DefaultGraphItem();
                    break;

                default:
                    result = new GraphItem();
                    break;
            }

            for (var i = 0; i < graphItems.Count; i++)
            {
                var graphItem = graphItems[i];

                // The first item supplies every scalar field.
                if (i == 0)
                {
                    result.Owner = graphItem.Owner;
                    result.Parent = graphItem.Parent;
                    result.IsEnabled = graphItem.IsEnabled;
                    result.IsLocked = graphItem.IsLocked;
                    result.IsHidden = graphItem.IsHidden;
                    result.IsSelected = graphItem.IsSelected;
                    result.IsFrozen = graphItem.IsFrozen;
                    result.IsDirty = graphItem.IsDirty;
                    result.IsReadOnly = graphItem.IsReadOnly;
                    result.IsMarked = graphItem.IsMarked;
                    result.IsExpanded = graphItem.IsExpanded;
                    result.Layout = graphItem.Layout;
                }
                else
                {
                    // Owner and Parent are combined with the + operator of their types. IsEnabled
                    // is true if any item is enabled; each other flag stays true only if every
                    // item has it, so IsLocked true then false gives false.
                    result.Owner += graphItem.Owner;
                    result.Parent += graphItem.Parent;
                    result.IsEnabled |= graphItem.IsEnabled;
                    result.IsLocked &= graphItem.IsLocked;
                    result.IsHidden &= graphItem.IsHidden;
                    result.IsSelected &= graphItem.IsSelected;
                    result.IsFrozen &= graphItem.IsFrozen;
                    result.IsDirty &= graphItem.IsDirty;
                    result.IsReadOnly &= graphItem.IsReadOnly;
                    result.IsMarked &= graphItem.IsMarked;
                    result.IsExpanded &= graphItem.IsExpanded;

                    // The first non-null layout is taken as is, and each later one is averaged
                    // with the running result. Three layouts A, B, C give ((A+B)/2+C)/2, weighting
                    // A and B by a quarter and C by a half.
                    if (result.Layout == null)
                    {
                        result.Layout = graphItem.Layout;
                    }
                    else if (graphItem.Layout != null)
                    {
                        result.Layout = (result.Layout + graphItem.Layout) / 2.0;
                    }
                }

                // List contents are concatenated in item order; duplicates are not removed.
                result.ChildItems.AddRange(graphItem.ChildItems);
                result.Nodes.AddRange(graphItem.Nodes);
                result.Children.AddRange(graphItem.Children);
                result.Segments.AddRange(graphItem.Segments);
                result.LabelChildren.AddRange(graphItem.LabelChildren);
                result.Labels.AddRange(graphItem.Labels);
                result.AnchorChildren.AddRange(graphItem.AnchorChildren);
                result.Anchors.AddRange(graphItem.Anchors);
                result.ChildLinks.AddRange(graphItem.ChildLinks);
                result.NodeLinks.AddRange(graphItem.NodeLinks);
                foreach (var edgeEntry in graphItem.NodeEdges)
                {
                    // An existing edge list for the key is extended. A new key stores the source
                    // item's list object itself, so later additions under that key also appear in
                    // the source item's dictionary.
                    if (result.NodeEdges.TryGetValue(edgeEntry.Key, out var edgeList))
                    {
                        edgeList.AddRange(edgeEntry.Value);
                    }
                    else
                    {
                        result.NodeEdges[edgeEntry.Key] = edgeEntry.Value;
                    }
                }
            }

            // The owner is set for the element and link after the fields are combined.
            ViewSteps.SetMergedOwner(result, el, linkId);

            return result;
        }

        /// <summary>
        /// Removes the merged graph items from the layer.
        /// </summary>
        /// <param name="layer">The layer.</param>
        /// <param name="mergedItems">The merged graph items.</param>
        public static void RemoveMergedTags(this Layer layer, List<GraphItem> mergedItems)
        {
            // Each of the three lists is replaced by a new list without the merged inputs; the
            // merged items added during ResolveTagDuplicates stay.
            layer.Lights = layer.Lights
                .Where(d => !mergedItems.Contains(d))
                .ToList();

            layer.Cameras = layer.Cameras
                .Where(d => !mergedItems.Contains(d))
                .ToList();

            layer.Sprites = layer.Sprites
                .Where(d => !mergedItems.Contains(d))
                .ToList();
        }

        /// <summary>
        /// Selects the marked graph items of the flagged groups.
        /// </summary>
        /// <param name="layer">The layer.</param>
        public static void MarkFlaggedTags(this Layer layer)
        {
            var entities = new List<Entity>();

            // Entities are taken from groups whose settings have TagMarked set. Every such entity
            // whose parent item is marked selects that parent. This reads Parent, so it must run
            // after ResolveTagDuplicates.
            entities.AddRange(layer.Frames.Where(mep => mep.Lookup.Value.TagMarked).SelectMany(mep => mep.Items));
            entities.AddRange(layer.Rows.Where(dm => dm.Source.Value.TagMarked).SelectMany(dm => dm.Samples));
            entities.AddRange(layer.Batches.Where(dm => dm.Source.Value.TagMarked).SelectMany(dm => dm.Segments));
            entities.AddRange(layer.Tracks.Where(sp => sp.Index.Value.TagMarked).SelectMany(sp => sp.Cells.SelectMany(c => c)));
            entities.AddRange(layer.Clips.Where(sp => sp.Index.Value.TagMarked).SelectMany(sp => sp.Cells.SelectMany(c => c)));
            entities.AddRange(layer.Banks.Where(sp => sp.Source.Value.TagMarked).SelectMany(sp => sp.Rows.SelectMany(r => r)));

            foreach (var entity in entities)
            {
                if (entity.Parent.IsMarked)
                {
                    entity.Parent.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Deletes the existing tags that will be placed again.
        /// </summary>
        /// <param name="viewSettings">The settings.</param>
        /// <param name="selectedKeys">The selected elements, or null.</param>
        /// <param name="viewContext">The document context.</param>
        public static void PlaceMissingTags(this ExportRequest viewSettings, List<ElementKey> selectedKeys, DocumentContext viewContext)
        {
            var categoryIds = new List<int>();
            var filters = new List<ElementFilter>();

            // Only enabled filters with RemoveExisting set choose categories whose tags are
            // deleted.
            foreach (var cfg in viewSettings.Filters)
            {
                var filter = cfg.Value;

                if (!filter.IsEnabled || !filter.RemoveExisting)
                {
                    continue;
                }

                categoryIds.Add(filter.CategoryId);
                var bic = (BuiltInCategory)filter.CategoryId;
                filters.Add(new ElementCategoryFilter(bic));
            }

            // With no such filter nothing is collected or deleted.
            if (!filters.Any())
            {
                return;
            }

            var doc = viewContext.Document;

            // Room and space tags are removed whenever the rooms or spaces category is chosen;
            // they are not checked against elementIds.
            var removeRoomTags =
                categoryIds.Contains(Category.GetCategory(doc, BuiltInCategory.OST_Rooms).Id.IntegerValue);

            var removeSpaceTags =
                categoryIds.Contains(Category.GetCategory(doc, BuiltInCategory.OST_MEPSpaces).Id.IntegerValue);

            // Collects, in the owner view, the non-type elements of the chosen categories;
            // independent tags are checked against these IDs.
            var elementIds =
                new FilteredElementCollector(doc, viewContext.ViewData.OwnerView.Id)
                    .WhereElementIsNotElementType()
                    .WherePasses(new LogicalOrFilter(filters))
                    .ToElementIds();

            // Both independent tags and room or space tags in the owner view are candidates.
            var tagFilters = new List<ElementFilter>
            {
                new ElementClassFilter(typeof(IndependentTag)),
                new ElementClassFilter(typeof(SpatialElementTag)),
            };

            var tagCollector =
                new FilteredElementCollector(doc, viewContext.ViewData.OwnerView.Id)
                    .WhereElementIsNotElementType()
                    .WherePasses(new LogicalOrFilter(tagFilters));

            var tagTypeIds = default(ElementId[]);
            // The tag type IDs are only collected when the type filter is on, and they are only
            // read under the same condition below.
            if (viewSettings.UseTypeFilter)
            {
                tagTypeIds = ElementExtensions.CollectParameterIds(viewSettings);
            }

            var idsToDelete = new List<ElementId>();
            foreach (var tagElement in tagCollector)
            {
                if (tagElement.Pinned)
                {
                    continue; // do not remove pinned elements
                }

                // A tag with no source keys is kept.
                var sourceKeys = ElementExtensions.GetTagSourcesOf(tagElement).ToList();
                if (!sourceKeys.Any())
                {
                    continue;
                }

                // With a selection, only tags that refer to at least one selected key are
                // candidates.
                if (selectedKeys != null && !selectedKeys.Intersect(sourceKeys).Any())
                {
                    // selective tagging is enabled, but the tag refers to none of the selected elements
                    continue;
                }

                if (viewSettings.UseTypeFilter)
                {
                    if (!tagTypeIds.Contains(tagElement.GetTypeId()))
                    {
                        // filter element with tag types
                        continue;
                    }
                }

                void MarkForDeletion()
                {
                    idsToDelete.Add(tagElement.Id);
                }

                // A room or space tag whose category wasn't chosen falls to the else branch; it
                // isn't an IndependentTag, so it is kept.
                if (tagElement is RoomTag && removeRoomTags)
                {
                    MarkForDeletion();
                }
                else if (tagElement is SpaceTag && removeSpaceTags)
                {
                    MarkForDeletion();
                }
                else
                {
                    // An independent tag is deleted only if every element it tags locally is in
                    // elementIds. For example, a tag on a duct and a wall survives unless walls
                    // are also chosen. A tag with no local IDs passes All and is deleted.
                    if (!(tagElement is IndependentTag indTag)
                        || !ElementExtensions.GetLocalTaggedIds(indTag)
                            .All(ei => elementIds.Contains(ei)))
                    {
                        continue;
                    }

                    MarkForDeletion();
                }
            }

            // No transaction is opened when nothing is marked for deletion.
            if (!idsToDelete.Any())
            {
                return;
            }

            using (var tr = new Transaction(doc, StringTable.CachedString2170()))
            {
                tr.Start();

                // Failure handling is set on the transaction before the delete, and all marked
                // tags are deleted in one call.
                ViewSteps.SetQuietFailureHandling(tr);
                doc.Delete(idsToDelete);
                tr.Commit();
            }
        }

        /// <summary>
        /// Shows the MEP tagging settings.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <returns>False if the user cancelled.</returns>
        [jC("Annotation", "MEP Tagging Assistant")]
        [Jy("TaggingSettings.png")]
        [jd(new x9195353df3a9f211.Dh[] { x9195353df3a9f211.Dh.OB, x9195353df3a9f211.Dh.OC })]
        [Jw("MEP Tagging")]
        public static bool IsMepTaggingAvailable(Document doc)
        {
            // The dialog gets the document and the MEP settings; the first string argument is
            // shared with the structure variant.
            var settings =
                ElementExtensions.GetMepSettings();

            return (bool)global::Geometry5.RevitUiExtensions.ShowDialogAndInvoke(StringTable.CachedString2171(), StringTable.CachedString2172(), new object[] { doc, settings });
        }

        /// <summary>
        /// Tags the selected MEP elements in the active view.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <param name="elements">The elements.</param>
        [jA]
        [Jw("MEP Tagging")]
        [jC("Annotation", "MEP Tagging Assistant")]
        [Jy("TagSelectedElements.png")]
        [JY("https://intranet.example/sites/DesignTechnology/SitePages/MEP-Tools.aspx#tagging-assistant")]
        [jd(new x9195353df3a9f211.Dh[] { x9195353df3a9f211.Dh.OB, x9195353df3a9f211.Dh.OC })]
        public static void TagMultipleMepViews(Document doc, List<Element> elements)
        {
            // An empty selection returns before the dialog is shown.
            if (!elements.Any())
            {
                return;
            }

            // A selection is always tagged in the active view only.
            RunMepTagging(doc, elements, new List<View> { ElementExtensions.GetActiveView(doc) });
        }

        /// <summary>
        /// Tags the MEP elements in the active view.
        /// </summary>
        /// <param name="doc">The document.</param>
        [jA]
        [jd(new x9195353df3a9f211.Dh[] { x9195353df3a9f211.Dh.OB, x9195353df3a9f211.Dh.OC })]
        [JY("https://intranet.example/sites/DesignTechnology/SitePages/MEP-Tools.aspx#tagging-assistant")]
        [Jw("MEP Tagging")]
        [jC("Annotation", "MEP Tagging Assistant")]
        [Jy("TagActiveView.png")]
        public static void TagActiveMepView(Document doc)
        {
            // Null elements tell the pipeline to tag all elements in the active view.
            RunMepTagging(doc, default(List<Element>), new List<View> { ElementExtensions.GetActiveView(doc) });
        }

        /// <summary>
        /// Tags the MEP elements in the specified views.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <param name="views">The views.</param>
        [jA]
        [Jw("MEP Tagging")]
        [JY("https://intranet.example/sites/DesignTechnology/SitePages/MEP-Tools.aspx#tagging-assistant")]
        [jC("Annotation", "MEP Tagging Assistant")]
        [Jy("TagMultipleViews.png")]
        [jd(new x9195353df3a9f211.Dh[] { x9195353df3a9f211.Dh.OB, x9195353df3a9f211.Dh.OC })]
        public static void TagMultipleMepViews(Document doc, List<View> views)
        {
            // The given views are filtered by GetValidViews before tagging.
            RunMepTagging(doc, default(List<Element>), ElementExtensions.GetValidViews(views));
        }

        /// <summary>
        /// Tags the MEP elements, or the selected ones, in the specified views.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <param name="elements">The elements.</param>
        /// <param name="views">The views.</param>
        public static void RunMepTagging(Document doc, List<Element> elements, List<View> views = null)
        {
            // The dialog runs first; if it returns false, nothing is tagged.
            if (!IsMepTaggingAvailable(doc))
            {
                // user cancelled
                return;
            }

            // Settings are read after the dialog closes, so TagViews gets them as they are at that
            // point.
            var settings = ElementExtensions.GetMepSettings();

            TagViews(doc, views, settings, elements);
        }

        /// <summary>
        /// Shows the structure tagging settings.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <returns>False if the user cancelled.</returns>
        [jC("Annotation", "Structure Tagging Assistant")]
        [jd(new x9195353df3a9f211.Dh[] { x9195353df3a9f211.Dh.Oa })]
        [Jw("Structure Tagging")]
        [Jy("TaggingSettingsStructure.png")]
        public static bool IsStructureTaggingAvailable(Document doc)
        {
            // Same flow as the MEP variant, with the structure settings and their own dialog
            // string.
            var structureSettings = ElementExtensions.GetStructureSettings();

            return (bool)global::Geometry5.RevitUiExtensions.ShowDialogAndInvoke(StringTable.CachedString2171(), StringTable.CachedString2173(), new object[] { doc, structureSettings });
        }

        /// <summary>
        /// Tags the selected structural elements in the active view.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <param name="elements">The elements.</param>
        [jA]
        [jd(new x9195353df3a9f211.Dh[] { x9195353df3a9f211.Dh.Oa })]
        [Jw("Structure Tagging")]
        [JY("https://intranet.example/sites/DesignTechnology/SitePages/MEP-Tools.aspx#tagging-assistant")]
        [jC("Annotation", "Structure Tagging Assistant")]
        [Jy("TagSelectedElementsStructure.png")]
        public static void TagMultipleStructuralViews(Document doc, List<Element> elements)
        {
            // An empty selection returns before the dialog is shown.
            if (!elements.Any())
            {
                return;
            }

            // A selection is tagged in the active view only.
            RunStructureTagging(doc, elements, new List<View> { ElementExtensions.GetActiveView(doc) });
        }

        /// <summary>
        /// Tags the structural elements in the active view.
        /// </summary>
        /// <param name="doc">The document.</param>
        [jA]
        [Jw("Structure Tagging")]
        [jd(new x9195353df3a9f211.Dh[] { x9195353df3a9f211.Dh.Oa })]
        [jC("Annotation", "Structure Tagging Assistant")]
        [JY("https://intranet.example/sites/DesignTechnology/SitePages/MEP-Tools.aspx#tagging-assistant")]
        [Jy("TagActiveViewStructure.png")]
        public static void TagActiveStructuralView(Document doc)
        {
            // Null elements mean all structural elements in the active view.
            RunStructureTagging(doc, default(List<Element>), new List<View> { ElementExtensions.GetActiveView(doc) });
        }

        /// <summary>
        /// Tags the structural elements in the specified views.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <param name="views">The views.</param>
        [jC("Annotation", "Structure Tagging Assistant")]
        [jA]
        [jd(new x9195353df3a9f211.Dh[] { x9195353df3a9f211.Dh.Oa })]
        [Jw("Structure Tagging")]
        [JY("https://intranet.example/sites/DesignTechnology/SitePages/MEP-Tools.aspx#tagging-assistant")]
        [Jy("TagMultipleViewsStructure.png")]
        public static void TagMultipleStructuralViews(Document doc, List<View> views)
        {
            // The given views are filtered by GetValidViews before tagging.
            RunStructureTagging(doc, default(List<Element>), ElementExtensions.GetValidViews(views));
        }

        /// <summary>
        /// Tags the structural elements, or the selected ones, in the specified views.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <param name="elements">The elements.</param>
        /// <param name="views">The views.</param>
        public static void RunStructureTagging(Document doc, List<Element> elements, List<View> views = null)
        {
            // The structure dialog runs first; if it returns false, nothing is tagged.
            if (!IsStructureTaggingAvailable(doc))
            {
                // user cancelled
                return;
            }

            // Settings are read after the dialog closes and passed to the same TagViews loop as
            // the MEP path.
            var settings = ElementExtensions.GetStructureSettings();

            TagViews(doc, views, settings, elements);
        }

        /// <summary>
        /// Writes the tag values into the tagged elements.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <param name="parameterBundles">The item bundles.</param>
        public static void ApplyTagParameters(this Document doc, List<ItemBundle> parameterBundles)
        {
            // No transaction is opened when there is nothing to write.
            if (!parameterBundles.Any())
            {
                return;
            }

            using (var tr = new Transaction(doc, StringTable.CachedString2174()))
            {
                tr.Start();
                // All writes for the view share this one transaction with quiet failure handling.
                ViewSteps.SetQuietFailureHandling(tr);

                // Each item is written with its bundle's filter, so the filter's runtime type
                // chooses the write routine.
                foreach (var d in parameterBundles)
                {
                    foreach (var r in d.Items)
                    {
                        DispatchTagWrite(r, doc, d.Details);
                    }
                }

                tr.Commit();
            }
        }

        /// <summary>
        /// Writes the tag value according to the runtime type of the filter.
        /// </summary>
        /// <param name="bounds">The tag bounds.</param>
        /// <param name="doc">The document.</param>
        /// <param name="filter">The filter.</param>
        public static void DispatchTagWrite(this TagBounds bounds, Document doc, ExportFilter filter)
        {
            // The dynamic cast picks the WriteTagParameter overload at run time from the filter's
            // actual type: MEP settings write values, structure settings and plain filters do
            // nothing, and the other settings type logs an error. The most derived matching
            // overload wins.
            WriteTagParameter((dynamic)filter, bounds, doc);
        }

        /// <summary>
        /// Writes the tag value into the configured parameter of the tagged elements.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="bounds">The tag bounds.</param>
        /// <param name="doc">The document.</param>
        public static void WriteTagParameter(MepTagSettings filter, TagBounds bounds, Document doc)
        {
            // Only host IDs are resolved, in the given document. Keys whose element isn't found
            // are skipped.
            foreach (var id in bounds.TaggedKeys)
            {
                var element = doc.GetElement(new ElementId(id.HostId));
                if (element == null)
                {
                    continue;
                }

                var paramName = filter.ParameterName;

                // An empty parameter name skips every key, since the name comes from the filter
                // and not the element.
                if (string.IsNullOrEmpty(paramName))
                {
                    continue;
                }

                var prm = element.LookupParameter(paramName);

                // Elements without the named parameter are left unchanged, and the result of Set
                // is ignored.
                prm?.Set(bounds.Value);
            }
        }

        /// <summary>
        /// Writes nothing for structural filters.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="bounds">The tag bounds.</param>
        /// <param name="doc">The document.</param>
        public static void WriteTagParameter(StructureTagSettings filter, TagBounds bounds, Document doc)
        {
            // not needed
        }

        /// <summary>
        /// Writes nothing for plain filters.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="bounds">The tag bounds.</param>
        /// <param name="doc">The document.</param>
        public static void WriteTagParameter(ExportFilter filter, TagBounds bounds, Document doc)
        {
            // not needed
        }

        /// <summary>
        /// Logs an error for an unknown filter type.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="bounds">The tag bounds.</param>
        /// <param name="doc">The document.</param>
        public static void WriteTagParameter(Configuration2.OtherTagSettings filter, TagBounds bounds, Document doc)
        {
            // The error names the filter's runtime type, so the log shows which settings class
            // reached this overload.
            Logger.RecordError(StringTable.LoaderEntry() + StringTable.CachedString2175() + filter.GetType().Name + StringTable.TextEntry164());
        }
    }
}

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
        private static string progress;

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
            // Only enabled filters count. With none enabled the command stops before any view is
            // opened or changed.
            ExportFilter[] enabledFilters = settings.Filters.Where(e => e.Value.IsEnabled).ToArray();
            if (!enabledFilters.Any())
            {
                Logger.RecordWarning(StringTable.CachedString2144());
                return;
            }

            // The results are kept in a static field so that OnTaggingProgress, which is an event
            // handler, can add to them. Each run starts a new one.
            results = new TaggingResults();

            var previousViewId = default(ElementId);

            var sw = Stopwatch.StartNew();

            var reports = new List<ViewTagReport>();
            var viewTags = new List<List<Element>>();

            for (var i = 0; i < views.Count; i++)
            {
                var view = views[i];

                if (view == null || !view.IsValidObject)
                {
                    Logger.RecordWarning(StringTable.CachedString2145());
                    continue;
                }

                // The progress text is also static, because ExecuteTagPlacement reads it to label
                // its progress step.
                progress = string.Format(StringTable.GetString656(), i + 1, views.Count);
                if (TraceHost.Instance.Writer.IsCancelRequested())
                {
                    break; // cancelled
                }

                // Only plan and section views are tagged. Other view types are reported and left
                // unopened.
                if (!(view is ViewPlan) && !(view is ViewSection))
                {
                    ReportUnsupportedView(view);
                    continue;
                }

                WarnHiddenAnnotationCategories(view, enabledFilters);

                if (!ActivateViewForTagging(doc, view, previousViewId))
                {
                    continue;
                }

                // The previous ID is only recorded after a view opens successfully. The next
                // activation then closes that window, not a view that failed to open.
                previousViewId = view.Id;

                var zoomed = false;

                SavedViewState viewState = null;

                try
                {
                    var sbols = ElementExtensions.GetViewSettings(settings, view.Scale);

                    viewState = ViewSteps.SaveViewState(view);

                    ZoomToView(doc, view);

                    var vis = ElementExtensions.CreateViewContext(sbols, doc, view);
                    var indts = elements?.Select(e => ElementExtensions.GetElementKey(e, vis)).ToList();
                    // Old tags are deleted before the layout is built, so the layout does not
                    // avoid tags that are about to be replaced.
                    PlaceMissingTags(sbols, indts, vis);
                    vis.Tags = ElementExtensions.BuildTagBundle(sbols, vis);
                    var sf = ElementExtensions.CollectScope(vis, indts, sbols);

                    if (TraceHost.Instance.Writer.IsCancelRequested()) // check for cancellation again
                    {
                        // Continuing inside the try still runs the finally block, so the view
                        // state and zoom are restored before the loop checks for cancellation
                        // again.
                        continue;
                    }

                    // The second call is made with true in the finally block to undo this one, and
                    // only if this call reported a change.
                    zoomed = ViewSteps.SwitchCrop(doc, view, false);
                    ZoomToView(doc, view);

                    var report = TagSingleView(view, sbols, vis, indts, sf);
                    // A null report means the view had nothing to tag. It adds nothing to the
                    // summary lists, so reports and viewTags stay the same length and line up by index,
                    // as BuildSummaryRows expects.
                    if (report == null)
                    {
                        continue;
                    }

                    ViewSteps.SortReportNodes(report);

                    var placedTags = LayoutSteps.PlaceTags(report, vis, sf, settings);
                    viewTags.Add(placedTags);
                    reports.Add(report);
                }
                catch (Exception ex)
                {
                    Logger.RecordError(StringTable.CachedString2146() + view.Name + StringTable.CachedString2147() + ex.Message);
                }
                finally
                {
                    // This runs on every path, including errors and cancellation, so a progress
                    // step started for the view is always closed.
                    TraceHost.Instance.Writer.EndProgress();

                    if (zoomed)
                    {
                        zoomed = false;
                        ViewSteps.SwitchCrop(doc, view, true);
                        ZoomToView(doc, view);
                    }

                    ViewSteps.RestoreViewState(view, viewState);
                }
            }

            sw.Stop();
            TraceHost.Instance.Writer.EndAll();

            if (settings.ShowSummary)
            {
                // The summary is only shown when the settings ask for it, and only if some element
                // failed.
                ShowTaggingSummary(reports, viewTags, sw.Elapsed);
            }
        }

        /// <summary>
        /// Tags the specified view.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="sbols">The settings.</param>
        /// <param name="vis">The document context.</param>
        /// <param name="elements">The elements.</param>
        /// <param name="sf">The export scope.</param>
        /// <returns>The tagging report of the view, or null.</returns>
        public static ViewTagReport TagSingleView(this View view, ExportRequest sbols, DocumentContext vis, List<ElementKey> elements, ExportScope sf)
        {
            var mepElements = ElementExtensions.GetTaggableBundles(sf);

            if (!mepElements.Any())
            {
                ReportNoTagCategories(view);
                return null;
            }

            var mwIn = BuildTagModel(view, sbols, vis, elements, sf, mepElements);

            if (mwIn == null)
            {
                return null;
            }

            // Later records with the same key overwrite earlier ones, so each element keeps one
            // record.
            Dictionary<ElementKey, TagRecordCache> dcsSF = CollectTaggableItems(mwIn);

            ResolveTagDuplicates(
                mwIn,
                dcsSF,
                vis);

            MarkFlaggedTags(mwIn);

            mwIn.Meshes = ElementExtensions.CollectTagRecords(vis, dcsSF).Cast<Scene>().ToList();

            var taggedNodes = ExecuteTagPlacement(mwIn, sbols, view).Nodes;
            // The placed nodes are filtered before they are stored in the report. The summary only
            // sees nodes that pass this check.
            taggedNodes = taggedNodes.Where(e => Pipeline.DataLoader.HasOwner(e)).ToList();

            var report = new ViewTagReport
            {
                ViewName = view.Name,
                ViewId = view.Id.IntegerValue,
                Nodes = taggedNodes,
            };

            var deQue = ElementExtensions.GetParameterBundles(sf, vis);
            // Values are written back after placement, in a separate transaction from the tag
            // deletion.
            ApplyTagParameters(vis.Document, deQue);

            return report;
        }

        /// <summary>
        /// Builds the tag model of the view.
        /// </summary>
        /// <param name="view">The active view.</param>
        /// <param name="sbols">The settings.</param>
        /// <param name="vis">The document context.</param>
        /// <param name="elements">The elements.</param>
        /// <param name="sf">The export scope.</param>
        /// <param name="mepElements">The element bundles.</param>
        /// <returns>The layer, or null.</returns>
        public static Layer BuildTagModel(this View view, ExportRequest sbols, DocumentContext vis, List<ElementKey> elements, ExportScope sf, List<ElementBundle> mepElements)
        {
            // prepare
            var doc = vis.Document;
            ViewSteps.SetEnabledCategories(mepElements, sf, vis, sbols);

            // Cancellation is checked between the long steps, so a cancel stops the view without a
            // partial layer.
            if (TraceHost.Instance.Writer.IsCancelRequested()) // check for cancellation
            {
                return null;
            }

            // get unique elements
            var uniqEls = ElementExtensions.GetUntaggableElements(mepElements, vis);

            // When the unique count equals the total, no element was removed as a duplicate. The
            // view is treated as having no tag types and is skipped with a report. The check only
            // holds if the unique call drops the elements it cannot tag.
            if (uniqEls.Count == mepElements.Sum(e => e.Elements.Count))
            {
                ReportMissingTagTypes(sbols, view);
                return null;
            }

            var allSizes = ElementExtensions.GetElementSizes(mepElements);
            // The smallest size comes from the converted values divided by ten. For example, a
            // smallest value of 25 gives 2.5. With no sizes, Min throws.
            var overallMinSize = allSizes.Select(d => Pipeline.DataLoader.ToMillimeters(d)).Min() / 10.0;

            vis.ViewData.Depth = ElementExtensions.GetTypicalSize(mepElements, vis, allSizes);
            ViewSteps.RecordCrop(vis.ViewData);

            var vs = ElementExtensions.CollectSnapshot(sf, doc, sbols, overallMinSize, vis);

            if (TraceHost.Instance.Writer.IsCancelRequested())
            {
                // check for cancellation after long running op
                return null;
            }

            var pipingSysP = ElementExtensions.CollectRegions(sf, vis);
            var ductSysP = ElementExtensions.CollectCurves(
                sf,
                elements,
                vis,
                uniqEls,
                vs,
                sbols);
            var oaP = ElementExtensions.CollectPoints(
                sf,
                vis,
                overallMinSize,
                uniqEls,
                vs,
                sbols);

            if (TraceHost.Instance.Writer.IsCancelRequested())
            {
                return null;
            }

            var o = LayoutSteps.BuildLayer(doc, vis, pipingSysP, ductSysP, oaP, vs);
            return o;
        }

        /// <summary>
        /// Places the tags of the layer in the view.
        /// </summary>
        /// <param name="mw">The layer.</param>
        /// <param name="sbols">The settings.</param>
        /// <param name="view">The view.</param>
        /// <returns>The placed tags.</returns>
        public static Root ExecuteTagPlacement(this Layer mw, ExportRequest sbols, View view)
        {
            // The handler is added only for the placement call and removed afterwards, so the
            // results only get events from this placement.
            Logger.SubscribePlacement(new EventHandler<PlacementEventArgs>(OnTaggingProgress));
            TraceHost.Instance.Writer.BeginProgress(string.Format(StringTable.CachedString2148(), progress, view.Id), 10, StringTable.CachedString2149());

            // The asynchronous placement is waited on synchronously, because Revit API calls must
            // stay on the calling thread.
            var taggedElements = Pipeline.HeadPlacement.PlaceAsync(mw, sbols.Clearance).GetAwaiter().GetResult();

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
            Logger.RecordWarning(StringTable.CachedString2150() + view.Name + StringTable.CachedString2151());
        }

        /// <summary>
        /// Reports that no taggable elements can be found in the view.
        /// </summary>
        /// <param name="view">The view.</param>
        public static void ReportNoTagCategories(View view)
        {
            Logger.RecordWarning(StringTable.CachedString2152() + view.Name + StringTable.CachedString2153());
        }

        /// <summary>
        /// Reports that the elements of the view can't be tagged.
        /// </summary>
        /// <param name="d">The settings.</param>
        /// <param name="view">The view.</param>
        public static void ReportMissingTagTypes(ExportRequest d, View view)
        {
            var str = StringTable.CachedString2154() + view.Name + StringTable.CachedString2155();

            if (d.Filters.Any(e => e.Value.UseTagTypes))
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
            if (view.AreAnnotationCategoriesHidden)
            {
                Logger.RecordWarning(StringTable.CachedString2157() + view.Name + StringTable.TextEntry218());
                return;
            }

            // Category.GetCategory may return null for an ID that is not a category of this
            // document, and reading Name would then throw.
            var hiddenCatNames =
                enabledFilters
                    .Select(e => new ElementId(e.Value.CategoryId))
                    .Where(d => view.GetCategoryHidden(d))
                    .Select(d => Category.GetCategory(view.Document, d).Name)
                    .ToList();

            if (hiddenCatNames.Any())
            {
                var str = StringTable.CachedString2158() + view.Name + StringTable.CachedString2159();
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
            if (viewToOpen == null || !viewToOpen.IsValidObject)
            {
                Logger.RecordWarning(StringTable.CachedString2160());
                return false;
            }

            var uiDoc = new UIDocument(doc);

            var actViewP = uiDoc.ActiveGraphicalView;
            if (actViewP == null || !actViewP.IsValidObject)
            {
                Logger.RecordWarning(StringTable.CachedString2161() + viewToOpen?.Name + StringTable.GetString585());
                return false;
            }

            // A view change is only requested, not done right away. It takes effect after the
            // current API call returns.
            if (actViewP.Id != viewToOpen.Id)
            {
                uiDoc.RequestViewChange(viewToOpen);
            }

            // close the previously opened view window
            if (previouslyOpenedViewId == null || !cleanupPreviousView)
            {
                return true;
            }

            var openViewWindows = uiDoc.GetOpenUIViews();

            // With a single open window, the previous view is the current one or already closed.
            // Closing the only window is avoided.
            if (openViewWindows.Count == 1)
            {
                // Only one window opened, no need to do clean up.
                return true;
            }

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
            var uiDoc = new UIDocument(doc);

            // Only an open window can be zoomed. If the view has no window yet, nothing happens.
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
            if (e is Pipeline.PlacementProgress)
            {
                TraceHost.Instance.Writer.UpdateProgress(e.Progress);
            }
            else if (e is Pipeline.PlacementResults pe)
            {
                results.PlacedPoints.AddRange(pe.PlacedPoints);
                results.FailedPoints.AddRange(pe.FailedPoints);
                results.PlacedCurves.AddRange(pe.PlacedCurves);
                results.FailedCurves.AddRange(pe.FailedCurves);
                results.PlacedRegions.AddRange(pe.PlacedRegions);
                results.FailedRegions.AddRange(pe.FailedRegions);
            }
        }

        /// <summary>
        /// Shows the elements that couldn't be tagged.
        /// </summary>
        /// <param name="reports">The view reports.</param>
        /// <param name="viewTags">The placed tags of each view.</param>
        /// <param name="ts">The elapsed time.</param>
        public static void ShowTaggingSummary(List<ViewTagReport> reports, List<List<Element>> viewTags, TimeSpan ts)
        {
            var problemRows = BuildSummaryRows(reports, viewTags);

            if (!problemRows.Any())
            {
                return;
            }

            var fvm = new ResultSections.ResultSection<TaggingSummary.SummaryRow>
            {
                Heading = string.Format(StringTable.CachedString2162(), ts.Minutes, ts.Seconds),
                Rows = problemRows,
            };

            var headers = new List<string>();

            if (reports.Count > 1)
            {
                headers.Add(StringTable.CachedString2163());
            }

            headers.Add(StringTable.CachedString1987());

            var fvt = new App.Core.TaggingSummaryWindow(fvm, headers, null, false, System.Windows.Controls.VirtualizationMode.Recycling, null, false);
            global::Geometry5.DialogRegistry.SetRevitOwner(fvt);
            fvt.Show();
        }

        /// <summary>
        /// Compiles the rows of the tagging summary.
        /// </summary>
        /// <param name="reports">The view reports.</param>
        /// <param name="viewTags">The placed tags of each view.</param>
        /// <returns>The summary rows.</returns>
        public static List<TaggingSummary.SummaryRow> BuildSummaryRows(this List<ViewTagReport> reports, List<List<Element>> viewTags)
        {
            var rc = new List<TaggingSummary.SummaryRow>();

            for (var i = 0; i < reports.Count; i++)
            {
                var report = reports[i];
                // viewTags is indexed in step with reports, so both lists must have the same length and
                // order.
                var placedTags = viewTags[i];

                var elById = MapElementsByTarget(placedTags);

                foreach (var node in report.Nodes)
                {
                    var note = StringTable.TextEntry10();

                    // The first positive counter picks the reason, in this order. A node with
                    // every counter at zero gets the default note. That note is skipped only if it
                    // is empty.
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

                    if (string.IsNullOrEmpty(note))
                    {
                        continue;
                    }

                    var taggedEltId = new ElementId(ElementExtensions.GetOwnerId(node.Owner));

                    // Records are reduced to one per graph item, so an item shared by several
                    // records is listed once.
                    var dcs = node
                        .Transform.Inventory
                        .GroupBy(_ => _.Parent)
                        .Select(_ => _.First())
                        .ToList();

                    // Nodes whose element has no tag in this view are left out of the summary.
                    if (!elById.TryGetValue(taggedEltId, out var taggedElt))
                    {
                        continue;
                    }

                    var ins = string.Join(
                        StringTable.TextEntry236(),
                        node.Transform.Tags.Select(_ => ElementExtensions.GetOwnerId(_)));

                    var dps = string.Join(
                        StringTable.TextEntry236(),
                        node.Transform.Flags.Select(_ => ElementExtensions.GetOwnerId(_)));

                    var ips = string.Join(
                        StringTable.TextEntry236(),
                        node.Transform.Keys.Select(_ => ElementExtensions.GetOwnerId(_)));

                    var dss = string.Join(
                        StringTable.TextEntry236(),
                        dcs.Select(_ => ElementExtensions.GetOwnerId(_.Parent)));

                    rc.Add(new TaggingSummary.SummaryRow
                    {
                        TagId = taggedElt.Id,
                        ElementId = taggedEltId,
                        Reason = note,
                        ViewName = report.ViewName,
                        ViewId = new ElementId(report.ViewId),
                        ElementName = DocumentGeometryExtensions.ToUniqueString(taggedElt),
                        Hosts = ins,
                        Ducts = dps,
                        Pipes = ips,
                        Records = dss,
                    });
                }
            }

            return rc;
        }

        /// <summary>
        /// Turns a tags list into a dictionary keyed off of the IDs of the tagged elements.
        /// </summary>
        /// <param name="taggedElts">The tags.</param>
        /// <returns>Dictionary&lt;ElementId, Element&gt;.</returns>
        public static Dictionary<ElementId, Element> MapElementsByTarget(this List<Element> taggedElts)
        {
            var elById = new Dictionary<ElementId, Element>();

            foreach (var ele in taggedElts)
            {
                if (!ele.IsValidObject)
                {
                    continue;
                }

                if (ele is RoomTag rt)
                {
                    var q = rt.TaggedRoomId;
                    // A link instance ID of -1 means the room is in the host document. Otherwise
                    // the key is the room's ID inside the linked file.
                    if (q.LinkInstanceId.IntegerValue != -1)
                    {
                        elById[rt.TaggedRoomId.LinkedElementId] = ele;
                    }
                    else
                    {
                        elById[rt.TaggedRoomId.HostElementId] = ele;
                    }
                }
                else if (ele is SpaceTag st)
                {
                    elById[st.Space.Id] = ele;
                }
                else if (ele is IndependentTag it)
                {
                    // Only the first tag source is used. A tag that lists several elements maps
                    // from that one, and a later tag for the same element replaces the earlier
                    // one.
                    var nd = ElementExtensions.GetTagSources(it).FirstOrDefault();
                    if (nd != null)
                    {
                        var ei = new ElementId(nd.HostId);
                        elById[ei] = ele;
                    }
                }
            }

            return elById;
        }

        /// <summary>
        /// Compiles a Dictionary of tag records keyed off of <see cref="ElementKey"/> objects.
        /// </summary>
        /// <param name="mwIn">The layer.</param>
        /// <returns>Dictionary&lt;ElementKey, TagRecordCache&gt;.</returns>
        public static Dictionary<ElementKey, TagRecordCache> CollectTaggableItems(this Layer mwIn)
        {
            var dcsSF = new List<TagRecordCache>();

            dcsSF.AddRange(mwIn.Batches.SelectMany(_ => _.Segments));
            dcsSF.AddRange(mwIn.Frames.SelectMany(_ => _.Items));
            dcsSF.AddRange(mwIn.Rows.SelectMany(_ => _.Samples));
            dcsSF.AddRange(mwIn.Tracks.SelectMany(_ => _.Cells.SelectMany(c => c)));
            dcsSF.AddRange(mwIn.Banks.SelectMany(_ => _.Rows.SelectMany(r => r)));
            dcsSF.AddRange(mwIn.Clips.SelectMany(_ => _.Cells.SelectMany(c => c)));

            var dicDCsSF = new Dictionary<ElementKey, TagRecordCache>();

            foreach (var dcSF in dcsSF)
            {
                var idSF = ElementExtensions.GetOwnerKey(dcSF);
                dicDCsSF[idSF] = dcSF;
            }

            return dicDCsSF;
        }

        /// <summary>
        /// Links the tag records to their graph items, merging the items of combined elements.
        /// </summary>
        /// <param name="mwIn">The layer.</param>
        /// <param name="dcsSF">The tag records.</param>
        /// <param name="vis">The document context.</param>
        public static void ResolveTagDuplicates(this Layer mwIn, Dictionary<ElementKey, TagRecordCache> dcsSF, DocumentContext vis)
        {
            var dsms = mwIn.Lights.Cast<GraphItem>()
                .Concat(mwIn.Cameras)
                .Concat(mwIn.Sprites)
                .ToArray();

            var dicDsms = new Dictionary<ElementKey, GraphItem>();

            foreach (var dsm in dsms)
            {
                var id = ElementExtensions.GetOwnerKey(dsm);
                // The first graph item seen for a key wins. Later duplicates are logged with both
                // key parts and then dropped.
                if (dicDsms.ContainsKey(id))
                {
                    Logger.RecordWarning(
                        string.Format(
                            StringTable.CachedString2169(),
                            id.HostId,
                            id.LinkId));

                    continue;
                }

                dicDsms[id] = dsm;
            }

            var merged = new List<GraphItem>();

            var dicFamDoc = ElementExtensions.GetDocuments(vis.Document, vis)
                .ToDictionary(fsf => ElementExtensions.GetLinkInstanceId(fsf, vis), fsf => fsf);

            foreach (var dcSF in dcsSF)
            {
                var record = dcSF.Value;
                var idSF = dcSF.Key;

                // A link ID with no matching entry leaves doc null, so the GetElement call on the
                // next line throws for that record.
                dicFamDoc.TryGetValue(idSF.LinkId, out var doc);
                var el = doc.GetElement(new ElementId(idSF.HostId));

                GraphItem dsm = null;

                var guids = ElementExtensions.GetMemberRecords(el, vis);

                // An element with member records has its own graph item and every member's item
                // merged into one. If no member has an item, the element keeps only its own item,
                // which may be null.
                if (guids.Any())
                {
                    var mergeDsms = new List<GraphItem>();

                    if (dicDsms.TryGetValue(idSF, out var dsm2))
                    {
                        mergeDsms.Add(dsm2);
                    }

                    var mergedSystem = false;

                    foreach (var guid in guids)
                    {
                        if (dicDsms.TryGetValue(guid, out var dsm3))
                        {
                            mergedSystem = true;
                            mergeDsms.Add(dsm3);
                        }
                    }

                    // mergedSystem stays false unless some member has an item. In that case
                    // merging is skipped even when the element's own item exists.
                    if (!mergedSystem)
                    {
                        dsm = dsm2;
                    }
                    else
                    {
                        dsm = MergeTagGroup(mergeDsms, el, idSF.LinkId);
                        // The source items are gathered here and taken out of the layer later by
                        // RemoveMergedTags. Only the merged item is added back, so each item is
                        // drawn once.
                        merged.AddRange(mergeDsms);

                        // add to the appropriate collection
                        if (dsm is PlainGraphItem plain)
                        {
                            mwIn.Lights.Add(plain);
                        }
                        else if (dsm is RangedItem ranged)
                        {
                            mwIn.Cameras.Add(ranged);
                        }
                        else if (dsm is DefaultGraphItem standard)
                        {
                            mwIn.Sprites.Add(standard);
                        }
                    }
                }
                else
                {
                    // An item that was gathered for merging but is also claimed directly by a
                    // record without members is taken back off the removal list. This only works
                    // if that record comes after the merge in dictionary order.
                    dicDsms.TryGetValue(idSF, out dsm);

                    if (merged.Contains(dsm))
                    {
                        merged.Remove(dsm);
                    }
                }

                if (dsm == null)
                {
                    continue;
                }

                record.Parent = dsm;

                dsm.IsEnabled = true;

                // A marker with no anchor gets one from its graph item. When the item is not an
                // ExtendedGraphItem, the parent layout limit is set to double.MaxValue, which
                // lifts that limit.
                if (record is Marker ocm && ocm.Anchor == null)
                {
                    var rn = Pipeline.DataLoader.GetBox(dsm);
                    ocm.Anchor = GeometryExtensions.GetBoxCenter(rn);

                    if (!(record.Parent is ExtendedGraphItem))
                    {
                        ocm.Parent.Layout.Z = double.MaxValue;
                    }
                }

                // A wire record reuses the first label of its graph item as its curve, or null if
                // there is none.
                if (record is Sample dcp && el is Wire)
                {
                    dcp.Curve = dsm.Labels.FirstOrDefault();
                }
            }

            RemoveMergedTags(mwIn, merged);
        }

        /// <summary>
        /// Merges the specified graph items.
        /// </summary>
        /// <param name="mus">The graph items.</param>
        /// <param name="el">The element.</param>
        /// <param name="idSF">The link instance ID.</param>
        /// <returns>The merged graph item.</returns>
        public static GraphItem MergeTagGroup(this List<GraphItem> mus, Element el, int idSF)
        {
            // An empty list gives null, and the caller then skips the record.
            if (!mus.Any())
            {
                return null;
            }

            // The merged item's type follows the element's category, so it goes into the matching
            // Lights, Cameras or Sprites collection.
            var bic = (BuiltInCategory)el.Category.Id.IntegerValue;
            var catType = ElementExtensions.GetCategoryInfo(bic);
            GraphItem rc;

            switch (catType)
            {
                case ElementInfo.oP:
                    rc = new PlainGraphItem();
                    break;

                case ElementInfo.op:
                    rc = new RangedItem();
                    break;

                case ElementInfo.oQ:
                    rc = new DefaultGraphItem();
                    break;

                default:
                    rc = new GraphItem();
                    break;
            }

            // The first item sets every flag and the layout. Later items add their owner and
            // parent, OR IsEnabled, and AND every other flag, so the result is enabled if any item
            // is enabled and locked, hidden and so on only if all are. Layouts are averaged in
            // pairs, so with three items A, B, C the result is ((A+B)/2+C)/2, which gives C half
            // the weight.
            for (var i = 0; i < mus.Count; i++)
            {
                var dsm = mus[i];

                if (i == 0)
                {
                    rc.Owner = dsm.Owner;
                    rc.Parent = dsm.Parent;
                    rc.IsEnabled = dsm.IsEnabled;
                    rc.IsLocked = dsm.IsLocked;
                    rc.IsHidden = dsm.IsHidden;
                    rc.IsSelected = dsm.IsSelected;
                    rc.IsFrozen = dsm.IsFrozen;
                    rc.IsDirty = dsm.IsDirty;
                    rc.IsReadOnly = dsm.IsReadOnly;
                    rc.IsMarked = dsm.IsMarked;
                    rc.IsExpanded = dsm.IsExpanded;
                    rc.Layout = dsm.Layout;
                }
                else
                {
                    rc.Owner += dsm.Owner;
                    rc.Parent += dsm.Parent;
                    rc.IsEnabled |= dsm.IsEnabled;
                    rc.IsLocked &= dsm.IsLocked;
                    rc.IsHidden &= dsm.IsHidden;
                    rc.IsSelected &= dsm.IsSelected;
                    rc.IsFrozen &= dsm.IsFrozen;
                    rc.IsDirty &= dsm.IsDirty;
                    rc.IsReadOnly &= dsm.IsReadOnly;
                    rc.IsMarked &= dsm.IsMarked;
                    rc.IsExpanded &= dsm.IsExpanded;

                    if (rc.Layout == null)
                    {
                        rc.Layout = dsm.Layout;
                    }
                    else if (dsm.Layout != null)
                    {
                        rc.Layout = (rc.Layout + dsm.Layout) / 2.0;
                    }
                }

                rc.ChildItems.AddRange(dsm.ChildItems);
                rc.Nodes.AddRange(dsm.Nodes);
                rc.Children.AddRange(dsm.Children);
                rc.Segments.AddRange(dsm.Segments);
                rc.LabelChildren.AddRange(dsm.LabelChildren);
                rc.Labels.AddRange(dsm.Labels);
                rc.AnchorChildren.AddRange(dsm.AnchorChildren);
                rc.Anchors.AddRange(dsm.Anchors);
                rc.ChildLinks.AddRange(dsm.ChildLinks);
                rc.NodeLinks.AddRange(dsm.NodeLinks);
                foreach (var mr in dsm.NodeEdges)
                {
                    // The merged item takes over the first list under each key. Later lists are
                    // appended to that same list, so the source item's dictionary is changed too.
                    if (rc.NodeEdges.TryGetValue(mr.Key, out var dicT))
                    {
                        dicT.AddRange(mr.Value);
                    }
                    else
                    {
                        rc.NodeEdges[mr.Key] = mr.Value;
                    }
                }
            }

            ViewSteps.SetMergedOwner(rc, el, idSF);

            return rc;
        }

        /// <summary>
        /// Removes the merged graph items from the layer.
        /// </summary>
        /// <param name="mw">The layer.</param>
        /// <param name="dms">The merged graph items.</param>
        public static void RemoveMergedTags(this Layer mw, List<GraphItem> dms)
        {
            mw.Lights = mw.Lights
                .Where(d => !dms.Contains(d))
                .ToList();

            mw.Cameras = mw.Cameras
                .Where(d => !dms.Contains(d))
                .ToList();

            mw.Sprites = mw.Sprites
                .Where(d => !dms.Contains(d))
                .ToList();
        }

        /// <summary>
        /// Selects the marked graph items of the flagged groups.
        /// </summary>
        /// <param name="mw">The layer.</param>
        public static void MarkFlaggedTags(this Layer mw)
        {
            var mps = new List<Entity>();

            mps.AddRange(mw.Frames.Where(mep => mep.Lookup.Value.TagMarked).SelectMany(mep => mep.Items));
            mps.AddRange(mw.Rows.Where(dm => dm.Source.Value.TagMarked).SelectMany(dm => dm.Samples));
            mps.AddRange(mw.Batches.Where(dm => dm.Source.Value.TagMarked).SelectMany(dm => dm.Segments));
            mps.AddRange(mw.Tracks.Where(sp => sp.Index.Value.TagMarked).SelectMany(sp => sp.Cells.SelectMany(c => c)));
            mps.AddRange(mw.Clips.Where(sp => sp.Index.Value.TagMarked).SelectMany(sp => sp.Cells.SelectMany(c => c)));
            mps.AddRange(mw.Banks.Where(sp => sp.Source.Value.TagMarked).SelectMany(sp => sp.Rows.SelectMany(r => r)));

            foreach (var mp in mps)
            {
                if (mp.Parent.IsMarked)
                {
                    mp.Parent.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Deletes the existing tags that will be placed again.
        /// </summary>
        /// <param name="sbols">The settings.</param>
        /// <param name="gss">The selected elements, or null.</param>
        /// <param name="vis">The document context.</param>
        public static void PlaceMissingTags(this ExportRequest sbols, List<ElementKey> gss, DocumentContext vis)
        {
            var wsCatIds = new List<int>();
            var filters = new List<ElementFilter>();

            foreach (var cfg in sbols.Filters)
            {
                var so = cfg.Value;

                // Only filters that are enabled and also have the second flag set have their old
                // tags removed.
                if (!so.IsEnabled || !so.RemoveExisting)
                {
                    continue;
                }

                wsCatIds.Add(so.CategoryId);
                var bic = (BuiltInCategory)so.CategoryId;
                filters.Add(new ElementCategoryFilter(bic));
            }

            if (!filters.Any())
            {
                return;
            }

            var doc = vis.Document;

            var lookForRn =
                wsCatIds.Contains(Category.GetCategory(doc, BuiltInCategory.OST_Rooms).Id.IntegerValue);

            var lookForSbol =
                wsCatIds.Contains(Category.GetCategory(doc, BuiltInCategory.OST_MEPSpaces).Id.IntegerValue);

            // Only elements of the chosen categories that are visible in the view count as tagged
            // by this run.
            var gids =
                new FilteredElementCollector(doc, vis.ViewData.OwnerView.Id)
                    .WhereElementIsNotElementType()
                    .WherePasses(new LogicalOrFilter(filters))
                    .ToElementIds();

            var stFilVis = new List<ElementFilter>
            {
                new ElementClassFilter(typeof(IndependentTag)),
                new ElementClassFilter(typeof(SpatialElementTag)),
            };

            var fec =
                new FilteredElementCollector(doc, vis.ViewData.OwnerView.Id)
                    .WhereElementIsNotElementType()
                    .WherePasses(new LogicalOrFilter(stFilVis));

            var wsids = default(ElementId[]);
            if (sbols.UseTypeFilter)
            {
                wsids = ElementExtensions.CollectParameterIds(sbols);
            }

            var datOwnDel = new List<ElementId>();
            foreach (var elt in fec)
            {
                // Pinned tags are always kept.
                if (elt.Pinned)
                {
                    continue; // do not remove pinned elements
                }

                var gss2 = ElementExtensions.GetTagSourcesOf(elt).ToList();
                if (!gss2.Any())
                {
                    continue;
                }

                // A null list means the whole view is being tagged, so no selection filter
                // applies.
                if (gss != null && !gss.Intersect(gss2).Any())
                {
                    // selective tagging is enabled, but the tag refers to none of the selected elements
                    continue;
                }

                if (sbols.UseTypeFilter)
                {
                    if (!wsids.Contains(elt.GetTypeId()))
                    {
                        // filter element with tag types
                        continue;
                    }
                }

                void MarkForDeletion()
                {
                    datOwnDel.Add(elt.Id);
                }

                // Room and space tags are removed by category alone. Other tags are removed only
                // when every element they tag is among the collected elements, so a tag that also
                // points at an element outside the run is kept.
                if (elt is RoomTag && lookForRn)
                {
                    MarkForDeletion();
                }
                else if (elt is SpaceTag && lookForSbol)
                {
                    MarkForDeletion();
                }
                else
                {
                    if (!(elt is IndependentTag indTag)
                        || !ElementExtensions.GetLocalTaggedIds(indTag)
                            .All(ei => gids.Contains(ei)))
                    {
                        continue;
                    }

                    MarkForDeletion();
                }
            }

            // No transaction is opened when there is nothing to delete, which keeps an empty entry
            // out of the undo history.
            if (!datOwnDel.Any())
            {
                return;
            }

            using (var tr = new Transaction(doc, StringTable.CachedString2170()))
            {
                tr.Start();

                ViewSteps.SetQuietFailureHandling(tr);
                doc.Delete(datOwnDel);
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
            // An empty selection does nothing and does not open the settings.
            if (!elements.Any())
            {
                return;
            }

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
            // The settings dialog runs first. They are read again after it closes, so the user's
            // changes apply.
            if (!IsMepTaggingAvailable(doc))
            {
                // user cancelled
                return;
            }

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
            var ss = ElementExtensions.GetStructureSettings();

            return (bool)global::Geometry5.RevitUiExtensions.ShowDialogAndInvoke(StringTable.CachedString2171(), StringTable.CachedString2173(), new object[] { doc, ss });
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
            if (!elements.Any())
            {
                return;
            }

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
            if (!IsStructureTaggingAvailable(doc))
            {
                // user cancelled
                return;
            }

            var settings = ElementExtensions.GetStructureSettings();

            TagViews(doc, views, settings, elements);
        }

        /// <summary>
        /// Writes the tag values into the tagged elements.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <param name="deQue">The item bundles.</param>
        public static void ApplyTagParameters(this Document doc, List<ItemBundle> deQue)
        {
            // With an empty list no transaction is started.
            if (!deQue.Any())
            {
                return;
            }

            using (var tr = new Transaction(doc, StringTable.CachedString2174()))
            {
                tr.Start();
                ViewSteps.SetQuietFailureHandling(tr);

                foreach (var d in deQue)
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
        /// <param name="dee">The tag bounds.</param>
        /// <param name="doc">The document.</param>
        /// <param name="filter">The filter.</param>
        public static void DispatchTagWrite(this TagBounds dee, Document doc, ExportFilter filter)
        {
            // The cast to dynamic picks the WriteTagParameter overload from the filter's runtime
            // type rather than its declared ExportFilter type. Without it every call would bind to
            // the ExportFilter overload and write nothing. A new filter type needs its own
            // overload here, or it falls to the closest base type that has one.
            WriteTagParameter((dynamic)filter, dee, doc);
        }

        /// <summary>
        /// Writes the tag value into the configured parameter of the tagged elements.
        /// </summary>
        /// <param name="ly">The filter.</param>
        /// <param name="qz">The tag bounds.</param>
        /// <param name="doc">The document.</param>
        public static void WriteTagParameter(MepTagSettings ly, TagBounds qz, Document doc)
        {
            // Each tagged element gets the same value. Elements that no longer resolve in this
            // document, and filters without a parameter name, are skipped without a message.
            foreach (var id in qz.TaggedKeys)
            {
                var elt = doc.GetElement(new ElementId(id.HostId));
                if (elt == null)
                {
                    continue;
                }

                var paramName = ly.ParameterName;

                if (string.IsNullOrEmpty(paramName))
                {
                    continue;
                }

                var prm = elt.LookupParameter(paramName);

                // Set is only called when the element has a parameter of that name. An element
                // missing the parameter is left unchanged and is not reported.
                prm?.Set(qz.Value);
            }
        }

        /// <summary>
        /// Writes nothing for structural filters.
        /// </summary>
        /// <param name="deg">The filter.</param>
        /// <param name="qz">The tag bounds.</param>
        /// <param name="doc">The document.</param>
        public static void WriteTagParameter(StructureTagSettings deg, TagBounds qz, Document doc)
        {
            // not needed
        }

        /// <summary>
        /// Writes nothing for plain filters.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="qz">The tag bounds.</param>
        /// <param name="doc">The document.</param>
        public static void WriteTagParameter(ExportFilter filter, TagBounds qz, Document doc)
        {
            // not needed
        }

        /// <summary>
        /// Logs an error for an unknown filter type.
        /// </summary>
        /// <param name="irt">The filter.</param>
        /// <param name="dee">The tag bounds.</param>
        /// <param name="doc">The document.</param>
        public static void WriteTagParameter(Configuration2.OtherTagSettings irt, TagBounds dee, Document doc)
        {
            Logger.RecordError(StringTable.LoaderEntry() + StringTable.CachedString2175() + irt.GetType().Name + StringTable.TextEntry164());
        }
    }
}

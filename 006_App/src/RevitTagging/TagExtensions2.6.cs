using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using App.ElementExport;
using App.Slots;
using App.Strings;
using Sessions;
using SettingsModels;
using TagCommands;
using Fentetor.Data;
using Fentetor.Data.Enums;
using Fentetor.Dialogs;

namespace RevitTagging
{
    public static partial class TagExtensions2
    {
        /// <summary>
        /// Displays or hides grid heads/bubbles based on the input control point and boolean flag
        /// </summary>
        static void ShowGridBubbles(this List<Grid> grids, XYZ point, bool show)
        {
            // An empty list yields no first grid, so the view stays null and the no-active-view
            // message is shown instead of iterating.
            var firstGrid = grids.FirstOrDefault();
            var view = (firstGrid?.Document) == null ? null : ActiveViewAccessor.GetActiveView(firstGrid.Document);

            // In case there is no active view:
            if (view == null)
            {
                UiStatus.SetMessage(StringTable.LazyString324());
            }
            else
            {
                var options = new Options {View = view};
                foreach (var grid in grids)
                {
                    // Curves are requested for the active view only, so a grid hidden or cropped
                    // out of that view returns no curve and is skipped.
                    var curve = CurveProvider.GetCurves(grid, options, null, false)?.FirstOrDefault();

                    // In case the grid is not visible in view:
                    if (curve == null)
                        continue;

                    var start = curve.GetEndPoint(0);
                    var end = curve.GetEndPoint(1);

                    // The bubble toggled is the grid end nearer the control point; on a tie the
                    // end-1 bubble is used.
                    var datumEnd = start.DistanceTo(point) < end.DistanceTo(point) ? DatumEnds.End0 : DatumEnds.End1;

                    if (show)
                        grid.ShowBubbleInView(datumEnd, view);
                    else
                        grid.HideBubbleInView(datumEnd, view);
                }
            }
        }

        /// <summary>
        /// Displays or hides multi-segment grid heads/bubbles based on the input control point and boolean flag
        /// </summary>
        static void ShowGridBubbles(this List<MultiSegmentGrid> grids, XYZ point, bool show)
        {
            var firstGrid = grids.FirstOrDefault();
            var view = (firstGrid?.Document) == null ? null : ActiveViewAccessor.GetActiveView(firstGrid.Document);

            // In case there is no active view:
            if (view == null)
            {
                UiStatus.SetMessage(StringTable.LazyString324());
            }
            else
            {
                var options = new Options { View = view };
                foreach (var multiGrid in grids)
                {
                    var segments = multiGrid.GetGridIds().Select(id => multiGrid.Document.GetElement(id)).Cast<Grid>().ToList();
                    var curves = segments.Select(segment => CurveProvider.GetCurves(segment, options, null, false).FirstOrDefault())
                              .ToList();
                    // If any segment has no curve in this view the whole multi-segment grid is
                    // skipped, since its outer ends cannot be found reliably.
                    if (curves.Any(curve => curve == null))
                        continue;

                    // Both ends of every segment are pooled so that shared joints between adjacent
                    // segments appear twice and can be told apart from the free outer ends.
                    var endPoints = new List<XYZ>();
                    endPoints.AddRange(curves.Select(curve => curve.GetEndPoint(0)));
                    endPoints.AddRange(curves.Select(curve => curve.GetEndPoint(1)));

                    var datumEnd = DatumEnds.End0;
                    Grid closestGrid = null;
                    var minDistance = double.MaxValue;

                    for (var i = 0; i < segments.Count; i++)
                    {
                        var curve = curves[i];
                        var start = curve.GetEndPoint(0);
                        // An end point matching only itself within 0.0001 feet is a free end of
                        // the chain; joints match two points and are never chosen for a bubble.
                        if (endPoints.Count(p => p.DistanceTo(start) < 0.0001) == 1)
                        {
                            var startDistance = start.DistanceTo(point);
                            if (startDistance < minDistance)
                            {
                                minDistance = startDistance;
                                closestGrid = segments[i];
                                datumEnd = DatumEnds.End0;
                            }
                        }

                        var end = curve.GetEndPoint(1);
                        if (endPoints.Count(p => p.DistanceTo(end) < 0.0001) == 1)
                        {
                            var endDistance = end.DistanceTo(point);
                            if (endDistance < minDistance)
                            {
                                minDistance = endDistance;
                                closestGrid = segments[i];
                                datumEnd = DatumEnds.End1;
                            }
                        }
                    }

                    // This assumes at least one free end was found; with none, closestGrid stays
                    // null here.
                    if (show)
                        closestGrid.ShowBubbleInView(datumEnd, view);
                    else
                        closestGrid.HideBubbleInView(datumEnd, view);
                }
            }
        }


        public static void OpenStoredSettings()
        {
            var document = Fentetor.App.UiContext.Document;
            var title = TagExtensions3.GetDocumentTitle(document);
            Dictionary<string, SettingsFile> lookup = ModelRegistry.Instance
               .Lookup;

            // Stored settings are used only when their defaults flag is set; otherwise the cached
            // configuration for the document is tried instead.
            if (!lookup.TryGetValue(title, out var settings) || !settings.UseDefaults)
                settings = TagExtensions3.GetCachedConfig(document);
            // Nothing opens unless the settings that end up chosen also ask for defaults.
            if (settings == null || !settings.UseDefaults)
                return;
            settings.Session = TagExtensions4.ToGroupingModel(settings.Layout);
            Fentetor.App.UiContext.ShowWindow(new ColumnWindow(), false);
        }

        public static void StartTagSession()
        {
            // The category list and map are built once per registry and reused by later sessions.
            if (ModelRegistry.Instance.Entries == null)
            {
                ModelRegistry.Instance.Entries = BuildCategoryList();
                CategoryMap.Categories = ActiveViewAccessor.GetCategoryMap(Fentetor.App.UiContext.Document);
            }

            // Only one session window exists at a time; a second request brings the existing one
            // forward.
            if (Fentetor.App.SessionWindow != null)
            {
                BringToFront(Fentetor.App.SessionWindow);
            }
            else
            {
                var document = Fentetor.App.UiContext.Document;
                var title = TagExtensions3.GetDocumentTitle(document);
                Dictionary<string, SettingsFile> lookup = ModelRegistry.Instance.Lookup;
                List<TagSetBase> tagSets = null;
                // A document without a saved configuration gets the start dialog, and any earlier
                // in-memory settings for its title are dropped so the dialog result replaces them.
                if (!TagExtensions3.HasConfiguration(document))
                {
                    if (!ShowStartDialog(document, out tagSets))
                        return;
                    lookup.Remove(title);
                }

                SettingsFile settings;
                // tagSets is non-null only when the dialog produced default tag symbols; starting
                // from scratch or a failed read leaves it null and falls through to loading.
                if (tagSets != null)
                {
                    settings = new SettingsFile();
                    settings.Catalog.Layout.SetCategories(TagHelpers.GetTaggableCategories(document));
                    // Each tag set is routed by its runtime type; a plain TagSetBase matches no
                    // case and is not added.
                    foreach (var tagSet in tagSets)
                        switch (tagSet)
                        {
                            case RowSettings rowSettings:
                                settings.Catalog.Rows.Add(rowSettings);
                                break;
                            case DimensionSettings dimensionSettings:
                                settings.Catalog.Dimensions.Add(dimensionSettings);
                                break;
                            case AlignmentSettings alignmentSettings:
                                settings.Catalog.Leaders.Add(alignmentSettings);
                                break;
                        }

                    lookup[title] = settings;
                }
                else if (!lookup.TryGetValue(title, out settings))
                {
                    settings = TagExtensions3.LoadConfig(document);
                    if (settings == null)
                        settings = new SettingsFile();
                    lookup[title] = settings;
                    // The default grid entry is added only for freshly loaded or created settings.
                    AddDefaultGridEntry(settings);
                }

                ModelRegistry.Instance.Primary = settings;

                settings.Lookup = TagExtensions4.ToTagGroupModel(settings.Catalog, false);
                Fentetor.App.SessionWindow = new MainWindow();
                Fentetor.App.UiContext.ShowWindow(Fentetor.App.SessionWindow, false);
            }
        }

        static bool ShowStartDialog(Document document, out List<TagSetBase> tagSets)
        {
            tagSets = null;
            var dialog = new StartDialog();
            Fentetor.App.UiContext.ShowWindow(dialog, false);
            // A closed or cancelled dialog has a null result, which counts as false and aborts the
            // session.
            if (!dialog.DialogResult.GetValueOrDefault())
                return false;
            // Starting from scratch succeeds with tagSets left null.
            if (dialog.StartOption == SettingsStartOption.StartFromScratch)
                return true;
            try
            {
                var activeView = new UIDocument(document).ActiveView;
                // Default tag symbols are read from the active view, so it must be printable.
                if (!TagExtensions3.IsPrintableView(activeView))
                {
                    MessageDialog.Show(TagExtensions3.GetViewSignature(activeView), StringTable.LazyString325(), MessageBoxImage.Asterisk);
                    return false;
                }

                var symbols = TagExtensions3.GetDefaultTagSymbols(document, activeView);
                if (symbols.Count == 0)
                {
                    var message = StringTable.LazyString326();
                    MessageDialog.Show(message, StringTable.LazyString327(), MessageBoxImage.Asterisk);
                    return false;
                }

                tagSets = symbols.Select(pair => new TagSetBase
                {
                   Category = pair.Key,
                   TagSymbolId = pair.Value.Id
                }).ToList();
                return true;
            }
            catch (Exception ex)
            {
                ReportError(ex, false);
                tagSets = null;
                return true;
            }
        }

        static void AddDefaultGridEntry(SettingsFile settings)
        {
            // Because && binds tighter than ||, this returns when both rows and dimensions are
            // empty, or when any leaders exist; otherwise a default row setting is added.
            if (!settings.Catalog.Rows.Any() &&
                !settings.Catalog.Dimensions.Any() ||
                settings.Catalog.Leaders.Any())
                return;

            var defaultSetting = TagHelpers.CreateDefaultTagSetting();
            settings.Catalog.Rows.Add(defaultSetting);
        }

        static List<CategoryInfo> BuildCategoryList()
        {
            var categories = new List<CategoryInfo>();

            foreach (var pair in CategoryMap.Categories)
            {
                var builtInCategory = pair.Key;
                var category = Category.GetCategory(Fentetor.App.UiContext.Document, builtInCategory);
                var info = new CategoryInfo
                {
                    Category = category,
                    Name = category.Name,
                    BuiltInCategoryValue = builtInCategory,
                    Group = TagExtensions3.GetTagTargetKind(builtInCategory)
                };
                categories.Add(info);
            }

            // Categories are sorted by display name for presentation.
            return categories.OrderBy(c => c.Name).ToList();
        }

        public static void OpenTagWindow()
        {
            string title = ViewTypeCatalog.Title;

            // An already open window with this title is activated instead of opening a duplicate.
            if (!WindowRegistry.TryActivate(Fentetor.App.UiContext, title))
            {
                var window = new StyleWindow(Fentetor.App.UiContext, title);
                Fentetor.App.UiContext.ShowWindow(window, false);
            }
        }

    }
}
